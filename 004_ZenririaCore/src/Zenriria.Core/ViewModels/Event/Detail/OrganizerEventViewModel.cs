/*
 * Shows an event to its organizer, loaded by the key given to Init, and supplies the organizer's
 * actions: closing, setting availability, sharing, changing, cancelling and deleting. Most actions
 * are commands that raise Interaction popups or navigate to other screens, and they all read the
 * same loaded EventDetail. Users without an account identifier are prompted to register, prefilled
 * with the organizer's email and name, both when the view appears and when they press Close.
 * Cancelling or deleting reports a ShouldRefreshResult of true through CloseCompletionSource,
 * provided one has been assigned.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Services;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.ViewModels.Account;
using Zenriria.Core.ViewModels.Account.Parameters;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Models.Event.Detail;
using Shared.Models.Event.Update;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Services.Platform;
using Zenriria.Core.ViewModels.Event.Actions.CancelEvent;
using MessageModel = Zenriria.Core.Models.Message.InteractionModel;
using Zenriria.Core.ViewModels.Events;
using Microsoft.AppCenter.Crashes;

namespace Zenriria.Core.ViewModels.Event.Detail
{
    /// <summary>
    /// In this class the refresh result is set only through CloseCompletionSource, by
    /// CancelEventCommand and DeleteEvent.
    /// </summary>
    public class OrganizerEventViewModel : EventViewModel,
        IMvxViewModel<string, ShouldRefreshResult>,
        IMvxViewModelResult<ShouldRefreshResult>
    {
        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            if (!_accountBL.HasIdentifier())
            {
                // the prompt names the organizer's address: once the event is loaded
                await Task.WhenAny(TaskNotifier.Task);
                // Task.WhenAny above does not rethrow a failed load, so this alert still appears
                // after a failed load. In that case the description gets a null address.
                Mvx.IoCProvider.Resolve<IDialogService>()
                    .Alert
                    (
                        "ContinueManageAppointment".Localize(),
                        "ContinueManageAppointmentDescription".Localize(EventDetail?.Organizer?.Emailaddress),
                        "CreateAccount".Localize(),
                        "MaybeLater".Localize(),
                        async () => {
                            await NavigateAsync<RegisterViewModel, RegisterParameter>(new ()
                            {
                                Email = EventDetail?.Organizer?.Emailaddress,
                                Name = EventDetail?.Organizer?.Name
                            });
                        }
                    );
            }
        }

        public IMvxCommand CloseBtnCommand
        {
            get
            => new MvxCommand(async () => 
            {
                // The catch covers resolving and showing the dialog, or starting CloseCommand. The
                // async callback runs later, outside this try.
                try
                {
                    if(_accountBL.HasIdentifier())
                    {
                        CloseCommand?.Execute();
                    } else
                    {
                        Mvx.IoCProvider.Resolve<IDialogService>()?.Alert
                        (
                            "ContinueManageAppointment".Localize(),
                            "ContinueManageAppointmentDescriptionClose".Localize(
                                EventDetail.Organizer.Emailaddress),
                            "CreateAccount".Localize(),
                            "MaybeLater".Localize(),
                            async (value) => 
                            {
                                // A true answer opens registration prefilled from the organizer.
                                // Any other answer runs CloseCommand, which a subclass may
                                // override.
                                if (value)
                                {
                                    await NavigateAsync<RegisterViewModel, RegisterParameter>(new ()
                                    {
                                        Email = EventDetail?.Organizer?.Emailaddress,
                                        Name = EventDetail?.Organizer?.Name
                                    });
                                }
                                else
                                {
                                    CloseCommand?.Execute();
                                }
                            }
                        );
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }, null);
        }

        /// <summary>
        /// Appends Close, bound to CloseBtnCommand, after whatever items the base menu returns.
        /// </summary>
        public override IList<MenuItem> GetMenuItems()
        {
            IList<MenuItem> menuItems = base.GetMenuItems();

           menuItems.Add(new MenuItem(){
                Command = CloseBtnCommand,
                TranslationKey = "Close",
                IOSPosition = IOSPosition.Left
            });

            return menuItems;
        }

        public OrganizerEventViewModel(IEventBL eventBL, 
            IUsageService usageService,
            IAccountBL accountBL) : base(eventBL, usageService, accountBL)
        { }

        /// <summary>
        /// A null or empty key leaves the previously stored _key unchanged, so GetEvent keeps using
        /// the earlier key.
        /// </summary>
        public void Init(string character, string key)
        {
            if (!string.IsNullOrEmpty(key))
            {
                _key = key;
            }
        }

        /// <summary>
        /// Fetches through the organizer-specific call, using the _key last stored by Init.
        /// </summary>
        public override async Task<EventDetail> GetEvent()
        => await _eventBL.GetOrganizerEvent(_key);

        public override IMvxCommand SetAvailabilityCommand
        {
            get
            => new MvxCommand(async () =>
            {
                // The IsLoggedIn value comes from bool.ToString, so it is "True" or "False".
                Analyticsservice.LogEvent(
                    "action_click_change_availability",
                    "IsLoggedIn",
                    _accountBL.HasIdentifier().ToString());

                var eventParticipants = EventDetail.Participants;
                // Both target screens get EventDetail.Copy() rather than EventDetail itself.
                var eventCopy = EventDetail.Copy();
                // Exactly one participant who is the organizer selects the date availability
                // screen. For example, [organizer] goes there, while [organizer, guest] or a lone
                // non-organizer goes to SetAvailabilityOrganizerViewModel. An empty list has a
                // Count of 0, so First is never called on it.
                if (eventParticipants.Count() == 1 && eventParticipants.First().IsOrganizer)
                {
                    await NavigateAsync<SetDateAvailabilityViewModel, Actions.Availability.Parameters.SetAvailabilityParameter>(new Actions.Availability.Parameters.SetAvailabilityParameter { EventDetail = eventCopy });
                } else
                {
                    await NavigateAsync<SetAvailabilityOrganizerViewModel, EventDetail>(eventCopy);
                }
            }, null);
        }

        public override IMvxCommand ManageCommand
        {
            get
            => new MvxCommand(() =>
            {
                // Options are added in display order. Share, change and cancel come first, and
                // only when CanManage is true; delete and a Cancel button follow whenever an event
                // is loaded. With CanManage false the sheet shows just delete and Cancel.
                var menuItems = new List<Models.Message.InteractionButtonModel>();

                if(EventDetail != null)
                {
                    if(EventDetail.CanManage)
                    {
                        menuItems.Add(new Models.Message.InteractionButtonModel
                        {
                            Label = "Share_event".Localize(),
                            Command = ShareCommand
                        });

                        menuItems.Add(new Models.Message.InteractionButtonModel
                        {
                            Label = "ChangeEvent".Localize(),
                            Command = ChangeEventCommand
                        });

                        menuItems.Add(new Models.Message.InteractionButtonModel
                        {
                            Label = "CancelEvent".Localize(),
                            Command = CancelEventCommand
                        });
                    }

                    menuItems.Add(new Models.Message.InteractionButtonModel
                    {
                        Label = "DeleteEvent".Localize(),
                        Command = DeleteEventCommand
                    });

                    menuItems.Add(new Models.Message.InteractionButtonModel()
                    {
                        Label = "Cancel".Localize(),
                        Type = Models.Message.InteractionButtonType.Cancel,
                    });

                    Interaction.Raise((MessageModel) new InteractionAlertModel()
                    {
                        Type = InteractionAlertType.Options,
                        Buttons = menuItems
                    });
                } else
                {
                    // Without a loaded event no sheet is shown. An error message with the NoData
                    // text is raised instead.
                    Interaction.Raise((MessageModel) new Models.Message.Info.InteractionMessageModel
                    {
                        Type = Models.Message.Info.InterActionMessageType.Error,
                        Message = "NoData".Localize()
                    });
                }
            },
                null);
        }

        public virtual IMvxCommand DeleteEventCommand
        {
            get
            => new MvxCommand(() =>
            {
                // Only the Remove button carries a command, and it hands off to
                // ConfirmedDeleteEventCommand, so the delete runs only after this confirmation.
                Interaction.Raise((MessageModel) new InteractionAlertModel()
                {
                    Title = "Delete_Event".Localize(),
                    Description = "DeleteEventMessage".Localize(),
                    Type = InteractionAlertType.Popup,
                    Buttons = new List<InteractionButtonModel>()
                    {
                        new ()
                        {
                            Type = Models.Message.InteractionButtonType.Destructive,
                            Label = "Remove".Localize(),
                            Command = ConfirmedDeleteEventCommand
                        },
                        new ()
                        {
                            Type = Models.Message.InteractionButtonType.Cancel,
                            Label = "Cancel".Localize()
                        }
                    }
                });
            },
                null);
        }

        public virtual IMvxCommand ConfirmedDeleteEventCommand
        {
            get
            => new MvxCommand(() =>
            {
                // DeleteEvent is wrapped with HandleExceptionAsync through
                // SyterelNotifyTask.Create and kept in TaskNotifier instead of being awaited.
                TaskNotifier = SyterelNotifyTask.Create(DeleteEvent, HandleExceptionAsync);
            },
                null);
        }

        public virtual IMvxCommand CancelEventCommand
        {
            get
            => new MvxCommand(async () =>
            {
                // Passes a copy and waits for the cancel screen's EventDetail result. A null
                // result, or one with IsCancelled false, changes nothing. Unlike after a delete,
                // this view is not closed here.
                var result = await NavigateAsync<EventDetailCancelViewModel, EventDetail, EventDetail>(EventDetail.Copy());
                if (result != null && result.IsCancelled)
                {
                    CloseCompletionSource?.TrySetResult(new ShouldRefreshResult(true));
                }
            },
                null);
        }

        /// <summary>
        /// Optional and settable from outside; when it is null, the refresh results are dropped.
        /// TrySetResult sets the result once and returns false on later calls, so cancelling and
        /// then deleting does not throw.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        private async Task DeleteEvent()
        {
            // The refresh result is set only after the delete call succeeds, and the view closes
            // last. If the delete throws, neither of the later steps runs.
            await _eventBL.DeleteEvent(EventDetail);
            CloseCompletionSource?.TrySetResult(new ShouldRefreshResult(true));
            await CloseAsync();
        }
    }
}
