/*
 * Shows the first step of a two-step wizard that picks an event's final date and, when the event
 * has several locations, its location. InitializeSections builds a date section from EventDetail,
 * adds a location section only when there are two or more locations, and binds each row to the
 * inherited selection commands. The right command either opens FinalizeEventSendMessageViewModel
 * with EventDetail and passes its returned detail to CloseCompletionSource, runs SaveCommand, or
 * raises a warning. Closing cancels that completion source before the view closes.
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
using Shared.Core.Extensions;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenriria.Core.ViewModels.Event.Actions.Finalize
{
    public class FinalizeEventViewModel : FinalizeEventBaseViewModel
    {
        public FinalizeEventViewModel(IEventBL eventBL, IAccountBL accountBL) : base(eventBL, accountBL)
        {
            ProgressBarHidden = true;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // The logged-in flag is sent as the bool's string form, "True" or "False".
            Analyticsservice.LogEvent("event_final_date", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
        }

        public override string GetTitle() => "SetFinalDate".Localize();

        public override IMvxCommand CloseCommand
        {
            // Each read of the property builds a new command.
            get => new MvxCommand(async () =>
            {
                // Cancelling first lets whoever awaits CloseCompletionSource see a cancellation
                // rather than a result; TrySetCanceled does nothing if the source is already
                // completed, and the null check covers a missing source.
                CloseCompletionSource?.TrySetCanceled();

                await CloseAsync();
            });
        }

        public override void InitializeSections()
        {
            var sections = new List<EventSection>()
            {
                GetWhenSection()
            };

            // A single location is marked Picked automatically and gets no section of its own, so
            // one location gives [when] and three give [when, where].
            if (EventDetail.HasLocations)
            {
                if (EventDetail.Locations.Count() == 1)
                {
                    EventDetail.Locations.First().Picked = true;
                }
                else
                {
                    sections.Add(GetWhereSection());
                }
            }

            Sections = sections;
        }

        public EventSection GetWhenSection()
        {
            // The footer line is drawn only when more than one location exists, which is exactly
            // when a location section follows this one.
            var section = new EventSection()
            {
                Header = "WhichDateIsBest".Localize(),
                HasFooterLine = EventDetail.Locations.Count() > 1,
            };

            // Each date becomes a Pick row whose selected state starts from the date's Picked
            // flag.
            section.Rows.AddRange(EventDetail.Dates.Select(x => new EventDateModel(EventDetail, x, ActionButtonType.Pick)
            {
                ActionButtonSelected = x.Picked,
                ActionCommand = DateSelectionCommand,
            }));

            return section;
        }

        public EventSection GetWhereSection()
        {
            var section = new EventSection()
            {
                Header = "WhatLocationChoice".Localize()
            };

            section.Rows.AddRange(EventDetail.Locations.Select(x => new EventLocationModel(EventDetail, x, ActionButtonType.Pick)
            {
                ActionButtonSelected = x.Picked,
                ActionCommand = LocationSelectionCommand,
            }));

            return section;
        }

        public override WizardButtonType GetRightButtonType()
        {
            // Next is shown if the event is not in Finalize status, or final dates exist, or final
            // locations exist among two or more locations. For example, a Finalize event with no
            // final dates and one location gets UndoFinalize.
            if (EventDetail.EventStatus != EventStatus.Finalize
                || EventDetail.HasFinalDates
                || (EventDetail.HasFinalLocations && EventDetail.Locations.Count() > 1))
            {
                return WizardButtonType.Next;
            }
            else
            {
                return WizardButtonType.UndoFinalize;
            }
        }

        public override IMvxCommand RightCommand
        {
            get => new MvxCommand(async () =>
            {
                // This branches on FinalDates and status directly rather than on
                // GetRightButtonType, and awaits the send-message step before completing.
                if (EventDetail.FinalDates.Any())
                {
                    var detail = await NavigateAsync<FinalizeEventSendMessageViewModel, EventDetail, EventDetail>(EventDetail);

                    Analyticsservice.LogEvent("action_click_final_date", "IsLoggedIn", _accountBL.HasIdentifier().ToString());

                    // The detail returned by the send-message step becomes this wizard's result;
                    // TrySetResult is ignored if the source has already completed.
                    CloseCompletionSource?.TrySetResult(detail);
                }
                else
                {
                    // With no final dates, an event already in Finalize status runs the inherited
                    // SaveCommand; any other status only shows a warning.
                    if (EventDetail.EventStatus == EventStatus.Finalize)
                    {
                        SaveCommand.Execute();
                    }
                    else
                    {
                        Interaction.Raise(new InteractionMessageModel()
                        {
                            Type = InterActionMessageType.Warning,
                            Message = "Select_one_or_more_dates",
                        });
                    }
                }
            });
        }

        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Cancel;
        }

        public override IMvxCommand LeftCommand
        {
            // The left button is labelled Cancel but runs the inherited PreviousCommand.
            get => PreviousCommand;
        }

        /// <summary>
        /// Together with GetTotalStepNumbers, this reports the screen as step 1 of 2.
        /// </summary>
        protected override int GetCurrentStepNumber() => 1;

        protected override int GetTotalStepNumbers() => 2;

    }
}
