/*
 * Adds dates to the event being edited, one at a time, each with a start, an optional end and a
 * remark. The four date and time fields are read-only triggers that open date or time pickers;
 * each picker receives this fragment and a flag that tells start from end. The picked values live
 * in StartDateTime and EndDateTime and are shown by UpdateDateTimeText. The accept item runs
 * OnSaveAction, which checks the new date, appends it to EventDetail.Dates and refreshes the count
 * in the title while the fragment stays open for the next date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Core;
using Zenriria.Core.Enumeration;
using Zenriria.BL;
using Zenriria.Model;

namespace Zenriria
{
	public class EventEditStepDataOther : EventEditStepBase, IDateAdd
	{
		private const int MenuItemCancelId = 8;
		private const int MenuItemAcceptId = 11;

		protected EditText StartDateEditText { get; set; }
		protected EditText StartTimeEditText { get; set; }
		protected EditText EndDateEditText { get; set; }
		protected EditText EndTimeEditText { get; set; }
		protected EditText RemarkEditText { get; set; }
		protected CheckBox HasEndDateCheckBox { get; set; }
		protected TableRow EndDateTableRow { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime EndDateTime { get; set; }

		public EventEditStepDataOther()
		{
			this.ShowNext = false;
			this.ShowCancel = false;
			// Start defaults to the next whole hour: at 14:37 the time is cut to 14:00 and one
			// hour is added, giving 15:00.
			StartDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0);
			StartDateTime = StartDateTime.Add(new TimeSpan(1, 0, 0));
			// End defaults to one hour after the start, e.g. 16:00 for the same 14:37.
			EndDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0);
			EndDateTime = EndDateTime.Add(new TimeSpan(2, 0, 0));
		}

		/// <summary>
		/// Does nothing; dates are committed through the accept item instead.
		/// </summary>
		public override void NextClick()
		{
		}

		public override string GetTitle()
		{
			// Gives the header followed by the number of dates so far, e.g. "<header> (3)" with
			// three dates; OnResume and OnSaveAction build the same text.
			return String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_edit_step_date_time_header), this.EventDetail.Dates.Count);
		}

		public void UpdateDateTimeText()
		{
			this.StartDateEditText.Text = DateHelper.ParseDateTime(this.StartDateTime, onlyDate: true);
			this.StartTimeEditText.Text = DateHelper.ParseTime(this.StartDateTime, onlyTime: true);
			this.EndDateEditText.Text = DateHelper.ParseDateTime(this.EndDateTime, onlyDate: true);
			this.EndTimeEditText.Text = DateHelper.ParseTime(this.EndDateTime, onlyTime: true);
		}

		public void CheckEndDate(TimeSpan timeSpan)
		{
			// Shifts the end by the given span and redisplays it, e.g. an end of 16:00 with a span
			// of one hour becomes 17:00.
			this.EndDateTime = this.EndDateTime + timeSpan;
			this.UpdateDateTimeText();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			this.HasOptionsMenu = true;
			
		}


		#region Overrides
		public override void OnCreateOptionsMenu(Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			MenuItemHelper.CreateAccept(menu);
		}

		public override bool OnOptionsItemSelected(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			if (item.ItemId == MenuItemCancelId)
				this.RemoveFragment();
			else if (item.ItemId == MenuItemAcceptId)
				this.OnSaveAction();

			// Returns true for every item, so the selection counts as handled even when neither id
			// matches.
			return true;
		}

		public void OnSaveAction()
		{
			try
			{
				EventDate date = null ;
				// If the end-date box is not ticked, the date gets only a start and EndDateTime is
				// left unset.
				if (!this.HasEndDateCheckBox.Checked)
				{
					date = new EventDate()
					{
						StartDateTime = this.StartDateTime,
						Responses = new List<Response>()
					};
				}
				else
				{
					date = new EventDate()
					{
						StartDateTime = this.StartDateTime,
						EndDateTime = this.EndDateTime,
						Responses = new List<Response>()
					};

				}

				// Check if the end date is not smaller than the start date.
				if (this.HasEndDateCheckBox.Checked)
					if (DateHelper.IsDate1SmallerThanDate2(date.EndDateTime.Value, date.StartDateTime))
						throw new ZenririaException() { Code = ZenririaExceptionCode.EventEndDateIsSmaller };
				date.Text = this.RemarkEditText.Text;

				// Check if the date already exists in the list
				// Else add it to the list
				if (this.EventDetail.IsExistingDate(date))
					throw new ZenririaException() { Code = ZenririaExceptionCode.EventDateIsDuplicate };
				// Added only after both checks pass; a ZenririaException from either one skips
				// this and the title update.
				this.EventDetail.Dates.Add(date);

				ToastHelper.EventDateAdded(this.Activity);
				this.SherlockActivity.SetActivityTitle(String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_edit_step_date_time_header), this.EventDetail.Dates.Count), setEventTitle: true, setActionbar: true);
				
				// The fragment is not removed, so several dates can be added in a row.
				this.HideKeyboard();
			}
			catch (ZenririaException ex)
			{
				MessageBoxHelper MBH = new MessageBoxHelper(this.Activity);
				MBH.ExceptionDialog(ex);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.dp_quickstart_step3, container, false);
			this.StartDateEditText = view.FindViewById<EditText>(Resource.Id.start_date_edittext);
			// Not focusable, so a tap fires Click and opens the picker instead of taking text
			// input.
			this.StartDateEditText.Focusable = false;
			this.StartDateEditText.Click += (sender, e) =>
			{
				// true marks the start picker; the end fields pass false.
				DateDialogFragment df = new DateDialogFragment(this, true);
				df.Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			this.StartTimeEditText = view.FindViewById<EditText>(Resource.Id.start_time_edittext);
			this.StartTimeEditText.Focusable = false;
			this.StartTimeEditText.Click += (sender, e) =>
			{
				TimeDialogFragment tf = new TimeDialogFragment(this, true);
				tf.Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			this.EndDateEditText = view.FindViewById<EditText>(Resource.Id.end_date_edittext);
			this.EndDateEditText.Focusable = false;
			this.EndDateEditText.Click += (sender, e) =>
			{
				DateDialogFragment df = new DateDialogFragment(this, false);
				df.Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			this.EndTimeEditText = view.FindViewById<EditText>(Resource.Id.end_time_edittext);
			this.EndTimeEditText.Focusable = false;
			this.EndTimeEditText.Click += (sender, e) =>
			{
				TimeDialogFragment tf = new TimeDialogFragment(this, false);
				tf.Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			this.EndDateTableRow = view.FindViewById<TableRow>(Resource.Id.end_date_tablerow);

			this.HasEndDateCheckBox = view.FindViewById<CheckBox>(Resource.Id.has_end_date_checkbox);
			// The end row is shown only while the box is ticked, which matches OnSaveAction
			// reading the end only in that case.
			this.HasEndDateCheckBox.CheckedChange += (sender, e) =>
			{
				if (e.IsChecked)
					this.EndDateTableRow.Visibility = ViewStates.Visible;
				else this.EndDateTableRow.Visibility = ViewStates.Gone;
			};
			this.RemarkEditText = view.FindViewById<EditText>(Resource.Id.remark_edittext);

			// Runs after all four fields are found and fills them with the default or previously
			// picked values.
			this.UpdateDateTimeText();

			return view;
		}
		#endregion

		public override void OnResume()
		{
			base.OnResume();

			this.SherlockActivity.SetActivityTitle(String.Format("{0} ({1})", LanguageHelper.GetTranslation(this.Activity, Resource.String.event_edit_step_date_time_header), this.EventDetail.Dates.Count), setEventTitle: true, setActionbar: true);
		}



	}
}
