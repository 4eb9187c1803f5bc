/*
 * Backs the time step of the event wizard, where the user sets one or more start and end times per
 * day. InitialiseDates groups the event's non-deleted dates into one CalendarDay per calendar day
 * and wires each day to the commands below. When calendar permission is granted, it also attaches
 * the device's own events for that day. The commands edit both EventDetail and the matching
 * CalendarDay, bumping the day's Revision so the view can tell that day changed. A day whose only
 * entry is flagged StartDay acts as a placeholder: adding replaces it, and deleting a day's last
 * entry turns it back into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Models.View.Agenda;
using Zenriria.Core.Services;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Participant;
using Platform.ICore;
using Platform.ICore.Permissions;
using Platform.ICore.Services.Calendar;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepTimeViewModel : BaseManageEventStepViewModel
    {
        private readonly ICalendarService _calendarService;
        
        private bool _shouldReload;

        public ManageEventStepTimeViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, ICalendarService calendarService, ILocalSettingsService settingsService)
            : base(eventBL, usageService, accountBL, settingsService)
        {
            _calendarService = calendarService;
            
        }
        /// <summary>
        /// Logs the step and then asks for calendar access; being async void, it returns to its
        /// caller before the request finishes.
        /// </summary>
        public override async void ViewCreated()
        {
            base.ViewCreated();

            Analyticsservice.LogEvent("create_event_time", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
            
            await RequestPermissionsAsync();
        }

        /// <summary>
        /// Rebuilds the days only when access is Granted. Any exception is swallowed, so a denied
        /// or failed request leaves Dates unchanged.
        /// </summary>
        public async Task RequestPermissionsAsync()
        {
            try
            {
                var status = await _calendarService.RequestPermissionsAsync();
                if (status == PermissionStatus.Granted)
                {
                    InitialiseDates();
                }
            }
            catch (Exception)
            {
            }
        }

        protected override int GetCurrentStepNumber()
        {
            return 4;
        }

        protected override bool IsStepValid()
        {
            return true;
        }

        protected override string GetStepTitleLabel()
        {
            return GetTranslation("EventWhatTime");
        }

        protected override string GetStepSubTitleLabel()
        {
            return GetTranslation("Select_one_or_more_times");
        }

        protected override Type GetNextViewController()
        {
            return typeof(ManageEventStepLocationViewModel);
        }

        /// <summary>
        /// Set to true after a copy to all days, since more than one day may have changed; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool ShouldReload
        {
            get => _shouldReload;
            set
            {
                _shouldReload = value;
                RaisePropertyChanged("ShouldReload");
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the rebuild happens when the event is first set or
        /// cleared, or when the old dates held unsaved entries (Id 0) and every new date has an id.
        /// For example, old ids 0 and 5 replaced by ids 5 and 6 trigger a rebuild, while two fully
        /// saved lists keep the existing CalendarDay objects. Nothing is built for a null value.
        /// </summary>
        public override EventDetail EventDetail
        {
            get => base.EventDetail;
            set
            {
                var resetDates = base.EventDetail == null || value == null || base.EventDetail.Dates.Any(eventDate => eventDate.Id == 0) && value.Dates.All(eventDate => eventDate.Id != 0);
                
                base.EventDetail = value;

                if (resetDates && value != null) InitialiseDates();
            }
        }

        /// <summary>
        /// Entries flagged Delete stay in EventDetail.Dates but are hidden here. UniqueDates keeps
        /// only the calendar date, so 9:00 and 18:00 on one day give a single entry, sorted
        /// ascending.
        /// </summary>
        public IEnumerable<EventDate> EventDates => EventDetail.Dates.Where(eventDate => eventDate.Delete == false);
        public IEnumerable<DateTime> UniqueDates => EventDates.Select(x => x.StartDateTime.Date).Distinct().OrderBy(x => x);
        
        /// <summary>
        /// A permission check that throws counts as not granted, and the day then gets an empty
        /// device event list instead of a calendar query. AllDay is true when any entry ends on a
        /// later calendar date than it starts, e.g. 3 June 00:00 to 4 June 00:00. Dates is replaced
        /// as a whole, not updated.
        /// </summary>
        private void InitialiseDates()
        {
            var permissionAllowed = false;
            try
            {
                permissionAllowed = _calendarService.GetPermissionStatus() == PermissionStatus.Granted;
            }
            catch (Exception)
            {
            }

            // Each day gets its own list of matching entries, which is why Add and Delete below
            // change that list and EventDetail separately.
            Dates = UniqueDates.Select(uniqueDate => new CalendarDay
                                       {
                                           AddCommand = AddCommand,
                                           DeleteCommand = DeleteCommand,
                                           CopyToAllDatesCommand = CopyToAllDatesCommand,
                                           DateTime = uniqueDate,
                                           DeviceEvents = !permissionAllowed ? new List<DeviceEvent>() : _calendarService.GetEvents(uniqueDate),
                                           EventDates = EventDates.Where(eventDate => eventDate.StartDateTime.Date == uniqueDate.Date).ToList(),
                                           Revision = 0,
                                           AllDayCommand = AllDayCommand,
                                           CalanderItemCommand = CalendarItemCommand,
                                           AllDay = EventDates.Where(eventDate => eventDate.StartDateTime.Date == uniqueDate.Date).Any(x => x.EndDateTime != null && x.EndDateTime.Value.Date > x.StartDateTime.Date)                                           
                                       }).ToList();
        }

        public List<CalendarDay> Dates { get; set; }

        /// <summary>
        /// Skips every day that already has an entry with the same start hour and minute and the
        /// same end: both missing, or the same end hour and minute. The day holding the source
        /// entry is therefore skipped. For each other day, the new start keeps that day's first
        /// entry's date with the source's time and zero seconds.
        /// </summary>
        public IMvxCommand<EventDate> CopyToAllDatesCommand
        {
            get
            {
                return new MvxCommand<EventDate>(eventDate =>
                {
                    try
                    {
                        foreach (var date in from day in Dates where !day.EventDates.Any(date => date.StartDateTime.Hour == eventDate.StartDateTime.Hour && date.StartDateTime.Minute == eventDate.StartDateTime.Minute && date.EndDateTime.HasValue == eventDate.EndDateTime.HasValue && (!date.EndDateTime.HasValue || (date.EndDateTime.Value.Hour == eventDate.EndDateTime.Value.Hour && date.EndDateTime.Value.Minute == eventDate.EndDateTime.Value.Minute))) select day)
                            {
                                var start = new DateTime(date.EventDates.FirstOrDefault().StartDateTime.Year, date.EventDates.FirstOrDefault().StartDateTime.Month, date.EventDates.FirstOrDefault().StartDateTime.Day, eventDate.StartDateTime.Hour, eventDate.StartDateTime.Minute, 0);
                                DateTime? end = null;

                                if (eventDate.EndDateTime != null)
                                {
                                    end = new DateTime(start.Year, start.Month, start.Day, eventDate.EndDateTime.Value.Hour, eventDate.EndDateTime.Value.Minute, 0);
                                    // The end keeps the source's time plus its day span. A source
                                    // from 14:00 on 3 June to 01:00 on 4 June, copied to 10 June,
                                    // gives 10 June 14:00 to 11 June 01:00.
                                    end = end.Value.AddDays((eventDate.EndDateTime.Value.Date - eventDate.StartDateTime.Date).Days);
                                }
                                
                                var newEventDate = new EventDate
                                                   {
                                                       StartDateTime = start,
                                                       StartDay = eventDate.StartDay,
                                                       EndDateTime = end,
                                                       EndDay = eventDate.EndDay
                                                   };
                                // Going through AddCommand means a placeholder day is overwritten
                                // rather than given a second entry.
                                AddCommand.Execute(newEventDate);
                            }
                        // Raised once after the loop, covering every day that changed.
                        ShouldReload = true;
                    }
                    catch (Exception e)
                    {
                        HandleExceptionAsync(e);
                    }
                });
            }
        }

        /// <summary>
        /// Only an entry whose start date matches an existing day is used; dates on any other day
        /// are dropped without notice. If the day holds exactly one entry and it is flagged
        /// StartDay, that entry takes the new values in place, so EventDetail keeps a single date
        /// for the day.
        /// </summary>
        public IMvxCommand<EventDate> AddCommand => new MvxCommand<EventDate>(eventDate =>
                                                                              {
                                                                                  try
                                                                                  {
                                                                                      var date = Dates.Find(day => day.DateTime.Date == eventDate.StartDateTime.Date);

                                                                                      if (date != null)
                                                                                      {
                                                                                          if(date.EventDates.Count == 1 && date.EventDates.Count(existingDate => existingDate.StartDay) == 1)
                                                                                          {
                                                                                              var first = date.EventDates.FirstOrDefault();
                                                                                              first.StartDay = eventDate.StartDay;
                                                                                              first.StartDateTime = eventDate.StartDateTime;
                                                                                              first.EndDay = eventDate.EndDay;
                                                                                              first.EndDateTime = eventDate.EndDateTime;
                                                                                              first.AllDay = eventDate.AllDay;
                                                                                              // Revision is bumped so the view can see the change
                                                                                              // even though the CalendarDay object is the same.
                                                                                              date.Revision++;
                                                                                              
                                                                                              return;
                                                                                          }

                                                                                          // Added to both EventDetail and the day's own list,
                                                                                          // since the two are kept separately.
                                                                                          EventDetail.AddDate(eventDate);
                                                                                          date.EventDates.Add(eventDate);
                                                                                          date.Revision++;
                                                                                      }
                                                                                  }
                                                                                  catch (Exception e)
                                                                                  {
                                                                                      HandleExceptionAsync(e);
                                                                                  }
                                                                              });
        /// <summary>
        /// The owning day is found by list membership. Deleting a day's only entry doesn't remove
        /// it: the entry is reset to midnight with StartDay set, no end and AllDay off. That is the
        /// shape AddCommand later overwrites. So every day keeps at least one entry, which
        /// CopyToAllDatesCommand relies on when it reads a day's first entry.
        /// </summary>
        public IMvxCommand<EventDate> DeleteCommand => new MvxCommand<EventDate>(eventDate =>
                                                                                 {
                                                                                     try
                                                                                     {
                                                                                         var date = Dates.Find(day => day.EventDates.Contains(eventDate));

                                                                                         if (date != null)
                                                                                         {
                                                                                             if(date.EventDates.Count == 1)
                                                                                             {
                                                                                                 eventDate.StartDateTime = eventDate.StartDateTime.Date;
                                                                                                 eventDate.StartDay = true;
                                                                                                 eventDate.EndDay = false;
                                                                                                 eventDate.EndDateTime = null;
                                                                                                 eventDate.AllDay = false;
                                                                                                 date.Revision++;
                                
                                                                                                 return;
                                                                                             }

                                                                                             // Otherwise the entry leaves both EventDetail and
                                                                                             // the day's list.
                                                                                             EventDetail.RemoveDate(eventDate);
                                                                                             date.EventDates.Remove(eventDate);
                                                                                             date.Revision++;
                                                                                             
                                                                                         }
                                                                                     }
                                                                                     catch (Exception e)
                                                                                     {
                                                                                         HandleExceptionAsync(e);
                                                                                     }
                                                                                 });

        /// <summary>
        /// The day is looked up by reference, so a CalendarDay from before the last rebuild of
        /// Dates is ignored. Turning all-day on sets the flag and adds an entry from midnight to
        /// the next midnight. AddCommand lets that entry replace a placeholder, or appends it next
        /// to timed entries. Turning all-day off goes through a dialog instead.
        /// </summary>
        public IMvxCommand<CalendarDay> AllDayCommand => new MvxCommand<CalendarDay>(obj =>
                                                                                  {
                                                                                      try
                                                                                      {
                                                                                          var result = Dates.Find(x => x == obj);

                                                                                          if (result == null) return;
                                                                                          if(!result.AllDay)
                                                                                          {
                                                                                              result.AllDay = !result.AllDay;

                                                                                              AddCommand.Execute(new EventDate
                                                                                                                 {
                                                                                                                     StartDateTime = result.DateTime.Date,
                                                                                                                     EndDateTime = result.DateTime.Date.AddDays(1),
                                                                                                                     AllDay = true
                                                                                                                 });

                                                                                              return;
                                                                                          }

                                                                                          var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
                                                                                          
                                                                                          // The first callback gets the entry to remove,
                                                                                          // clears the flag and deletes it. The second spreads
                                                                                          // all-day to every day. A null argument to either
                                                                                          // one changes nothing.
                                                                                          dialogService.AlertCalendarAllDay(result, (eventDateDelete) =>
                                                                                                                                    {
                                                                                                                                        if (eventDateDelete == null) return;

                                                                                                                                        result.AllDay = !result.AllDay;

                                                                                                                                        DeleteCommand.Execute(eventDateDelete);
                                                                                                                                    }, (eventDateCopy) =>
                                                                                                                                       {
                                                                                                                                           if (eventDateCopy == null) return;

                                                                                                                                           // Days that are already all-day are skipped before
                                                                                                                                           // any flag changes, so they don't get a second
                                                                                                                                           // all-day entry. Only afterwards does the Select,
                                                                                                                                           // forced to run by ToList, set AllDay on every day.
                                                                                                                                           foreach (var date in Dates)
                                                                                                                                           {
                                                                                                                                               if (date.AllDay) continue;
                                                                                                                                               AddCommand.Execute(new EventDate
                                                                                                                                                                  {
                                                                                                                                                                      StartDateTime = date.DateTime.Date,
                                                                                                                                                                      EndDateTime = date.DateTime.Date.AddDays(1),
                                                                                                                                                                      AllDay = true
                                                                                                                                                                  });
                                                                                                                                           }
                                                                                                                                           Dates.Select(c =>
                                                                                                                                                        {
                                                                                                                                                            c.AllDay = true;
                                                                                                                                                            return c;
                                                                                                                                                        })
                                                                                                                                                .ToList();
                                                                                                                                       });
                                                                                      }
                                                                                      catch (Exception e)
                                                                                      {
                                                                                          HandleExceptionAsync(e);
                                                                                      }
                                                                                  });

        /// <summary>
        /// Opens a dialog for one entry whose two actions run DeleteCommand and
        /// CopyToAllDatesCommand on that same entry; a null entry does nothing.
        /// </summary>
        public IMvxCommand<EventDate> CalendarItemCommand => new MvxCommand<EventDate>(obj =>
                                                                                       {
                                                                                           try
                                                                                           {
                                                                                               if (obj == null) return;

                                                                                               var dialogService = Mvx.IoCProvider.Resolve<IDialogService>();
                                                                                               
                                                                                               dialogService.AlertCalendar(obj, () => DeleteCommand.Execute(obj), () => CopyToAllDatesCommand.Execute(obj));
                                                                                           }
                                                                                           catch (Exception e)
                                                                                           {
                                                                                               HandleExceptionAsync(e);
                                                                                           }
                                                                                       });
    }
}
