/*
 * Adapts the participants management step to stand alone instead of leading on to another step: it
 * sets two inherited flags when built, names no next view controller, and shows Cancel and Save as
 * its wizard buttons.
 */
using System;
using Zenriria.Core.Manager.Contacts;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using Platform.ICore.Services.Contacts;
using Platform.ICore.Services.OpenApp;
using Shared.BL.Interfaces;
using Shared.Core.Interface;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class SeperateManageEventStepParticipantsViewModel : ManageEventStepParticipantsViewModel
    {
        public SeperateManageEventStepParticipantsViewModel(
            IEventBL eventBL,
            IUsageService usageService,
            IAccountBL accountBL,
            IContactsManager contactsManager,
            IOpenAppService openAppService,
            IContactsService contactService,
            ILocalSettingsService settingsService) : base(eventBL, usageService, accountBL, contactsManager, openAppService, contactService, settingsService)
        {
            // These flags are set after the base constructor has run, so they replace any values
            // the base assigns.
            ProgressBarHidden = true;
            IsSeperateStep = true;
        }

        protected override Type GetNextViewController()
        {
            // A null type means this variant names no following view controller.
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
