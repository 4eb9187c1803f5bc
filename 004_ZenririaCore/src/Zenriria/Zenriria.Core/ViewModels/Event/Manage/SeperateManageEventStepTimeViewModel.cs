/*
 * Presents the event time step as its own screen rather than as part of the wizard sequence. The
 * constructor passes all services to the base unchanged and then sets two flags. The overrides
 * give no next view type and a Previous and Save button pair.
 */
using System;
using Zenriria.Core.Models.View.Agenda;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Participant;
using Platform.ICore;
using Platform.ICore.Services.Calendar;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Event.Date;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class SeperateManageEventStepTimeViewModel : ManageEventStepTimeViewModel
    {
        public SeperateManageEventStepTimeViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, ICalendarService calendarService, ILocalSettingsService settingsService)
            : base(eventBL, usageService, accountBL, calendarService, settingsService)
        {
            // These run after the base constructor, so they replace whatever values it assigned.
            IsSeperateStep = true;
            ProgressBarHidden = true;
        }
        protected override Type GetNextViewController()
        {
            // No following view type is given; the right button saves instead of advancing.
            return null;
        }
        
        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Previous;
        }

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Save;
        }
    }
}
