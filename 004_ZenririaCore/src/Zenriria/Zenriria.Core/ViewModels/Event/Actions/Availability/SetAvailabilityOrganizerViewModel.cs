/*
 * Shows an organizer the availability screen for an event: a row for changing their own
 * availability, shown only when they are also a participant, and a list of the other participants.
 * Prepare hands in the EventDetail, and its setter rebuilds Sections. Tapping a row opens a child
 * screen with a SetAvailabilityParameter. A non-null EventDetail coming back replaces the current
 * one, rebuilds the sections and completes CloseCompletionSource if one is set.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.Models.Event.Date;
using Shared.BL.Interfaces;
using Shared.Models.Event.Detail;
using Shared.Models.Enums;
using Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Models.View.General;
using Zenriria.Core.Models.Message.Info;

namespace Zenriria.Core.ViewModels.Event.Actions.Availability {
    public class SetAvailabilityOrganizerViewModel : BaseSectionsViewModel<EventSection>, IMvxViewModel<EventDetail, EventDetail> {

        //Private members
        private readonly IAccountBL _accountBL;

        //Private properties
        private EventDetail _eventDetail;

        //Protected properties
        protected EventDetail EventDetail {
            get => _eventDetail;
            // Every assignment rebuilds Sections at once, so assigning in Prepare is what fills
            // the screen.
            set {
                _eventDetail = value;
                InitializeSections();
            }
        }

        //Constructor
        public SetAvailabilityOrganizerViewModel(IAccountBL accountBL) {
            _accountBL = accountBL;
        }

        //Methods
        public override void ViewCreated() {
            base.ViewCreated();
            // bool.ToString() logs the login state as "True" or "False".
            Analyticsservice.LogEvent("event_availability_organizer", "IsLoggedIn",
                _accountBL.HasIdentifier().ToString());
        }

        public void Prepare(EventDetail parameter) {
            EventDetail = parameter;
        }

        //TITLE
        public override string GetTitle() {
            return "Edit_availability".Localize();
        }

        //SECTIONS
        public override void InitializeSections() {
            var sections = new ObservableCollection<EventSection>();

            // Both flags must hold. An organizer who is not a participant sees only the
            // participant list.
            if (EventDetail.IsOrganizer && EventDetail.IsParticipant) {
                sections.Add(GetOrganizerSection());
            }

            // Always added, even when GetParticipantsSection returns an empty section with no
            // header.
            sections.Add(GetParticipantsSection());

            Sections = sections;
        }

        public IMvxCommand<EventParticipant> ParticipantSelectedCommand {
            get {
                // Each read of the property builds a new command. The lambda awaits the child
                // screen's returned EventDetail.
                return new MvxCommand<EventParticipant>(async (participant) => {
                    var result = await NavigateAsync<SetAvailabilityForParticipantViewModel,
                        SetAvailabilityParameter, EventDetail>(new SetAvailabilityParameter {
                            EventDetail = EventDetail,
                            EventParticipant = participant
                        });

                    // A null result leaves the current detail and sections as they were.
                    // TrySetResult does not throw if the source was already completed.
                    if (result != null) {
                        EventDetail = result;
                        InitializeSections();
                        CloseCompletionSource?.TrySetResult(result);
                    }
                });
            }
        }

        public IMvxCommand ChangeOwnAvailabilityCommand {
            get { return new MvxCommand(ChangeOwnAvailability); }
        }

        public EventSection GetOrganizerSection() {
            return new EventSection {
                Rows = new List<Row> {
                    new DefaultRow {
                        Title = "ChangeOwnAvailability".Localize(), 
                        Identifier = "own_availability",
                        ClickCommand = ChangeOwnAvailabilityCommand
                    }
                }
            };
        }

        public EventSection GetParticipantsSection() {
            var section = new EventSection();

            // With null or no participants, the section comes back with neither header nor rows.
            if (EventDetail.Participants == null || !EventDetail.Participants.Any()) {
                return section;
            }

            section.Header = "Participants".Localize();

            // Organizers are left out of the list. Data carries the participant on the row next to
            // the click command.
            foreach (var participant in EventDetail.Participants.Where(it => !it.IsOrganizer)) {
                section.Rows.Add(new EventParticipantModel(participant, EventDetail) {
                    ClickCommand = ParticipantSelectedCommand,
                    Identifier = "participant_availability",
                    Data = participant
                });
            }

            return section;
        }

        //ON CLOSE 
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        //ACTIONS
        async void ChangeOwnAvailability() {
            // Any stops at the first date on which the first participant flagged IsOrganizer may
            // answer Yes. The status from the out parameter is not read. With two dates where only
            // the second allows it, the first returns false and the second returns true, so
            // navigation proceeds.
            if (EventDetail.Dates.Any((EventDate date) => {
                var status = default(UpdateResponseStatus);
                return date.CanUpdateResponse(EventDetail, EventDetail.Participants.FirstOrDefault(it => it.IsOrganizer),
                    EventScore.Yes, out status);
            })) {
                Analyticsservice.LogEvent("action_click_availability_organizer", "IsLoggedIn",
                    _accountBL.HasIdentifier().ToString());
                // Only EventDetail is passed, with no participant, unlike the per-participant
                // screen.
                var result = await NavigateAsync<SetDateAvailabilityViewModel, SetAvailabilityParameter,
                    EventDetail>(new SetAvailabilityParameter {
                        EventDetail = EventDetail
                    });
                if (result != null) {
                    EventDetail = result;
                    InitializeSections();
                    CloseCompletionSource?.TrySetResult(result);
                }
            }
            else {
                // Reached when no date accepts a Yes from the organizer, including when Dates is
                // empty.
                Interaction.Raise(new InteractionMessageModel {
                    Type = InterActionMessageType.Error,
                    Message = "SubscribeAllDatesAreFull".Localize()
                });
            }
        }
    }
}
