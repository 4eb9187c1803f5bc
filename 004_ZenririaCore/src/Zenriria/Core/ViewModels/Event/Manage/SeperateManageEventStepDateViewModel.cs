/*
 * The date step used on its own. It is flagged as separate with the progress bar hidden, so it
 * shows no wizard progress. It chains only to the separate time step, with Cancel on the left and
 * Next on the right. All other date handling comes from ManageEventStepDateViewModel.
 */
using System;
using Zenriria.Core.UI.Style.Button;
using Platform.ICore.Services;
using Platform.ICore.Services.Calendar;
using Shared.BL.Interfaces;
using Shared.Core.Interface;
using Zenriria.Core.Services.Usage;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class SeperateManageEventStepDateViewModel : ManageEventStepDateViewModel
    {
        public SeperateManageEventStepDateViewModel(IEventBL eventBL,
                                                    IUsageService usageService,
                                                    IAccountBL accountBL,
                                                    ICalendarService calendarService,
                                                    INetworkService networkService,
                                                    ILocalSettingsService settingsService)
            : base(eventBL, usageService, accountBL, calendarService, networkService, settingsService)
        {
            // Both flags are set once at construction, before the step is used.
            IsSeperateStep = true;
            ProgressBarHidden = true;
        }

        protected override Type GetNextViewController()
        {
            // Continues to the separate time variant rather than the general wizard flow.
            return typeof(SeperateManageEventStepTimeViewModel);
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Cancel;
        }

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Next;
        }
    }
}
