/*
 * Drives an event detail screen. The navigation string is kept in _key. RefreshAsync loads the
 * current user and then the event through the abstract GetEvent. Assigning EventDetail rebuilds
 * the whole section list. InitializeSections puts together a cover, optional ad banners, status
 * buttons, and what, who, when, where and chat sections; each comes from a GetXSection method that
 * reads EventDetail plus the current sort and show-all state. Every setter of that state calls
 * InitializeSections again, so changes show up by rebuilding rather than by editing rows. The
 * exceptions are single-row refreshes after liking a location or expanding date responses.
 * Commands either raise interaction models (alerts, option sheets, scrolling) or navigate to edit
 * screens with EventDetail.Copy(); server work runs through TaskNotifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Messages;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Message.Input;
using Zenriria.Core.Models.Message.Scroll;
using Zenriria.Core.Models.Message.Share;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Ads;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Models.View.Event.Completed;
using Zenriria.Core.Models.View.General;
using Zenriria.Core.Services;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.Sorts;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.UI.Style;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Actions;
using Zenriria.Core.ViewModels.Event.Actions.Finalize;
using Zenriria.Core.ViewModels.Event.Actions.SendEmailToParticipants;
using Zenriria.Core.ViewModels.Event.Manage;
using Localization;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Plugin.Multilingual;
using Platform.ICore.Services.OpenApp;
using Shared.BL.Implementation;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Extensions;
using Shared.Models.Enums;
using Shared.Models.Enums.Sort;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Shared.Models.Event.Location;
using Shared.Models.Roster;
using Shared.Models.User;

namespace Zenriria.Core.ViewModels.Event.Detail
{
    /// <summary>
    /// Subclasses supply GetEvent, ManageCommand and SetAvailabilityCommand. The string received
    /// through IMvxViewModel&lt;string&gt; is the only navigation input, and it is stored in _key
    /// by Prepare.
    /// </summary>
    public abstract class EventViewModel : BaseEventSectionsViewModel, IMvxViewModel<string>
    {
        /// <summary>
        /// Injected through the constructor. _eventBL makes the event and chat calls, _usageService
        /// counts actions and gates the rating prompt, and _accountBL provides the user and the
        /// login check.
        /// </summary>
        protected readonly IEventBL _eventBL;
        protected readonly IUsageService _usageService;
        protected readonly IAccountBL _accountBL;
        /// <summary>
        /// Set on every RefreshAsync; it can be null, and then the user is treated as not Plus.
        /// </summary>
        private Shared.Models.User.User _user;
        /// <summary>
        /// True only when the loaded user has AccountType.Plus. InitializeSections reads it to
        /// decide whether the three ad sections are added at all.
        /// </summary>
        public bool _plusUser;
        
        /// <summary>
        /// Holds the RemoveBannerMessageModel subscription made in ViewAppearing, so that
        /// ViewDisappearing can unsubscribe it.
        /// </summary>
        private MvxSubscriptionToken _mvxSubscriptionToken;

        /// <summary>
        /// Show-all flags start false, so completed events collapse dates and locations to the
        /// picked ones, and participants are capped at four rows. Nothing in this class sets them
        /// back to false.
        /// </summary>
        private bool _showAllParticipants;
        private bool _showAllDates;
        private bool _showAllLocations;
        /// <summary>
        /// Backing field for EventDetail. It stays null until RefreshAsync assigns the result of
        /// GetEvent.
        /// </summary>
        private EventDetail _eventDetail;
        /// <summary>
        /// Null means the sort has not been read yet. The matching property loads it from
        /// LocalSettingsBL on first access and caches it here.
        /// </summary>
        private EventDatesSort? _eventDatesSort;
        private EventLocationsSort? _eventLocationsSort;
        private EventParticipantsSort? _eventParticipantsSort;

        /// <summary>
        /// ManageCommand backs the single menu item. SetAvailabilityCommand is wired into the
        /// availability buttons of the buttons section and the when and who option sheets.
        /// </summary>
        public abstract IMvxCommand ManageCommand { get; }
        public abstract IMvxCommand SetAvailabilityCommand { get; }
        
        /// <summary>
        /// Both are resolved from the MvvmCross IoC container by field initializers, which run
        /// before the constructor body for every instance.
        /// </summary>
        private IMvxMessenger _messenger =  MvvmCross.Mvx.IoCProvider.Resolve<IMvxMessenger>();
        private MvvmCross.Base.IMvxMainThreadAsyncDispatcher Dispatcher = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Base.IMvxMainThreadAsyncDispatcher>();
        protected EventViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL)
        {
            _eventBL = eventBL;
            _usageService = usageService;
            _accountBL = accountBL;
        }

        /// <summary>
        /// Receives the navigation parameter before the view is shown and keeps it in _key.
        /// ReloadFromBundle calls it again after a restore.
        /// </summary>
        public void Prepare(string parameter)
        {
            _key = parameter;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Sends an analytics event that records, as "True" or "False", whether the account has
            // an identifier.
            Analyticsservice.LogEvent("event", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
            
        }
        
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Saves _key under "parameter" so ReloadFromBundle can restore the same event after
            // the view model is recreated.
            bundle.Data["parameter"] = _key;
        }


        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // If the bundle has no "parameter" entry, _key keeps whatever value it already had.
            if (!state.Data.ContainsKey("parameter")) return;

            Prepare(state.Data["parameter"]);
        }

        /// <summary>
        /// One-shot flags that suppress the top, mid and bottom ad sections on the next
        /// InitializeSections only. That method resets each one to false after reading it, for
        /// non-Plus users.
        /// </summary>
        public bool RemoveBanner { get; set; }
        public bool RemoveBannerMid { get; set; }
        public bool RemoveBannerBottom { get; set; }
      

        /// <summary>
        /// Runs on each appearance. It subscribes to banner removal, starts the refresh through
        /// TaskNotifier, and may show the rating dialog. Because the method is async void, callers
        /// cannot await it.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

             // A new subscription is made on every appearance. ViewDisappearing removes it again,
             // so only the latest token is kept and later unsubscribed.
             _mvxSubscriptionToken =_messenger.Subscribe<RemoveBannerMessageModel>(async obj =>
                 await Dispatcher.ExecuteOnMainThreadAsync(() =>
                 {
                     // Any exception while rebuilding sections for banner removal is caught and
                     // ignored, so the handler never propagates an error to the messenger.
                     try
                     {
                         // No sections yet means there are no banners to remove.
                         if(Sections == null) 
                             return;
                         // The loop walks the old collection. InitializeSections swaps in a new
                         // Sections object rather than changing the one being enumerated.
                         foreach (var x in Sections)
                         {
                             
                             // For each banner section in the current list, all three suppression
                             // flags are set and the list is rebuilt, so the rebuilt list has no
                             // ad sections. InitializeSections clears the flags again afterwards,
                             // so later rebuilds show banners again.
                             if (x.IsBannerSection)
                             {
                           
                                 RemoveBannerMid = RemoveBanner = RemoveBannerBottom = true;
                                 InitializeSections();
                             }
                         }
                     }
                     catch (Exception)
                     {
                     }
        
                 }, true));
             // Wraps RefreshAsync in a notify task. Its error callback always passes the exception
             // to HandleExceptionAsync.
             TaskNotifier = SyterelNotifyTask.Create(async () => { await RefreshAsync(); }, async exception =>
            {
                // For a DTPException the view is also closed after the error is handled. Any other
                // exception leaves the screen open.
                if (exception is DTPException)
                {
                    HandleExceptionAsync(exception);
                    await CloseAsync();
                    return;
                }
                HandleExceptionAsync(exception);
            });
            
            // The usage service decides whether to prompt. The version is marked as rated before
            // the dialog opens, so the prompt is not offered again for this version even if the
            // user dismisses it.
            if (_usageService.ShouldShowRatingPrompt())
            {
                _usageService.SetRatedCurrentVersion(true);
                MvvmCross.Mvx.IoCProvider.Resolve<IDialogService>().ReviewDialog();
            }
            
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            // The token is null only when ViewAppearing never subscribed, so there is nothing to
            // unsubscribe.
            if (_mvxSubscriptionToken != null)
            {
                _messenger.Unsubscribe<RemoveBannerMessageModel>(_mvxSubscriptionToken);
            }
        }
        protected override async Task RefreshAsync()
        {
            // Runs the base refresh first, then loads user-dependent state, and only then the
            // event.
            await base.RefreshAsync();

            _user = await _accountBL.GetUser();

            // This must be set before EventDetail is assigned on the next line: the EventDetail
            // setter runs InitializeSections, which reads _plusUser to decide on ad sections.
            _plusUser = _user != null && _user.AccountType.Equals(AccountType.Plus);

            // Assigning through the property, not the field, triggers InitializeSections with the
            // fresh detail.
            EventDetail = await GetEvent();
            }

        public override IList<MenuItem> GetMenuItems()
        {
            // The menu has exactly one item, "Manage", placed by the default Android position or
            // on the right on iOS, and bound to the subclass's ManageCommand.
            return new List<MenuItem>{
                new MenuItem
                {
                    AndroidPosition = AndroidPosition.Default,
                    Command = ManageCommand,
                    IOSPosition = IOSPosition.Right,
                    TranslationKey = "Manage"
                }
            };
        }

        public override string GetTitle()
        {
            return "Event".Localize();
        }

        public override bool IsRefreshEnabled()
        {
            // Refresh is always allowed; it runs the RefreshAsync override above.
            return true;
        }

        /// <summary>
        /// The navigation parameter. It is set by Prepare and persisted in the bundle.
        /// </summary>
        protected string _key { get; set; }
        /// <summary>
        /// Implemented by subclasses to load the detail shown on this screen. RefreshAsync awaits
        /// it on every refresh.
        /// </summary>
        public abstract Task<EventDetail> GetEvent();

        /// <summary>
        /// Setting this rebuilds every section. ShowAllParticipantsCommand sets it true to lift the
        /// four-row cap in GetWhoSection.
        /// </summary>
        protected bool ShowAllParticipants
        {
            get => _showAllParticipants;
            set
            {
                _showAllParticipants = value;
                InitializeSections();
            }
        }

        /// <summary>
        /// Setting this rebuilds every section. GetWhenSection reads it to decide between picked
        /// dates plus a button and the full list.
        /// </summary>
        protected bool ShowAllDates
        {
            get => _showAllDates;
            set
            {
                _showAllDates = value;
                InitializeSections();
            }
        }

        /// <summary>
        /// Setting this rebuilds every section. GetWhereSection reads it the same way for
        /// locations.
        /// </summary>
        protected bool ShowAllLocations
        {
            get => _showAllLocations;
            set
            {
                _showAllLocations = value;
                InitializeSections();
            }
        }

        /// <summary>
        /// Every assignment rebuilds all sections, including assignments from chat commands that
        /// return a new detail. InitializeSections dereferences it without a null check, so it must
        /// be set before sections are built here.
        /// </summary>
        protected virtual EventDetail EventDetail
        {
            get => _eventDetail;
            set
            {
                _eventDetail = value;
                InitializeSections();
            }
        }

        /// <summary>
        /// Builds a fresh collection and assigns it once at the end. Order: cover, top ad,
        /// completed summary, status buttons, what, who, mid ad, then when and where, then bottom
        /// ad and chat.
        /// </summary>
        public override void InitializeSections()
        {
            base.InitializeSections();

            // The cover preview is always the first section.
            var sections = new ObservableCollection<EventSection> {GetPreviewSection()};
          
            // Ad banners are only considered for non-Plus users. The suppression flag is reset
            // even when it was already false, so a suppression lasts for one rebuild.
            if (!_plusUser)
            {
                if(!RemoveBanner)
                    sections.Add(GetAdsSection(BannerPosition.Top)); 
                RemoveBanner = false;
            }
            
            // The completed summary sits right under the cover and top banner, only for completed
            // events.
            if (EventDetail.IsCompleted)
                sections.Add(GetCompletedSection());

            var buttonsSection = GetButtonsSection();
            // The buttons section is skipped when none of its conditions added a row, so no empty
            // section with a footer line appears.
            if (buttonsSection.Rows.Any()) sections.Add(buttonsSection);

            sections.Add(GetWhatSection());
            sections.Add(GetWhoSection());
            if (!_plusUser)
            {
                if(!RemoveBannerMid)
                    sections.Add(GetAdsSection(BannerPosition.Mid));
                RemoveBannerMid = false;
            }
            // For DateAndTime events the when section moves after the where section. Every other
            // type shows it before where. For example, a Date event shows When then Where, while a
            // DateAndTime event shows Where then When.
            if (EventDetail.EventType != EventType.DateAndTime)
                sections.Add(GetWhenSection());

            // Where is shown when the event has locations, or when the viewer is the organizer,
            // who then sees the "add a location" prompt even with none.
            if (EventDetail.HasLocations || EventDetail.IsOrganizer)
                sections.Add(GetWhereSection());

            if (EventDetail.EventType == EventType.DateAndTime)
                sections.Add(GetWhenSection());

            if (!_plusUser)
            {
                if(!RemoveBannerBottom)
                    sections.Add(GetAdsSection(BannerPosition.Bottom));
                RemoveBannerBottom = false;
            }

            // Chat is left out when participants are hidden. ScrollToChatCommand then finds no
            // "chat" section and does nothing.
            if (!EventDetail.HideParticipants)
                sections.Add(GetChatSection());
            
            // Replacing Sections in one assignment lets the view pick up the new list as a whole.
            Sections = sections;
        }

        /// <summary>
        /// Asks the view to compose an email, using the event title as the name and the organizer's
        /// email address.
        /// </summary>
        public virtual IMvxCommand ContactOrganizerCommand => new MvxCommand(() =>
        {
            Interaction.Raise(new InteractionSendEmailModel
            {
                Name = EventDetail.Title,
                OrganizerEmail = EventDetail.Organizer.Emailaddress
            });
        });
        /// <summary>
        /// Archives the event, reloads the whole screen through RefreshAsync, and only after both
        /// succeed shows the localized confirmation. Failures go to HandleExceptionAsync.
        /// </summary>
        public virtual IMvxCommand ArchiveCommand => new MvxCommand(async () =>
        {
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                await _eventBL.ArchiveEvent(EventDetail, true);
                await RefreshAsync();

                Interaction.Raise(new InteractionMessageModel
                {
                    Type = InterActionMessageType.Info,
                    Message = Localization.Strings.ArchiveEventOK
                });
            }, HandleExceptionAsync);
        });

        /// <summary>
        /// Same flow as ArchiveCommand, with ArchiveEvent called with false to unarchive.
        /// </summary>
        public virtual IMvxCommand UnArchiveCommand => new MvxCommand(async () =>
        {
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                await _eventBL.ArchiveEvent(EventDetail, false);
                await RefreshAsync();

                Interaction.Raise(new InteractionMessageModel
                {
                    Type = InterActionMessageType.Info,
                    Message = "UnarchiveEventOk"
                });
            }, HandleExceptionAsync);
        });

        /// <summary>
        /// Shares the event's registration link as a URL through the platform share interaction.
        /// </summary>
        public virtual IMvxCommand ShareCommand => new MvxCommand(() =>
        {
            Interaction.Raise(new InteractionShareModel
            {
                Model = new OpenAppModel
                {
                    Type = OpenAppType.URL,
                    Url = EventDetail.OpenRegistrationLink,
                }
            });
        });

        /// <summary>
        /// Navigates to the category step of the manage flow with EventDetail.Copy() instead of the
        /// instance shown here. The change-event action is counted after the navigation call
        /// completes.
        /// </summary>
        public virtual IMvxCommand ChangeEventCommand => new MvxCommand(async () =>
        {
            await NavigateAsync<ManageEventStepCategoryViewModel, EventDetail>(EventDetail.Copy());
            _usageService.IncreaseSignificantEventCount(UsageService.EventActionType.ChangeEvent);
        });

        /// <summary>
        /// Opens the finalize screen with EventDetail.Copy() and then counts a complete-event
        /// action. The same command serves both "SetFinalDate" and "RePickDateButton".
        /// </summary>
        public virtual IMvxCommand SetFinalDateCommand => new MvxCommand(async () =>
            {
                await NavigateAsync<FinalizeEventViewModel, EventDetail>(EventDetail.Copy());
                _usageService.IncreaseSignificantEventCount(UsageService.EventActionType.CompleteEvent);
            }
        );

        /// <summary>
        /// Roster finalizing takes an EventDateWizard built around EventDetail.Copy(), not the
        /// detail directly.
        /// </summary>
        public virtual IMvxCommand RosterCommand => new MvxCommand(async () =>
        {
            await NavigateAsync<FinalizeRosterEventViewModel, EventDateWizard>(new EventDateWizard(EventDetail.Copy()));
        });

        /// <summary>
        /// Serves both "CloseDates" and "Open_dates" for registration events. The target screen
        /// receives EventDetail.Copy().
        /// </summary>
        public virtual IMvxCommand CloseAndOpenDatesCommand => new MvxCommand(async () =>
        {
            await NavigateAsync<FinalizeRegistrationEventViewModel, EventDetail>(EventDetail.Copy());;
        });

        /// <summary>
        /// Opens the reminder screen. It is reachable from the waiting-for-responses message and
        /// from the who options.
        /// </summary>
        public virtual IMvxCommand SendReminderCommand => new MvxCommand(async () =>
        {
            await NavigateAsync<SendReminderMessageToParticipantsViewModel, EventDetail>(EventDetail.Copy());
        });

        /// <summary>
        /// Builds a new Color from a fixed hex string on every read.
        /// </summary>
        public Color Color
        {
            get => "ffffff".ToColor();
        }

        /// <summary>
        /// Like Color, this parses a fixed hex string on each access.
        /// </summary>
        public Color ActivityColor
        {
            get => "303030".ToColor();
        }

        /// <summary>
        /// Scroll targets match the Identifier values set in GetWhenSection, GetWhereSection and
        /// GetChatSection.
        /// </summary>
        public virtual IMvxCommand ScrollToDatesCommand => new MvxCommand(() =>
        {
            ScrollToSection("dates");
        });

        public virtual IMvxCommand ScrollToLocationsCommand => new MvxCommand(() =>
        {
            ScrollToSection("locations");
        });

        public virtual IMvxCommand ScrollToChatCommand => new MvxCommand(() =>
        {
            ScrollToSection("chat");
        });

        /// <summary>
        /// Looks up the section's position in the current list. If the section is not shown, for
        /// example chat when participants are hidden, nothing is raised.
        /// </summary>
        private void ScrollToSection(string identifier)
        {
            var sectionIndex = GetSectionIndex(identifier);
            if (sectionIndex == null)
            {
                return;
            }

            Interaction.Raise(new InteractionScrollModel {Section = sectionIndex.Value});
        }

        /// <summary>
        /// Asks for confirmation first. Only the destructive button carries
        /// EndParticipationConfirmedCommand, while Cancel has no command.
        /// </summary>
        public IMvxCommand EndParticipationCommand => new MvxCommand(() =>
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Title = "RetreatEvent".Localize(),
                    Description = "RetreatEventMessage".Localize(),
                    Type = InteractionAlertType.Popup,
                    Buttons = new List<InteractionButtonModel>
                    {
                        new InteractionButtonModel
                        {
                            Type = InteractionButtonType.Destructive,
                            Label = "RetreatEvent".Localize(),
                            Command = EndParticipationConfirmedCommand
                        },
                        new InteractionButtonModel
                        {
                            Type = InteractionButtonType.Cancel,
                            Label = "Cancel".Localize()
                        }
                    }
                });
            }
        );

        /// <summary>
        /// Ends participation, closes this screen, then shows the info message. A failure in either
        /// call stops the sequence and goes to HandleExceptionAsync.
        /// </summary>
        public IMvxCommand EndParticipationConfirmedCommand => new MvxCommand(async () =>
        {
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                // The second argument is passed as null.
                await _eventBL.EndParticipation(EventDetail, null);
                await CloseAsync();

                Interaction.Raise(new InteractionMessageModel
                {
                    Message = "RetreatEventOk",
                    Type = InterActionMessageType.Info
                });
            }, HandleExceptionAsync);
        });

        /// <summary>
        /// Builds a one-row banner section whose ad row carries targeting values taken from the
        /// event. isAvailability is passed straight through to the row.
        /// </summary>
        public EventSection GetAdsSection(BannerPosition position, bool isAvailability = false)
        {
            // Top and mid banners draw a footer line; the bottom banner does not.
            var section = new EventSection{HasFooterLine = position != BannerPosition.Bottom, IsBannerSection = true};
            
            // Both patterns are case-insensitive with a three-second match timeout. A timeout
            // would throw RegexMatchTimeoutException out of this method.
            Regex regexBusinness=  new Regex("vergadering|bedrijf|meeting|commissie|team|werkgroep|beslisgroep|afdeling|bestuur|business|leden|workshop|sessie|teamuitje|intervisie|vergaderen|reunie|afscheid|cursus|training", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(3));
            Regex regexEaster = new Regex("paasbrunch|paaslunch|paasontbijt", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(3));
            
            List<string> customTarget = new List<string>();
            
            // Title and Description are joined with no separator before matching. Each pattern
            // that matches adds one tag, so both matching gives "business,eat-easter".
            if(regexBusinness.IsMatch(EventDetail.Title + EventDetail.Description))
                customTarget.Add("business");
            
            if(regexEaster.IsMatch(EventDetail.Title + EventDetail.Description))
                customTarget.Add("eat-easter");

            // Empty string when there are no locations. Otherwise "partner" if any location has a
            // non-null Key, else "yes". For example, two locations with null keys give "yes", and
            // adding one with a Key gives "partner".
            var locations = "";
            if (EventDetail.Locations != null && EventDetail.HasLocations)
            {
                locations = EventDetail.Locations.Where(m => m.Key != null).Any() ? "partner" : "yes";
            }
            
            // Organizer becomes "yes" or "no". ContentCategory is the comma-joined tag list or an
            // empty string. A banner size is chosen anew each time sections are rebuilt.
            section.Rows.Add(new EventsOverviewAd
            {
                IsAvailability = isAvailability,
                BannerPosition = position,
                Locations = locations,
                Organizer = EventDetail.IsOrganizer ? "yes" : "no",
                EventCategory = EventDetail.Category,
                ContentCategory = customTarget.Any()? string.Join(",", customTarget) : "",
                EventTimes = EventDetail.DayParts,
                SizeBanner = GetRandomBannerSize()
            });
            return section;
        }

        /// <summary>
        /// Picks one SizeBanner value uniformly with a new Random per call. With three enum values,
        /// random.Next(3) returns 0, 1 or 2 and indexes into them.
        /// </summary>
        private SizeBanner GetRandomBannerSize()
        {
            var values = Enum.GetValues(typeof(SizeBanner));
            var random = new Random();
            var result = (SizeBanner)values.GetValue(random.Next(values.Length));
            return result;
        }
        
        /// <summary>
        /// Collects status messages and primary action buttons. InitializeSections adds the section
        /// only when at least one row was added.
        /// </summary>
        public EventSection GetButtonsSection()
        {
            var section = new EventSection
            {
                HasFooterLine = true
            };

            // Shown to organizers of a pending event while someone has not responded. For example,
            // 3 responses among 8 participants formats the localized text with 3 and 8, with a
            // button to SendReminderCommand.
            if (EventDetail.IsOrganizer && EventDetail.EventStatus == EventStatus.Pending &&
                EventDetail.HasNotRespondedParticipants)
                section.Rows.Add(new EventMessageModel(
                    "WaitingForResponses".Localize(),
                    string.Format("X_of_Y_has_responded_send_reminder".Localize(),
                        EventDetail.RespondedParticipants.Count(),
                        EventDetail.Participants.Count()))
                {
                    Button = "SendReminder".Localize(),
                    Command = SendReminderCommand,
                    EventMessageType = EventMessageType.Info
                });

            // A cancelled event shows a warning row with an empty title. The later organizer
            // buttons are then skipped by their own Cancelled checks.
            if (EventDetail.EventStatus == EventStatus.Cancelled)
                section.Rows.Add(new EventMessageModel(string.Empty, "EventCancelled".Localize())
                {
                    EventMessageType = EventMessageType.Warning
                });

            // The organizer gets one finalize button per event type; DateAndTime and any other
            // type get none. Completed events get a Default-style button with the re-do label,
            // open ones an Outline button with the first-time label.
            if (EventDetail.EventStatus != EventStatus.Cancelled && EventDetail.IsOrganizer)
                switch (EventDetail.EventType)
                {
                    case EventType.Date:
                        section.Rows.Add(new ButtonRow
                        {
                            ButtonType = EventDetail.IsCompleted ? ButtonType.Default : ButtonType.Outline,
                            CornerRadius = true,
                            Text = (EventDetail.IsCompleted
                                ? "RePickDateButton"
                                : "SetFinalDate").Localize(),
                            Command = SetFinalDateCommand
                        });
                        break;
                    case EventType.Roster:
                        section.Rows.Add(new ButtonRow
                        {
                            ButtonType = EventDetail.IsCompleted ? ButtonType.Default : ButtonType.Outline,
                            CornerRadius = true,
                            Text = (EventDetail.IsCompleted
                                ? "ChangeRoster"
                                : "RosterVerb").Localize(),
                            Command = RosterCommand
                        });
                        break;
                    case EventType.Registration:
                        section.Rows.Add(new ButtonRow
                        {
                            ButtonType = EventDetail.IsCompleted ? ButtonType.Default : ButtonType.Outline,
                            CornerRadius = true,
                            Text = (EventDetail.IsCompleted
                                ? "Open_dates"
                                : "CloseDates").Localize(),
                            Command = CloseAndOpenDatesCommand
                        });
                        break;
                }

            // The availability button appears in two cases. Case one: an organizer of a not
            // completed, not cancelled event with at least one participant. Case two: a
            // non-organizer who is a participant. Both require CanEditAvailability.
            if ((EventDetail.CanEditAvailability && EventDetail.IsOrganizer &&
                 EventDetail.Participants.Any() &&
                 EventDetail.EventStatus != EventStatus.Completed &&
                 EventDetail.EventStatus != EventStatus.Cancelled)
                ||
                EventDetail.CanEditAvailability && !EventDetail.IsOrganizer && EventDetail.IsParticipant)
            {
                // Organizers always get the "again" label and Default style. Participants get them
                // only after responding; otherwise they see "GiveAvailability" in Secondary style.
                var setAvailabilityState = EventDetail.IsOrganizer ||
                                           EventDetail.Participant != null &&
                                           EventDetail.Participant.HasResponded;

                section.Rows.Add(new ButtonRow
                {
                    ButtonType = setAvailabilityState ? ButtonType.Default : ButtonType.Secondary,
                    CornerRadius = true,
                    Text = (setAvailabilityState
                        ? "SetAvailabilityButtonAgain"
                        : "GiveAvailability").Localize(),
                    Command = SetAvailabilityCommand
                });
            }

            return section;
        }

        /// <summary>
        /// The chat section has the identifier "chat", which ScrollToChatCommand targets. Rows are
        /// a notice, the input field, then one row per message in the order of
        /// EventDetail.Messages.
        /// </summary>
        public EventSection GetChatSection()
        {
            var section = new EventSection
            {
                Identifier = "chat",
                Header = "Chat".Localize(),
            };

            section.Rows.Add(new EventEmptySectionModel
            {
                Texts = new List<EventEmptySectionModelText>
                {
                    new EventEmptySectionModelText("MessagesVisibleEveryone".Localize())
                }
            });

            // Submitting the field runs AddNewChatMessageCommand with the entered text.
            section.Rows.Add(new EventChatTextFieldModel
            {
                Placeholder = "AddMessage".Localize(),
                Command = AddNewChatMessageCommand,
                ActionText = "Send".Localize()
            });

            // Each message row is built from the whole EventDetail and the message, and shares
            // ChatOptionsCommand for its options sheet.
            section.Rows.AddRange(EventDetail.Messages.Select(x => new EventChatModel(EventDetail, x)
                {OptionsCommand = ChatOptionsCommand}));

            return section;
        }

        /// <summary>
        /// Shows an options sheet only for messages that can be removed or edited. Delete comes
        /// first and Edit second, and Cancel is always last; both action buttons carry the row as
        /// Data.
        /// </summary>
        public IMvxCommand<EventChatModel> ChatOptionsCommand => new MvxCommand<EventChatModel>(s =>
        {
            // A null row, or one that is neither removable nor editable, opens nothing.
            if (s == null || !(s.Removable || s.Editable))
                return;

            var buttons = new List<InteractionButtonModel>();

            if (s.Removable)
                buttons.Add(new InteractionButtonModel
                {
                    Type = InteractionButtonType.Destructive,
                    Label = "Delete".Localize(),
                    Command = RemoveChatCommand,
                    Data = s
                });

            if (s.Editable)
                buttons.Add(new InteractionButtonModel
                {
                    Type = InteractionButtonType.Default,
                    Label = "Edit".Localize(),
                    Command = ShowEditCommand,
                    Data = s
                });

            buttons.Add(new InteractionButtonModel
            {
                Type = InteractionButtonType.Cancel,
                Label = "Cancel".Localize()
            });

            Interaction.Raise(new InteractionAlertModel
            {
                Type = InteractionAlertType.Options,
                Buttons = buttons
            });
        });

        /// <summary>
        /// Opens an edit popup with a text field filled with the current body. Save passes the row
        /// to EditChatCommand.
        /// </summary>
        public IMvxCommand<EventChatModel> ShowEditCommand => new MvxCommand<EventChatModel>(s =>
        {
            if (s == null)
                return;

            var messageModel = new InteractionTextFieldModel
            {
                Placeholder = "Message".Localize(),
                Text = s.Body
            };
            // Each text change is written straight into the underlying message's Body before Save
            // is pressed. EditChatCommand later sends that same message object.
            messageModel.ValueChanged += (sender, e) =>
            {
                s._message.Body = messageModel.Text;
            };

            Interaction.Raise(new InteractionAlertModel
            {
                Title = "EditRemark".Localize(),
                Type = InteractionAlertType.Popup,
                TextFields = new List<InteractionTextFieldModel>
                {
                    messageModel
                },
                Buttons = new List<InteractionButtonModel>
                {
                    new InteractionButtonModel
                    {
                        // The Save button is styled Destructive and carries the row as Data.
                        Type = InteractionButtonType.Destructive,
                        Label = "Save".Localize(),
                        Command = EditChatCommand,
                        Data = s
                    },
                    new InteractionButtonModel
                    {
                        Type = InteractionButtonType.Cancel,
                        Label = "Cancel".Localize()
                    }
                }
            });
        });

        /// <summary>
        /// Deletes the message and replaces EventDetail with the returned detail, which rebuilds
        /// all sections. A null result leaves the current detail and sections unchanged.
        /// </summary>
        public IMvxCommand<EventChatModel> RemoveChatConfirmedCommand => new MvxCommand<EventChatModel>(
            eventMessageModel =>
            {
                if (eventMessageModel == null)
                    return;

                TaskNotifier = SyterelNotifyTask.Create(async () =>
                {
                    var eventDetail = await _eventBL.DeleteChatMessage(EventDetail, eventMessageModel._message);
                    if (eventDetail != null)
                        EventDetail = eventDetail;
                }, HandleExceptionAsync);
            }
        );

        /// <summary>
        /// Asks for confirmation first. The row travels as Data on the Remove button into
        /// RemoveChatConfirmedCommand.
        /// </summary>
        public IMvxCommand<EventChatModel> RemoveChatCommand => new MvxCommand<EventChatModel>(eventMessageModel =>
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Title = "RemoveRemarkQuestion".Localize(),
                    Type = InteractionAlertType.Popup,
                    Buttons = new List<InteractionButtonModel>
                    {
                        new InteractionButtonModel
                        {
                            Type = InteractionButtonType.Destructive,
                            Label = "Remove".Localize(),
                            Command = RemoveChatConfirmedCommand,
                            Data = eventMessageModel
                        },
                        new InteractionButtonModel
                        {
                            Type = InteractionButtonType.Cancel,
                            Label = "Cancel".Localize()
                        }
                    }
                });
            }
        );

        /// <summary>
        /// Sends the edited message and adopts the returned detail when it is not null. The
        /// "updated" message is raised even when the result is null, as long as no exception was
        /// thrown.
        /// </summary>
        public IMvxCommand<EventChatModel> EditChatCommand => new MvxCommand<EventChatModel>(eventMessageModel =>
            {
                if (eventMessageModel == null)
                    return;

                TaskNotifier = SyterelNotifyTask.Create(async () =>
                {
                    var eventDetail = await _eventBL.EditChatMessage(EventDetail, eventMessageModel._message);
                    if (eventDetail != null)
                        EventDetail = eventDetail;

                    Interaction.Raise(new InteractionMessageModel
                    {
                        Message = "Your_comment_has_been_updated",
                        Type = InterActionMessageType.Info
                    });
                }, HandleExceptionAsync);
            }
        );

        /// <summary>
        /// Null, empty or whitespace-only text is ignored without any server call. Otherwise the
        /// new message is posted and a non-null returned detail replaces EventDetail.
        /// </summary>
        public virtual IMvxCommand<string> AddNewChatMessageCommand => new MvxCommand<string>(message =>
        {
            if (string.IsNullOrWhiteSpace(message))
                return;

            TaskNotifier =
                SyterelNotifyTask.Create(
                    async () =>
                    {
                        var eventDetail = await _eventBL.NewChatMessage(EventDetail, message);
                        if (eventDetail != null)
                            EventDetail = eventDetail;
                    },
                    HandleExceptionAsync,
                    () =>
                    {
                        // This third callback publishes ScrollChatMessageModel on MvxMessenger,
                        // with this view model as its argument.
                        MvxMessenger.Publish(new ScrollChatMessageModel(this), false);
                    });
        });

        /// <summary>
        /// One summary row for completed events. It gets commands to add the event to a calendar
        /// and to scroll to the dates and locations sections.
        /// </summary>
        public EventSection GetCompletedSection()
        {
            return new EventSection
            {
                HasFooterLine = false,
                Rows =
                {
                    new EventCompletedModel(EventDetail, AddToAgendaCommand, ScrollToDatesCommand,
                        ScrollToLocationsCommand)
                }
            };
        }

        /// <summary>
        /// The cover row built from the current detail; InitializeSections always puts it first.
        /// </summary>
        public EventSection GetPreviewSection()
        {
            return new EventSection
            {
                HasFooterLine = false,
                Rows = {new EventCoverModel(EventDetail)}
            };
        }
        
        /// <summary>
        /// The description section shows one of three rows: the description text; for managers
        /// without a description, a tappable prompt to AddDescriptionCommand; or, for everyone
        /// else, a plain no-description notice.
        /// </summary>
        public EventSection GetWhatSection()
        {
            var section = new EventSection
            {
                Header = "WhatQuestion".Localize(),
                HasOptions = HasWhatOptions(),
                SettingsCommand = WhatSettingsCommand,
                HasFooterLine = true
            };

            if (EventDetail.HasDescription)
                section.Rows.Add(new TextAreaRow
                {
                    Text = EventDetail.Description
                });
            else if (EventDetail.CanManage)
                section.Rows.Add(new EventEmptySectionModel
                {
                    Texts = new List<EventEmptySectionModelText>
                    {
                        new EventEmptySectionModelText("NoDescriptionOrganizerShort".Localize()),
                        new EventEmptySectionModelText("AddDescription".Localize(), true)
                    },
                    Command = AddDescriptionCommand
                });
            else
                section.Rows.Add(new EventEmptySectionModel
                {
                    Texts = new List<EventEmptySectionModelText>
                    {
                        new EventEmptySectionModelText("NoDescriptionParticipant".Localize())
                    }
                });

            return section;
        }

        /// <summary>
        /// HasOptions on the section controls whether its settings button appears. It is true only
        /// when GetWhatOptions returns a non-empty list.
        /// </summary>
        public virtual bool HasWhatOptions()
        {
            var options = GetWhatOptions();
            return options != null && options.Any();
        }

        /// <summary>
        /// Builds the organizer's description menu. Non-organizers get null rather than an empty
        /// list, which HasWhatOptions treats as no options.
        /// </summary>
        public IList<InteractionButtonModel> GetWhatOptions()
        {
            if (!EventDetail.IsOrganizer)
                return null;

            var buttons = new List<InteractionButtonModel>();

            if (EventDetail.CanManage)
            {
                // Exactly one of the add or change description entries appears, depending on
                // whether a description exists. Both lead to the same general edit step.
                if (!EventDetail.HasDescription)
                    buttons.Add(new InteractionButtonModel
                    {
                        Label = "AddDescription".Localize(),
                        Command = AddDescriptionCommand
                    });
                else
                    buttons.Add(new InteractionButtonModel
                    {
                        Label = "Change".Localize() + " " + "Description".Localize().ToLower(),
                        Command = ChangeDescriptionCommand
                    });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "Change".Localize() + " " + "Banner".Localize().ToLower(),
                    Command = ChangeCoverCommand
                });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "Change".Localize() + " " + "Organizer".Localize().ToLower(),
                    Command = ChangeOrganizerCommand
                });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "ChangeEvent".Localize(),
                    Command = ChangeEventCommand
                });
            }

            // Cancel is appended only when there are other options. An organizer who cannot manage
            // therefore gets an empty list and no settings button.
            if (buttons.Any())
                buttons.Add(new InteractionButtonModel
                {
                    Label = "Cancel".Localize(),
                    Type = InteractionButtonType.Cancel
                });

            return buttons;
        }

        /// <summary>
        /// AddDescriptionCommand and ChangeDescriptionCommand navigate to the same general step
        /// with EventDetail.Copy().
        /// </summary>
        public virtual IMvxCommand AddDescriptionCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SeperateManageEventStepGeneralViewModel, EventDetail>(EventDetail.Copy());
            });

        public virtual IMvxCommand ChangeDescriptionCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SeperateManageEventStepGeneralViewModel, EventDetail>(EventDetail.Copy());
            });

        /// <summary>
        /// Cover and organizer changes each open their own manage step with EventDetail.Copy().
        /// </summary>
        public virtual IMvxCommand ChangeCoverCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SeperateManageEventStepPreviewViewModel, EventDetail>(EventDetail.Copy());
            });

        public virtual IMvxCommand ChangeOrganizerCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SeperateManageEventStepOrganizerViewModel, EventDetail>(EventDetail.Copy());
            });

        /// <summary>
        /// Recomputes the options when tapped, so the sheet matches the current detail.
        /// </summary>
        public virtual IMvxCommand WhatSettingsCommand =>
            new MvxCommand(() =>
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Type = InteractionAlertType.Options,
                    Buttons = GetWhatOptions()
                });
            });

        /// <summary>
        /// The dates section has the identifier "dates". Its header wording depends on whether the
        /// event is DateAndTime, and its rows follow the stored date sort.
        /// </summary>
        public EventSection GetWhenSection()
        {
            var section = new EventSection
            {
                Identifier = "dates",
                Header = EventDetail.EventType == EventType.DateAndTime
                    ? "RSVPWhenQuestion".Localize()
                    : "WhenQuestion".Localize(),
                SettingsCommand = WhenSettingsCommand,
                HasOptions = HasWhenOptions(),
                HasFooterLine = true
            };

            IEnumerable<EventDate> dates = EventDetail.Dates;

            // A sort value other than Availability or Date leaves the dates in the order
            // EventDetail.Dates gives.
            switch (EventDatesSort)
            {
                case EventDatesSort.Availability:
                    dates = dates.OrderByDescending(it => it.ScorePercentage);
                    break;
                case EventDatesSort.Date:
                    dates = dates.OrderBy(it => it.Start).ThenBy(it => it.End);
                    break;
            }

            // Collapsing happens only for completed events, while ShowAllDates is false and some
            // dates are not picked. For example, 5 dates with 1 picked show 1 row plus a button
            // labelled with (5); 5 of 5 picked show all 5 and no button.
            var showAllButton = EventDetail.IsCompleted && !ShowAllDates && dates.Count() > dates.Count(it => it.Picked);
            if (showAllButton)
                dates = dates.Where(it => it.Picked);

            section.Rows.AddRange(dates
                .Select(x =>
                    new EventDateModel(EventDetail, x)
                        {ShowAllResponsesCommand = ShowAllResponsesCommand}));

            // The count in the button label is the full EventDetail.Dates count, not the number of
            // visible rows.
            if (showAllButton)
                section.Rows.Add(new CenteredButtonRow
                {
                    Command = ShowAllDatesCommand,
                    ButtonType = ButtonType.Default,
                    CornerRadius = true,
                    Text =
                        $"{"showAllDates".Localize()} ({EventDetail.Dates.Count()})"
                });

            return section;
        }

        /// <summary>
        /// True only when GetWhenOptions returns any buttons. GetWhenOptions never returns null,
        /// but the null check matches the other Has methods.
        /// </summary>
        public bool HasWhenOptions()
        {
            var options = GetWhenOptions();
            return options != null && options.Any();
        }

        /// <summary>
        /// Builds the dates menu in this order: sort options, add to calendar, finalize action,
        /// availability, change dates, then Cancel when anything was added.
        /// </summary>
        public IList<InteractionButtonModel> GetWhenOptions()
        {
            var buttons = new List<InteractionButtonModel>();

            // Sorting is only offered when there is more than one date to order.
            if (EventDetail.Dates.Count() > 1)
            {
                buttons.Add(new InteractionButtonModel
                {
                    Label = "OrderByX".Localize("Date".Localize()),
                    Command = SortByDateCommand,
                    Type = InteractionButtonType.Sort
                });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "OrderByX".Localize("Availability".Localize()),
                    Command = SortByAvailabilityCommand,
                    Type = InteractionButtonType.Sort
                });
            }

            // Only the organizer of a completed event can add it to a calendar from here.
            if (EventDetail.IsOrganizer && EventDetail.EventStatus == EventStatus.Completed)
                buttons.Add(new InteractionButtonModel
                {
                    Label = "Add_to_calendar".Localize(),
                    Command = AddToAgendaCommand
                });

            // Matches the finalize buttons in GetButtonsSection, but as sheet entries without
            // button styles.
            if (EventDetail.EventStatus != EventStatus.Cancelled && EventDetail.IsOrganizer)
                switch (EventDetail.EventType)
                {
                    case EventType.Date:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = (EventDetail.IsCompleted
                                ? "RePickDateButton"
                                : "SetFinalDate").Localize(),
                            Command = SetFinalDateCommand
                        });
                        break;
                    case EventType.Roster:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = (EventDetail.IsCompleted
                                ? "ChangeRoster"
                                : "RosterVerb").Localize(),
                            Command = RosterCommand
                        });
                        break;
                    case EventType.Registration:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = (EventDetail.IsCompleted
                                ? "Open_dates"
                                : "CloseDates").Localize(),
                            Command = CloseAndOpenDatesCommand
                        });
                        break;
                }

            // Unlike GetButtonsSection, the label here ignores IsOrganizer and depends only on
            // whether the current participant has responded. For Date, Roster, DateAndTime and
            // Registration the same entry is added; any other type adds none.
            if (EventDetail.CanEditAvailability)
            {
                var setAvailabilityState = EventDetail.Participant != null &&
                                           EventDetail.Participant.HasResponded;

                switch (EventDetail.EventType)
                {
                    case EventType.Date:
                    case EventType.Roster:
                    case EventType.DateAndTime:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = (setAvailabilityState
                                ? "SetAvailabilityButtonAgain"
                                : "GiveAvailability").Localize(),
                            Command = SetAvailabilityCommand
                        });
                        break;
                    case EventType.Registration:
                        buttons.Add(new InteractionButtonModel
                        {
                            Label = (setAvailabilityState
                                ? "SetAvailabilityButtonAgain"
                                : "GiveAvailability").Localize(),
                            Command = SetAvailabilityCommand
                        });
                        break;
                }
            }

            // Managers can edit dates and times through ChangeDateAndTimesCommand.
            if (EventDetail.CanManage)
                buttons.Add(new InteractionButtonModel
                {
                    Label = "ChangeDateAndTimes".Localize(),
                    Command = ChangeDateAndTimesCommand
                });

            if (buttons.Any())
                buttons.Add(new InteractionButtonModel
                {
                    Label = "Cancel".Localize(),
                    Type = InteractionButtonType.Cancel
                });

            return buttons;
        }

        /// <summary>
        /// Lazily reads the saved date sort once per view model and caches it. Setting it stores
        /// the value, persists it through LocalSettingsBL and rebuilds all sections.
        /// </summary>
        public EventDatesSort EventDatesSort
        {
            get
            {
                if (!_eventDatesSort.HasValue)
                    _eventDatesSort = LocalSettingsBL.GetEventDatesSort();
                return _eventDatesSort.Value;
            }
            set
            {
                _eventDatesSort = value;
                LocalSettingsBL.SetEventDatesSort(value);
                InitializeSections();
            }
        }

        /// <summary>
        /// Only expands a date's responses; a row that is already expanded is left as is. After the
        /// flip the row is refreshed alone by raising its section and row index, with no full
        /// rebuild.
        /// </summary>
        public virtual IMvxCommand<EventDateModel> ShowAllResponsesCommand =>
            new MvxCommand<EventDateModel>((eventDateModel) =>
            {
                // Any exception, including a null row, goes to HandleExceptionAsync instead of
                // escaping the command.
                try
                {
                    if (eventDateModel.ShowAllResponses)
                        return;

                    // The early return above makes this always set ShowAllResponses to true.
                    eventDateModel.ShowAllResponses = !eventDateModel.ShowAllResponses;

                    var sectionIndex = GetSectionIndex("dates");
                    if (sectionIndex != null)
                    {
                        var section = GetSection("dates");
                        // IndexOf returns -1 if the row is no longer in the current "dates"
                        // section, for example after a rebuild created new row objects.
                        Interaction.Raise(new InteractionTableViewModel(sectionIndex.Value,
                            section.Rows.IndexOf(eventDateModel)));
                    }
                }
                catch (Exception e)
                {
                    HandleExceptionAsync(e);
                }
            });

        /// <summary>
        /// Opens the add-to-calendar screen with EventDetail.Copy(). It is used by the completed
        /// summary and by the when options.
        /// </summary>
        public virtual IMvxCommand AddToAgendaCommand => new MvxCommand(async () =>
        {
            await NavigateAsync<AddToAgendaViewModel, EventDetail>(EventDetail.Copy());;
        });

        /// <summary>
        /// Setting the flag to true rebuilds all sections with every date visible.
        /// </summary>
        public virtual IMvxCommand ShowAllDatesCommand =>
            new MvxCommand(() => { ShowAllDates = true; });

        /// <summary>
        /// Both sort commands go through the EventDatesSort setter, which persists the choice and
        /// rebuilds.
        /// </summary>
        public virtual IMvxCommand SortByDateCommand =>
            new MvxCommand(() => { EventDatesSort = EventDatesSort.Date; });

        public virtual IMvxCommand SortByAvailabilityCommand =>
            new MvxCommand(() => { EventDatesSort = EventDatesSort.Availability; });

        public virtual IMvxCommand ChangeDateAndTimesCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SeperateManageEventStepDateViewModel, EventDetail>(EventDetail.Copy());
            });

        /// <summary>
        /// Like WhatSettingsCommand, this builds the button list fresh when tapped.
        /// </summary>
        public virtual IMvxCommand WhenSettingsCommand =>
            new MvxCommand(() =>
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Type = InteractionAlertType.Options,
                    Buttons = GetWhenOptions()
                });
            });

        /// <summary>
        /// The locations section has the identifier "locations". Locations flagged Delete are left
        /// out before anything else, and with none left managers see an add-location prompt while
        /// others see an empty section.
        /// </summary>
        public EventSection GetWhereSection()
        {
            var section = new EventSection
            {
                Identifier = "locations",
                Header = "WhereQuestion".Localize(),
                SettingsCommand = WhereSettingsCommand,
                HasOptions = HasWhereOptions(),
                HasFooterLine = true
            };

            IEnumerable<EventLocation> locations = EventDetail.Locations.Where(x => !x.Delete);

            if (locations.Any())
            {
                // Votes sorts by most votes first. Name sorts by name, then address. Any other
                // value keeps the source order.
                switch (EventLocationsSort)
                {
                    case EventLocationsSort.Votes:
                        locations = locations.OrderByDescending(it => it.Votes);
                        break;

                    case EventLocationsSort.Name:
                        locations = locations.OrderBy(it => it.Name).ThenBy(it => it.Address);
                        break;
                }

                // Collapsing also needs more than one visible location. For example, 3 locations
                // with 1 picked show 1 row plus the button, while a single unpicked location stays
                // visible.
                var showAllButton = EventDetail.IsCompleted && !ShowAllLocations &&
                                    locations.Count() > locations.Count(it => it.Picked) && locations.Count() > 1;
                if (showAllButton)
                    locations = locations.Where(it => it.Picked);

                ActionButtonType? actionButtonType = null;

                // Like buttons appear only on open, not cancelled events, and only after the
                // current participant has responded. Otherwise actionButtonType stays null.
                if (!EventDetail.IsCompleted && !EventDetail.IsCancelled && EventDetail.Locations.Any() && EventDetail.Participant?.HasResponded == true)
                    actionButtonType = ActionButtonType.Like;

                // A location counts as liked when any of its responses has the current
                // participant's Id. With no participant that Id is null.
                section.Rows.AddRange(locations
                    .Select(x =>
                        new EventLocationModel(EventDetail, x, actionButtonType)
                        {
                            DetailCommand = MoreInfoCommand,
                            ActionCommand = LikeLocationCommand,
                            Liked = x.Responses.Any(p => p.ParticipantId == EventDetail.Participant?.Id)
                        }));

                // The label count comes from EventDetail.Locations, including entries flagged
                // Delete.
                if (showAllButton)
                    section.Rows.Add(new CenteredButtonRow
                    {
                        Command = ShowAllLocationsCommand,
                        ButtonType = ButtonType.Default,
                        CornerRadius = true,
                        Text =
                            $"{"showAllLocations".Localize()} ({EventDetail.Locations.Count()})"
                    });
            }
            else if (EventDetail.CanManage)
            {
                section.Rows.Add(new EventEmptySectionModel
                {
                    Texts = new List<EventEmptySectionModelText>
                    {
                        new EventEmptySectionModelText("NoLocationOrganizerShort".Localize()),
                        new EventEmptySectionModelText("AddALocation".Localize(), true)
                    },
                    Command = AddLocationsCommand
                });
            }

            return section;
        }

        /// <summary>
        /// True only when GetWhereOptions produced at least one button.
        /// </summary>
        public virtual bool HasWhereOptions()
        {
            var options = GetWhereOptions();
            return options != null && options.Any();
        }

        public IList<InteractionButtonModel> GetWhereOptions()
        {
            var buttons = new List<InteractionButtonModel>();
            
            // Sorting is offered for any number of locations, even one, unlike dates and
            // participants, which need more than one.
            if (EventDetail.Locations.Any())
            {
                buttons.Add(new InteractionButtonModel
                {
                    Label = "OrderByX".Localize("Location".Localize()),
                    Command = SortByLocationNameCommand,
                    Type = InteractionButtonType.Sort
                });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "OrderByX".Localize("Votes".Localize()),
                    Command = SortByLocationVotesCommand,
                    Type = InteractionButtonType.Sort
                });
            }

            

            // Both manager entries run AddLocationsCommand and differ only in their label.
            if (EventDetail.CanManage)
            {
                buttons.Add(new InteractionButtonModel
                {
                    Label = "AddLocations".Localize(),
                    Command = AddLocationsCommand
                });
                
                buttons.Add(new InteractionButtonModel
                {
                    Label = "EditLocationsEvent".Localize(),
                    Command = AddLocationsCommand
                });
            }

            // Cancel is added only after at least one real option, so viewers without locations or
            // manage rights get an empty list.
            if (buttons.Any())
                buttons.Add(new InteractionButtonModel
                {
                    Label = "Cancel".Localize(),
                    Type = InteractionButtonType.Cancel
                });

            return buttons;
        }

        /// <summary>
        /// Same caching and persistence pattern as EventDatesSort, applied to locations.
        /// </summary>
        public EventLocationsSort EventLocationsSort
        {
            get
            {
                if (!_eventLocationsSort.HasValue)
                    _eventLocationsSort = LocalSettingsBL.GetEventLocationsSort();
                return _eventLocationsSort.Value;
            }
            set
            {
                _eventLocationsSort = value;
                LocalSettingsBL.SetEventLocationsSort(value);
                InitializeSections();
            }
        }

        /// <summary>
        /// The server call gets the opposite of the current Liked value. The local flag is flipped
        /// only after the call succeeds, so a failed call leaves the row unchanged. Only that row
        /// is refreshed, with no full rebuild.
        /// </summary>
        public virtual IMvxCommand<EventLocationModel> LikeLocationCommand => new MvxCommand<EventLocationModel>(
            async s =>
            {
                try
                {
                    await _eventBL.LikeLocation(EventDetail, s.EventLocation, !s.Liked);
                    s.Liked = !s.Liked;
                    var sectionIndex = GetSectionIndex("locations");
                    if (sectionIndex != null)
                    {
                        var section = GetSection("locations");
                        Interaction.Raise(new InteractionTableViewModel(sectionIndex.Value,
                            section.Rows.IndexOf(s)));
                    }
                }
                catch (Exception e)
                {
                    HandleExceptionAsync(e);
                }
            });

        /// <summary>
        /// Both sort commands set EventLocationsSort, which persists the choice and rebuilds.
        /// </summary>
        public virtual IMvxCommand SortByLocationNameCommand => new MvxCommand(() =>
        {
            EventLocationsSort = EventLocationsSort.Name;
        });

        public virtual IMvxCommand SortByLocationVotesCommand => new MvxCommand(() =>
        {
            EventLocationsSort = EventLocationsSort.Votes;
        });

        /// <summary>
        /// Setting the flag to true rebuilds all sections with all non-deleted locations visible.
        /// </summary>
        public virtual IMvxCommand ShowAllLocationsCommand =>
            new MvxCommand(() => { ShowAllLocations = true; });

        /// <summary>
        /// Builds the location options fresh each time the settings button is tapped.
        /// </summary>
        public virtual IMvxCommand WhereSettingsCommand =>
            new MvxCommand(() =>
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Type = InteractionAlertType.Options,
                    Buttons = GetWhereOptions()
                });
            });

        /// <summary>
        /// Used by the empty-section prompt and by both manager entries. It opens the location step
        /// with EventDetail.Copy().
        /// </summary>
        public virtual IMvxCommand AddLocationsCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SeperateManageEventStepLocationViewModel, EventDetail>(EventDetail.Copy());;
            });

        public virtual IMvxCommand<EventLocationModel> MoreInfoCommand => new MvxCommand<EventLocationModel>(
            s =>
            {
            });

        /// <summary>
        /// Lists participants in the saved sort order, capped at four rows until show-all is
        /// chosen. Managers of an event without participants see an invite prompt instead.
        /// </summary>
        public EventSection GetWhoSection()
        {
            var section = new EventSection
            {
                Header = "WhoQuestion".Localize(),
                HasOptions = HasWhoOptions(),
                SettingsCommand = WhoSettingsCommand,
                HasFooterLine = true
            };

            if (EventDetail.Participants.Any())
            {
                // For example, 7 participants with ShowAllParticipants false give take = 4 and a
                // button labelled with (7). At 4 or fewer participants, all are shown and no
                // button is added.
                var showAllButton = EventDetail.Participants.Count() > 4 && !ShowAllParticipants;
                var take = showAllButton ? 4 : EventDetail.Participants.Count();

                IEnumerable<EventParticipant> participants = EventDetail.Participants;

                // ParticipantStatus orders by status first, then by name within each status. Any
                // other sort value keeps the source order.
                switch (EventParticipantsSort)
                {
                    case EventParticipantsSort.Name:
                        participants = participants.OrderBy(it => it.Name);
                        break;

                    case EventParticipantsSort.ParticipantStatus:
                        participants = participants.OrderBy(it => it.ParticipantStatus).ThenBy(it => it.Name);
                        break;
                }

                // Take runs after sorting, so the four visible rows are the first four in the
                // chosen order.
                section.Rows.AddRange(participants.Take(take)
                    .Select(x => new EventParticipantModel(x, EventDetail)));

                if (showAllButton)
                    section.Rows.Add(new CenteredButtonRow
                    {
                        Command = ShowAllParticipantsCommand,
                        ButtonType = ButtonType.Default,
                        CornerRadius = true,
                        Text =
                            $"{"ShowAllParticipants".Localize()} ({EventDetail.Participants.Count()})"
                    });
            }
            else if (EventDetail.CanManage)
            {
                section.Rows.Add(new EventEmptySectionModel
                {
                    Texts = new List<EventEmptySectionModelText>
                    {
                        new EventEmptySectionModelText("NoParticipantsOrganizerShort".Localize()),
                        new EventEmptySectionModelText("InviteParticipants".Localize(), true)
                    },
                    Command = AddParticipantsCommand
                });
            }

            return section;
        }

        /// <summary>
        /// True only when GetWhoOptions produced at least one button.
        /// </summary>
        public virtual bool HasWhoOptions()
        {
            var options = GetWhoOptions();
            return options != null && options.Any();
        }

        /// <summary>
        /// Builds the participants menu in this order: sort, invite or change, availability,
        /// message and reminder, then Cancel.
        /// </summary>
        public IList<InteractionButtonModel> GetWhoOptions()
        {
            var buttons = new List<InteractionButtonModel>();

            // Sorting needs at least two participants.
            if (EventDetail.Participants.Count() > 1)
            {
                buttons.Add(new InteractionButtonModel
                {
                    Label = "OrderByX".Localize("Name".Localize()),
                    Command = ParticipantSortByNameCommand,
                    Type = InteractionButtonType.Sort
                });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "OrderByX".Localize("Status".Localize()),
                    Command = ParticipantSortByStatusCommand,
                    Type = InteractionButtonType.Sort
                });
            }

        

            // Both entries open the same participants step through AddParticipantsCommand.
            if (EventDetail.IsOrganizer && EventDetail.CanManage)
            {
                buttons.Add(new InteractionButtonModel
                {
                    Label = "InviteMoreParticipants".Localize(),
                    Command = AddParticipantsCommand
                });

                buttons.Add(new InteractionButtonModel
                {
                    Label = "ChangeParticipants".Localize(),
                    Command = AddParticipantsCommand
                });
            }

            // Availability here requires the viewer to be organizer or participant, and covers
            // only Date, Roster and Registration. DateAndTime gets no entry in this menu, although
            // GetWhenOptions offers one.
            if (EventDetail.CanEditAvailability)
            {
                if (EventDetail.IsOrganizer || EventDetail.IsParticipant)
                {
                    var setAvailabilityState = EventDetail.Participant != null &&
                                               EventDetail.Participant.HasResponded;

                    switch (EventDetail.EventType)
                    {
                        case EventType.Date:
                        case EventType.Roster:
                            buttons.Add(new InteractionButtonModel
                            {
                                Label = (setAvailabilityState
                                    ? "SetAvailabilityButtonAgain"
                                    : "GiveAvailability").Localize(),
                                Command = SetAvailabilityCommand
                            });
                            break;
                        case EventType.Registration:
                            buttons.Add(new InteractionButtonModel
                            {
                                Label = (setAvailabilityState
                                    ? "SetAvailabilityButtonAgain"
                                    : "GiveAvailability").Localize(),
                                Command = SetAvailabilityCommand
                            });
                            break;
                    }
                }
            }


            // Organizers of a non-cancelled event can always message participants. The reminder
            // appears only while at least one participant has not responded.
            if (EventDetail.IsOrganizer && EventDetail.EventStatus != EventStatus.Cancelled)
            {
                buttons.Add(new InteractionButtonModel
                {
                    Label = "SendMessage".Localize(),
                    Command = SendMessageCommand
                });

                if (EventDetail.Participants.Any(it => !it.HasResponded))
                    buttons.Add(new InteractionButtonModel
                    {
                        Label = "SendReminder".Localize(),
                        Command = SendReminderCommand
                    });
            }

            if (buttons.Any())
                buttons.Add(new InteractionButtonModel
                {
                    Label = "Cancel".Localize(),
                    Type = InteractionButtonType.Cancel
                });

            return buttons;
        }

        /// <summary>
        /// Same caching and persistence pattern as EventDatesSort, for participants.
        /// </summary>
        public EventParticipantsSort EventParticipantsSort
        {
            get
            {
                if (!_eventParticipantsSort.HasValue)
                    _eventParticipantsSort = LocalSettingsBL.GetEventParticipantsSort();
                return _eventParticipantsSort.Value;
            }
            set
            {
                _eventParticipantsSort = value;
                LocalSettingsBL.SetEventParticipantsSort(value);
                InitializeSections();
            }
        }

        /// <summary>
        /// Both commands set EventParticipantsSort, which persists the value and rebuilds every
        /// section.
        /// </summary>
        public virtual IMvxCommand ParticipantSortByNameCommand => new MvxCommand(() =>
        {
            EventParticipantsSort = EventParticipantsSort.Name;
        });

        public virtual IMvxCommand ParticipantSortByStatusCommand => new MvxCommand(() =>
        {
            EventParticipantsSort = EventParticipantsSort.ParticipantStatus;
        });

        /// <summary>
        /// Builds the participant options fresh each time the settings button is tapped.
        /// </summary>
        public virtual IMvxCommand WhoSettingsCommand =>
            new MvxCommand(() =>
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Type = InteractionAlertType.Options,
                    Buttons = GetWhoOptions()
                });
            });

        /// <summary>
        /// Setting the flag to true lifts the four-row cap and rebuilds.
        /// </summary>
        public virtual IMvxCommand ShowAllParticipantsCommand =>
            new MvxCommand(() => { ShowAllParticipants = true; });

        /// <summary>
        /// Both the invite and change entries, plus the empty-section prompt, open this step with
        /// EventDetail.Copy().
        /// </summary>
        public virtual IMvxCommand AddParticipantsCommand =>
            new MvxCommand(async () =>
            {
               await NavigateAsync<SeperateManageEventStepParticipantsViewModel, EventDetail>(EventDetail.Copy());
            });

        /// <summary>
        /// Opens the extra-message screen for participants with EventDetail.Copy().
        /// </summary>
        public virtual IMvxCommand SendMessageCommand =>
            new MvxCommand(async () =>
            {
                await NavigateAsync<SendExtraMessageToParticipantViewModel, EventDetail>(EventDetail.Copy());;
            });
        
    }
}
