/*
 * Bindable row for one candidate date of an event poll, combining the date with the event's poll
 * type. Response groups (yes, maybe, no, rostered) are rebuilt as new models on every read. Each
 * group copies the current ShowAllResponses flag, so the flag's setter re-announces all four
 * groups to bound views. Which groups exist depends on the poll type: availability polls have no
 * maybe or no group, and only roster polls have a rostered group.
 */
using System.Drawing;
using System.Linq;
using Zenriria.Core.Extensions;
using Zenriria.Core.UI.Color;
using Zenriria.Core.UI.Style.Button;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Shared.Models.Enums;

namespace Zenriria.Core.Models.View.Event
{
    public class EventDateModel : BaseEventDateLocationModel<EventDateModel>
    {

        public readonly EventDate EventDate;
        private string _title;
        private bool _showAllResponses;

        public EventDateModel(
            EventDetail eventDetail,
            EventDate eventDate,
            ActionButtonType? actionButtonType = null)
            : base(eventDetail, actionButtonType)
        {
            EventDate = eventDate;
            // Assigned through the property so a change notification is raised right away.
            Title = eventDate.Format();
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public string SubTitle => EventDate.DateText;

        public bool HasSubTitle => !string.IsNullOrWhiteSpace(SubTitle);

        public override bool Favorite => EventDate.Favorite;

        public override int Percentage => EventDate.ScorePercentage;

        public bool HidePercentage => EventDetail.EventType == EventType.Availabilitypoll || EventDetail.EventType == EventType.Datetimepoll;

        public override bool Picked
        {
            get => EventDate.Picked;
            set
            {
                EventDate.Picked = value;
                // An empty property name tells listeners that every property may have changed.
                // Picked feeds Color and, through the base class, possibly other bound values.
                OnPropertyChanged(string.Empty);
            }
        }

        public override Color Color
        {
            get
            {
                var color = base.Color;
                // In roster polls a picked date shows the brand primary color, overriding whatever
                // the base class chose.
                if (EventDetail.EventType == EventType.Rosterpoll && EventDate.Picked)
                {
                    return HexColors.Brand.Primary.ToColor();
                }

                return color;
            }
        }

        public bool HideCounts => !EventDetail.IsOrganizer && EventDetail.HideParticipants;

        /// <summary>
        /// YesModel is never null, so no fallback is needed here, unlike the other counts.
        /// </summary>
        public int YesCount => YesModel.Responses.Count();

        public EventScoreResponseModel YesModel => new EventScoreResponseModel
        {
            Score = EventScore.Yes,
            Responses = EventDate.GetResponses(EventScore.Yes),
            Availaibilities = EventDate.Availabilities,
            EventType = EventDetail.EventType,
            ShowAllResponses = ShowAllResponses,
        };

        /// <summary>
        /// Returns 0 for availability polls, where MaybeModel is null.
        /// </summary>
        public int MaybeCount => MaybeModel?.Responses.Count() ?? 0;

        public bool HideMaybeCount => EventDetail.EventType == EventType.Availabilitypoll;

        public EventScoreResponseModel MaybeModel
        {
            get
            {
                if (EventDetail.EventType == EventType.Availabilitypoll)
                {
                    return null;
                }

                return new EventScoreResponseModel
                {
                    Score = EventScore.Maybe,
                    Responses = EventDate.GetResponses(EventScore.Maybe),
                    Availaibilities = EventDate.Availabilities,
                    EventType = EventDetail.EventType,
                    ShowAllResponses = ShowAllResponses,
                };
            }
        }

        public int NoCount => NoModel?.Responses.Count() ?? 0;

        public bool HideNoCount => EventDetail.EventType == EventType.Availabilitypoll;

        public EventScoreResponseModel NoModel
        {
            get
            {
                if (EventDetail.EventType == EventType.Availabilitypoll)
                {
                    return null;
                }

                return new EventScoreResponseModel
                {
                    Score = EventScore.No,
                    Responses = EventDate.GetResponses(EventScore.No),
                    Availaibilities = EventDate.Availabilities,
                    EventType = EventDetail.EventType,
                    ShowAllResponses = ShowAllResponses,
                };
            }
        }

        public int RosteredCount => RosteredModel?.Responses.Count() ?? 0;

        public bool HideRosteredCount => EventDetail.EventType != EventType.Rosterpoll;

        public EventScoreResponseModel RosteredModel
        {
            get
            {
                // Missing participants yield null, so RosteredCount falls back to 0.
                if (EventDetail.EventType != EventType.Rosterpoll || EventDetail.Participants == null)
                {
                    return null;
                }

                // Keeps each participant whose id matches the ParticipantId of any availability on
                // this date. For example, with participants A, B and C and availabilities for A
                // and C, this gives two responses marked rostered, and RosteredCount is 2.
                var responses = EventDetail.Participants
                    .Where(
                        x => EventDate.Availabilities.Any(
                            p => x.Id.Equals(p.ParticipantId)))
                    .Select(
                        x => new EventDateResponse
                        {
                            Participant = x,
                            ParticipantId = x.Id,
                            IsRostered = true
                        })
                    .ToList();

                return new EventScoreResponseModel
                {
                    Score = EventScore.Rostered,
                    Responses = responses,
                    Availaibilities = EventDate.Availabilities,
                    EventType = EventDetail.EventType,
                    ShowAllResponses = ShowAllResponses,
                };
            }
        }

        /// <summary>
        /// Each response model copies the flag when it is built, so the four model notifications
        /// make views fetch fresh models. Without them, bound views would keep models with the old
        /// flag.
        /// </summary>
        public override bool ShowAllResponses
        {
            get => _showAllResponses;
            set
            {
                _showAllResponses = value;
                OnPropertyChanged(nameof(ShowAllResponses));
                OnPropertyChanged(nameof(YesModel));
                OnPropertyChanged(nameof(MaybeModel));
                OnPropertyChanged(nameof(NoModel));
                OnPropertyChanged(nameof(RosteredModel));
            }
        }
    }
}
