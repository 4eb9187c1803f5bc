/*
 * The category step used on its own rather than inside the full wizard. It keeps the base step's
 * category loading, selection and validation. It is flagged as a separate step with the progress
 * bar hidden, has no next step, and shows Cancel on the left and Save on the right.
 */
using System;
using Zenriria.Core.UI.Style.Button;
using Shared.BL.Interfaces;
using Shared.Core.Interface;
using Zenriria.Core.Services.Usage;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class SeperateManageEventStepCategoryViewModel : ManageEventStepCategoryViewModel
    {
        public SeperateManageEventStepCategoryViewModel(IEventBL eventBL,
                                                        IUsageService usageService,
                                                        IAccountBL accountBL,
                                                        IEventCategoryBL eventCategoryBL,
                                                        ILocalSettingsService settingsService)
             : base(eventBL, usageService, accountBL, eventCategoryBL, settingsService)
        {
            // Set in the constructor, so the flags hold before Initialize runs.
            IsSeperateStep = true;
            ProgressBarHidden = true;
        }

        protected override Type GetNextViewController()
        {
            // Null means no next step is named after this one.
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
