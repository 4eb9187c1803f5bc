/*
 * Shows an event's final dates, final locations and a chat input as sections, and lets the user
 * add a date to the device calendar, pick a navigation app for a location, or post a chat message.
 * Prepare sets HasFinalLocation and then EventDetail, and the EventDetail setter rebuilds all
 * three sections through InitializeSections, which reads HasFinalLocation. On iOS the same setter
 * then selects tab 0, so SelectedTab narrows Sections to a single section. Each command property
 * builds a new command on every read, and user feedback goes out as interactions raised for the
 * view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Shared.Models.Event.Detail;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.AddToAgenda;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Event;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Platform.ICore.Services;
using Platform.ICore.Services.Calendar;
using Platform.ICore.Services.OpenApp;
using Xamarin.Essentials;
using Shared.BL.Interfaces;
using Zenriria.Core.UI.Style.Button;
using Color = System.Drawing.Color;
using PermissionStatus = Platform.ICore.Permissions.PermissionStatus;
using SyterelNotifyTask = Zenriria.Core.Helpers.Task.SyterelNotifyTask;

namespace Zenriria.Core.ViewModels.Event.Actions
{
    public class AddToAgendaViewModel : BaseSectionsViewModel<EventSection>, IMvxViewModel<EventDetail>
    {
        #region Fields
        private readonly INetworkService _networkService;
        private readonly ICalendarService _calendarService;
        private readonly IOpenAppService _openAppService;
        protected readonly IEventBL _eventBL;
        private EventSection _dateSection,
            _locationSection,
            _chatSection;
        private bool _hasFinalLocation;
        private int _selectedTab;
        #endregion

        #region Parameter
        private EventDetail _eventDetail;
        #endregion

        #region Construct
        public AddToAgendaViewModel(
            IEventBL eventBL, 
            ICalendarService calendarService,
            IOpenAppService openAppService,
            INetworkService networkService)
        {
            _networkService = networkService;
            _calendarService = calendarService;
            _openAppService = openAppService;
            _eventBL = eventBL;
        }
        #endregion

        #region Lifecycle
        public void Prepare(EventDetail parameter)
        {
            // HasFinalLocation must be set before EventDetail, because the EventDetail setter
            // calls InitializeSections, which reads the flag; in the other order the section list
            // would be built with the previous flag value.
            HasFinalLocation = parameter.HasFinalLocations;
            EventDetail = parameter;
        }
        #endregion

        #region Data
        public EventSection DateSection
        {
            get => _dateSection;
            set
            {
                _dateSection = value;
                RaisePropertyChanged(() => DateSection);
            }
        }

        public EventSection LocationSection
        {
            get => _locationSection;
            set
            {
                _locationSection = value;
                RaisePropertyChanged(() => LocationSection);
            }
        }

        public EventSection ChatSection
        {
            get => _chatSection;
            set
            {
                _chatSection = value;
                RaisePropertyChanged(() => ChatSection);
            }
        }

        protected EventDetail EventDetail
        {
            get => _eventDetail;
            set
            {
                _eventDetail = value;
                RaisePropertyChanged(() => EventDetail);
                // Every assignment rebuilds all sections and their row models from the new detail,
                // including the reassignment made after a chat message is sent.
                InitializeSections();
                // Only on iOS, selecting tab 0 replaces the full list from InitializeSections with
                // a list that holds only the date section.
                if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
                {
                    SelectedTab = 0;
                }
            }
        }

        public bool HasFinalLocation
        {
            get => _hasFinalLocation;
            set
            {
                _hasFinalLocation = value;
                RaisePropertyChanged(() => HasFinalLocation);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Fixed hex colour for the segmented tab control, converted by the ToColor extension on
        /// each read.
        /// </summary>
        public Color ColorSegmentedControl => "179fe8".ToColor();
        #endregion

        #region Commands
        /// <summary>
        /// Calendar permission is requested on every run. When it is Granted, an add-to-agenda
        /// interaction is raised with the row's event title, description and the chosen date's
        /// start and end; otherwise an alert offers a settings button or Cancel.
        /// </summary>
        public virtual IMvxCommand<EventDateModel> AddDateToAgendaCommand => new MvxCommand<EventDateModel>(async (s) =>
        {
            var response = await _calendarService.RequestPermissionsAsync();

            if (response == PermissionStatus.Granted)
            {
                // Only picked locations are included, each as "Name, Address", joined with the
                // localized " And " text; two picked locations A at X and B at Y give "A, X" +
                // separator + "B, Y".
                var locationConcat = string.Join(
                    " And ".Localize(), 
                    s.EventDetail?.Locations.Where((x) => x.Picked)
                        .Select((l) => $"{l.Name}, {l.Address}"));
                
                Interaction.Raise(new InteractionAddToAgendaModel
                {
                    Title = s.EventDetail.Title,
                    Description = s.EventDetail.Description,
                    Start = s.EventDate.StartDateTime,
                    End = s.EventDate.EndDateTime,
                    Label = "Add_to_calendar".Localize(),
                    Location = locationConcat
                });
            }
            else
            {
                Interaction.Raise(new InteractionAlertModel
                {
                    Title = "Access_denied".Localize(),
                    Description = "No_access_to_the_calendar".Localize(),
                    Buttons = new List<InteractionButtonModel>
                    {
                        new InteractionButtonModel
                        {
                            // The settings button reuses OpenSettingsAppCommand, and the Cancel
                            // button has no command, so it only dismisses the alert.
                            Label = "GoToSettings".Localize(),
                            Command = OpenSettingsAppCommand
                        },
                        new InteractionButtonModel
                        {
                            Label = "Cancel".Localize()
                        }
                    }
                });
            }
        });

        /// <summary>
        /// Latitude and longitude are passed as null when the location has no geocode. With no apps
        /// the command does nothing, with one app it opens that app directly, and with several it
        /// shows an options alert.
        /// </summary>
        public virtual IMvxCommand<EventLocationModel> NavigateToLocationCommand => new MvxCommand<EventLocationModel>((s) =>
        {
            var availableApps = _openAppService.GetNavigationApps(
                s.EventLocation.Name,
                s.EventLocation.Address,
                s.EventLocation.EventLocationGeocode?.Lat,
                s.EventLocation.EventLocationGeocode?.Lng);

            if (!availableApps.Any())
            {
                return;
            }

            if (availableApps.Count() == 1)
            {
                NavigateWithAppCommand.Execute(availableApps.FirstOrDefault());
                return;
            }

            var buttons = new List<InteractionButtonModel>();
            // Each app gets its own button that pairs NavigateWithAppCommand with that app's model
            // as Data and its name as the label; a Cancel button is appended after them.
            buttons.AddRange(availableApps.Select(app => new InteractionButtonModel
            {
                Command = NavigateWithAppCommand,
                Data = app,
                Label = app.Name,
                Type = InteractionButtonType.Default
            }));
            buttons.Add(new InteractionButtonModel
            {
                Type = InteractionButtonType.Cancel,
                Label = "Cancel".Localize()
            });

            Interaction.Raise(new InteractionAlertModel
            {
                Type = InteractionAlertType.Options,
                Title = "Navigate_with".Localize(),
                Buttons = buttons
            });
        });

        public IMvxCommand<OpenAppModel> NavigateWithAppCommand => new MvxCommand<OpenAppModel>(app =>
        {
            // Opening the selected app relies only on its Url, which the network service opens.
            _networkService.OpenUrl(app.Url);
        });

        /// <summary>
        /// The toggle changes state on the row model itself, so the view model keeps no record of
        /// which rows are expanded.
        /// </summary>
        public virtual IMvxCommand<EventDateModel> ShowAllResponsesCommand => new MvxCommand<EventDateModel>(
            (EventDateModel eventDateModel) => eventDateModel.ShowAllResponses = !eventDateModel.ShowAllResponses);

        /// <summary>
        /// The message text s is sent together with the current EventDetail inside a
        /// SyterelNotifyTask stored in TaskNotifier; exceptions from the work are passed to
        /// HandleExceptionAsync.
        /// </summary>
        public virtual IMvxAsyncCommand<string> AddNewChatMessageCommand => new MvxAsyncCommand<string>(async (s) =>
        {
            TaskNotifier = SyterelNotifyTask.Create(
                async () =>
                {
                    var eventDetail = await _eventBL.NewChatMessage(EventDetail, s);
                    // A null result keeps the current detail and sections. The info message is
                    // raised in both cases, provided NewChatMessage returns without throwing.
                    if (eventDetail != null)
                    {
                        EventDetail = eventDetail;
                    }
                    Interaction.Raise(new InteractionMessageModel
                    {
                        Message = "Your_question_comment_has_been_sent",
                        Type = InterActionMessageType.Info
                    });
                },
                HandleExceptionAsync);
        });

        public IMvxCommand OpenSettingsAppCommand => new MvxCommand(() => _networkService.OpenAppSettings());
        #endregion

        #region Methods
        /// <summary>
        /// Only a Cancel item, on the left on iOS, bound to the base CloseCommand.
        /// </summary>
        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    IOSPosition = IOSPosition.Left,
                    Order = 0,
                    TranslationKey = "Cancel",
                    Command = CloseCommand
                },
            };
        }

        public override string GetTitle()
        {
            return "Add_to_calendar".Localize();
        }

        public string DateLabel => "Date".Localize();

        public string LocationLabel => "Location".Localize();
        public string CommentsLabel => "Comments".Localize();

        /// <summary>
        /// EventDetail must be set before this runs, since its FinalDates and FinalLocations are
        /// read directly. Each final date becomes an add-to-calendar row and each final location
        /// becomes a route row, both with the action button preselected.
        /// </summary>
        public override void InitializeSections()
        {
            base.InitializeSections();

            DateSection = new EventSection
            {
                Identifier = "Date",
                Header = "WhatDayChoiceBusiness".Localize(),
                Rows = new List<Row>(EventDetail.FinalDates.Select(x => new EventDateModel(EventDetail, x, ActionButtonType.AddToCalendar)
                {
                    ActionCommand = AddDateToAgendaCommand,
                    ActionButtonSelected = true,
                    ShowAllResponsesCommand = ShowAllResponsesCommand
                }))
            };
            
            LocationSection = new EventSection
            {
                Identifier = "Location",
                Header = "WhatLocationDoWeUse".Localize(),
                Rows = new List<Row>(EventDetail.FinalLocations.Select(x => new EventLocationModel(EventDetail, x, ActionButtonType.Route)
                {
                    ActionCommand = NavigateToLocationCommand,
                    ActionButtonSelected = true,
                }))
            };

            ChatSection = new EventSection
            {
                Identifier = "Chat",
                Header = "HaveAQuestionOrRemark".Localize(),
                Rows = new List<Row>
                {
                    new EventChatTextFieldModel
                    {
                        Placeholder = "AddMessage".Localize(),
                        Command = AddNewChatMessageCommand,
                        ActionText = "Send".Localize(),
                    },
                }
            };

            // The date section always comes first and the chat section last; for example, with
            // HasFinalLocation false, Sections holds two entries, date and chat.
            var sections = new ObservableCollection<EventSection>
            {
                DateSection
            };
            
            if (this.HasFinalLocation)
            {
                sections.Add(LocationSection);
            }
            sections.Add(ChatSection);

            Sections = sections;
        }

        /// <summary>
        /// Tabs 0, 1 and 2 show only the date, location or chat section. Tab 1 shows the location
        /// section even when HasFinalLocation is false. Any other value is stored but leaves
        /// Sections as it was.
        /// </summary>
        public int SelectedTab
        {
            get => _selectedTab;
            set
            {
                _selectedTab = value;
                switch (_selectedTab)
                {
                    case 0:
                        Sections = new ObservableCollection<EventSection> { DateSection };
                        break;
                    case 1:
                        Sections = new ObservableCollection<EventSection> { LocationSection };
                        break;
                    case 2:
                        Sections = new ObservableCollection<EventSection> { ChatSection };
                        break;
                    default:
                        return;
                }
            }
        }
        #endregion
    }
}
