/*
 * Adapts the event preview step to stand alone: it passes every dependency to the base view model,
 * flags itself as a separate step with the progress bar hidden, gives no next view controller
 * type, and offers Cancel and Save buttons.
 */
using System;
using Zenriria.Core.UI.Style.Button;
using Shared.BL.Interfaces;
using Zenriria.Core.Services.Usage;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class SeperateManageEventStepPreviewViewModel:ManageEventStepPreviewViewModel
    {
   
        public SeperateManageEventStepPreviewViewModel(IEventBL eventBL,IUsageService usageService,IAccountBL accountBL,IEventCoverBL eventCoverBL, Shared.Core.Interface.ILocalSettingsService settingsService):base(eventBL,usageService,accountBL,eventCoverBL, settingsService)
        {
            // Both flags are set after the base constructor has run, so any logic in that
            // constructor still sees their earlier values.
            IsSeperateStep = true;
            ProgressBarHidden = true;
        }

        protected override Type GetNextViewController()
        {
            return null;
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Cancel;
        }
        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Save;
        }
    }
}
