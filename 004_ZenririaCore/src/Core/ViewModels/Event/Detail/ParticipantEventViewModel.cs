/*
 * Runs the event detail screen for an invited participant. It loads the event by the participant
 * key that Init stores in _key, then builds the sections, the options menu and the two wizard
 * buttons according to whether the participant has responded. Each assignment to EventDetail
 * reattaches a known Participant, re-raises HasResponded and rebuilds MenuItems, so every reload
 * through GetEvent refreshes all of these. Editing availability opens SetDateAvailabilityViewModel
 * and reloads the event afterwards. Reminders go through a popup whose buttons pass an
 * AvailabilityReminderType to a confirm command, which stores the reminder and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Detail
{
    public class ParticipantEventViewModel : EventViewModel
    {
        /// <summary>
        /// Backing fields for the wizard buttons; ViewCreated fills them from the virtual
        /// GetLeftButtonType and GetRightButtonType hooks.
        /// </summary>
        private WizardButtonType _leftButtonType;
        private WizardButtonType _rightButtonType;

        public ParticipantEventViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL) : base(
            eventBL, usageService, accountBL)
        {
        }


        /// <summary>
        /// Only a non-empty key replaces _key, so a null or empty key leaves the inherited value in
        /// place for GetEvent.
        /// </summary>
        public void Init(string character, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                _key = key;
            }
        }

        public override async Task<EventDetail> GetEvent()
        {
            return await _eventBL.GetParticipantEvent(_key);
        }

        /// <summary>
        /// Each read builds a new command, and each run builds a new option list from the current
        /// EventDetail, in this order: availability, contact organizer, archive toggle, end
        /// participation, cancel.
        /// </summary>
        public override IMvxCommand ManageCommand => new MvxCommand(() =>
        {
            var buttons = new List<InteractionButtonModel>();

            if (EventDetail.CanEditAvailability)
            {
                // A missing Participant counts as not responded, so the label falls back to
                // "GiveAvailability".
                bool hasResponded = EventDetail.Participant != null && EventDetail.Participant.HasResponded;
                // Only OneDate, MultipleDates and Subscription add an availability button; any
                // other event type adds none even when editing is allowed.
                switch (EventDetail.EventType)
                {
                    case EventType.OneDate:
                    case EventType.MultipleDates:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = (hasResponded ? "SetAvailabilityButtonAgain" : "GiveAvailability").Localize(),
                            Command = SetAvailabilityCommand
                        });

                        break;
                    case EventType.Subscription:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = "EditSubscription".Localize(),
                            Command = SetAvailabilityCommand
                        });
                        break;
                }
            }

            buttons.Add(new InteractionButtonModel
            {
                Label = "SendMessageToOrganizerText".Localize(),
                Command = ContactOrganizerCommand
            });

            buttons.AddRange(new List<InteractionButtonModel>
            {
                new InteractionButtonModel
                {
                    // Archived picks both the label key and the command, so the button text and
                    // its action always match.
                    Label = (EventDetail.Archived
                            ? "UnarchiveH"
                            : "ArchiveH").Localize("Event".Localize()),
                    Command = (EventDetail.Archived ? UnArchiveCommand : ArchiveCommand)
                },
                new InteractionButtonModel
                {
                    Label = "RetreatEvent".Localize(),
                    Command = EndParticipationCommand
                },
                new InteractionButtonModel
                {
                    Label = "Cancel".Localize(),
                    Type = InteractionButtonType.Cancel
                }
            });

            Interaction.Raise(new InteractionAlertModel
            {
                Type = Models.Message.Alert.InteractionAlertType.Options,
                Buttons = buttons
            });
        });

        /// <summary>
        /// The task runs inside a notify task; HandleExceptionAsync receives any exception it
        /// throws.
        /// </summary>
        public override IMvxCommand SetAvailabilityCommand => new MvxCommand(() => TaskNotifier =
            SyterelNotifyTask.Create(SetAvailabilityTask, HandleExceptionAsync));

        private async Task SetAvailabilityTask()
        {
            // When no dates come back, whether null or empty, the user sees the "all dates full"
            // message, and no analytics, navigation or reload happens.
            var userDates = EventDetail.SetAvailabilityDatesWithParticipant(EventDetail.Participant);
            if (userDates == null || !userDates.Any())
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Type = InterActionMessageType.Info,
                    Message = "SubscribeAllDatesAreFull".Localize()
                });

                return;
            }

            Analyticsservice.LogEvent("action_click_change_availability",
                "IsLoggedIn", _accountBL.HasIdentifier().ToString());

            // Passes EventDetail.Copy() instead of the live instance. After navigation returns,
            // the usage counter goes up and the event is fetched again, so the EventDetail setter
            // refreshes HasResponded and the menu.
            await NavigateAsync<SetDateAvailabilityViewModel, SetAvailabilityParameter>(new SetAvailabilityParameter
            {
                EventDetail = EventDetail.Copy()
            });

            _usageService.IncreaseSignificantEventCount(UsageService.EventActionType.SetAvailability);
            EventDetail = await GetEvent();
        }

        /// <summary>
        /// A responded participant gets the base layout. Otherwise the list starts as preview,
        /// invited, what, who, and later inserts at index 1 push earlier ones down. Example: a
        /// completed event with an ad gives preview, ad, completed, invited, what, who, then where
        /// if there are locations, and end-participation last.
        /// </summary>
        public override void InitializeSections()
        {
            if (HasResponded)
            {
                base.InitializeSections();
                return;
            }

            var sections = new ObservableCollection<EventSection>
            {
                GetPreviewSection(),
                GetInvitedSection(),
                GetWhatSection(),
                GetWhoSection()
            };

            if (EventDetail.IsCompleted)
            {
                sections.Insert(1, GetCompletedSection());
            }

            // Plus users never get an ad section, and their RemoveBanner flag is left untouched.
            if (!_plusUser)
            {
                if (!EventDetail.HasSubscription && !RemoveBanner)
                {
                    sections.Insert(1, GetAdsSection(Models.View.Ads.BannerPosition.TopAvailability, true));
                }

                // The flag is cleared even when it just suppressed the banner, so it skips the ad
                // for one build only.
                RemoveBanner = false;
            }

            if (EventDetail.Locations.Any())
            {
                sections.Add(GetWhereSection());
            }

            sections.Add(EndParticipationSection());

            Sections = sections;
        }

        /// <summary>
        /// A single info message row telling the invited user to give availability; only the
        /// not-responded layout uses it.
        /// </summary>
        public EventSection GetInvitedSection()
        {
            return new EventSection
            {
                Rows = new List<Row>
                {
                    new EventMessageModel("Invited".Localize(), "AvailabilityInfoText".Localize())
                    {
                        EventMessageType = EventMessageType.Info
                    }
                }
            };
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            LeftButtonType = GetLeftButtonType();
            RightButtonType = GetRightButtonType();
        }

        /// <summary>
        /// True when there is no event, when availability can't be edited, or when the participant
        /// has responded. A read-only event therefore gets the full responded layout and menus.
        /// </summary>
        public virtual bool HasResponded =>
            EventDetail == null ||
            (EventDetail != null && (!EventDetail.CanEditAvailability ||
                                     EventDetail.Participant?.HasResponded == true));

        public EventParticipant Participant { get; set; }

        protected override EventDetail EventDetail
        {
            get => base.EventDetail;
            set
            {
                // A Participant with Id 0 counts as unset. A non-zero one overrides the
                // participant inside the newly assigned detail.
                if (value != null && Participant != null && Participant.Id != 0)
                {
                    value.Participant = Participant;
                }

                // The base value must be stored first, because HasResponded and GetMenuItems read
                // it right after.
                base.EventDetail = value;

                RaisePropertyChanged(() => HasResponded);
                MenuItems = GetMenuItems();
            }
        }

        public override IList<Zenriria.Core.UI.Menu.MenuItem> GetMenuItems()
        {
            // Returns an empty list rather than null while there is no event or no response, so
            // menu bindings still get a collection.
            if (EventDetail == null || !HasResponded)
            {
                return new List<Zenriria.Core.UI.Menu.MenuItem>();
            }

            return base.GetMenuItems();
        }

        public override bool HasWhoOptions()
        {
            // The who, what and where option menus stay hidden until HasResponded is true, and the
            // base rules then also have to allow them.
            return HasResponded && base.HasWhoOptions();
        }

        public override bool HasWhatOptions()
        {
            return HasResponded && base.HasWhatOptions();
        }


        public override bool HasWhereOptions()
        {
            return HasResponded && base.HasWhereOptions();
        }

        /// <summary>
        /// Built on each call; tapping the row runs EndParticipationCommand, the same action as the
        /// "RetreatEvent" option in ManageCommand.
        /// </summary>
        public EventSection EndParticipationSection()
        {
            return new EventSection
            {
                Header = "DontParticipateInEvent".Localize(),
                Rows =
                {
                    new EventEmptySectionModel
                    {
                        Command = EndParticipationCommand,
                        Texts = new List<EventEmptySectionModelText>
                        {
                            new EventEmptySectionModelText("InvitedNotAttending".Localize(), false),
                            new EventEmptySectionModelText("YouCanEndYourParticipation".Localize(), true),
                            new EventEmptySectionModelText("BeAwareWillNotReceiveUpdates".Localize(), false)
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Virtual hooks read once in ViewCreated; subclasses change the button kinds here and the
        /// commands through LeftButtonCommand and RightButtonCommand.
        /// </summary>
        public virtual WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.RemindMe;
        }

        public virtual WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.SpecifyAvailability;
        }

        public WizardButtonType LeftButtonType
        {
            get => _leftButtonType;
            set
            {
                _leftButtonType = value;
                // Raises change notification on every assignment, even when the value is
                // unchanged.
                RaisePropertyChanged(nameof(LeftButtonType));
            }
        }

        public virtual IMvxCommand LeftButtonCommand => SetAvailabilityReminderCommand;

        public WizardButtonType RightButtonType
        {
            get => _rightButtonType;
            set
            {
                _rightButtonType = value;
                RaisePropertyChanged(nameof(RightButtonType));
            }
        }

        public virtual IMvxCommand RightButtonCommand => SetAvailabilityCommand;

        /// <summary>
        /// Each of the three reminder buttons carries its AvailabilityReminderType in Data and
        /// shares one confirm command. Cancel has no command, so it only dismisses the popup.
        /// </summary>
        public IMvxCommand SetAvailabilityReminderCommand => new MvxCommand(() =>
        {
            Interaction.Raise(new Models.Message.Alert.InteractionAlertModel
            {
                Title = "RemindMeLater".Localize(),
                Description = "RemindMeLaterInfoText".Localize(),
                Type = Models.Message.Alert.InteractionAlertType.Popup,
                Buttons = new List<InteractionButtonModel>
                {
                    new InteractionButtonModel
                    {
                        Label = "RemindMeInAnHour".Localize(),
                        Type = InteractionButtonType.Default,
                        Data = AvailabilityReminderType.HourSpan,
                        Command = SetAvailabilityReminderConfirmedCommand
                    },
                    new InteractionButtonModel
                    {
                        Label = "RemindMeTonight".Localize(),
                        Type = InteractionButtonType.Default,
                        Data = AvailabilityReminderType.Tonight,
                        Command = SetAvailabilityReminderConfirmedCommand
                    },
                    new InteractionButtonModel
                    {
                        Label = "RemindMeTomorrow".Localize(),
                        Type = InteractionButtonType.Default,
                        Data = AvailabilityReminderType.Tomorrow,
                        Command = SetAvailabilityReminderConfirmedCommand
                    },
                    new InteractionButtonModel
                    {
                        Label = "Cancel".Localize(),
                        Type = InteractionButtonType.Cancel
                    }
                }
            });
        });

        /// <summary>
        /// Stores the chosen reminder for the current EventDetail, then closes this screen. If the
        /// call throws, CloseAsync is skipped and the exception goes to HandleExceptionAsync.
        /// </summary>
        public IMvxCommand<AvailabilityReminderType> SetAvailabilityReminderConfirmedCommand =>
            new MvxCommand<AvailabilityReminderType>(s =>
                TaskNotifier = SyterelNotifyTask.Create(async () =>
                {
                    await _eventBL.SetAvailabilityReminder(EventDetail, s);
                    await CloseAsync();
                }, HandleExceptionAsync));
    }
}
