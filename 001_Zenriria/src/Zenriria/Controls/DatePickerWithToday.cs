/*
 * Date picker dialog that records the day the user scrolls to and reports a chosen date to
 * EventCalendar through three buttons. Cancel does nothing, OK passes the recorded date, and the
 * today button passes DateTime.Now. SelectedDateTime starts at the constructor's date and is
 * overwritten on each OnDateChanged, and EventCalendar must be set before OK or today is pressed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Zenriria.AL;

namespace Zenriria
{
	public class DatePickerWithToday : DatePickerDialog
	{
		// #############################
		// ### Attributes
		// #############################
		
		public EventCalendar EventCalendar {
			get;
			set;
		}
		
		public DateTime SelectedDateTime {
			get;
			set;
		}

		private bool Cancelled {
			get;
			set;
		}
		
		// #############################
		// ### Constructors
		// #############################
		
		public DatePickerWithToday (Context context, int theme, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context, theme, listener, year, monthOfYear, dayOfMonth)
		{
			// Default SelectedDateTime
			this.SelectedDateTime = new DateTime(year, (monthOfYear + 1), dayOfMonth);
			
			// Set buttons
			this.SetButton(LanguageHelper.GetTranslation(this.Context, Resource.String.general_cancel), delegate(object sender, DialogClickEventArgs e) {});
			this.SetButton2(LanguageHelper.GetTranslation(this.Context, Resource.String.general_ok), delegate(object sender, DialogClickEventArgs e) {
				this.EventCalendar.OnDatePickerDialogSelected(this.SelectedDateTime);
			});
			this.SetButton3(LanguageHelper.GetTranslation(this.Context, Resource.String.planner_today), delegate(object sender, DialogClickEventArgs e) {
				this.EventCalendar.OnDatePickerDialogSelected(DateTime.Now);
			});
		}
		
		// #############################
		// ### Events
		// #############################
		
		public override void OnDateChanged(DatePicker view, int year, int month, int day)
		{
			// The picker's month is zero-based, so picker month 11 becomes month 12 here; the
			// constructor does the same shift.
			this.SelectedDateTime = new DateTime(year, (month + 1), day);
		}

	}
}
