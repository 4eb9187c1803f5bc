using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Core.Constants;
using Zenriria.Model;
#if __ANDROID_18__
using Android.Support.V4.App;
#endif
#if __ANDROID_14__
using Xamarin.ActionbarSherlockBinding.App;
#endif


namespace Zenriria.Activities.Event.EditNew
{
	internal class EventEditStepType : EventEditStepBase
	{
		LinearLayout BlankLayoutListLinearLayout;

		List<View> SubscriptionViews;

		List<CellSingleText> CellSingleTexts;

		CellSubscriptionTypeCount PerDateCountCell;
		CellSubscriptionTypeCount PerParticipantCountCell;

		public EventEditStepType()
		{
			ShowNext = false;
			ShowCancel = false;
		}

		public override View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.EventEditStepType, container, false);

			BlankLayoutListLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.BlankLayoutListLinearLayout);

			CoordinateViews();

			return view;
		}

		void CoordinateViews()
		{
			SubscriptionViews = new List<View>();

			PerDateCountCell = new CellSubscriptionTypeCount (Activity);

			PerParticipantCountCell = new CellSubscriptionTypeCount (Activity);

			if (EventDetail.Status == EventStatus.Processed) {
				ShowOnlySelectedType ();
			} else {
				AddHeader ("");
				AddSingleCell (EventHelper.GetEventTypeTranslation (Activity, EventTypes.Date), LanguageHelper.GetTranslation (Activity, LanguageKeys.DateText), true, EventTypes.Date);
				AddSingleCell (EventHelper.GetEventTypeTranslation (Activity, EventTypes.Participant), LanguageHelper.GetTranslation (Activity, LanguageKeys.DateStepTypeParticipantText), true, EventTypes.Participant);
				AddSingleCell (EventHelper.GetEventTypeTranslation (Activity, EventTypes.DateSubscription), LanguageHelper.GetTranslation (Activity, LanguageKeys.DateStepTypeSubscriptionText), true, EventTypes.DateSubscription);

				AddSubscriptionViews ();
			}


		}

		void ShowOnlySelectedType()
		{
			AddHeader("");
			switch(EventDetail.Type)
			{
			case EventTypes.Date:
				AddSingleCell (EventHelper.GetEventTypeTranslation (Activity, EventTypes.Date), LanguageHelper.GetTranslation (Activity, LanguageKeys.DateText), true, EventTypes.Date);
				break;
			case EventTypes.Participant:
				AddSingleCell (EventHelper.GetEventTypeTranslation (Activity, EventTypes.Participant), LanguageHelper.GetTranslation (Activity, LanguageKeys.DateStepTypeParticipantText), true, EventTypes.Participant);
				break;
			case EventTypes.DateSubscription:
				AddSingleCell (EventHelper.GetEventTypeTranslation (Activity, EventTypes.DateSubscription), LanguageHelper.GetTranslation (Activity, LanguageKeys.DateStepTypeSubscriptionText), true, EventTypes.DateSubscription);
				AddSubscriptionViews ();
				break;
			default:
				break;
			}
		}

		void AddSubscriptionViews()
		{

			AddHeader(LanguageHelper.GetTranslation (Activity, LanguageKeys.EventEditSubscriptionCountHeader), true);
			AddSubscriptionCountCell (LanguageHelper.GetTranslation (Activity, LanguageKeys.DateStepTypePerDateMax), PerDateCountCell);
			AddSubscriptionCountCell (LanguageHelper.GetTranslation (Activity, LanguageKeys.DateStepTypePerParticipantMax), PerParticipantCountCell);

			ShowSubscriptionViews(EventDetail.Type == EventTypes.DateSubscription);


			if (EventDetail.MaxPerDate != null)
				PerDateCountCell.CountEditText.Text = EventDetail.MaxPerDate.ToString ();

			if (EventDetail.MaxPerParticipant != null)
				PerParticipantCountCell.CountEditText.Text = EventDetail.MaxPerParticipant.ToString ();


			PerDateCountCell.CountEditText.TextChanged += (sender, e) => {

				EventDetail.MaxPerDate = PerDateCountCell.GetCountValue();

			};

			PerParticipantCountCell.CountEditText.TextChanged += (sender, e) => {

				EventDetail.MaxPerParticipant = PerParticipantCountCell.GetCountValue();
			};
		}

		void AddHeader(string headerText, bool isInSubscriptionSection = false)
		{
			CellHeader cellHeader = new CellHeader(Activity);
			cellHeader.SetHeaderMainText(headerText);
			cellHeader.ShowTopBorder(false);
			cellHeader.ShowBottomBorder(true);

			if (isInSubscriptionSection)
				SubscriptionViews.Add (cellHeader);

			BlankLayoutListLinearLayout.AddView(cellHeader);
		}

		void AddSingleCell(string mainText, string detailText, bool showBottomBorder, EventTypes type)
		{
			if (CellSingleTexts == null)
				CellSingleTexts = new List<CellSingleText> ();

			CellSingleText singleCell = new CellSingleText(Activity);
			singleCell.SetText(mainText);
			singleCell.SetDetailText(detailText);
			singleCell.ShowBottomBorder(showBottomBorder);
			singleCell.ShowCheckMark (type == EventDetail.Type);
			CellSingleTexts.Add (singleCell);

			singleCell.Click += (sender, e) => {
				SelectCell(singleCell, type);
			};

			BlankLayoutListLinearLayout.AddView(singleCell);
		}

		void SelectCell(CellSingleText singleCell, EventTypes type)
		{
			CellSingleTexts.ForEach (x => x.ShowCheckMark(false));
			singleCell.ShowCheckMark (true);

			EventDetail.Type = type;

			ShowSubscriptionViews(type == EventTypes.DateSubscription);
		}

		void AddSubscriptionCountCell(string text, CellSubscriptionTypeCount cell)
		{
			cell.SetText(text);
			cell.ShowBottomBorder(true);

			SubscriptionViews.Add (cell);
			BlankLayoutListLinearLayout.AddView(cell);
		}

		void ShowSubscriptionViews(bool show)
		{
			SubscriptionViews.ForEach (x => x.Visibility = show ? ViewStates.Visible : ViewStates.Gone);
		}

		public override void NextClick ()
		{
			this.RemoveFragment ();
		}

		public override string GetTitle ()
		{
			return LanguageHelper.GetTranslation(Activity, LanguageKeys.EventEditStepType);
		}
	}
}
