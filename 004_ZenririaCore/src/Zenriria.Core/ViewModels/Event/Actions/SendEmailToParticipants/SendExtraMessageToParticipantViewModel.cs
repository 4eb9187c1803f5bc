/*
 * Free-form message screen that prefills a greeting with the organizer's name and preselects the
 * recipient entry with Id 1.
 */
using System.Linq;
using Zenriria.Core.Extensions;
using Zenriria.Core.UI.Components.PickerView;
using Shared.BL.Interfaces;

namespace Zenriria.Core.ViewModels.Event.Actions.SendEmailToParticipants
{
    public class SendExtraMessageToParticipantViewModel : BaseSendEventMessageToParticipantsViewModel
    {
        public SendExtraMessageToParticipantViewModel(IEventBL eventBL) : base(eventBL)
        {
            
        }
        
        public override string GetTitle()
        {
            return "SendMessage".Localize();
        }
        
        protected override string GetDefaultText()
        {
            return "Dear_participant____n__n__n__nKind_regards___n__n".Localize(EventDetail.Organizer.Name);
        }

        protected override PickerListItem GetSelectedDropdownItem()
        {
            // Id is the enum value cast to int. FirstOrDefault returns null if no entry has Id 1.
            return Items.FirstOrDefault(it => it.Id == 1);
        }
    }
}
