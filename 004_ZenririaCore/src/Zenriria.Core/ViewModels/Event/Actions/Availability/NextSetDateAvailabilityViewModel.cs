/*
 * Subclass of SetDateAvailabilityViewModel that adds no members and only forwards the event,
 * calendar and account services to its base constructor.
 */
namespace Zenriria.Core.ViewModels.Event.Actions.Availability
{
    using Platform.ICore.Services.Calendar;
    using Shared.BL.Interfaces;

    public class NextSetDateAvailabilityViewModel : SetDateAvailabilityViewModel
    {
        public NextSetDateAvailabilityViewModel(IEventBL eventBL,
            ICalendarService calendarService,
            IAccountBL accountBL)
            : base(eventBL, calendarService, accountBL)
        {
        }
    }
}
