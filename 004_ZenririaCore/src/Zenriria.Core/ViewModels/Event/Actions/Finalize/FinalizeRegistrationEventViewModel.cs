/*
 * Shows a one-step wizard for closing dates of an event, listing every date of EventDetail as a
 * Close row in a single section. Each row is bound to the inherited DateSelectionCommand, and its
 * selected state starts from the date's Picked flag. The right button is always CloseDates and
 * runs the inherited SaveCommand directly, with no check that any date was selected. The left
 * button is labelled Cancel but runs PreviousCommand, and the screen reports itself as step 1 of
 * 1.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Types.Email.Create;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.UI.Style.Button;
using Mobile.Core.Extensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.BL.Package;
using Shared.Core.Extensions;
using Shared.Models.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Zenriria.Core.ViewModels.Event.Actions.Finalize
{
    public class FinalizeRegistrationEventViewModel : FinalizeEventBaseViewModel
    {
        public FinalizeRegistrationEventViewModel(IEventBL eventBL, IAccountBL accountBL) : base(eventBL, accountBL)
        {
            ProgressBarHidden = true;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // The logged-in flag is sent as "True" or "False".
            Analyticsservice.LogEvent("event_registration_date", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
        }

        public override string GetTitle() => "CloseDates".Localize();

        public override void InitializeSections()
        {
            var sections = new List<EventSection>()
            {
                GetWhenSection()
            };

            // Locations are never shown here, whatever the event has.
            Sections = sections;
        }

        public EventSection GetWhenSection()
        {
            var section = new EventSection()
            {
                Header = "WhatDayToClose".Localize(),
            };

            // Rows use the Close action type rather than Pick.
            section.Rows.AddRange(EventDetail.Dates.Select(x => new EventDateModel(EventDetail, x, ActionButtonType.Close)
            {
                ActionCommand = DateSelectionCommand,
                ActionButtonSelected = x.Picked,
            }));

            return section;
        }

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.CloseDates;
        }

        public override IMvxCommand RightCommand
        {
            get => SaveCommand;
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Cancel;
        }

        public override IMvxCommand LeftCommand
        {
            get => PreviousCommand;
        }

        protected override int GetCurrentStepNumber() => 1;

        protected override int GetTotalStepNumbers() => 1;

    }
}
