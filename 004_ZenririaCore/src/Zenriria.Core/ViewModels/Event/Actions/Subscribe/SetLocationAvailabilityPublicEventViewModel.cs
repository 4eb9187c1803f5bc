/*
 * Public-event version of the location availability step, which always shows Next. Its Next
 * command opens the identity step and passes that step's EventDetail result to this view model's
 * completion source. The step count is the base count plus one, which makes room for the identity
 * step that follows.
 */
using System;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Actions.Subscribe
{
    public class SetLocationAvailabilityPublicEventViewModel
        : SetLocationAvailabilityViewModel
    {
        public SetLocationAvailabilityPublicEventViewModel(IEventBL eventBL, IAccountBL accountBL)
            : base(eventBL, accountBL)
        {

        }

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Next;
        }

        public override IMvxCommand NextCommand => new MvxCommand(async () =>
        {
            var result = await NavigateAsync<WhoAreYouSetAvailabilityPublicEventViewModel, EventDetail, EventDetail>(EventDetail);
            CloseCompletionSource?.TrySetResult(result);
        });

        protected override int GetTotalStepNumbers()
        {
            return base.GetTotalStepNumbers() + 1;
        }
    }
}
