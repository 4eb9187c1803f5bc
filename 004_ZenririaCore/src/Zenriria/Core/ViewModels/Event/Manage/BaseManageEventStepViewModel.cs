/*
 * Shared base for the steps of an event create/edit wizard. It holds the EventDetail being edited,
 * plus the navigation-bar menu, bottom wizard buttons and alerts that every step uses. The event
 * arrives through Prepare and is handed to the next step by NextCommand. It survives process death
 * as JSON in device Preferences, with only a marker placed in the bundle. Draft, save and delete
 * first disable the navigation bar through an interaction, then call the event business layer,
 * then close the whole navigation stack or re-enable the bar on failure; cancel disables the bar
 * before asking for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Multilingual;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Components.Radio;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.UI.Style.Icon;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.ViewModels.Authenticate.Login;
using Zenriria.Core.ViewModels.Base;
using Zenriria.Core.ViewModels.Event.Detail;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;
using Xamarin.Essentials;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    /// <summary>
    /// Subclasses must supply IsStepValid and the step title and subtitle, and override
    /// GetNextViewController to take part in forward navigation; as
    /// IMvxViewModel&lt;EventDetail&gt; the class receives the event as its navigation parameter.
    /// </summary>
    public abstract class BaseManageEventStepViewModel : BaseStepViewModel,
                                                         IMvxViewModel<EventDetail>
    {
        /// <summary>
        /// Protected so that concrete steps can call the event, usage and account services
        /// directly.
        /// </summary>
        protected readonly IEventBL _eventBL;
        protected readonly IUsageService _usageService;
        protected readonly IAccountBL _accountBL;
        /// <summary>
        /// Used only to remember the organizer key of an event saved while the user has no account
        /// identifier.
        /// </summary>
        private readonly ILocalSettingsService _settingsService;

        /// <summary>
        /// Null until Prepare or a bundle reload sets it; GetMenuItems, GetTitle and the radio
        /// options test for null, while the commands expect it to be set.
        /// </summary>
        private EventDetail _eventDetail;

        private bool _buttonsBottomVisible;
        private IEnumerable<RadioItem> _notifyChangesToParticipantsItems;

        private string _stepTitleLabel;
        private string _stepSubTitleLabel;
        private string _leftButtonLabel;
        private string _rightButtonLabel;

        protected BaseManageEventStepViewModel(IEventBL eventBL,
                                               IUsageService usageService,
                                               IAccountBL accountBL,
                                               ILocalSettingsService settingsService)
        {
            _eventBL = eventBL;
            _usageService = usageService;
            _accountBL = accountBL;
            _settingsService = settingsService;
            // Set through the property so the change notification fires and the bottom buttons
            // start visible.
            ButtonsBottomVisible = true;
        }

        /// <summary>
        /// Called by MvvmCross with the navigation parameter; assigning through the property also
        /// refreshes the navigation buttons.
        /// </summary>
        public void Prepare(EventDetail eventDetail)
        {
            EventDetail = eventDetail;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The bundle only gets a marker, while the whole event goes to Preferences in the
            // "SaveStateToBundle" container under the class name. That key is the same for every
            // subclass, so only one step's saved event exists at a time.
            Preferences.Set(nameof(BaseManageEventStepViewModel), JsonConvert.SerializeObject(EventDetail), "SaveStateToBundle");
            bundle.Data["parameter"] = "X";
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // Without the marker nothing was saved for this instance, so the current EventDetail
            // is kept.
            if (!state.Data.ContainsKey("parameter"))
            {
                return;
            }

            // Goes through Prepare so the same setter and button update run as on first
            // navigation.
            Prepare(JsonConvert.DeserializeObject<EventDetail>(Preferences.Get(nameof(BaseManageEventStepViewModel),
                                                                  string.Empty, "SaveStateToBundle")));

            // Removed right after reading so a later reload without a new save cannot pick up a
            // stale event.
            Preferences.Remove(nameof(BaseManageEventStepViewModel), "SaveStateToBundle");
        }

        /// <summary>
        /// Returns an empty list for a separately opened step, a user without an account
        /// identifier, or a missing event. A new, non-concept event with a title gets Draft and
        /// Cancel. An existing non-concept event gets Save, Delete and Cancel. A concept gets Save,
        /// Delete and Cancel, plus Draft once titled.
        /// </summary>
        public override IList<MenuItem> GetMenuItems()
        {
            var menuItems = new List<MenuItem>();

            if (!IsSeperateStep
                && _accountBL.HasIdentifier()
                && EventDetail != null)
            {
                if (EventDetail.IsCreating || EventDetail.IsConcept)
                {
                    // Draft is offered only once the event has a title.
                    if (!string.IsNullOrEmpty(EventDetail.Title))
                    {
                        menuItems.Add(new MenuItem
                        {
                            IOSPosition = IOSPosition.Right,
                            AndroidPosition = AndroidPosition.Default,
                            Command = DraftCommand,
                            TranslationKey = "Draft".Localize()
                        });
                    }
                }
                if (!EventDetail.IsCreating || EventDetail.IsConcept)
                {
                    menuItems.Add(new MenuItem
                    {
                        IOSPosition = IOSPosition.Right,
                        AndroidPosition = AndroidPosition.Default,
                        Command = SaveCommand,
                        TranslationKey = "Save".Localize()
                    });

                    menuItems.Add(new MenuItem
                    {
                        IOSPosition = IOSPosition.Right,
                        AndroidPosition = AndroidPosition.DropDown,
                        Command = DeleteDraftCommand,
                        TranslationKey = "Delete".Localize()
                    });
                }

                // Cancel is added whenever the outer conditions hold, placed on the left on iOS.
                menuItems.Add(new MenuItem
                {
                    IOSPosition = IOSPosition.Left,
                    AndroidPosition = AndroidPosition.DropDown,
                    Command = CancelCommand,
                    TranslationKey = "Cancel".Localize()
                });
            }

            return menuItems;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Titles are computed once per view creation from the abstract getters.
            StepTitleLabel = GetStepTitleLabel();
            StepSubTitleLabel = GetStepSubTitleLabel();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Rebuilt on every appearance so the radio reflects the current
            // SendUpdatesToParticipants, for example after returning from a later step.
            NotifyChangesToParticipantsItems = GetNotifyChangesToParticipantsOptions();
        }

        #region Translations
        public string CancelEventCreation => GetTranslation("CancelEventCreation");
        public string AlertYes => GetTranslation("Yes");
        public string AlertNo => GetTranslation("No");
        #endregion

        #region Draft
        public string NavigationButtonDraft => GetTranslation("Concept");
        public string AlertDraftTitle => GetTranslation("Save_as_Draft");
        public string AlertDraftMessage => GetTranslation("SaveAsDraftQuestionFormal");
        #endregion

        #region Properties
        /// <summary>
        /// Reads EventDetail without a null test, so bindings to it need the event set first.
        /// </summary>
        public bool ShowNotifyChangesToParticipants => !EventDetail.IsCreating;

        /// <summary>
        /// When true, the menu stays empty and a save never navigates to the organizer overview.
        /// </summary>
        public bool IsSeperateStep { get; set; }

        public virtual EventDetail EventDetail
        {
            get => _eventDetail;
            set
            {
                _eventDetail = value;
                RaisePropertyChanged(() => EventDetail);

                // Every assignment, including the server result stored by SaveCommand, triggers
                // UpdateNavigationButtons.
                UpdateNavigationButtons();
            }
        }
        #endregion

        /// <summary>
        /// Null means there is no following step: NextCommand does nothing and SaveCommand closes
        /// instead of moving forward.
        /// </summary>
        protected virtual Type GetNextViewController() { return null; }

        #region ButtonsBottomVisible
        public bool ButtonsBottomVisible
        {
            get => _buttonsBottomVisible;
            set
            {
                _buttonsBottomVisible = value;
                RaisePropertyChanged(() => ButtonsBottomVisible);
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// With the default Previous type, LeftCommand resolves to CloseCommand; only a subclass
        /// returning Cancel gets CancelCommand.
        /// </summary>
        public override WizardButtonType GetLeftButtonType()
        {
            return WizardButtonType.Previous;
        }

        public override IMvxCommand LeftCommand =>
            GetLeftButtonType() == WizardButtonType.Cancel ? CancelCommand : CloseCommand;

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Next;
        }

        /// <summary>
        /// Any right type other than Next, such as Invite, maps to SaveCommand.
        /// </summary>
        public override IMvxCommand RightCommand =>
            GetRightButtonType() == WizardButtonType.Next ? NextCommand : SaveCommand;

        /// <summary>
        /// A new command is built on each get; the step must validate before the next step receives
        /// this same EventDetail instance.
        /// </summary>
        public virtual IMvxCommand NextCommand => new MvxCommand(async () =>
        {
            if (IsStepValid()
                && GetNextViewController() != null)
            {
                await NavigateAsync(GetNextViewController(), EventDetail);
            }
        });

        public IMvxCommand<RadioItem> NotifyChangesToParticipantsCommand => new MvxCommand<RadioItem>(s =>
        {
            // One assignment chain flips the radio and stores the same value in the event: a
            // selected item becomes unselected and SendUpdatesToParticipants becomes false.
            s.Selected = EventDetail.SendUpdatesToParticipants = !s.Selected;
            RaisePropertyChanged(() => NotifyChangesToParticipantsItems);
        });
        #endregion

        #region NotifyChangesToParticipantsItems
        public IEnumerable<RadioItem> NotifyChangesToParticipantsItems
        {
            get
            {
                return _notifyChangesToParticipantsItems;
            }
            set
            {
                _notifyChangesToParticipantsItems = value;
                RaisePropertyChanged(() => NotifyChangesToParticipantsItems);
            }
        }

        /// <summary>
        /// One-item list whose selection is false when no event is set.
        /// </summary>
        ObservableCollection<RadioItem> GetNotifyChangesToParticipantsOptions()
        {
            return new ObservableCollection<RadioItem>
            {
                new RadioItem
                {
                    Id = "notifyChangesToParticipants",
                    Selected = EventDetail != null && EventDetail.SendUpdatesToParticipants,
                    TitleLabel = GetTranslation("NotifyChangesToParticipants"),
                    SelectViewCommand = NotifyChangesToParticipantsCommand
                }
            };
        }
        #endregion

        #region StepTitle

        /// <summary>
        /// Checked by NextCommand before navigating forward.
        /// </summary>
        protected abstract bool IsStepValid();

        protected abstract string GetStepTitleLabel();

        public string StepTitleLabel
        {
            get => _stepTitleLabel;
            set
            {
                _stepTitleLabel = value;
                RaisePropertyChanged(() => StepTitleLabel);
            }
        }

        #endregion

        #region StepSubTitle

        protected abstract string GetStepSubTitleLabel();

        public string StepSubTitleLabel
        {
            get => _stepSubTitleLabel;
            set
            {
                _stepSubTitleLabel = value;
                RaisePropertyChanged(() => StepSubTitleLabel);
            }
        }
        #endregion

        #region LeftButton

        public string LeftButtonLabel
        {
            get => _leftButtonLabel;
            set
            {
                _leftButtonLabel = value;
                RaisePropertyChanged(() => LeftButtonLabel);
            }
        }

        #endregion

        #region RightButton

        public string RightButtonLabel
        {
            get => _rightButtonLabel;
            set
            {
                _rightButtonLabel = value;
                RaisePropertyChanged(() => RightButtonLabel);
            }
        }
        #endregion

        #region DraftCommand
        /// <summary>
        /// Runs inside a SyterelNotifyTask given the work and an error handler. A missing category
        /// raises an error message and re-enables the bar without saving; otherwise the event is
        /// saved and the whole stack closed.
        /// </summary>
        public IMvxAsyncCommand DraftCommand => new MvxAsyncCommand(async () =>
        {
            TaskNotifier = SyterelNotifyTask.Create(
                async () =>
                {
                    DisableNavigationCommand.Execute();

                    if (string.IsNullOrWhiteSpace(EventDetail.Category))
                    {
                        Interaction.Raise(new InteractionMessageModel
                        {
                            Message = "ChooseCategory",
                            Type = InterActionMessageType.Error
                        });
                        EnableNavigationCommand.Execute();
                        return;
                    }

                    await _eventBL.SaveEvent(EventDetail, true, false);

                    await ChangePresentationAsync(new CloseStackPresentationHint());
                },
                (exception) =>
                {
                    // After an unauthorized error the bar stays disabled; every other error
                    // re-enables it so the user can retry.
                    if (exception is DTPUnauthorizedException)
                    {
                        HandleExceptionAsync(exception);
                        return;
                    }

                    HandleExceptionAsync(exception);
                    EnableNavigationCommand.Execute();
                });
        });
        #endregion

        #region SaveCommand
        /// <summary>
        /// Saves the event, then either continues the creation wizard or closes the stack and
        /// reports the result.
        /// </summary>
        public virtual IMvxAsyncCommand SaveCommand => new MvxAsyncCommand(async () =>
        {
            TaskNotifier = SyterelNotifyTask.Create(
                async () =>
                {
                    DisableNavigationCommand.Execute();

                    // The copy keeps the pre-save participant list for choosing the message below,
                    // after the server result replaces EventDetail.
                    var beforeSaveEventDetail = EventDetail.Copy();
                    // Invitations go out if they were already sent earlier or if the right button
                    // is currently Invite.
                    var sendInvite = EventDetail.InvitationsSent || RightButtonType == WizardButtonType.Invite;
                    // Captured before the save and written onto the result, so the checks after
                    // saving still see the creation flow.
                    var fromCreatingFlow = EventDetail.IsCreating;

                    EventDetail = await _eventBL.SaveEvent(beforeSaveEventDetail, false, sendInvite);
                    EventDetail.IsCreating = fromCreatingFlow;

                    // RightButtonType is raised again so the button reflects the newly saved
                    // event.
                    await RaisePropertyChanged(() => RightButtonType);

                    // In the creation flow with a following step, saving moves on to that step
                    // instead of closing.
                    if (GetNextViewController() != null && fromCreatingFlow)
                    {
                        NextCommand.Execute();
                    }
                    else
                    {
                        // Without an account identifier the organizer key is stored locally under
                        // AnonymousEvent.
                        if (!_accountBL.HasIdentifier())
                        {
                            _settingsService.SetString(
                                LocalSettingsKeys.AnonymousEvent,
                                EventDetail.Organizer.OrganizerKey);
                        }

                        await ChangePresentationAsync(new CloseStackPresentationHint());

                        // Looks at participants other than the organizer in the pre-save copy.
                        // With the organizer plus one new guest, the invitations message is shown;
                        // with only existing guests, or a null list, the plain saved message is
                        // shown.
                        if (beforeSaveEventDetail.Participants?.Where(x => x.Key != EventDetail.Organizer.ParticipantKey)
                            .ToList()
                            .Any(x => x.IsNew) == true)
                        {
                            Interaction.Raise(new InteractionMessageModel
                            {
                                Type = InterActionMessageType.Info,
                                Message = "The_event_has_been_saved_and_the_invitations_have_been_sent"
                            });
                        }
                        else
                        {
                            Interaction.Raise(new InteractionMessageModel
                            {
                                Type = InterActionMessageType.Info,
                                Message = "The_event_has_been_saved"
                            });
                        }

                        // Only for a wizard step in the creation flow: opens the organizer view
                        // for the new event and counts a create-event usage action.
                        if (!IsSeperateStep && EventDetail.IsCreating)
                        {
                            await NavigateAsync<OrganizerEventViewModel, string>(EventDetail.Organizer.OrganizerKey);
                            _usageService.IncreaseSignificantEventCount(
                                UsageService.EventActionType.CreateEvent);
                        }
                    }
                },
                (exception) =>
                {
                    if (exception is DTPUnauthorizedException)
                    {
                        HandleExceptionAsync(exception);
                        return;
                    }

                    HandleExceptionAsync(exception);
                    EnableNavigationCommand.Execute();
                });
        });
        #endregion

        #region NavigationBar Title
        /// <summary>
        /// Falls back to the editing title when no event is set.
        /// </summary>
        public override string GetTitle()
        {
            return GetTranslation(EventDetail != null && EventDetail.IsCreating
              ? "CreateEvent"
              : "Edit_Event");
        }
        #endregion

        #region CancelCommand
        public IMvxCommand CancelCommand =>
            new MvxCommand(() =>
            {
                DisableNavigationCommand.Execute();
                CancelConfirmation();
            });

        /// <summary>
        /// Creation wording is used for NONE or CONCEPT status and editing wording otherwise. Yes
        /// closes the stack; No re-enables the bar that CancelCommand disabled.
        /// </summary>
        public void CancelConfirmation()
        {
            InteractionAlertModel interaction = new InteractionAlertModel
            {
                Title = EventDetail.EventStatus == EventStatus.NONE || EventDetail.EventStatus == EventStatus.CONCEPT
                    ? "CancelEventCreation"
                    .Localize()
                    : "CancelEventEditing"
                    .Localize(),

                Buttons = new List<InteractionButtonModel>
                {
                    new InteractionButtonModel
                    {
                        Label = "Yes".Localize(),
                        Type = InteractionButtonType.Destructive,
                        Command = DeviceInfo.Platform == DevicePlatform.Android ? CancelConfirmedCommand : CancelConfirmedCommand
                    },
                    new InteractionButtonModel
                    {
                        Label = "No".Localize(),
                        Command = EnableNavigationCommand
                    }
                }
            };

            Interaction.Raise(interaction);
        }

        /// <summary>
        /// Sends the current MenuItems together with the flag so the bar is redrawn with the same
        /// items.
        /// </summary>
        public IMvxCommand EnableNavigationCommand => new MvxCommand(() =>
        {
            Interaction.Raise(new InteractionNavigationBarModel
            {
                IsEnabled = true,
                MenuItems = MenuItems
            });
        });

        public IMvxCommand DisableNavigationCommand => new MvxCommand(() =>
        {
            Interaction.Raise(new InteractionNavigationBarModel
            {
                IsEnabled = false,
                MenuItems = MenuItems
            });
        });
        #endregion

        #region DeleteDraftCommand
        /// <summary>
        /// No button has no command; nothing needs undoing because the bar is not disabled before
        /// this alert.
        /// </summary>
        public IMvxCommand DeleteDraftCommand =>
        new MvxCommand(() =>
       {
           InteractionAlertModel interaction = new InteractionAlertModel
           {
               Title = "Are_you_sure_you_want_to_delete_this_event_".Localize(),
               Buttons = new List<InteractionButtonModel>
               {
                    new InteractionButtonModel
                    {
                        Label = "Yes".Localize(),
                        Type = InteractionButtonType.Destructive,
                        Command = DeleteDraftConfirmedCommand
                    },
                    new InteractionButtonModel
                    {
                        Label = "No".Localize()
                    }
               }
           };

           Interaction.Raise(interaction);
       });
        #endregion

        /// <summary>
        /// Fixed total used by the base step class for every wizard step.
        /// </summary>
        protected override int GetTotalStepNumbers()
        {
            return 8;
        }

        #region CancelConfirmedCommand
        /// <summary>
        /// Closes the whole stack without saving, so unsaved changes to EventDetail are dropped.
        /// </summary>
        public IMvxCommand CancelConfirmedCommand => new MvxCommand(async () =>
        {
            await ChangePresentationAsync(new CloseStackPresentationHint());
        });
        #endregion

        #region DeleteDraftConfirmedCommand
        public IMvxCommand DeleteDraftConfirmedCommand => new MvxCommand(async () =>
        {
            try
            {
                // Same effect as DisableNavigationCommand, raised directly.
                Interaction.Raise(new InteractionNavigationBarModel
                {
                    IsEnabled = false,
                    MenuItems = MenuItems
                });

                await _eventBL.DeleteEvent(EventDetail);

                // The deletion message is raised before the stack closes.
                Interaction.Raise(new InteractionMessageModel
                {
                    Type = InterActionMessageType.Info,
                    Message = "EventAlreadyDelete"
                });

                await ChangePresentationAsync(new CloseStackPresentationHint());
            }
            catch (Exception e)
            {
                // Any failure is reported and the bar re-enabled; the event remains open for
                // another try.
                HandleExceptionAsync(e);
                EnableNavigationCommand.Execute();
            }
        });
        #endregion

        /// <summary>
        /// Closes only this view model through the IoC-resolved navigation service, unlike the
        /// commands that close the whole stack.
        /// </summary>
        public override async Task<bool> CloseAsync()
        {
            return await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(this);
        }
    }
}
