/*
 * Reminder screen whose default text names the event title and is signed with the organizer's
 * name. It preselects the recipient entry with Id 3.
 */
using System.Linq;
using Zenriria.Core.Extensions;
using Zenriria.Core.UI.Components.PickerView;
using Shared.BL.Interfaces;

namespace Zenriria.Core.ViewModels.Event.Actions.SendEmailToParticipants
{
    public class SendReminderMessageToParticipantsViewModel : BaseSendEventMessageToParticipantsViewModel
    {
        public SendReminderMessageToParticipantsViewModel(IEventBL eventBL) : base(eventBL)
        {
            
        }
        
        public override string GetTitle()
        {
            return "SendReminder".Localize();
        }
        
        protected override string GetDefaultText()
        {
            // The organizer's name follows as a signature after a blank line.
            return "SendReminderText".Localize(EventDetail.Title) + "\n\n" + EventDetail.Organizer.Name;
        }

        protected override PickerListItem GetSelectedDropdownItem()
        {
            // Matches the enum value 3 as cast in GetDropdownItems; null if it is absent.
            return Items.FirstOrDefault(it => it.Id == 3);
        }
    }
}
