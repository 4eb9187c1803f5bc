using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Database;
using Xamarin.ActionbarSherlockBinding;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Support.V4.App;

using Zenriria.BL;
using Zenriria.Model;
using Zenriria.AL;
using Zenriria.Core;

namespace Zenriria
{
	/// <summary>
	/// Event edit add date fragment.
	/// </summary>
	public class EventEditAddDateFragment : SherlockFragment, IDateAdd
	{
		#region Properties & variables

		/// <summary>
		/// These ids are compared with the selected menu item in OnOptionsItemSelected, so they
		/// must match the ids the menu items are created with.
		/// </summary>
		const int CancelItemId = 8;
		const int AcceptItemId = 11;

		public EventDetail EventDetail { get; set; }

		/// <summary>
		/// The start date edit text.
		/// </summary>
		protected TextView StartDateEditText { get; set; }

		/// <summary>
		/// The start time edit text.
		/// </summary>
		protected TextView StartTimeEditText { get; set; }

		/// <summary>
		/// The end date edit text.
		/// </summary>
		protected TextView EndDateEditText { get; set; }

		/// <summary>
		/// The end time edit text.
		/// </summary>
		protected TextView EndTimeEditText { get; set; }

		/// <summary>
		/// The remark edit text.
		/// </summary>
		protected EditText RemarkEditText { get; set; }

		protected CheckBox HasEndDateCheckBox { get; set; }

		/// <summary>
		/// Null when adding. Only the editing constructor sets it.
		/// </summary>
		EventDate EventDate;

		/// <summary>
		/// Selects the update path over the add path, and the update label over the add label on
		/// the accept item.
		/// </summary>
		bool IsEditingExistingEventdate;
		public bool ForceAddEndDate;
		public bool CloseFragmentWhenDateAdded;

		/// <summary>
		/// Gets or sets the start date time.
		/// </summary>
		/// <value>The start date time.</value>
		public DateTime StartDateTime {
			get;
			set;
		}

		public RelativeLayout EndRelativeLayout;
		public RelativeLayout SpecifyEndRelativeLayout;

		/// <summary>
		/// Gets or sets the end date time.
		/// </summary>
		/// <value>The end date time.</value>
		public DateTime EndDateTime {
			get;
			set;
		}
		#endregion
	
		/// <summary>
		/// Initializes a new instance of the <see cref="EventEditAddDateFragment"/> class.
		/// </summary>
		public EventEditAddDateFragment() : base()
		{
			// start at the first hour possible starting from now
			StartDateTime = new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0).Add (new TimeSpan (1, 0, 0));

			// end an hour after the start
			EndDateTime = new DateTime (DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0).Add (new TimeSpan (2, 0, 0));
		}

		/// <summary>
		/// Edit mode: the given EventDate is changed in place on save, and the fragment closes
		/// afterwards. With no stored end, the end defaults to one hour after the start, e.g. start
		/// 14:00 gives end 15:00.
		/// </summary>
		public EventEditAddDateFragment(EventDate eventdate) : base()
		{
			IsEditingExistingEventdate = true;

			EventDate = eventdate;

			StartDateTime = eventdate.StartDateTime;
			if (eventdate.EndDateTime.HasValue)
				EndDateTime = eventdate.EndDateTime.Value;
			else
				EndDateTime = StartDateTime.Add (new TimeSpan (1, 0, 0));

			CloseFragmentWhenDateAdded = true;
		}

		/// <summary>
		/// Valid only after OnCreateView has assigned all text views. The remark is overwritten
		/// only when an existing date has non-blank text.
		/// </summary>
		public void UpdateDateTimeText()
		{
			StartDateEditText.Text = DateHelper.ParseDateTime (StartDateTime, true);
			StartTimeEditText.Text = DateHelper.ParseTime (StartDateTime, true);
			EndDateEditText.Text = DateHelper.ParseDateTime (EndDateTime, true);
			EndTimeEditText.Text = DateHelper.ParseTime (EndDateTime, true);

			if (EventDate != null && !String.IsNullOrWhiteSpace (EventDate.Text))
				RemarkEditText.Text = EventDate.Text;
		}

		/// <summary>
		/// Shifts the end by the given span and refreshes every field, e.g. 16:00 plus one hour
		/// gives 17:00. The start is left unchanged.
		/// </summary>
		public void CheckEndDate(TimeSpan timeSpan)
		{
			EndDateTime = EndDateTime.Add (timeSpan);

			UpdateDateTimeText ();
		}

		/// <summary>
		/// This fragment has options in the menu.
		/// </summary>
		/// <param name="savedInstanceState"></param>
		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
	
			HasOptionsMenu = true;
		}

		/// <summary>
		/// On create options menu.
		/// </summary>
		/// <param name="menu">Menu.</param>
		/// <param name="inflater">Inflater.</param>
		public override void OnCreateOptionsMenu (Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			if (IsEditingExistingEventdate)
				MenuItemHelper.CreateAccept(menu, Resource.String.btn_update);
			else
				MenuItemHelper.CreateAccept(menu, Resource.String.btn_add);
		}

		/// <summary>
		/// Handles the selected options item.
		/// </summary>
		/// <returns>Always <c>true</c>.</returns>
		/// <param name="item">Item.</param>
		public override bool OnOptionsItemSelected (Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			// Cancel and accept are checked separately. Every item returns true, so all items
			// count as handled here.
			if (item.ItemId == CancelItemId)
				this.RemoveFragment ();

			if (item.ItemId == AcceptItemId)
			{
				OnSaveAction ();

				// when you are adding a date, close this fragment afterwards
				if (CloseFragmentWhenDateAdded)
					this.RemoveFragment ();
			}

			return true;
		}

		public void OnSaveAction()
		{
			try
			{
				// if this fragment is used for adding
				if (!IsEditingExistingEventdate)
				{
					EventDate ed = null;

					// Unchecked means the new date has no end at all, even though EndDateTime
					// keeps a value.
					if (!HasEndDateCheckBox.Checked)
						ed = new EventDate ()
						{
							StartDateTime = StartDateTime,
							Responses = new List<Response>()
						};
					else
						ed = new EventDate ()
						{
							StartDateTime = StartDateTime,
							EndDateTime = EndDateTime,
							Responses = new List<Response>()
						};

					// if an end date and begin date are filled, check wether the end date is later than the start date
					if (HasEndDateCheckBox.Checked)
						if (DateHelper.IsDate1SmallerThanDate2(ed.EndDateTime.Value, ed.StartDateTime))
							throw new ZenririaException() { Code = Core.Enumeration.ZenririaExceptionCode.NotLaterDate };

					ed.Text = RemarkEditText.Text;

					// check for duplicate date
					if (EventDetail.IsExistingDate(ed))
						throw new ZenririaException() { Code = Core.Enumeration.ZenririaExceptionCode.DateWithSameDateTimeExists };

					// Changes EventDetail in memory only. The title count below reflects the new
					// total.
					EventDetail.Dates.Add (ed);

					// notify the user
					ToastHelper.EventDateAdded(this.Activity);
				}
				// if this fragment is used for editing
				else
				{
					// if an end date is specified, check wether the end date is later than the start date
					if (HasEndDateCheckBox.Checked && DateHelper.IsDate1SmallerThanDate2(EndDateTime, StartDateTime))
						throw new ZenririaException() { Code = Core.Enumeration.ZenririaExceptionCode.NotLaterDate };

					EventDate.StartDateTime = StartDateTime;
					// Unchecking the box clears an end the date already had.
					EventDate.EndDateTime = HasEndDateCheckBox.Checked ? EndDateTime : (DateTime?)null;
					EventDate.Text = RemarkEditText.Text;

					ToastHelper.EventUpdated(this.Activity);
				}

				// set the title
				SherlockListFragmentExtensions.SetActivityTitle(SherlockActivity, string.Format("{0} ({1})", this.Activity.GetTranslation(Resource.String.tit_edit_event_dates),EventDetail.Dates.Count), true, true);

				// hide the keyboard
				this.HideKeyboard();
			}
			catch (ZenririaException ex)
			{
				// Only validation errors become a dialog. Other exceptions propagate to the
				// caller.
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
		}

		/// <summary>
		/// Handles the on create view event
		/// </summary>
		/// <param name="inflater">Inflater</param>
		/// <param name="container">Container</param>
		/// <param name="savedInstanceState">Saved instance state</param>
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// inflate the view
			var view = inflater.Inflate (Resource.Layout.EventEditAddDate, container, false);

			#region Start date

			// start date
			StartDateEditText = view.FindViewById<TextView> (Resource.Id.eventeditadddate_startdate);
			var startDateRL = view.FindViewById<RelativeLayout> (Resource.Id.eventeditadddate_startdaterl);
			// All four pickers share one dialog tag. True is passed for the start pickers and
			// false for the end pickers.
			startDateRL.Click += delegate {
				new DateDialogFragment(this, true).Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			// start time
			StartTimeEditText = view.FindViewById<TextView> (Resource.Id.eventeditadddate_starttime);
			var startTimeRL = view.FindViewById<RelativeLayout> (Resource.Id.eventeditadddate_starttimerl);
			startTimeRL.Click += delegate {
				new TimeDialogFragment(this, true).Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			#endregion Start date

			#region End date

			EndDateEditText = view.FindViewById<TextView> (Resource.Id.eventeditadddate_enddate);
			var endDateRl = view.FindViewById<RelativeLayout> (Resource.Id.eventeditadddate_enddaterl);
			endDateRl.Click += delegate {
				new DateDialogFragment(this, false).Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};

			// end time
			EndTimeEditText = view.FindViewById<TextView> (Resource.Id.eventeditadddate_endtime);
			var endTimeRL = view.FindViewById<RelativeLayout> (Resource.Id.eventeditadddate_endtimerl);
			endTimeRL.Click += delegate {
				new TimeDialogFragment(this, false).Show(this.Activity.SupportFragmentManager, "dialog_fragment");
			};
			EndRelativeLayout = view.FindViewById<RelativeLayout> (Resource.Id.eventeditadddate_enddaterelativelayout);
			// Hidden until the checkbox is checked.
			EndRelativeLayout.Visibility = ViewStates.Gone;
			HasEndDateCheckBox = view.FindViewById<CheckBox> (Resource.Id.eventeditadddate_hasenddatecheckbox);
			// The handler is attached before Checked is set below, so setting it in code also
			// shows the end section.
			HasEndDateCheckBox.CheckedChange += delegate(object sender, CompoundButton.CheckedChangeEventArgs e) {
				if (e.IsChecked)
					EndRelativeLayout.Visibility = ViewStates.Visible;
				else
					EndRelativeLayout.Visibility = ViewStates.Gone;
			};

			if (IsEditingExistingEventdate && EventDate.EndDateTime.HasValue)
				HasEndDateCheckBox.Checked = true;

			// Read in OnCreateView, so set it before the view is created. It hides the option to
			// toggle an end, so the end is always included.
			if (ForceAddEndDate)
			{
				SpecifyEndRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.eventeditadddate_specifyenddaterelativelayout);
				SpecifyEndRelativeLayout.Visibility = ViewStates.Gone;
				EndRelativeLayout.Visibility = ViewStates.Visible;
				HasEndDateCheckBox.Checked = true;
			}

			#endregion End date

			// remark
			RemarkEditText = view.FindViewById<EditText> (Resource.Id.eventeditadddate_remarkedittext);

			// Needs RemarkEditText assigned first, because it may write the remark.
			UpdateDateTimeText();

			return view;
		}
	
		/// <summary>
		/// EventDetail must be set before the fragment resumes, because the title shows its date
		/// count.
		/// </summary>
		public override void OnResume ()
		{
			base.OnResume ();
			
			// set the title
			SherlockListFragmentExtensions.SetActivityTitle (SherlockActivity, string.Format ("{0} ({1})", this.Activity.GetTranslation (Resource.String.tit_edit_event_dates), EventDetail.Dates.Count), true, true);
		}

		public override void OnStart ()
		{
			base.OnStart ();

			// track the page view
			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Edit event add date");
		}
	}
}
