/*
 * Public-event version of the date availability wizard step. It points the location and next-date
 * steps at their public-event view models and always shows a Next button. When the current date
 * step is the last one and the event has at most one location, Next checks the participant's
 * responses and goes to the identity step. Otherwise it runs the inherited next command.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using MvvmCross.Commands;
using Platform.ICore.Services.Calendar;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Log;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Actions.Subscribe
{
    public class SetDateAvailabilityPublicEventViewModel
        : SetDateAvailabilityViewModel
    {
        public SetDateAvailabilityPublicEventViewModel(IEventBL eventBL, ICalendarService calendarService,
            IAccountBL accountBL) : base(eventBL, calendarService, accountBL)
        {
        }

        public override Type LocationViewType => typeof(SetLocationAvailabilityPublicEventViewModel);
        public override Type DateViewType => typeof(NextSetDateAvailabilityPublicEventViewModel);

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Next;
        }

        public override IMvxCommand NextCommand => new MvxCommand(async () =>
        {
            // Finishing here needs both the last date step and no more than one location. With
            // IsLast true and two locations, control goes to the base command instead.
            if (_availabilityParameter.IsLast && EventDetail.Locations.Count() <= 1)
            {
                // The finish runs as a notify task, so a DTPException thrown by the checks reaches
                // HandleExceptionAsync instead of leaving the command.
                TaskNotifier = SyterelNotifyTask.Create(HandleFinish, HandleExceptionAsync);
            }
            else
            {
                base.NextCommand.Execute();
            }
        });

        private async Task HandleFinish()
        {
            // Event types not listed below skip both response checks and go straight to the
            // identity step.
            switch (EventDetail.EventType)
            {
                case EventType.Giveaway:
                case EventType.DateMatch:
                case EventType.TimeMatch:
                    // Giveaway and match types need a response from this participant on every
                    // date. For example, three dates with one unanswered fails.
                    if (!EventDetail.Dates.All(x => x.Responses.Any(r => r.ParticipantId == EventParticipant.Id)))
                    {
                        throw new DTPException("SpecifyYourAvailability");
                    }
                    break;
                case EventType.DateSchedule:
                case EventType.TimeSchedule:
                    // Schedule types pass as soon as any one date has a response from this
                    // participant.
                    if (!EventDetail.Dates.Any(x => x.Responses.Any(r => r.ParticipantId == EventParticipant.Id)))
                    {
                        throw new DTPException("SpecifyYourAvailability");
                    }
                    break;
            }

            // The identity step's EventDetail result becomes this step's close result. The ?.
            // skips this when no completion source is set.
            var result = await NavigateAsync<WhoAreYouSetAvailabilityPublicEventViewModel, EventDetail, EventDetail>(EventDetail);
            CloseCompletionSource?.TrySetResult(result);
        }
    }
}
