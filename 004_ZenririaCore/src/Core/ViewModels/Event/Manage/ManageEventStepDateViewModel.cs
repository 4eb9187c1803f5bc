/*
 * Drives the date step of the event wizard: a month-by-month date picker built from the event's
 * dates, next to a one-day agenda of the device calendar. When the view is created, it asks for
 * calendar permission and, if granted, loads that day's device events into LocalAgendaItems. Each
 * month section holds an EventAgendaModel that calls back into this object through IDateSelection
 * and through the select and deselect commands. Those commands add or remove dates on EventDetail
 * and refresh SelectedDates. Reading CalendarSections also resets StartTime and EndTime, which
 * bound the day-by-day agenda navigation, so that range depends on the getter having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Agenda;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.Util.Navigation;
using Zenriria.Core.Util.Translator;
using Zenriria.Core.ViewModels.Calendar;
using Zenriria.Core.ViewModels.Event.Manage.Interface;
using Microsoft.AppCenter.Crashes;
using MvvmCross.Commands;
using Platform.ICore.Permissions;
using Platform.ICore.Services;
using Platform.ICore.Services.Calendar;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepDateViewModel : BaseManageEventStepViewModel, IDateSelection
    {
        private readonly ICalendarService _calendarService;
        private readonly INetworkService _networkService;
        
        private DateTime _startTime;
        private DateTime _endTime;
        
        /// <summary>
        /// Starts at midnight today. Changing it through the property reloads the agenda rows.
        /// </summary>
        private DateTime _localAgendaDateTime = DateTime.Now.Date;
        private IEnumerable<Row> _localAgendaItems;

        private LocalAgendaSectionState _agendaSectionState = LocalAgendaSectionState.Small;

        public ManageEventStepDateViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, ICalendarService calendarService, INetworkService networkService, ILocalSettingsService settingsService) : base(eventBL, usageService, accountBL, settingsService)
        {
            _calendarService = calendarService;
            _networkService = networkService;
        }
        
        /// <summary>
        /// The permission request catches its own exceptions, so awaiting it here in an async void
        /// method does not surface them.
        /// </summary>
        public override async void ViewCreated()
        {
            base.ViewCreated();
            
            Analyticsservice.LogEvent("create_event_dates", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
            await RequestPermissionsAndDataAsync();
        }

        public async Task RequestPermissionsAndDataAsync()
        {
            try
            {
                var currentStatus = await _calendarService.RequestPermissionsAsync();
                // When permission is denied, nothing is loaded here, and LocalAgendaItems keeps
                // its previous value.
                if (currentStatus == PermissionStatus.Granted)
                    InitializeLocalAgendaSections();
            }
            catch (Exception e)
            {
                // Failures, including a failed permission prompt, are only reported to App Center
                // crash tracking and are not shown to the user.
                Crashes.TrackError(e);
            }
        }

        public override EventDetail EventDetail
        {
            get => base.EventDetail;
            set 
            {
                base.EventDetail = value;
                // The month sections are derived from the event's dates, so a new EventDetail
                // makes the view re-read CalendarSections.
                RaisePropertyChanged(() => CalendarSections);
            }
        }

        /// <summary>
        /// Dates are yyyyMMdd strings, the same format that IsDateSelected and IsRemoved produce.
        /// With no EventDetail, both lists are empty.
        /// </summary>
        public IEnumerable<string> SelectedDates => EventDetail?.UniqueDates ?? new List<string>();
        public IEnumerable<string> RemovedDates => EventDetail?.RemovedDates ?? new List<string>();

        public IEnumerable<AgendaSection> CalendarSections
        {
            get
            {
                // Earliest existing date of the event, or null when it has none.
                var firstDate          = EventDetail?.Dates?.OrderBy(date => date.StartDateTime).FirstOrDefault();
                var nowDate            = DateTime.Now;
                
                // The range starts at that date only if it lies in the past, so earlier months of
                // an existing event stay visible. Otherwise it starts now.
                StartTime       = (firstDate != null && firstDate.StartDateTime < nowDate) ? firstDate.StartDateTime : nowDate;
                // Ends on the last day of the current month four years ahead. For example, a
                // current month of March gives 31, so the end is the 31st of March four years on.
                EndTime         = new DateTime(nowDate.AddYears(4).Year, nowDate.Month, DateTime.DaysInMonth(nowDate.Year, nowDate.Month));
                
                // Builds one section for each DateTime the extension yields between the two
                // bounds, each through GetMonthsSection.
                return StartTime.GetListOfAllDatesVisible(EndTime).Select(x => GetMonthsSection(x));
            }
        }
        
        public DateTime StartTime {
            get => _startTime;
            set 
            {
                _startTime = value;
                // Changing a bound raises a change for LocalAgendaDateTime rather than for
                // StartTime, so views bound to the agenda date re-read it against the new range.
                RaisePropertyChanged(() => LocalAgendaDateTime);
            }
        }
        
        public DateTime EndTime {
            get => _endTime;
            set 
            {
                _endTime = value;
                RaisePropertyChanged(() => LocalAgendaDateTime);

            }
        }
        
        public DateTime LocalAgendaDateTime 
        {
            get => _localAgendaDateTime;
            set
            {
                _localAgendaDateTime = value;
                // The rows are reloaded before the change notice, so they are ready when the view
                // reacts to the new date.
                InitializeLocalAgendaSections();
                RaisePropertyChanged(nameof(LocalAgendaDateTime));
            }
        }
        
        public IEnumerable<Row> LocalAgendaItems
        {
            get => _localAgendaItems;
            set
            {
                _localAgendaItems = value;
                RaisePropertyChanged(nameof(LocalAgendaItems));
            }
        }

        public LocalAgendaSectionState AgendaSectionState
        {
            get => _agendaSectionState;
            set
            {
                _agendaSectionState = value;
                RaisePropertyChanged(nameof(AgendaSectionState));
            }
        }

        /// <summary>
        /// A new command is built on every read. It replaces the state with
        /// AgendaSectionState.Next().
        /// </summary>
        public IMvxCommand LocalAgendaIncreaseCommand => new MvxCommand(() =>
        {
            AgendaSectionState = AgendaSectionState.Next();
        });

        public IMvxCommand LocalAgendaDecreaseCommand => new MvxCommand(() =>
        {
            AgendaSectionState = AgendaSectionState.Previous();
        });

        /// <summary>
        /// Each section has exactly one row: an EventAgendaModel that receives this object as its
        /// IDateSelection, plus the select and deselect commands.
        /// </summary>
        public AgendaSection GetMonthsSection(
            DateTime dateTime)
        {
            return new AgendaSection(dateTime)
            {
                Row = new List<Row>
                {
                    new EventAgendaModel(dateTime, this)
                    {
                        AgendaButtonCommand = SelectAgendaButtonCommand,
                        DeselectAgendaButtonCommand = DeselectAgendaButtonCommand
                    }
                }
            };
        }

        public void InitializeLocalAgendaSections()
        {
            var rows = new List<Row>();
            // Permission is checked on every reload, so a date change after permission was revoked
            // in settings shows the settings prompt row.
            if (_calendarService.GetPermissionStatus() != PermissionStatus.Granted)
            {
                rows = new List<Row>
                {
                    new PermissionNotGrantedView
                    {
                        TextLabel        = "GivePermissionAgenda".Localize(),
                        TextButton       = "GoToSettings".Localize(),
                        PressButtonCommand = OpenSettingsAppCommand
                    }
                };
            }
            else
            {
                // Each device event becomes a row tied to the shown day. A null or empty result
                // adds one placeholder row instead, so the list is never empty.
                var events = _calendarService.GetEvents(LocalAgendaDateTime);
                if (events != null && events.Any())
                    rows.AddRange(events.Select(deviceEvent => new EventOccurrenceView(deviceEvent, LocalAgendaDateTime)));
                else
                    rows.Add(new NoEventOccurrencesView(){ Label = "DoNotHaveEventsAgenda".Localize() });
            }
            // Assigning the whole list raises a single LocalAgendaItems change.
            LocalAgendaItems = rows;
        }

        public ICommand ShowCalendarSelection => new Command(async () =>
        {
            await NavigateAsync<SelectCalendarsViewModel>();
        });

        public IMvxCommand OpenSettingsAppCommand => new MvxCommand((() =>
        {
            _networkService.OpenAppSettings();
        }));
        
        public IMvxCommand NextDayInLocalAgendaCommand => new MvxCommand(() =>
        {
            // Moves forward only while the next day stays on or before EndTime, comparing dates
            // without the time of day.
            if (LocalAgendaDateTime.Date.AddDays(1).Date <= EndTime.Date)
                LocalAgendaDateTime = LocalAgendaDateTime.AddDays(1);
        });

        public IMvxCommand PreviousDayInLocalAgendaCommand => new MvxCommand(() =>
        {
            // Moves back only while the previous day stays on or after StartTime. StartTime keeps
            // its time of day, so only its date part is compared.
            if (LocalAgendaDateTime.Date.AddDays(-1).Date >= StartTime.Date)
                LocalAgendaDateTime = LocalAgendaDateTime.AddDays(-1);
        });
        
        public IMvxCommand<DateTime> SelectAgendaButtonCommand => new MvxCommand<DateTime>(dateTime =>
        {
            // Selecting a date also moves the agenda to that day, which reloads the device events
            // for it.
            LocalAgendaDateTime = dateTime.Date;
            // The date is stored as a midnight start flagged StartDay. EventDetail must already be
            // set, or this throws.
            EventDetail.AddDate(new EventDate { StartDateTime = dateTime.Date, StartDay = true});
            
            RaisePropertyChanged(() => SelectedDates);
        });

        public IMvxCommand<DateTime> DeselectAgendaButtonCommand => new MvxCommand<DateTime>(dateTime =>
        {
            // Removes every event date that starts on that day and leaves the agenda day
            // unchanged.
            EventDetail.RemoveDatesWithStartDate(dateTime.Date);

            RaisePropertyChanged(() => SelectedDates);
        });


        public override IList<Zenriria.Core.UI.Menu.MenuItem> GetMenuItems()
        {
            return base.GetMenuItems();
        }

        protected override Type GetNextViewController()
        {
            // The wizard moves on to the time step after this one.
            return(typeof(ManageEventStepTimeViewModel)); 
        }

        protected override int GetCurrentStepNumber()
        {
            // Fixed position of this step in the wizard.
            return 3;
        }
        
        protected override bool IsStepValid()
        {
            // Blocks moving on and shows an error message until at least one date is selected.
            if (!SelectedDates.Any()){
                Interaction.Raise(new InteractionMessageModel
                {
                    Message = "Select_one_or_more_dates".Localize(),
                    Type = InterActionMessageType.Error
                });
                    
                return false;
            }
            return true;
        }
        
        protected override string GetStepTitleLabel()
        {
            return GetTranslation("EventWhatDate");
        }
        
        protected override string GetStepSubTitleLabel()
        {
            // A null list makes the comparison null, so null and zero both fall into this branch.
            if (!(SelectedDates?.Count() > 0))
                return GetTranslation("Select_one_or_more_dates");
            
            return GetTranslation("DataSelected", SelectedDates?.Count());
        }

        public bool IsDateSelected(DateTime dateTime)
        {
            // Matching is done on the yyyyMMdd string, so the time of day is ignored.
            return SelectedDates.Contains(dateTime.ToString("yyyyMMdd"));
        }
        
        public bool IsRemoved(DateTime dateTime)
        {
            return RemovedDates.Contains(dateTime.ToString("yyyyMMdd"));
        }
    }
}
