/*
 * Holds the full data-contract model of one event and works out, from its status, type and the
 * viewer's organizer and participant keys, what the user interface may do with it. Type and Status
 * are kept as strings for serialization and parsed into enums on every read, and the Can flags and
 * date filters are recomputed from them on each access. The per-participant and per-date limits
 * live as string key/value entries in Properties and are read and written through typed
 * properties. CanEditAvailability calls GetAvailableSetAvailabilityDates, which reads MaxPerDate
 * and the single Participant record, so those need to be set before availability checks run.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Zenriria.Core.Constants;
using System.Linq;
using System;
using Zenriria.Core.Enumeration;
using Zenriria.Core;

namespace Zenriria.Model
{
	/// <summary>
	/// With DataContract only members marked DataMember are serialized, so the computed flags,
	/// EventEditParticipantsType and EventDuration are not part of the contract.
	/// </summary>
	[DataContract]
	public class EventDetail : BaseResult, ICloneable
	{
		/// <summary>
		/// MemberwiseClone makes a shallow copy: the clone shares the same lists, Organizer and
		/// Participant objects, so changing a list through one instance changes it in the other.
		/// </summary>
		public object Clone ( )
		{
			return this.MemberwiseClone ();
		}

		/// <summary>
		/// Starts every collection and Organizer non-null so the LINQ members below can be called
		/// on a newly built instance.
		/// </summary>
		public EventDetail ()
		{
			Participants = new List<Participant>();
			Dates = new List<EventDate>();
			Messages = new List<EventMessage> ();
			Properties = new List<EventProperty> ();
			Locations = new List<EventLocation> ();
			Organizer = new EventOrganizer ();
		}

		#region Properties
		
        [DataMember (Name = "Title")]
		public string Title { get; set; }

		[DataMember (Name = "Category")]
		public string Category { get; set; }

		[DataMember (Name = "Description")]
		public string Description { get; set; }

		[DataMember (Name = "Language")]
		public string Language { get; set; }

		/// <summary>
		/// Serialized under the name "Type" even though it is protected; the Type property wraps
		/// it.
		/// </summary>
		[DataMember (Name = "Type")]
		protected string TypeString { get; set; }
		public EventTypes Type 
		{
			get
			{
				// Enum.IsDefined accepts only exact enum names, so a numeric string such as "3" or
				// an unknown name reads as Unknown instead of being parsed.
				if (TypeString != null && Enum.IsDefined (typeof (EventTypes), TypeString)) {
					return (EventTypes)Enum.Parse (typeof (EventTypes), TypeString, true);
				}

				return EventTypes.Unknown;
			}
			set {
				TypeString = value.ToString ();
			}
		}

		/// <summary>
		/// Serialized as "Status"; an unset or unrecognized value reads back as Concept.
		/// </summary>
		[DataMember (Name = "Status")]
		protected string StatusString { get; set; }
		public EventStatus Status 
		{
			get
			{
				if (StatusString != null && Enum.IsDefined (typeof (EventStatus), StatusString)) {
					return (EventStatus)Enum.Parse (typeof (EventStatus), StatusString, true);
				}

				return EventStatus.Concept;
			}
			set {
				StatusString = value.ToString();
			}
		}

        [DataMember(Name = "Organizer")]
		public EventOrganizer Organizer { get; set; }

        [DataMember(Name = "SubscriptionId")]
		public int SubscriptionId { get; set; }

		[DataMember(Name = "SendNotifications")]
		public bool OptionSendNotifications {get;set;}

		[DataMember(Name = "HideParticipants")]
		public bool OptionHideParticipants {get;set;}

		[DataMember(Name = "UseOpenRegistration")]
		public bool OptionUseOpenRegistration {get;set;}

		[DataMember(Name = "OpenRegistrationLink")]
		public string OpenRegistrationLink { get; set; }

		[DataMember(Name = "AlwaysAllowResponses")]
		public bool OptionAlwaysAllowResponses {get;set;}

		[DataMember(Name = "AddToAddressbook")]
		public bool OptionAddToAddressbook {get;set;}

        [DataMember(Name = "Locations")]
		public List<EventLocation> Locations { get; set; }

		[DataMember (Name = "Dates")]
		public List<EventDate> Dates { get; set; }

		[DataMember (Name = "Participants")]
		public List<Participant> Participants { get; set; }

        [DataMember(Name = "Participant")]
		public Participant Participant { get; set; }

		[DataMember (Name = "Properties")]
		public List<EventProperty> Properties { get; set; }

		[DataMember (Name = "Messages")]
		public List<EventMessage> Messages { get; set; }

		//Functions to quickly find out if the event is editable, and/or is an organizer or participant view
		public bool IsOrganizer
		{
			get
			{
				// The user counts as organizer only when an Organizer object exists and carries an
				// OrganizerKey.
				return (Organizer != null && !string.IsNullOrEmpty (Organizer.OrganizerKey));
			}
		}

		public bool IsParticipant
		{
			get
			{
				// True for every non-organizer view; an organizer is also a participant only with
				// a ParticipantKey. Short-circuiting means Organizer is dereferenced only after
				// IsOrganizer has shown it is non-null.
				return !IsOrganizer || !string.IsNullOrEmpty (Organizer.ParticipantKey);
			}
		}

		//Functions to quickly find out if the edit button of the event should be visible
		public bool CanSaveAsConcept
		{
			get
			{
				if (Status == EventStatus.ConceptWithDates || 
					Status == EventStatus.ConceptWithoutDates ||
					Status == EventStatus.New)
				{
					return true;
				}
				return false;
			}
		}

		public bool CanEditAvailability
		{
			get
			{
                // An organizer without a participant key has no availability of their own to edit.
                if (IsOrganizer && !IsParticipant)
                {
                    return false;
                }

                // When no date is left to respond to, for example because every open date is
                // already full, editing is disabled whatever the status.
                if (GetAvailableSetAvailabilityDates().Count == 0)
                {
                    return false;
                }

                // Once the final date is set, responses stay editable only when
                // OptionAlwaysAllowResponses is on.
                if (Status == EventStatus.InvitationsSent || 
					Status == EventStatus.EveryoneHasResponded ||
                    (Status == EventStatus.FinalDateSet && OptionAlwaysAllowResponses))
				{
					return true;
				}
				return false;
			}
		}

		public bool CanShare
		{
			get
			{
				// FinalDateSet is not included, so sharing closes once a final date is chosen.
				if (Status == EventStatus.InvitationsSent || Status == EventStatus.EveryoneHasResponded)
				{
					return true;
				}
				return false;
			}
		}

		public bool CanSetDate
		{
			get
			{
				// Allowed in the same two statuses as CanShare.
				if (Status == EventStatus.InvitationsSent || Status == EventStatus.EveryoneHasResponded)
				{
					return true;
				}
				return false;
			}
		}

		public bool CanEditEvent
		{
			get
			{
                // ConceptWithoutDates and Cancelled, among other statuses, are not in this list
                // and give false.
                if (Status == EventStatus.New ||
                    Status == EventStatus.ConceptWithDates ||
                    Status == EventStatus.InvitationsSent ||
                    Status == EventStatus.EveryoneHasResponded ||
                    Status == EventStatus.FinalDateSet)
				{
					return true;
				}

				return false;
			}
		}

		public bool CanCancelEvent
		{
			get
			{
				// Every status except Cancelled allows cancelling, FinalDateSet included.
				if (Status == EventStatus.Cancelled)
				{
					return false;
				}
				return true;
			}
		}

		public bool CanSendMessageToParticipants
		{
			get
			{
				// Always true, whatever the status.
				return true;
            }
        }

        public List<Participant> RespondedParticipants()
        {
            // Participant status is stored as text and compared with the enum name; the result is
            // a new list, so the caller can change it without touching Participants.
            return Participants.ToArray().ToList().Where(participant => participant.Status == ParticipantStatus.Responded.ToString()).ToList();
        }

        public List<Participant> NotRespondedParticipants()
        {
            return Participants.ToArray().ToList().Where(participant => participant.Status == ParticipantStatus.NotResponded.ToString()).ToList();
        }

        public List<Participant> NotRespondedParticipants(EventDate date)
        {
            // Works on a copy so removing responders leaves Participants unchanged.
            var notResponded = Participants.ToArray().ToList();
            // In AvailableSet events only a Yes response counts as answered; in other types any
            // response does. Example: participants A, B and C, with A answering Yes and B No on
            // the date, give B and C for AvailableSet but only C otherwise.
            if (Type == EventTypes.AvailableSet)
            {
                //Only participants with score 100 will be removed.
                foreach (var response in date.Responses.Where(item => item.Score == (int)Scores.Yes).ToList())
                {
                    notResponded.RemoveAll(item => item.Id == response.ParticipantId);
                }
            }
            else
            {
                foreach (var response in date.Responses)
                {
                    notResponded.RemoveAll(item => item.Id == response.ParticipantId);
                }
            }
            return notResponded;
        }

        public bool IsExistingDate(DateTime start, DateTime? end, string dateText = "")
        {
            // A date matches only when start, end (two nulls count as equal) and Text are all
            // equal; Text uses ordinal string equality, so a null Text does not match the default
            // argument.
            if (Dates.Count(item => item.StartDateTime == start &&
                                        item.EndDateTime == end &&
                                        item.Text == dateText) == 0)
            {
                return false;
            }
            return true;
        }

        public bool IsExistingDate(EventDate date)
        {
            // Forwards the date's own fields, so two separate EventDate objects with the same
            // values count as the same date.
            return IsExistingDate(date.StartDateTime, date.EndDateTime, date.Text);
        }

        public bool AddLocation(EventLocation eventLocation)
        {
            // Name and Address are compared case-insensitively through ToLower, so both must be
            // non-null on the new and the existing locations. On a duplicate nothing is added and
            // false is returned.
            if (Locations.Count(item => item.Name.ToLower() == eventLocation.Name.ToLower() &&
                                        item.Address.ToLower() == eventLocation.Address.ToLower()) == 0)
            {
                Locations.Add(eventLocation);
                return true;
            }
            return false;
        }

        public bool AddParticipant(Participant participant)
        {
            // The caller's object is lowercased in place even when it turns out to be a duplicate
            // and is not added.
            participant.Emailaddress = participant.Emailaddress.ToLower();
            // A duplicate needs the same Name, compared case-sensitively, and the same email
            // address ignoring case.
            if (Participants.Count(item => item.Name == participant.Name &&
                                           item.Emailaddress.ToLower() == participant.Emailaddress.ToLower()) == 0)
            {
                Participants.Add(participant);
                return true;
            }
            return false;
        }

        public bool? HasParticipantSetAvailability
        {
            get
            {
                // Null in organizer views; otherwise the answer comes from the status of the
                // Participant record, which must then be set.
                if (IsOrganizer) { return null; };
                if (!IsParticipant) { return null; }

                if (this.Participant.Status == ParticipantStatus.Responded.ToString()) { return true; }

                return false;
            }
        }

        public int? MaxPerParticipant
        {
            get
            {
                // Limits apply only to AvailableSet events; any other type, a missing entry or a
                // value that does not parse as an integer reads as null. Example: a stored "3"
                // gives 3.
                if (Type != EventTypes.AvailableSet)
                {
                    return null;
                }

                if (Properties == null || Properties.Count == 0)
                {
                    return null;
                }

                // The property key is the description text of the enum member, not its name.
                var result = Properties.FirstOrDefault(item => item.Key == EnumHelper.GetEnumDescription(EventProperties.MaxPerParticipant));
                if (result == null) { return  null; }

                var value = 0;
                if (Int32.TryParse(result.Value, out value)) { return value; }

                return null;
            }
            set
            {
                // Type must already be AvailableSet when this setter runs, or the value is dropped
                // without notice.
                if (Type != EventTypes.AvailableSet) { return; }

                if (Properties == null)
                {
                    Properties = new List<EventProperty>();
                }

                var result = Properties.FirstOrDefault(item => item.Key == EnumHelper.GetEnumDescription(EventProperties.MaxPerParticipant));
                if (result == null) 
                {
                    result = new EventProperty();
                    result.Key = EnumHelper.GetEnumDescription(EventProperties.MaxPerParticipant); 
                    // Setting null stores text that Int32.TryParse rejects, so the getter then
                    // returns null again.
                    result.Value = Convert.ToString(value);
                    Properties.Add(result);
                    return; 
                }

                // Updates the first matching entry in place instead of adding a second one.
                result.Value = Convert.ToString(value);
            }
        }

        public int? MaxPerDate
        {
            get
            {
                // Mirrors MaxPerParticipant with the MaxPerDate key; the same type check, parsing
                // and setter order apply.
                if (Type != EventTypes.AvailableSet)
                {
                    return null;
                }

                if (Properties == null || Properties.Count == 0)
                {
                    return null;
                }

                var result = Properties.FirstOrDefault(item => item.Key == EnumHelper.GetEnumDescription(EventProperties.MaxPerDate));
                if (result == null) { return null; }

                var value = 0;
                if (Int32.TryParse(result.Value, out value)) { return value; }

                return null;
            }
            set
            {
                if (Type != EventTypes.AvailableSet) { return; }

                if (Properties == null)
                {
                    Properties = new List<EventProperty>();
                }

                var result = Properties.FirstOrDefault(item => item.Key == EnumHelper.GetEnumDescription(EventProperties.MaxPerDate));
                if (result == null)
                {
                    result = new EventProperty();
                    result.Key = EnumHelper.GetEnumDescription(EventProperties.MaxPerDate);
                    result.Value = Convert.ToString(value);
                    Properties.Add(result);
                    return;
                }

                result.Value = Convert.ToString(value);
            }
            }

			public List<Participant> ScheduledParticipants (EventDate eventDate)
			{
				// Counts availability entries per participant: exactly one means scheduled and
				// zero means not scheduled, so a participant with two or more entries on the date
				// appears in neither list.
				return Participants.Where(participant => eventDate.Availabilities.Count(availability => availability.ParticipantId == participant.Id) == 1).ToList();
			}

			public List<Participant> NotScheduledParticipants (EventDate eventDate)
			{
				return Participants.Where(participant => eventDate.Availabilities.Count(availability => availability.ParticipantId == participant.Id) == 0).ToList();
			}

			public List<EventDate> GetAvailableSetAvailabilityDates ()
			{
				// For types without a filter this returns the Dates list itself, not a copy, so
				// changes made by the caller change the event.
				var availabilityDates = Dates;

				if (Type == EventTypes.AvailableSet)
				{
					// Where and ToList build a new list without picked dates, so removing from it
					// below leaves Dates intact.
					availabilityDates = Dates.Where (date => !date.Picked).ToList ();
					// Removal is deferred to a second loop because removing from a list while a
					// foreach enumerates it throws.
					var deleteDates = new List<EventDate> ();
					foreach (var availabilityDate in availabilityDates)
					{
						if (MaxPerDate.HasValue)
						{
							// A date is dropped when its Yes count equals MaxPerDate and the
							// Participant has not said Yes to it. Example: with a limit of 2 and
							// two other participants at Yes the date is hidden, but if one of
							// those Yes answers is the Participant's own it stays. Participant
							// must be set whenever a limit exists.
							if (availabilityDate.Responses.Count (response => response.Score == (int)Scores.Yes) == MaxPerDate.Value &&
								availabilityDate.Responses.FirstOrDefault (ownResponse => ownResponse.ParticipantId == Participant.Id && ownResponse.Score == (int)Scores.Yes) == null)
							{
								deleteDates.Add (availabilityDate);
							}
						}
					}

					foreach (var deleteDate in deleteDates)
					{
						availabilityDates.Remove (deleteDate);
					}
				}
				else if (Type == EventTypes.Group && !OptionAlwaysAllowResponses)
				{
					//Only displayed is picked... If this property is set...
					availabilityDates = Dates.Where (date => date.Picked).ToList ();
				}

				return availabilityDates;
			}

			/// <summary>
			/// Not a DataMember, so it is not carried by the data contract, nor is EventDuration.
			/// </summary>
			public EventEditParticipantsType EventEditParticipantsType { get; set; }

			public EventDuration EventDuration { get; set; }
		#endregion Properties
    }
}
