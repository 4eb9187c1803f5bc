/*
 * Asks the user to confirm, then cancels an event. Prepare stores the event. The toolbar's Confirm
 * raises a popup whose OK button runs ConfirmedCommand and whose Cancel button runs CancelCommand.
 * On OK, ExecuteConfirmedCommand asks IEventBL to cancel the event with the bound Message, marks
 * the held EventDetail Cancelled, shows an info message, and returns the event through
 * CloseCompletionSource before closing. The commands are virtual, so a subclass can replace any
 * step.
 */
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.UI.Menu;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Models.Event.Detail;
using Shared.Models.Enums;

namespace Zenriria.Core.ViewModels.Event.Actions.CancelEvent {
    public class EventDetailCancelViewModel : BaseViewModel, IMvxViewModel<EventDetail, EventDetail> {
        
        //Private members
        private IEventBL _eventBL;
        
        //Private properties
        private EventDetail _eventDetail;
        private string _descriptionLabel;
        private string _message;
        
        //Protected properties
        protected EventDetail EventDetail {
            get => _eventDetail;
            set {
                _eventDetail = value;
                RaisePropertyChanged(nameof(EventDetail));
            }
        }
        
        //Data bindings
        public string DescriptionLabel {
            get => _descriptionLabel;
            set {
                _descriptionLabel = value;
                RaisePropertyChanged(nameof(DescriptionLabel));
            }
        }

        /// <summary>
        /// Bound text sent along with the cancellation; it stays null if the view never writes it.
        /// </summary>
        public string Message {
            get => _message;
            set {
                _message = value;
                RaisePropertyChanged(nameof(Message));
            }
        }

        //Constructor
        public EventDetailCancelViewModel(IEventBL eventBL) {
            _eventBL = eventBL;
        }
        //Methods
        public void Prepare(EventDetail parameter) {
            EventDetail = parameter;
        }

        public override void ViewCreated() {
            base.ViewCreated();
            // Assigned on view creation rather than in Prepare, so it is null until the view
            // exists.
            DescriptionLabel = "EveryParticpantReceivesEmail".Localize();
        }

        public override string GetTitle() {
            return "CancelEvent".Localize();
        }
        
        /// <summary>
        /// The toolbar's Cancel uses the base CloseCommand, not CancelCommand, so it never cancels
        /// CloseCompletionSource from this class.
        /// </summary>
        public override System.Collections.Generic.IList<MenuItem> GetMenuItems() {
            return new System.Collections.Generic.List<MenuItem> {
                new MenuItem {
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    Order = 0,
                    TranslationKey = "Confirm",
                    Command = ConfirmCancelCommand
                },
                new MenuItem {
                    IOSPosition = IOSPosition.Left,
                    Order = 0,
                    TranslationKey = "Cancel",
                    Command = CloseCommand
                }
            };
        }

        /// <summary>
        /// Only raises the popup; nothing is sent to the server until OK triggers ConfirmedCommand.
        /// </summary>
        public virtual IMvxCommand ConfirmCancelCommand {
            get {
                return new MvxCommand(() => {
                    Interaction.Raise(new InteractionAlertModel {
                        Title = "CancelEvent".Localize(),
                        Description = "CancelEventMessage".Localize(),
                        Type = InteractionAlertType.Popup,
                        Buttons = new System.Collections.Generic.List<InteractionButtonModel> {
                            new InteractionButtonModel {
                                Type = InteractionButtonType.Default,
                                Label = "OK".Localize(),
                                Command = ConfirmedCommand
                            },
                            new InteractionButtonModel {
                                Type = InteractionButtonType.Cancel,
                                Label = "Cancel".Localize(),
                                Command = CancelCommand
                            }
                        }
                    });
                });
            }
        }
        
        public virtual IMvxCommand CancelCommand {
            get {
                return new MvxCommand(async () => {
                    // Marks the completion source cancelled, so an awaiting caller sees a
                    // cancelled task instead of a result. The popup's Cancel button also uses this
                    // command, so dismissing the popup closes the whole screen.
                    CloseCompletionSource?.TrySetCanceled();
                    await CloseAsync();
                });
            }
        }

        public virtual IMvxCommand ConfirmedCommand {
            get {
                return new MvxCommand(() => {
                    // Runs ExecuteConfirmedCommand with HandleExceptionAsync passed beside it;
                    // each tap creates a new command and a new task.
                    TaskNotifier = SyterelNotifyTask.Create(ExecuteConfirmedCommand, HandleExceptionAsync);
                });
            }
        }
        
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        
        private async Task ExecuteConfirmedCommand() {
            await _eventBL.CancelEvent(EventDetail, Message);
            // The status changes only after the cancel call returns; if that call throws, the
            // event keeps its old status and the view stays open.
            EventDetail.EventStatus = EventStatus.Cancelled;
            
            Interaction.Raise(new InteractionMessageModel {
                Message = "EventCancelled".Localize() + ". " + "EmailSentToAll".Localize(),
                Type = InterActionMessageType.Info
            });
            
            // Completes with the same EventDetail instance that Prepare stored, now marked
            // Cancelled; TrySetResult ignores a source that is already completed.
            CloseCompletionSource?.TrySetResult(EventDetail);
            await CloseAsync();
        }
    }
}
