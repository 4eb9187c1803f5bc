/*
 * Lets an organizer edit one participant's availability for an event's dates and save it. Prepare
 * receives the event and the participant, and setting the participant rebuilds the sections: a
 * warning row, then one row per date returned by SetAvailabilityDatesWithParticipant. Saving runs
 * SetAvailabilityByOrganizer through a notify task, which hands the updated event to
 * CloseCompletionSource, closes the stack and shows a confirmation. Subscription events get their
 * own title and row type, and those rows can raise info messages through SendMessageCommand.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Models.Event.Detail;
using Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.View.Event.EditAvailability;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.Util.Presentation;
using Shared.Models.Enums;


namespace Zenriria.Core.ViewModels.Event.Actions.Availability {
    public class SetAvailabilityForParticipantViewModel : BaseSectionsViewModel<EventSection>, IMvxViewModel<SetAvailabilityParameter, EventDetail> {
        
        //Private members
        private readonly IEventBL _eventBL;
        private readonly IAccountBL _accountBL;

        //Private properties
        private EventDetail _eventDetail;
        private EventParticipant _eventParticipant;
        
        //Protected properties
        protected EventDetail EventDetail {
            get => _eventDetail;
            set {
                _eventDetail = value;
                RaisePropertyChanged(nameof(EventDetail));
            }
        }

        protected EventParticipant EventParticipant {
            get => _eventParticipant;
            set {
                _eventParticipant = value;
                RaisePropertyChanged(nameof(EventParticipant));
                // Rebuilds every section on each assignment, so anything the sections read must
                // already be in place before this setter runs.
                InitializeSections();
            }
        }
        
        //Constructor
        public SetAvailabilityForParticipantViewModel(IEventBL eventBL, IAccountBL accountBL) {
            _eventBL = eventBL;
            _accountBL = accountBL;
        }
        
        //Methods
        public override void ViewCreated() {
            base.ViewCreated();
            // Logs whether the account has an identifier, as the string form of a bool ("True" or
            // "False").
            Analyticsservice.LogEvent("event_availability_for_participant_by_organizer", "IsLoggedIn",
                _accountBL.HasIdentifier().ToString());
        }
        
        //Toolbar
        public override IList<MenuItem> GetMenuItems() {
            // Cancel sits on the left on iOS and has no Android position set; Save sits on the
            // right on iOS and in the default Android slot.
            return new List<MenuItem> {
                new MenuItem {
                    IOSPosition = IOSPosition.Left,
                    Command = CancelCommand,
                    Order = 0,
                    Enabled = true,
                    TranslationKey = "Cancel"
                },
                new MenuItem {
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    Command = SaveCommand,
                    Order = 0,
                    Enabled = true,
                    TranslationKey = "Save"
                }
            };
        }


        //TITLE
        public override string GetTitle() {
            // Reads EventDetail, so it depends on Prepare having run; every event type other than
            // Subscription shares the availability title.
            return EventDetail.EventType != EventType.Subscription
                ? "Edit_availability".Localize()
                : "EditSubscription".Localize();
        }


        //LOAD
        public void Prepare(SetAvailabilityParameter parameter) {
            EventDetail = parameter.EventDetail;
            // Order matters: this setter calls InitializeSections, which reads EventDetail, so
            // EventDetail must be assigned on the line before.
            EventParticipant = parameter.EventParticipant;
        }


        //ON CLOSE
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }


        //COMMANDS
        public IMvxCommand CancelCommand {
            get {
                // Closes the view without touching CloseCompletionSource; in this class only the
                // save path sets its result.
                return new MvxCommand(async () => {
                    await CloseAsync();
                });
            }
        }

        public IMvxCommand SaveCommand {
            get {
                return new MvxCommand(() => {
                    // Wraps SetAvailabilityByOrganizer together with HandleExceptionAsync and
                    // stores the task in TaskNotifier; each access of the property builds a new
                    // command, and each tap starts a new task.
                    TaskNotifier = SyterelNotifyTask.Create(SetAvailabilityByOrganizer, HandleExceptionAsync);
                });
            }
        }


        //SECTIONS
        public override void InitializeSections() {
            base.InitializeSections();
            // The warning section always comes first and the dates section second; the whole
            // collection is replaced rather than edited in place.
            Sections = new ObservableCollection<EventSection> {
                GetWarningSection(),
                GetDatesSection()
            };
        }

        public EventSection GetWarningSection() {
            return new EventSection {
                Rows = new List<Row> {
                    
                     new EventMessageModel("", $"{"WarningChangeAvailabilityFormal".Localize(EventParticipant.Name)} {"NotifyParticipantByEmail".Localize()}") {
                         EventMessageType = EventMessageType.Warning
                     }
                }
            };
        }
        
        public EventSection GetDatesSection() {
            var section = new EventSection {
                Header = "AreYouAvailable".Localize(),
            };
            
            var dates = EventDetail.SetAvailabilityDatesWithParticipant(EventParticipant);
            
            // With no dates, a single error row naming the participant takes the place of all date
            // rows.
            if (dates.Any()) {
                if (EventDetail.EventType == EventType.Subscription) {
                    // Only subscription rows receive SendMessageCommand, and each row reads a
                    // fresh command instance from the property.
                    section.Rows.AddRange( dates.Select(x => new SubscriptionEditAvailabilityForParticipantModel(EventDetail, x, EventParticipant) {
                        SendMessageCommand = SendMessageCommand
                    }) );
                }
                else {
                    section.Rows.AddRange( dates.Select(x => new DefaultEditAvailabilityForParticipantModel(EventDetail, x, EventParticipant)));
                }
            }
            else {
                section.Rows.Add(new EventMessageModel("", "SubscribeAllDatesAreFull".Localize(EventParticipant.Name)) {
                    EventMessageType = EventMessageType.Error
                });
            }
            return section;
        }

        public MvxCommand<TypeOfMessage> SendMessageCommand {
            get {
                // Maps the row's message type to text. For MaxParticipant, a MaxPerParticipant of
                // 2 passes "2" to Localize. Any type not listed keeps the empty string but still
                // raises the message.
                return new MvxCommand<TypeOfMessage>((type) => {
                    
                    var text = "";
                    
                    switch (type) {
                        case TypeOfMessage.MaxDate:
                            text = "TestMaxDate";
                            break;
                        case TypeOfMessage.MaxParticipant:
                            text = "OneDatePerParticipant".Localize(EventDetail.MaxPerParticipant.ToString());
                            break;
                    }

                    // The same text fills both Field and Message.
                    Interaction.Raise(new InteractionMessageModel {
                        Type = InterActionMessageType.Info,
                        Field = text,
                        Message = text,
                    });
                });
            }
        }
        
        private async Task SetAvailabilityByOrganizer() {
            // If this call throws, the analytics event, the result, the close and the message that
            // follow are all skipped.
            var eventDetail = await _eventBL.SetParticipantAvailabilityByOrganizer(EventDetail, EventParticipant);
            
            Analyticsservice.LogEvent("action_click_availability_for_participant_by_organizer", "IsLoggedIn",
                _accountBL.HasIdentifier().ToString());
            
            // The null check covers callers that set no completion source; TrySetResult leaves an
            // already completed source unchanged.
            CloseCompletionSource?.TrySetResult(eventDetail);
            // Closes the whole stack rather than just this view, and only afterwards raises the
            // confirmation.
            await ChangePresentationAsync(new CloseStackPresentationHint());
            
            Interaction.Raise(new InteractionMessageModel {
                Type = InterActionMessageType.Info,
                Message = "AvailabilitySetByOrganizer".Localize()
            });
        }
    }
}
