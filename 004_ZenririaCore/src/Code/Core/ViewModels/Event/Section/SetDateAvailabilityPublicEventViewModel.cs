/*
 * Declares a subclass of SetDateAvailabilityPublicEventViewModel that adds no members, so every
 * behaviour comes from the base class.
 */
using Zenriria.Core.Events.EventMessenger.Event.Tile;
using Shared.BL.Interfaces;
using Platform.ICore.Services.Calendar;
using MvvmCross.Plugin.Messenger;
using Shared.Models.Event.Detail.Tile;
using MvvmCross.Commands;
using Zenriria.Core.UI.Style.Button;

namespace Zenriria.Core.ViewModels.Event.Actions.Subscribe
{
    public class NextSetDateAvailabilityPublicEventViewModel : SetDateAvailabilityPublicEventViewModel
    {
        #region Construct
        /// <summary>
        /// Passes the three services straight to the base constructor in the same order and does no
        /// checks of its own.
        /// </summary>
        public NextSetDateAvailabilityPublicEventViewModel(
            IEventBL eventBL,
            ICalendarService calendarService,
            IAccountBL accountBL) : base(eventBL, calendarService, accountBL)
        {
        }
        #endregion
    }
}
