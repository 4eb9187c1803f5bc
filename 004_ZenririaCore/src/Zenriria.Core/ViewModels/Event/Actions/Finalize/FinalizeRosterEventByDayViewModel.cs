/*
 * Runs a roster wizard that handles one date of an event per screen and chains one screen for each
 * following date. Prepare takes the date and event from an EventDateWizard. InitializeSections
 * groups participants into Yes, Maybe, No and not-responded sections of checkbox rows. Toggling a
 * row adds or removes an EventDateAvailability for that participant on the current date. On every
 * date but the last, Next opens NextFinalizeRosterEventViewModel for the following date and
 * replaces EventDetail with the detail that step returns, so changes from later dates carry back.
 * The last date shows Save instead.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Models.View.Roster;
using Zenriria.Core.UI.Style.Button;
using Mobile.Core.Extensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Business.Roster;
using Shared.Core.Extensions;
using Shared.CS.SAL.Controllers;
using Shared.Models.Enums;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Shared.Models.Roster;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenriria.Core.ViewModels.Event.Actions.Finalize
{
    /// <summary>
    /// Has the same behaviour under a separate type, and is the navigation target for each date
    /// after the first.
    /// </summary>
    public class NextFinalizeRosterEventViewModel : FinalizeRosterEventViewModel
    {
        public NextFinalizeRosterEventViewModel(IEventBL eventBL, IAccountBL accountBL) : base(eventBL, accountBL) { }
    }

    /// <summary>
    /// Prepare must run first, since every property and section builder here reads EventDate or
    /// EventDetail.
    /// </summary>
    public class FinalizeRosterEventViewModel : FinalizeEventBaseViewModel, IMvxViewModel<EventDateWizard, EventDetail>
    {
        public FinalizeRosterEventViewModel(IEventBL eventBL, IAccountBL accountBL) : base(eventBL, accountBL) {}

        /// <summary>
        /// EventDateModel is rebuilt from both values, so it reflects the date and event passed in.
        /// </summary>
        public void Prepare(EventDateWizard parameter)
        {
            EventDate = parameter.EventDate;
            EventDetail = parameter.EventDetail;

            EventDateModel = new EventDateModel(EventDetail, EventDate);
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            Analyticsservice.LogEvent("event_roster_date", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
        }

        public EventDateModel EventDateModel { get; set; }

        public EventDate EventDate { get; set; }

        public bool HasNextDate
        {
            // True while Dates.Next returns a date after the current one; RightCommand and
            // GetRightButtonType both depend on it.
            get => EventDetail.Dates.Next(EventDate) != null;
        }

        public override string GetTitle() => "ToSchedule".Localize();

        public override void InitializeSections()
        {
            // The base sections are replaced below, so only the base call's side effects remain.
            base.InitializeSections();

            var sections = new List<EventSection>();

            // Sections come in the fixed order Yes, Maybe, No, then not responded, and empty
            // groups are skipped. Responses of only Yes and No give two sections.
            if (EventDate.Responses.Any(it => it.ScoreEnum == EventScore.Yes))
            {
                sections.Add(GetResponseSection(EventScore.Yes));
            }

            if (EventDate.Responses.Any(it => it.ScoreEnum == EventScore.Maybe))
            {
                sections.Add(GetResponseSection(EventScore.Maybe));
            }

            if (EventDate.Responses.Any(it => it.ScoreEnum == EventScore.No))
            {
                sections.Add(GetResponseSection(EventScore.No));
            }

            // The not-responded section appears only when IsNewForParticipants yields someone for
            // this date.
            if (EventDate.IsNewForParticipants(EventDetail.Participants).Any())
            {
                sections.Add(GetNotRespondedSection());
            }

            Sections = sections;
        }



        public EventSection GetResponseSection(EventScore score)
        {
            var section = new FinalizeRosterEventSection()
            {
                HasFooterLine = true,
            };

            // Each of the three scores used above gets its own header text, colour and identifier.
            // A score outside these cases would leave them unset.
            switch (score)
            {
                case EventScore.Maybe:
                    {
                        section.Header = "2753".ToHex();
                        section.HeaderTextColor = "f5a623".ToColor();
                        section.Identifier = "Maybe";
                        break;
                    }
                case EventScore.Yes:
                    {
                        section.Header = "2714".ToHex();
                        section.HeaderTextColor = "47d074".ToColor();
                        section.Identifier = "Yes";
                        break;
                    }
                case EventScore.No:
                    {
                        section.Header = "274c".ToHex();
                        section.HeaderTextColor = "e64a4a".ToColor();
                        section.Identifier = "No";
                        break;
                    }
            }

            // A row starts checked when the participant already has an availability on this date.
            section.Rows.AddRange(EventDate.Responses.Where(x => x.ScoreEnum == score).Select(x => new FinalizeRosterCheckboxModel(x.Participant)
            {
                ClickCommand = SelectedCommand,
                Rostered = EventDate.Availabilities.Any(v => v.ParticipantId == x.ParticipantId),
            }));

            return section;
        }

        public EventSection GetNotRespondedSection()
        {
            var section = new EventSection()
            {
                Header = "Not_responded".Localize(),
                HasFooterLine = true,
            };

            // Here the match is on the participant's own Id, since these rows have no response
            // entry.
            section.Rows.AddRange(EventDetail.GetNotRespondedParticipants(EventDate).Select(x => new FinalizeRosterCheckboxModel(x)
            {
                ClickCommand = SelectedCommand,
                Rostered = EventDate.Availabilities.Any(v => v.ParticipantId == x.Id),
            }));

            return section;
        }

        public IMvxCommand<FinalizeRosterCheckboxModel> SelectedCommand
        {
            // The flag flips first, and the availability list is then brought in line with it. A
            // check adds one entry, and an uncheck removes every entry for that participant,
            // including any duplicates.
            get => new MvxCommand<FinalizeRosterCheckboxModel>(s =>
           {
               s.Rostered = !s.Rostered;

               if (s.Rostered)
               {
                   EventDate.Availabilities.Add(new EventDateAvailability()
                   {
                       ParticipantId = s.EventParticipant.Id,
                   });
               }
               else
               {
                   EventDate.Availabilities.RemoveAll(x => x.ParticipantId == s.EventParticipant.Id);
               }
           });
        }

        public override WizardButtonType GetRightButtonType()
        {
            // On the last date, for example the third of three, the button is Save; on earlier
            // dates it is Next.
            if (!HasNextDate)
            {
                return WizardButtonType.Save;
            }
            else
            {
                return WizardButtonType.Next;
            }
        }

        public override IMvxCommand RightCommand
        {
            get => HasNextDate ? NextCommand : SaveCommand;
        }

        public override WizardButtonType GetLeftButtonType()
        {
            // Only the first date offers Cancel; every later date offers Previous, and LeftCommand
            // follows the same choice.
            return EventDetail.Dates.FirstOrDefault() == EventDate ?
                 WizardButtonType.Cancel :
                 WizardButtonType.Previous;
        }

        public override IMvxCommand LeftCommand
        {
            get => GetLeftButtonType() == WizardButtonType.Previous ? PreviousCommand : CancelCommand;
        }

        /// <summary>
        /// The third of four dates is reported as step 3 of 4. A date missing from Dates would give
        /// IndexOf -1 and so step 0.
        /// </summary>
        protected override int GetCurrentStepNumber() => EventDetail.Dates.IndexOf(EventDate) + 1;

        public IMvxCommand NextCommand
        {
            get => new MvxCommand(async () =>
            {
                // The next screen receives the same EventDetail together with the date that
                // follows the current one.
                var wizardResult = await NavigateAsync<NextFinalizeRosterEventViewModel, EventDateWizard, EventDetail>(new EventDateWizard(EventDetail, EventDetail.Dates.Next(EventDate)));

                EventDetail = wizardResult;
            });
        }

        protected override int GetTotalStepNumbers() => EventDetail.Dates.Count();
    }
}
