/*
 * Models the event overview list: EventList holds the serialized summary items and splits them by
 * OrganizerKey and IsHidden into the user's own events, visible invitations and hidden
 * invitations. EventListItem carries each summary, parses its stored type and status strings into
 * enums the same way the event detail model does, and maps the status to a string resource id for
 * display.
 */
using System.Runtime.Serialization;
using Zenriria.Core;
using System.Linq;
using Zenriria.Core.Constants;
using System.Collections.Generic;
using System;

namespace Zenriria.Model
{
    /// <summary>
    /// Each grouping property filters Events again on every read and returns a new list.
    /// </summary>
    [DataContract]
    public class EventList : BaseResult
    {
        public EventList()
        {
            Events = new List<EventListItem>();
        }

		[DataMember(Name = "Events")]
		public List<EventListItem> Events{ get; set; }

		public List<EventListItem> OrganizerEvents
		{
			get
			{
				// Hidden items that have an OrganizerKey fall into none of the three groups.
				return Events.Where (item => !string.IsNullOrEmpty (item.OrganizerKey) && !item.IsHidden).ToList();
			}
		}
		public List<EventListItem> Invitations
		{
			get
			{
				return Events.Where (item => string.IsNullOrEmpty(item.OrganizerKey) && !item.IsHidden).ToList();
			}
		}
		public List<EventListItem> HiddenInvitations
		{
			get
			{
				return Events.Where (item => string.IsNullOrEmpty(item.OrganizerKey) && item.IsHidden).ToList();
			}
		}
    }

    [DataContract]
    public class EventListItem
    {
        #region Properties

        [DataMember (Name = "Title")]
        public string Title { get; set; }

        [DataMember (Name = "Category")]
        public string Category { get; set; }

        [DataMember (Name = "OrganizerKey")]
        public string OrganizerKey { get; set; }

        [DataMember (Name = "ParticipantKey")]
        public string ParticipantKey { get; set; }

        [DataMember (Name = "OrganizerName")]
        public string OrganizerName { get; set; }

        /// <summary>
        /// Unlike in the detail model, the raw strings are public and serialized under their own
        /// names.
        /// </summary>
        [DataMember(Name = "StatusString")]
        public string StatusString { get; set; }

        [DataMember(Name = "TypeString")]
        public string TypeString { get; set; }

        public EventTypes Type
        {
            get
            {
                // Only exact enum names are accepted; anything else reads as Unknown.
                if (TypeString != null && Enum.IsDefined(typeof(EventTypes), TypeString))
                {
                    return (EventTypes)Enum.Parse(typeof(EventTypes), TypeString, true);
                }

                return EventTypes.Unknown;
            }
            set
            {
                TypeString = value.ToString();
            }
        }

        public EventStatus Status
        {
            get
            {
                // An unset or unrecognized status reads as Concept.
                if (StatusString != null && Enum.IsDefined(typeof(EventStatus), StatusString))
                {
                    return (EventStatus)Enum.Parse(typeof(EventStatus), StatusString, true);
                }

                return EventStatus.Concept;
            }
            set
            {
                StatusString = value.ToString();
            }
        }

        public int GetStatusTranslation()
        {
            // Returns a generated string resource id for the status label; New, Concept, Cancelled
            // and any other status not listed return 0, meaning no label.
            if (Status == EventStatus.InvitationsSent)
            {
                return Resource.String.invitations_sent;
            }
            else if (Status == EventStatus.EveryoneHasResponded)
            {
                return Resource.String.everyone_has_responded;
            }
            else if (Status == EventStatus.FinalDateSet)
            {
                return Resource.String.final_date_set;
            }
            else if (Status == EventStatus.ConceptWithDates || Status == EventStatus.ConceptWithoutDates)
            {
                return Resource.String.concept_not_yet_sent;
            }
            else 
            {
                return 0; 
            }
        }

        [DataMember(Name = "IsHidden")]
        public bool IsHidden { get; set; }

        public bool IsOrganizer
        {
            get
            {
                // Uses the same test as OrganizerEvents, so a non-hidden item is listed there
                // exactly when this is true.
                return !string.IsNullOrEmpty(OrganizerKey);
            }
        }

        #endregion
    }
}
