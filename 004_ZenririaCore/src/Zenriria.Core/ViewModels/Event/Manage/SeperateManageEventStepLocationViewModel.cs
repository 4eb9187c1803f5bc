/*
 * Reuses the location step as a stand-alone screen. The constructor marks it as a separate step
 * and hides the progress bar. No next screen is returned, and the wizard buttons become Cancel and
 * Save.
 */
using System;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using Shared.BL.Interfaces;
using Shared.Core.Interface;

namespace Zenriria.Core.ViewModels.Event.Manage
{
	public class SeperateManageEventStepLocationViewModel: ManageEventStepLocationViewModel
	{
		public SeperateManageEventStepLocationViewModel(
			IEventBL eventBL, 
			IUsageService usageService, 
			IAccountBL accountBL, 
			ILocationBL locationBL,
			ILocalSettingsService settingsService
		) : base(eventBL, usageService, accountBL, locationBL, settingsService)
		{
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
