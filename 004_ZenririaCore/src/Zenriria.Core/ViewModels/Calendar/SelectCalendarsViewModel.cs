/*
 * Gives the calendar-selection screen its fixed "Calendars" title and relies on the base view
 * model for everything else.
 */
using Zenriria.Core.UI.Style.General;

namespace Zenriria.Core.ViewModels.Calendar
{
	public class SelectCalendarsViewModel : BaseViewModel
	{
		public override void ViewCreated()
		{
			base.ViewCreated();
		}

		public override string GetTitle()
		{
			return "Calendars";
		}
	}
}
