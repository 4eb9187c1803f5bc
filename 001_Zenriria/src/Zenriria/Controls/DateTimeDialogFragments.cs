using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Zenriria
{
	/// <summary>
	/// A screen where a date with a start and an end is chosen through date and time dialogs.
	/// </summary>
	public interface IDateAdd
	{
		DateTime StartDateTime { get; set; }
		DateTime EndDateTime { get; set; }
		void UpdateDateTimeText();
		void CheckEndDate(TimeSpan timeSpan);
	}

	/// <summary>
	/// Picks the day of the start or the end; a new start moves the end along with it.
	/// </summary>
	public class DateDialogFragment : Android.Support.V4.App.DialogFragment, DatePickerDialog.IOnDateSetListener
	{
		readonly IDateAdd dateAdd;
		readonly bool isStart;

		public DateDialogFragment(IDateAdd dateAdd, bool isStart)
		{
			this.dateAdd = dateAdd;
			this.isStart = isStart;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var date = isStart ? dateAdd.StartDateTime : dateAdd.EndDateTime;
			return new DatePickerDialog(Activity, 0, this, date.Year, date.Month - 1, date.Day);
		}

		public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			var old = isStart ? dateAdd.StartDateTime : dateAdd.EndDateTime;
			var chosen = new DateTime(year, monthOfYear + 1, dayOfMonth) + old.TimeOfDay;
			if (isStart) {
				dateAdd.StartDateTime = chosen;
				dateAdd.CheckEndDate(chosen - old);
			} else {
				dateAdd.EndDateTime = chosen;
				dateAdd.UpdateDateTimeText();
			}
		}
	}

	/// <summary>
	/// Picks the time of the start or the end; a new start moves the end along with it.
	/// </summary>
	public class TimeDialogFragment : Android.Support.V4.App.DialogFragment
	{
		readonly IDateAdd dateAdd;
		readonly bool isStart;

		public TimeDialogFragment(IDateAdd dateAdd, bool isStart)
		{
			this.dateAdd = dateAdd;
			this.isStart = isStart;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var old = isStart ? dateAdd.StartDateTime : dateAdd.EndDateTime;
			var picker = new TimePicker(Activity);
			picker.SetIs24HourView(new Java.Lang.Boolean(true));
			picker.CurrentHour = new Java.Lang.Integer(old.Hour);
			picker.CurrentMinute = new Java.Lang.Integer(old.Minute);
			return new AlertDialog.Builder(Activity).SetView(picker)
				.SetPositiveButton(Activity.GetString(Resource.String.general_ok), (sender, e) => {
					var chosen = old.Date.AddHours((int)picker.CurrentHour).AddMinutes((int)picker.CurrentMinute);
					if (isStart) {
						dateAdd.StartDateTime = chosen;
						dateAdd.CheckEndDate(chosen - old);
					} else {
						dateAdd.EndDateTime = chosen;
						dateAdd.UpdateDateTimeText();
					}
				})
				.SetNegativeButton(Activity.GetString(Resource.String.general_cancel), null)
				.Create();
		}
	}
}
