// The event rows that the event screens show (missing from the first commit): messages, dates and locations,
// venues, participants, list items, covers, answers, roster check boxes and ads.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Commands;
using Shared.Core.Extensions;
using Shared.Models.Enums;
using Shared.Models.Event.Category;
using Shared.Models.Event.Cover;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using Shared.Models.Event.List;
using Shared.Models.Event.Location;
using Shared.Models.Locations;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.UI.Color;
using Zenriria.Core.UI.Style.Attributes;
using Zenriria.Core.UI.Style.Button;

namespace Zenriria.Core.Models.View.Event
{
    /// <summary>
    /// Title and text are fixed at construction. The button label, command and message type are set
    /// afterwards.
    /// </summary>
    public class EventMessageModel : Row
    {
        public EventMessageModel(string title, string text)
        {
            Title = title;
            Text = text;
        }

        public string Title { get; }
        public string Text { get; }
        public string Button { get; set; }
        public ICommand Command { get; set; }
        public EventMessageType EventMessageType { get; set; }
        /// <summary>
        /// The color is read from the BackgroundColorAttribute that GetAttribute finds on the
        /// current EventMessageType, so it follows whatever type is set.
        /// </summary>
        public Color Color => EventMessageType.GetAttribute<BackgroundColorAttribute>().ToColor();
    }

    /// <summary>A date or location row: picked, liked, favourite, its percentage and its action button.</summary>
    public abstract class BaseEventDateLocationModel<T> : Row, IPercentage where T : BaseEventDateLocationModel<T>
    {
        /// <summary>
        /// The event the row belongs to. Derived rows use it for figures such as the percentage.
        /// </summary>
        public readonly EventDetail EventDetail;

        protected BaseEventDateLocationModel(EventDetail eventDetail, ActionButtonType? actionButtonType)
        {
            EventDetail = eventDetail;
            ActionButtonType = actionButtonType;
        }

        public ActionButtonType? ActionButtonType { get; set; }
        public bool ActionButtonSelected { get; set; }
        public bool Liked { get; set; }
        /// <summary>
        /// The self-referencing type parameter lets the commands take the concrete row type: an
        /// EventLocationModel's ActionCommand receives an EventLocationModel.
        /// </summary>
        public IMvxCommand<T> ActionCommand { get; set; }
        public IMvxCommand<T> DetailCommand { get; set; }
        public IMvxCommand<T> RemoveCommand { get; set; }
        public IMvxCommand<T> ShowAllResponsesCommand { get; set; }
        public virtual bool Favorite => false;
        /// <summary>
        /// Defaults to 0 and Favorite to false. Derived rows override them.
        /// </summary>
        public virtual int Percentage => 0;
        public virtual bool Picked { get; set; }
        public virtual bool ShowAllResponses { get; set; }
        /// <summary>
        /// Because Picked is virtual, the color follows an override such as EventLocationModel's,
        /// which reads the flag from the location itself.
        /// </summary>
        public virtual Color Color => (Picked ? HexColors.Brand.Secondary : HexColors.Brand.Primary).ToColor();
    }

    /// <summary>
    /// A location row that reads its name, address, votes and picked flag straight from the
    /// EventLocation.
    /// </summary>
    public class EventLocationModel : BaseEventDateLocationModel<EventLocationModel>
    {
        public readonly EventLocation EventLocation;

        public EventLocationModel(EventDetail eventDetail, EventLocation eventLocation, ActionButtonType? actionButtonType = null)
            : base(eventDetail, actionButtonType)
        {
            EventLocation = eventLocation;
            // Liked is computed once, here, from the event's own participant. It is not recomputed
            // if likes change later.
            Liked = eventLocation.DidLike(eventDetail.Participant);
        }

        public string Name => EventLocation.Name;
        public string Address => EventLocation.Address;
        public int Votes => EventLocation.Votes;
        /// <summary>
        /// Integer division truncates: 2 votes among 3 participants gives 200 / 3 = 66. With no
        /// participants the result is 0, which avoids dividing by zero.
        /// </summary>
        public override int Percentage => EventDetail.Participants.Count == 0 ? 0 : 100 * EventLocation.Votes / EventDetail.Participants.Count;

        public override bool Picked
        {
            get => EventLocation.Picked;
            // The setter writes through to the EventLocation, so the change lands in the event
            // detail's data. The empty property name tells bindings that every property may have
            // changed, Color included.
            set
            {
                EventLocation.Picked = value;
                OnPropertyChanged(string.Empty);
            }
        }
    }

    /// <summary>
    /// The venue is held by reference. AddEnabled reads and writes the venue's own flag.
    /// </summary>
    public class EventVenueModel : Row
    {
        public EventVenueModel(EventDetail eventDetail, Venue venue)
        {
            EventDetail = eventDetail;
            Venue = venue;
        }

        public EventDetail EventDetail { get; }
        public Venue Venue { get; }
        public string Name => Venue.Name;
        public string Address => Venue.Address;
        public VenueType Type { get; set; }
        /// <summary>
        /// A change made through this row is visible to anyone else holding the same Venue.
        /// </summary>
        public bool AddEnabled { get => Venue.AddEnabled; set => Venue.AddEnabled = value; }
        public ICommand AddCommand { get; set; }
        public ICommand MoreInfoCommand { get; set; }
        public ICommand OtherCommand { get; set; }
    }

    /// <summary>
    /// Holds only a template URL, fixed at construction.
    /// </summary>
    public class EventVenueImageModel : Row
    {
        public EventVenueImageModel(string templateUrl)
        {
            TemplateUrl = templateUrl;
        }

        public string TemplateUrl { get; }
    }

    /// <summary>
    /// Name, address, avatar and flags are all read live from the participant.
    /// </summary>
    public class EventParticipantModel : Row
    {
        public EventParticipantModel(EventParticipant participant, EventDetail eventDetail)
        {
            Participant = participant;
            EventDetail = eventDetail;
        }

        public EventParticipant Participant { get; }
        public EventDetail EventDetail { get; }
        public string Name => Participant.Name;
        public string EmailAddress => Participant.Emailaddress;
        /// <summary>
        /// The avatar text is derived from the participant's name by GetAvatarText.
        /// </summary>
        public string Avatar => Participant.Name.GetAvatarText();
        public bool Delete => Participant.Delete;
        public bool HasResponded => Participant.HasResponded;
        public bool IsOrganizer => Participant.IsOrganizer;
        public ICommand AddCommand { get; set; }
        public ICommand RemoveCommand { get; set; }
    }

    /// <summary>
    /// An item can be both organizer and participant, since each flag only tests whether its own
    /// key is non-empty.
    /// </summary>
    public class EventListModel : Row
    {
        public EventListModel(EventListItem item)
        {
            EventListItem = item;
        }

        public EventListItem EventListItem { get; }
        public string Title => EventListItem.Title;
        public EventStatus Status => EventListItem.EventStatus;
        public bool IsOrganizer => !string.IsNullOrEmpty(EventListItem.OrganizerKey);
        public bool IsParticipant => !string.IsNullOrEmpty(EventListItem.ParticipantKey);
        public ICommand Command { get; set; }
    }

    /// <summary>
    /// Selected is set through Row's setter, which raises PropertyChanged, though nothing is
    /// subscribed yet during construction.
    /// </summary>
    public class EventSelectCoverModel : Row
    {
        public EventSelectCoverModel(EventCover model, bool selected)
        {
            Model = model;
            Selected = selected;
        }

        public EventCover Model { get; }
    }

    /// <summary>
    /// A plain holder of a score with its responses and availabilities. It is not a Row.
    /// </summary>
    public class EventScoreResponseModel
    {
        public EventScore Score { get; set; }
        public IEnumerable<EventDateResponse> Responses { get; set; }
        public IEnumerable<EventDateAvailability> Availaibilities { get; set; }
        public EventType EventType { get; set; }
        public bool ShowAllResponses { get; set; }
    }
}

namespace Zenriria.Core.Models.View.Event.Completed
{
    /// <summary>
    /// FinalDates and FinalLocations are read from EventDetail on each access, so they reflect its
    /// current state.
    /// </summary>
    public class EventCompletedModel : Row
    {
        public EventCompletedModel(EventDetail eventDetail, ICommand addToAgendaCommand, ICommand scrollToDatesCommand, ICommand scrollToLocationsCommand)
        {
            EventDetail = eventDetail;
            AddToAgendaCommand = addToAgendaCommand;
            ScrollToDatesCommand = scrollToDatesCommand;
            ScrollToLocationsCommand = scrollToLocationsCommand;
        }

        public EventDetail EventDetail { get; }
        public IEnumerable<EventDate> FinalDates => EventDetail.FinalDates;
        public IEnumerable<EventLocation> FinalLocations => EventDetail.FinalLocations;
        public ICommand AddToAgendaCommand { get; }
        public ICommand ScrollToDatesCommand { get; }
        public ICommand ScrollToLocationsCommand { get; }
    }
}

namespace Zenriria.Core.Models.View.Event.EditAvailability
{
    /// <summary>The organizer's yes/maybe/no editor for one participant on one date.</summary>
    public class DefaultEditAvailabilityForParticipantModel : Row
    {
        public DefaultEditAvailabilityForParticipantModel(EventDetail eventDetail, EventDate eventDate, EventParticipant participant)
        {
            EventDetail = eventDetail;
            EventDate = eventDate;
            Participant = participant;
        }

        public EventDetail EventDetail { get; }
        public EventDate EventDate { get; }
        public EventParticipant Participant { get; }
        public string Title => EventDate.Format();

        /// <summary>The participant's answer; the organizer sets it (a yes only where it fits the maxima).</summary>
        public EventScore? Score
        {
            // Null when the participant has no response on this date.
            get => EventDate.GetResponse(Participant)?.ScoreEnum;
            set
            {
                // Three cases: a score that CanUpdateResponse accepts is stored; null removes the
                // response; a rejected score changes nothing. PropertyChanged is raised in every
                // case, so a binding that showed a rejected score reads the stored one back.
                if (value.HasValue && EventDate.CanUpdateResponse(EventDetail, Participant, value.Value, out _))
                    EventDate.UpdateResponse(EventDetail, Participant, value.Value);
                else if (!value.HasValue)
                    EventDate.Responses.Remove(EventDate.GetResponse(Participant));
                OnPropertyChanged(nameof(Score));
            }
        }
    }

    /// <summary>The organizer's attending editor for one participant on one date of a registration.</summary>
    public class SubscriptionEditAvailabilityForParticipantModel : DefaultEditAvailabilityForParticipantModel
    {
        /// <summary>
        /// Behaves like its base class and adds a command for sending the participant a message.
        /// </summary>
        public SubscriptionEditAvailabilityForParticipantModel(EventDetail eventDetail, EventDate eventDate, EventParticipant participant)
            : base(eventDetail, eventDate, participant)
        {
        }

        public ICommand SendMessageCommand { get; set; }
    }
}

namespace Zenriria.Core.Models.View.Roster
{
    /// <summary>
    /// Rostered starts out false. The name is read live from the participant.
    /// </summary>
    public class FinalizeRosterCheckboxModel : Row
    {
        public FinalizeRosterCheckboxModel(EventParticipant participant)
        {
            EventParticipant = participant;
        }

        public EventParticipant EventParticipant { get; }
        public string Name => EventParticipant.Name;
        public bool Rostered { get; set; }
    }
}

namespace Zenriria.Core.Models.View.Ads
{
    /// <summary>
    /// Settings for an ad banner row, filled in by setting each property.
    /// </summary>
    public class EventsOverviewAd : Row
    {
        public SizeBanner SizeBanner { get; set; }
        public BannerPosition BannerPosition { get; set; }
        public bool IsAvailability { get; set; }
        public string Locations { get; set; }
        public string Organizer { get; set; }
        public string EventCategory { get; set; }
        public string ContentCategory { get; set; }
        public string EventTimes { get; set; }
    }
}
