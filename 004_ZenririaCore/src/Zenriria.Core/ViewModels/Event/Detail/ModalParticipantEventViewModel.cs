/*
 * Derives from ParticipantEventViewModel, passing the event, usage and account services to its
 * base constructor and adding no behaviour of its own.
 */
using Zenriria.Core.Services.Usage;
using Shared.BL.Interfaces;

namespace Zenriria.Core.ViewModels.Event.Detail
{
    public class ModalParticipantEventViewModel : ParticipantEventViewModel
    {
        public ModalParticipantEventViewModel(
            IEventBL eventBL,
            IUsageService usageService,
            IAccountBL accountBL) : base(eventBL, usageService, accountBL)
        {
        }
    }
}
