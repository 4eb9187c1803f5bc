/*
 * Header row for an event, reading title, cover image, organizer and counts from the event detail
 * on each access. The organizer line is built from a localized template that takes the organizer's
 * name.
 */
using System.Drawing;
using System.Linq;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Sections;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.Models.View.Event
{

    public class EventCoverModel : Row
    {

        private readonly EventDetail _eventDetail;

        public EventCoverModel(
            EventDetail eventDetail)
        {
            _eventDetail = eventDetail;
        }

        public string Title => _eventDetail.Title;
        public string ImageUrl => _eventDetail.EventCover.Preview.Medium;
        public bool Mask => _eventDetail.EventCover.Mask;
        public string OrganizedBy => "OrganisedBy".Localize(_eventDetail.Organizer.Name);
        /// <summary>
        /// Both counts enumerate the full participant and message collections on every read.
        /// </summary>
        public int NumberOfParticipants => _eventDetail.Participants.Count();
        public int NumberOfChatMessages => _eventDetail.Messages.Count();
        /// <summary>
        /// The counts are hidden for closed events, or when participants are hidden and the viewer
        /// is not the organizer.
        /// </summary>
        public bool HideNumbers => _eventDetail.EventStatus == Shared.Models.Enums.EventStatus.Closed || (_eventDetail.HideParticipants && !_eventDetail.IsOrganizer);
        public string Test => "Test";
        public Color TestColor => "179fe8".ToColor();
        public string ButtonTest => "Click";
    }
}
