/*
 * Shows a dialog with a date picker and a 24-hour time picker and writes the chosen moment into a
 * given EditText. The fragment keeps a DateTime that seeds both pickers when the dialog is built.
 * That value is replaced by the pickers' values only when OK is pressed, and it is formatted into
 * the text field each time the fragment stops. SetDateTime can set the value before or after the
 * dialog exists.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenriria.Core;

namespace Zenriria.AL
{
    public class DatePickerDialogFragment : Android.Support.V4.App.DialogFragment
    {
        protected EditText DateEditText { get; set; }
        protected bool IsStartDate { get; set; }
        public DatePicker DatePicker { get; set; }
        public TimePicker TimePicker { get; set; }
        protected DateTime DateTime { get; set; }

        /// <summary>
        /// Defaults to the next whole hour for a start and one hour later for an end: at 14:37 the
        /// start is 15:00 and the end is 16:00.
        /// </summary>
        public DatePickerDialogFragment(EditText dateEditText, bool isStartDate = true)
        {
            this.DateEditText = dateEditText;
            this.IsStartDate = isStartDate;
            this.DateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, 0, 0);
            if (IsStartDate)
                this.DateTime = this.DateTime.AddHours(1);
            else
                this.DateTime = this.DateTime.AddHours(2);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(this.Activity);

            builder.SetPositiveButton(Resource.String.OK, (object sender, DialogClickEventArgs e) =>
            {
                // Seconds are set to 0, and only year, month and day are taken from the date
                // picker.
                DateTime = new DateTime(DatePicker.DateTime.Year, DatePicker.DateTime.Month, DatePicker.DateTime.Day,
                        (int)TimePicker.CurrentHour, (int)TimePicker.CurrentMinute, 0);
            });

            var customDateTimePickerView = Activity.LayoutInflater.Inflate(Resource.Layout.CustomDateTimePickerDialog, null, false);

            DatePicker = customDateTimePickerView.FindViewById<DatePicker>(Resource.Id.customDateTimePickerDialogDatePicker);
            var datetimeSince1970 = new DateTime(1970, 1, 1);
            // From API level 11 the picker takes its bounds as milliseconds since 1970-01-01,
            // starting at yesterday at the current time of day. Older versions only get
            // yesterday's date as the initial value, and the following assignment from the stored
            // DateTime overrides it.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 11)
            {   // set the max date to 5 years from now
                DatePicker.MinDate   = (long)(DateTime.Now.Subtract(new TimeSpan(1, 0, 0, 0)) - datetimeSince1970).TotalMilliseconds;
                DatePicker.MaxDate = (long)(DateTime.Now.AddYears(5) - datetimeSince1970).TotalMilliseconds;
            }
            else
            {
                var minDateTime = DateTime.Now.Subtract(new TimeSpan(1, 0, 0, 0));
                // The listener's callback is empty, so date changes in the picker reach DateTime
                // only through OK.
                DatePicker.Init(minDateTime.Year, minDateTime.Month, minDateTime.Day, new DateChangedListener(builder, this));
            }

            var now = this.GetDateTime();
            DatePicker.DateTime = now;

            TimePicker = customDateTimePickerView.FindViewById<TimePicker>(Resource.Id.customDateTimePickerDialogTimePicker);
            TimePicker.SetIs24HourView(new Java.Lang.Boolean(true));
            TimePicker.CurrentHour = new Java.Lang.Integer(now.Hour);
            TimePicker.CurrentMinute = new Java.Lang.Integer(now.Minute);

            builder.SetView(customDateTimePickerView);

            return builder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// Runs whenever the fragment stops, including after the dialog closes. If OK was not
        /// pressed, the field shows the unchanged stored value.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            SetDateText();
        }

        public void SetDateText()
        {
            DateEditText.Text = Core.DateHelper.ParseDateTime(this.GetDateTime());
        }

        public DateTime GetDateTime()
        {
            return DateTime;
        }

        public void SetDateTime(DateTime dateTime)
        {
            DateTime = dateTime;
            // Before OnCreateDialog the pickers are null, so only the stored value changes, and it
            // seeds the pickers later.
            if (DatePicker != null && TimePicker != null)
            {
                DatePicker.DateTime = dateTime;
                TimePicker.CurrentHour = new Java.Lang.Integer(dateTime.Hour);
                TimePicker.CurrentMinute = new Java.Lang.Integer(dateTime.Minute);
            }
        }
    }

    class TimeChangedListener : Java.Lang.Object, TimePicker.IOnTimeChangedListener
    {
        AlertDialog.Builder Builder { get; set; }
        DatePickerDialogFragment Fragment { get; set; }

        public TimeChangedListener(AlertDialog.Builder builder, DatePickerDialogFragment fragment)
        {
            Builder = builder;
            Fragment = fragment;
        }

        public void OnTimeChanged(TimePicker view, int hourOfDay, int minute)
        {
        }
    }

    class DateChangedListener : Java.Lang.Object, DatePicker.IOnDateChangedListener
    {
        AlertDialog.Builder Builder { get; set; }
        DatePickerDialogFragment Fragment { get; set; }

        public DateChangedListener(AlertDialog.Builder builder, DatePickerDialogFragment fragment)
        {
            Builder = builder;
            Fragment = fragment;
        }

        public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
        }
    }
}
