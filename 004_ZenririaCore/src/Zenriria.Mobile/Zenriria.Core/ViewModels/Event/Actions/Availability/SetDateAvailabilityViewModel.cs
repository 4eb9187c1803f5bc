/*
 * Drives one step of a per-date availability wizard: each instance shows one date of an event and
 * lets the participant answer yes, maybe or no, with an optional remark. At the end of the step it
 * opens either a new instance for the next date or, at the last date, the location step. Prepare
 * must run first, since it fills the shared parameter and sets EventDate, whose setter builds the
 * display model and calendar day and loads the participant's stored answer into EventScore and
 * Remark. Every answer goes through the EventScore setter, which asks the date whether the change
 * is allowed before writing it. The parameter's Dates list and MaxDates travel on to each
 * following step, and each step completes its own close task with the result returned by the step
 * it opened.
 */
using Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.ViewModels.Event.Actions.Create;
using Zenriria.Core.ViewModels.Event.Actions.Create.Parameters;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.Core.Exceptions;
using Shared.Models.Common;
using Shared.Models.Enums;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using System.Threading.Tasks;
using IEventBL = Shared.BL.Interfaces.IEventBL;
using ZenririaResource = Zenriria.Core.Resources.Localization.Zenriria;
using Zenriria.Core.Models.Sections.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.View.Agenda;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.Extensions;
using Platform.ICore.Services.Calendar;
using Platform.ICore.Permissions;
using Zenriria.Core.Models.View.Event;
using Shared.BL.Interfaces;
using Microsoft.AppCenter.Crashes;
using Zenriria.Core.Services.Navigation;

namespace Zenriria.Core.ViewModels.Event.Actions.Availability
{
    /// <summary>
    /// Takes a SetAvailabilityParameter and returns an EventDetail; for the registration event type
    /// the yes button becomes Attending, maybe and no are hidden, and yes acts as a toggle.
    /// </summary>
    public class SetDateAvailabilityViewModel : SetAvailabilityViewModel, IMvxViewModel<SetAvailabilityParameter, EventDetail>
    {
        private ICalendarService _calendarService;
        /// <summary>
        /// Wizard state shared by all steps; Prepare sets it, and the step-number, button and
        /// navigation members all read it, so none of them can run before Prepare.
        /// </summary>
        protected SetAvailabilityParameter _availabilityParameter;

        private EventDate _eventDate;
        /// <summary>
        /// Backing value for EventDateResponse; the EventScore and Remark setters write it
        /// directly, so they do not rerun the EventDateResponse setter.
        /// </summary>
        private EventDateResponse _eventDateResponse { get; set; }
        private EventScore _eventScore;

        private EventDateModel _eventDateModel;

        private int _currentAvailabilityStepNumber;
        private int _availabilityTotalStepNumber;

        private bool _noSelected;
        private bool _noHidden;
        private bool _maybeSelected;
        private bool _maybeHidden;
        private ActionButtonType _yesButtonType;
        private bool _yesSelected;

        private string _remark;

        private bool _remarkHidden;

        public SetDateAvailabilityViewModel(IEventBL eventBL, ICalendarService calendarService, IAccountBL accountBL) : base(eventBL, accountBL)
        {
            _calendarService = calendarService;
        }
        
        /// <summary>
        /// Only the first step finds Dates null: it builds the list of dates the participant may
        /// answer and fixes MaxDates to its count, while later steps receive both from the previous
        /// step. EventDate is set last because its setter needs the EventDetail that base.Prepare
        /// assigns, and CurrentIndex must fall inside Dates.
        /// </summary>
        public void Prepare(SetAvailabilityParameter parameter)
        {
            _availabilityParameter = parameter;

            base.Prepare(_availabilityParameter.EventDetail);

            if (_availabilityParameter.Dates == null)
            {
                _availabilityParameter.Dates = EventDetail.SetAvailabilityDatesWithParticipant(EventParticipant).ToList();
                _availabilityParameter.MaxDates = _availabilityParameter.Dates.Count;
            }

            EventDate = _availabilityParameter.Dates[_availabilityParameter.CurrentIndex];
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            Analyticsservice.LogEvent("event_availability_dates", "IsLoggedIn", _accountBL.HasIdentifier().ToString());

            // Both counters come from the parameter, so Prepare must have run; for example,
            // MaxDates 4 and CurrentIndex 1 give step 2 of 4.
            AvailabilityTotalStepNumber = GetTotalStepAvailability();
            CurrentAvailabilityStepNumber = GetCurrentStepNumber();

            // The permission request runs on a background task that is not awaited, and any
            // exception it throws is dropped, so a failed request only means the device calendar
            // events never get refreshed.
            Task.Run(async () => 
            {
                try
                {
                    await RequestPermissionsAndDataAsync();
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Only when calendar access is granted does it tell the view to reread Dates and
        /// LocalEvents, so device calendar events can appear once they are readable.
        /// </summary>
        public async Task RequestPermissionsAndDataAsync()
        {
            var status = await _calendarService.RequestPermissionsAsync();
            if (status == PermissionStatus.Granted)
            {
                RaisePropertyChanged(() => Dates);
                RaisePropertyChanged(() => LocalEvents);
            }
        }

        /// <summary>
        /// Registration events get the Registration title; every other type, and a missing
        /// EventDetail, fall back to Availability.
        /// </summary>
        public override string GetTitle()
        {
            if (EventDetail == null)
                return "Availability".Localize();

            if (EventDetail.EventType == EventType.Registration)
                return "Registration".Localize();
            else
                return "Availability".Localize();
        }

        /// <summary>
        /// Each non-null event assigned here resets the answer buttons for its type: registration
        /// shows Attending and hides maybe and no, while every other type shows Yes with all three
        /// buttons visible.
        /// </summary>
        public override EventDetail EventDetail
        {
            get => base.EventDetail;
            set
            {
                base.EventDetail = value;

                if (base.EventDetail != null)
                {
                    YesButtonType = value.EventType == EventType.Registration ? ActionButtonType.Attending : ActionButtonType.Yes;
                    MaybeHidden = value.EventType == EventType.Registration;
                    NoHidden = value.EventType == EventType.Registration;
                }
            }
        }
        
        /// <summary>
        /// Assigning a date rebuilds the display model and the calendar day. When a participant is
        /// known, it also loads that participant's stored response, which in turn sets EventScore
        /// and Remark. A null date changes nothing else, so the previous model and day stay in
        /// place.
        /// </summary>
        public EventDate EventDate
        {
            get => _eventDate;
            set
            {
                _eventDate = value;

                if (_eventDate != null)
                {
                    EventDateModel = new EventDateModel(EventDetail, EventDate);
                    InitializeDates();

                    if (EventParticipant != null)
                        EventDateResponse = _eventDate.GetResponse(EventParticipant);
                }
            }
        }

        /// <summary>
        /// A non-null response pushes its score through the EventScore setter, so a loaded answer
        /// is checked and written back just like a tapped one, and its remark goes into Remark.
        /// </summary>
        public EventDateResponse EventDateResponse
        {
            get => _eventDateResponse;
            set
            {
                _eventDateResponse = value;

                if (value != null)
                {
                    EventScore = _eventDateResponse.ScoreEnum;
                    Remark = _eventDateResponse.Remark;
                }
            }
        }

        public EventScore EventScore
        {
            get => _eventScore;
            // The date decides whether the new answer is allowed. When it is not, the score and
            // the buttons stay as they were, and only the two subscription-limit statuses show an
            // error. Any exception is reported to crash tracking and swallowed, so this setter
            // never throws to the view.
            set
            {
                UpdateResponseStatus status;
                try
                {
                    if (!_eventDate.CanUpdateResponse(EventDetail, EventParticipant, value, out status))
                    {
                        if (status == UpdateResponseStatus.MayNotIncreaseAmountOfSubscriptions ||
                            status == UpdateResponseStatus.MayNotSubscribeToEvents)
                        {
                            Interaction.Raise(new InteractionMessageModel()
                            {
                                Message = "MaxParticipantSubscriptionsExceeded".Localize(),
                                Type = InterActionMessageType.Error
                            });
                        }

                        return;
                    }

                    _eventScore = value;

                    // For these three scores exactly one selection flag ends up true; any other
                    // score clears all three.
                    YesSelected = _eventScore == EventScore.CanParticipate;
                    MaybeSelected = _eventScore == EventScore.Maybe;
                    NoSelected = _eventScore == EventScore.CanNotParticipate;

                    _eventDate.UpdateResponse(EventDetail, EventParticipant, value);
                    // The response is read back from the date after the update, so later Remark
                    // writes go to the response the date now holds.
                    _eventDateResponse = _eventDate.GetResponse(EventParticipant);
                    _eventDateResponse.Remark ??= Remark; // a remark typed before the first answer
                    // For registration the remark box is hidden unless the participant is
                    // attending; for other event types it is always shown.
                    RemarkHidden = EventDetail.EventType == EventType.Registration && EventScore != EventScore.CanParticipate;
                }
                catch (Exception e)
                { 
                    Crashes.TrackError(e);
                }
            }
        }
        
        public EventDateModel EventDateModel
        {
            get => _eventDateModel;
            set
            {
                _eventDateModel = value;
                RaisePropertyChanged(nameof(EventDateModel));
            }
        }

        /// <summary>
        /// Device calendar events within this date's time range, queried again on every access; it
        /// needs EventDate to be set.
        /// </summary>
        public IEnumerable<DeviceEvent> LocalEvents
        {
            get
            {
                // If the there is no EndDate, then onlt filter LocalEvents on StartDate
                if (EventDate.EndDateTime.HasValue)
                    return _calendarService.GetEvents(EventDate.StartDateTime, EventDate.EndDateTime.Value);

                return _calendarService.GetEvents(EventDate.StartDateTime);
            }
        }

        /// <summary>
        /// Dates marked for deletion are left out, both from the display and from the every-date
        /// check in NextCommand.
        /// </summary>
        public IEnumerable<EventDate> EventDates => EventDetail.Dates.Where(date => !date.Delete);

        /// <summary>
        /// Calendar days of the remaining dates, each listed once, in ascending order.
        /// </summary>
        public IEnumerable<DateTime> UniqueDates => EventDates.Select(x => x.StartDateTime.Date).Distinct().OrderBy(x => x);

        public IEnumerable<CalendarDay> Dates { get; set; }

        /// <summary>
        /// The outer loop only acts on the day of the current date, and the inner loop keeps only
        /// entries equal to the current date, so other dates on that same day are not shown. AllDay
        /// is set when the end falls on a later day than the start; for example, a date from 22:00
        /// to 01:00 the next day counts as all-day.
        /// </summary>
        private void InitializeDates()
        {
            IList<CalendarDay> dates = new List<CalendarDay>();

            foreach (var uniqueDate in UniqueDates)
            {
                if (uniqueDate.Date == EventDateModel.EventDate.StartDateTime.Date)
                {
                    foreach (var date in EventDates)
                    {
                        if (date == EventDateModel.EventDate)
                        {
                            dates.Add(new CalendarDay()
                            {
                                DateTime = uniqueDate,
                                DeviceEvents = LocalEvents,
                                EventDates = new List<EventDate>() { date },
                                Revision = 0,
                                AllDay = date.EndDateTime != null && date.EndDateTime.Value.Date > date.StartDateTime.Date
                            });
                        }
                    }
                }
            }

            Dates = dates;
        }


        /// <summary>
        /// The remaining count is the total minus this step plus one: with 5 dates, step 2 gives 4
        /// remaining and the plural text, while step 5 gives 1 and the singular text.
        /// </summary>
        public int CurrentAvailabilityStepNumber
        {
            get => _currentAvailabilityStepNumber;
            set
            {
                _currentAvailabilityStepNumber = value;
                var createModeRemaining = GetTotalStepAvailability() - value + 1;

                if (createModeRemaining == 1)
                {
                    ProgressTxt = "DateRemaining".Localize();
                }
                else
                {
                    ProgressTxt = "DatesRemaining".Localize(createModeRemaining);
                }

                RaisePropertyChanged(nameof(CurrentAvailabilityStepNumber));
            }
        }

        public int AvailabilityTotalStepNumber
        {
            get => _availabilityTotalStepNumber;
            set
            {
                _availabilityTotalStepNumber = value;
                RaisePropertyChanged(nameof(AvailabilityTotalStepNumber));
            }
        }

        /// <summary>
        /// The total is the MaxDates carried in the parameter, which the first step fixed when it
        /// built the list.
        /// </summary>
        public int GetTotalStepAvailability()
        {
            return _availabilityParameter.MaxDates;
        }

        /// <summary>
        /// Steps count from one, while CurrentIndex counts from zero.
        /// </summary>
        protected override int GetCurrentStepNumber()
        {
            return _availabilityParameter.CurrentIndex +1;
        }

        /// <summary>
        /// Save appears only on the last date of an event with at most one location. With more
        /// locations the last date still leads on to the location step. For example, MaxDates 3,
        /// CurrentIndex 2 and a single location give Save.
        /// </summary>
        public override WizardButtonType GetRightButtonType()
        {   
            if (_availabilityParameter.CurrentIndex != _availabilityParameter.MaxDates - 1 ||
                EventDetail.Locations.Count() > 1)
            {
                return WizardButtonType.Next;
            }
            else
            {
                return WizardButtonType.Save;
            }
        }

        /// <summary>
        /// Only the first date offers Cancel; every later step goes back instead.
        /// </summary>
        public override WizardButtonType GetLeftButtonType()
        {
            return _availabilityParameter.CurrentIndex == 0 ? 
                WizardButtonType.Cancel :
                WizardButtonType.Previous;
        }

        /// <summary>
        /// On the last date it checks the participant's answers and then opens the location step;
        /// otherwise it opens a new instance for the next index, passing on the same Dates list and
        /// MaxDates. Either way, this step's close task is completed with the EventDetail the
        /// opened step returns, so results flow back through the chain of steps.
        /// </summary>
        public override IMvxCommand NextCommand => new MvxCommand(async () =>
        {
            if (_availabilityParameter.IsLast)
            {
                TaskNotifier = SyterelNotifyTask.Create(async () => 
                {
                    if (EventDetail.EventType == EventType.Poll ||
                        EventDetail.EventType == EventType.Event ||
                        EventDetail.EventType == EventType.Chat)
                    {
                        // Poll, event and chat types need the participant's answer on every
                        // non-deleted date; a missing one throws, and the exception is passed to
                        // HandleExceptionAsync.
                        if (!EventDates.All(x => x.Responses.Any(r => r.ParticipantId == EventParticipant.Id)))
                            throw new DTPException("SpecifyYourAvailability");
                    }

                    if (EventDetail.EventType == EventType.Registration ||
                        EventDetail.EventType == EventType.Dienstensysteem)
                    {
                        // Registration and Dienstensysteem need only one answer, checked over all
                        // dates, including those marked for deletion.
                        if (!EventDetail.Dates.Any(x => x.Responses.Any(r => r.ParticipantId == EventParticipant.Id)))
                            throw new DTPException("SpecifyYourAvailability");
                    }

                    var locationResult = await NavigateAsync<EventDetail, EventDetail>(LocationViewType, EventDetail);

                    CloseCompletionSource?.TrySetResult(locationResult);
                }, HandleExceptionAsync);
            }
            else
            {
                var result = await NavigateAsync<SetAvailabilityParameter, EventDetail>(DateViewType, new SetAvailabilityParameter() 
                { 
                    EventDetail = _availabilityParameter.EventDetail, 
                    EventParticipant = _availabilityParameter.EventParticipant,
                    CurrentIndex = _availabilityParameter.CurrentIndex + 1,
                    Dates = _availabilityParameter.Dates,
                    MaxDates = _availabilityParameter.MaxDates
                });
                
                CloseCompletionSource?.TrySetResult(result);
            }
        });

        /// <summary>
        /// Each access builds a new command, and the answer goes through the EventScore setter and
        /// its checks.
        /// </summary>
        public IMvxCommand NoCommand => new MvxCommand(() => EventScore = EventScore.CanNotParticipate);
        public bool NoSelected
        {
            get => _noSelected;
            set
            {
                _noSelected = value;
                RaisePropertyChanged(nameof(NoSelected));
            }
        }

        public bool NoHidden
        {
            get => _noHidden;
            set
            {
                _noHidden = value;
                RaisePropertyChanged(nameof(NoHidden));
            } 
        }

        public IMvxCommand MaybeCommand => new MvxCommand(() => EventScore = EventScore.Maybe);
        public bool MaybeSelected
        {
            get => _maybeSelected;
            set
            {
                _maybeSelected = value;
                RaisePropertyChanged(nameof(MaybeSelected));
            }
        }

        public bool MaybeHidden
        {
            get => _maybeHidden;
            set
            {
                _maybeHidden = value;
                RaisePropertyChanged(nameof(MaybeHidden));
            }
        }

        public ActionButtonType YesButtonType
        {
            get => _yesButtonType;
            set
            {
                _yesButtonType = value;
                RaisePropertyChanged(nameof(YesButtonType));
            }
        }

        /// <summary>
        /// For registration, tapping while already attending withdraws by setting
        /// CanNotParticipate; otherwise it sets CanParticipate. The model change is raised
        /// afterwards so the view redraws the date.
        /// </summary>
        public IMvxCommand YesCommand => new MvxCommand(() => 
        {
            if (EventDetail.EventType == EventType.Registration && EventScore == EventScore.CanParticipate)
            {
                NoCommand.Execute();
            }
            else
            {
                EventScore = EventScore.CanParticipate;
            }

            RaisePropertyChanged(() => EventDateModel);
        });

        public bool YesSelected
        {
            get => _yesSelected;
            set
            {
                _yesSelected = value;
                RaisePropertyChanged(nameof(YesSelected));
            }
        }

        public string RemarkLabel => "Remark".Localize();
        /// <summary>
        /// Writes through to the current response when one exists; otherwise only the field keeps
        /// the text.
        /// </summary>
        public string Remark
        {
            get => _remark;
            set
            {
                _remark = value;

                if (_eventDateResponse != null) _eventDateResponse.Remark = value;
                RaisePropertyChanged(nameof(Remark));
            }
        }

        public bool RemarkHidden
        {
            get => _remarkHidden;
            set
            {
                _remarkHidden = value;
                RaisePropertyChanged(nameof(RemarkHidden));
            }
        }

        /// <summary>
        /// True when no event is loaded or the participant has already responded; this decides
        /// whether the SaveAll item is offered.
        /// </summary>
        public bool HasResponded => EventDetail == null || (EventDetail != null && EventDetail.Participant?.HasResponded == true);

        public override IList<MenuItem> GetMenuItems() => HasResponded ? MenuItemWithSaveAll : MenuItemWithOutSaveAll;

        /// <summary>
        /// Both menu lists are built anew on each access. Cancel sits on the left on iOS with order
        /// 0, and SaveAll runs SaveCommand.
        /// </summary>
        public List<MenuItem> MenuItemWithSaveAll => new List<MenuItem>()
        {
            new MenuItem()
            {
                IOSPosition = IOSPosition.Left,
                TranslationKey = "Cancel",
                Command = CancelCommand,
                Enabled = true,
                Order = 0,
            },

            new MenuItem()
            {
                IOSPosition = IOSPosition.Right,
                TranslationKey = "SaveAll",
                AndroidPosition = AndroidPosition.Default,
                Command = SaveCommand,
                Enabled = true
            }
        };

        public List<MenuItem> MenuItemWithOutSaveAll => new List<MenuItem>()
        {
            new MenuItem()
            {
                IOSPosition = IOSPosition.Left,
                TranslationKey = "Cancel",
                Command = CancelCommand,
                Enabled = true,
                Order = 0,
            }
        };

        /// <summary>
        /// Virtual so a subclass can route the wizard to other location and next-date views;
        /// DateViewType is the view each step before the last opens.
        /// </summary>
        public virtual Type LocationViewType => typeof(SetLocationAvailabilityViewModel);
        public virtual Type DateViewType => typeof(NextSetDateAvailabilityViewModel);
    }
}
