// The maker's Shared.Models event model that the core uses (the Shared library isn't in the first commit),
// with the rules the view models rely on: copies, dates, locations, participants, responses and their limits.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Enums;
using Shared.Models.Event.Category;
using Shared.Models.Event.Cover;
using Shared.Models.Event.Date;
using Shared.Models.Event.Location;

namespace Shared.Models.Event.Detail
{
    public class Organizer
    {
        public string Name { get; set; }
        public string Emailaddress { get; set; }
        public string OrganizerKey { get; set; }
        public string ParticipantKey { get; set; }
    }

    /// <summary>
    /// Id 0 marks a participant not yet stored: IsNew is true, and RemoveParticipant drops such an
    /// entry instead of setting Delete.
    /// </summary>
    public class EventParticipant
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Emailaddress { get; set; }
        public bool IsOrganizer { get; set; }
        public bool HasResponded { get; set; }
        public ParticipantStatus ParticipantStatus { get; set; }
        public bool IsNew => Id == 0;
        public bool Delete { get; set; }
    }

    public class EventMessage
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public EventParticipant Participant { get; set; }
        public string Body { get; set; }
        public bool Deleted { get; set; }
        public bool Modified { get; set; }
    }

    /// <summary>
    /// Removed stored items stay in Dates, Locations and Participants with Delete set, so code
    /// reading those lists directly sees them too.
    /// </summary>
    public class EventDetail
    {
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>The name of the category.</summary>
        public string Category { get; set; }
        public int CategoryId { get; set; }
        public EventType EventType { get; set; }
        public EventStatus EventStatus { get; set; }
        public Organizer Organizer { get; set; } = new Organizer();
        public EventParticipant Participant { get; set; }
        public List<EventParticipant> Participants { get; set; } = new List<EventParticipant>();
        public List<EventDate> Dates { get; set; } = new List<EventDate>();
        public List<EventLocation> Locations { get; set; } = new List<EventLocation>();
        public List<EventMessage> Messages { get; set; } = new List<EventMessage>();
        public EventCover EventCover { get; set; }
        public string ImageKey { get; set; }
        public string OpenRegistrationLink { get; set; }
        public string DayParts { get; set; }
        public bool? Formal { get; set; }
        /// <summary>
        /// MaxPerDate caps the yes answers on each date, MaxPerParticipant the yes answers one
        /// participant gives across dates; null means no limit.
        /// </summary>
        public int? MaxPerDate { get; set; }
        public int? MaxPerParticipant { get; set; }
        public bool HideParticipants { get; set; }
        public bool SendNotifications { get; set; } = true;
        public bool AddToAddressbook { get; set; }
        public bool SendUpdatesToParticipants { get; set; }
        public bool InvitationsSent { get; set; }
        public bool Archived { get; set; }
        public bool IsCreating { get; set; }
        public bool IsOrganizer { get; set; }
        public bool IsParticipant { get; set; }
        public bool CanEditAvailability { get; set; } = true;

        /// <summary>
        /// These computed members carry JsonIgnore, so they are neither sent to nor read from the
        /// API's JSON, and Copy rebuilds them from the stored fields.
        /// </summary>
        [JsonIgnore] public bool IsConcept => EventStatus == EventStatus.Draft;
        [JsonIgnore] public bool IsCompleted => EventStatus == EventStatus.Completed;
        [JsonIgnore] public bool IsCancelled => EventStatus == EventStatus.Cancelled;
        [JsonIgnore] public bool CanManage => IsOrganizer && !IsCancelled;
        [JsonIgnore] public bool HasDescription => !string.IsNullOrWhiteSpace(Description);
        [JsonIgnore] public bool HasLocations => Locations.Any(l => !l.Delete);
        /// <summary>
        /// Picked marks the chosen dates and locations; entries flagged Delete are left out even
        /// when still picked.
        /// </summary>
        [JsonIgnore] public IEnumerable<EventDate> FinalDates => Dates.Where(d => d.Picked && !d.Delete);
        [JsonIgnore] public IEnumerable<EventLocation> FinalLocations => Locations.Where(l => l.Picked && !l.Delete);
        [JsonIgnore] public bool HasFinalDates => FinalDates.Any();
        [JsonIgnore] public bool HasFinalLocations => FinalLocations.Any();
        [JsonIgnore] public IEnumerable<EventParticipant> RespondedParticipants => Participants.Where(p => !p.Delete && p.HasResponded);
        [JsonIgnore] public bool HasNotRespondedParticipants => Participants.Any(p => !p.Delete && !p.HasResponded);
        /// <summary>
        /// True when the current participant has a yes on any date; this one scans every date,
        /// including those flagged Delete.
        /// </summary>
        [JsonIgnore] public bool HasSubscription => Participant != null && Dates.Any(d => d.GetResponse(Participant)?.ScoreEnum == EventScore.Yes);

        /// <summary>The selected days, as yyyyMMdd.</summary>
        [JsonIgnore] public IEnumerable<string> UniqueDates => Dates.Where(d => !d.Delete).Select(d => d.StartDateTime.ToString("yyyyMMdd")).Distinct();

        /// <summary>The days of dates that are marked for removal, as yyyyMMdd.</summary>
        [JsonIgnore] public IEnumerable<string> RemovedDates => Dates.Where(d => d.Delete).Select(d => d.StartDateTime.ToString("yyyyMMdd")).Distinct().Except(UniqueDates);

        /// <summary>
        /// A JSON round trip makes new nested objects, so edits to the copy don't reach the
        /// original; lookups by reference (RemoveDate, ListExtensions.Next) must use the copy's own
        /// items, and Participant and its entry in Participants become separate objects.
        /// </summary>
        public EventDetail Copy() => JsonConvert.DeserializeObject<EventDetail>(JsonConvert.SerializeObject(this));

        /// <summary>
        /// A null category clears the name and sets CategoryId to 0.
        /// </summary>
        public void SetCategory(EventCategory category)
        {
            Category = category?.Name;
            CategoryId = category?.Id ?? 0;
        }

        /// <summary>
        /// A stored date (Id not 0) that was removed and is re-added with the same start and end
        /// has its Delete flag cleared, keeping its Id and responses; the passed object is then
        /// dropped. Unsaved dates were already taken out by RemoveDate, so they are simply added
        /// again.
        /// </summary>
        public void AddDate(EventDate date)
        {
            var removed = Dates.FirstOrDefault(d => d.Delete && d.Id != 0 && d.StartDateTime == date.StartDateTime && d.EndDateTime == date.EndDateTime);
            if (removed != null)
                removed.Delete = false;
            else
                Dates.Add(date);
        }

        // a stored item is marked for deletion (the server removes it on save), a new one is dropped
        public void RemoveDate(EventDate date)
        {
            // Dates.Remove finds the item by reference, as EventDate does not override Equals, so
            // the argument must be the instance held in this list.
            if (date.Id == 0)
                Dates.Remove(date);
            else
                date.Delete = true;
        }

        public void RemoveDatesWithStartDate(DateTime day)
        {
            // ToList takes a snapshot first, since RemoveDate may remove from Dates during the
            // loop; only the calendar day is compared, so every time slot on that day goes.
            foreach (var date in Dates.Where(d => d.StartDateTime.Date == day.Date).ToList())
                RemoveDate(date);
        }

        /// <summary>
        /// Matches on name and address alone, so a venue already listed, removed or not, is never
        /// added twice; a match only has Delete cleared and the argument is dropped.
        /// </summary>
        public void AddLocation(EventLocation location)
        {
            var existing = Locations.FirstOrDefault(l => l.Name == location.Name && l.Address == location.Address);
            if (existing != null)
                existing.Delete = false;
            else
                Locations.Add(location);
        }

        public void RemoveLocation(EventLocation location)
        {
            // Matches the same instance or any entry with equal name and address, so a fresh
            // object for a listed venue still finds it; with no match nothing happens.
            var existing = Locations.FirstOrDefault(l => l == location || (l.Name == location.Name && l.Address == location.Address));
            if (existing == null)
                return;
            // An empty Key means the location was never stored, so it can leave the list; a keyed
            // one is only flagged.
            if (string.IsNullOrEmpty(existing.Key))
                Locations.Remove(existing);
            else
                existing.Delete = true;
        }

        /// <summary>
        /// Needs a non-blank name, an address that IsValidEmailAddress accepts (no spaces, one @, a
        /// dot after it, null fails), and no active participant with that address ignoring case; a
        /// participant flagged Delete doesn't block it.
        /// </summary>
        public bool CanAddParticipant(string name, string email) =>
            !string.IsNullOrWhiteSpace(name) && email.IsValidEmailAddress()
            && !Participants.Any(p => !p.Delete && string.Equals(p.Emailaddress, email, StringComparison.OrdinalIgnoreCase));

        public bool CanAddParticipant(EventParticipant participant) => CanAddParticipant(participant.Name, participant.Emailaddress);

        public bool CanAddParticipant(IContact contact) => CanAddParticipant(contact.Name, contact.EmailAddress);

        public void AddParticipant(EventParticipant participant)
        {
            var removed = Participants.FirstOrDefault(p => p.Delete && string.Equals(p.Emailaddress, participant.Emailaddress, StringComparison.OrdinalIgnoreCase));
            if (removed != null)
                removed.Delete = false;
            else if (CanAddParticipant(participant))
                Participants.Add(participant);
        }

        /// <summary>
        /// The new participant has Id 0, so it counts as new until stored.
        /// </summary>
        public void AddParticipant(IContact contact) =>
            AddParticipant(new EventParticipant { Name = contact.Name, Emailaddress = contact.EmailAddress });

        public void RemoveParticipant(EventParticipant participant)
        {
            // Same rule as RemoveDate: an unsaved participant leaves the list by reference, a
            // stored one is flagged.
            if (participant.Id == 0)
                Participants.Remove(participant);
            else
                participant.Delete = true;
        }

        /// <summary>
        /// Only the author may edit, compared by participant Id; a deleted message or no current
        /// participant gives false.
        /// </summary>
        public bool CanEditMessage(EventMessage message) =>
            message != null && !message.Deleted && Participant != null && message.Participant?.Id == Participant.Id;

        /// <summary>
        /// An organizer may remove any undeleted message; anyone else only their own, matched by
        /// Id.
        /// </summary>
        public bool CanRemoveMessage(EventMessage message) =>
            message != null && !message.Deleted && (IsOrganizer || (Participant != null && message.Participant?.Id == Participant.Id));

        /// <summary>The dates the participant can answer: all of them, except (when dates have a maximum) the full dates he isn't on.</summary>
        public IEnumerable<EventDate> SetAvailabilityDatesWithParticipant(EventParticipant participant) =>
            Dates.Where(d => !d.Delete && (MaxPerDate == null || !d.IsFull(MaxPerDate.Value) || (participant != null && d.GetResponse(participant)?.ScoreEnum == EventScore.Yes)));

        /// <summary>The dates that still have room.</summary>
        public IEnumerable<EventDate> SubscriptionDatesAvailable() => Dates.Where(d => !d.Delete && (MaxPerDate == null || !d.IsFull(MaxPerDate.Value)));

        /// <summary>
        /// Counts someone as not responded when this date has no response record for them, whatever
        /// their HasResponded flag says; removed participants are left out.
        /// </summary>
        public IEnumerable<EventParticipant> GetNotRespondedParticipants(EventDate date) =>
            Participants.Where(p => !p.Delete && date.GetResponse(p) == null);
    }
}

namespace Shared.Models.Event.Date
{
    using Shared.Models.Event.Detail;

    /// <summary>
    /// ParticipantId is the key GetResponse matches on; Participant is stored alongside but not
    /// used for lookup.
    /// </summary>
    public class EventDateResponse
    {
        public int ParticipantId { get; set; }
        public EventParticipant Participant { get; set; }
        public EventScore ScoreEnum { get; set; }
        public string Remark { get; set; }
        public bool IsRostered { get; set; }
    }

    public class EventDateAvailability
    {
        public int ParticipantId { get; set; }
    }

    public class EventDate
    {
        public int Id { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        /// <summary>
        /// Start and End mirror StartDateTime and EndDateTime and are JsonIgnore, so the JSON
        /// carries each time once.
        /// </summary>
        [JsonIgnore] public DateTime Start => StartDateTime;
        [JsonIgnore] public DateTime? End => EndDateTime;
        public bool StartDay { get; set; }
        public bool EndDay { get; set; }
        public bool AllDay { get; set; }
        public bool Picked { get; set; }
        public bool Delete { get; set; }
        public bool Favorite { get; set; }
        public List<EventDateResponse> Responses { get; set; } = new List<EventDateResponse>();
        public List<EventDateAvailability> Availabilities { get; set; } = new List<EventDateAvailability>();

        [JsonIgnore] public string DateText => Format();

        /// <summary>The share of the answers that are yes, 0-100.</summary>
        [JsonIgnore] public int ScorePercentage => Responses.Count == 0 ? 0 : 100 * GetResponses(EventScore.Yes).Count() / Responses.Count;

        public string Format()
        {
            // The day part uses the current culture's short day and month names; AllDay or
            // StartDay stops here with the day alone.
            var day = StartDateTime.ToString("ddd d MMM yyyy");
            if (AllDay || StartDay)
                return day;
            // With an end it shows both times, e.g. 14:00 - 16:30; only the end's time appears,
            // not its day.
            return EndDateTime.HasValue
                ? $"{day} {StartDateTime.FormatTime()} - {EndDateTime.Value.FormatTime()}"
                : $"{day} {StartDateTime.FormatTime()}";
        }

        /// <summary>
        /// Lookup is by participant Id, so any object with that Id matches; a null participant
        /// gives null.
        /// </summary>
        public EventDateResponse GetResponse(EventParticipant participant) =>
            participant == null ? null : Responses.FirstOrDefault(r => r.ParticipantId == participant.Id);

        /// <summary>
        /// ScorePercentage builds on this with integer division: 3 yes of 4 answers gives 75, 2 of
        /// 3 gives 66.
        /// </summary>
        public IEnumerable<EventDateResponse> GetResponses(EventScore score) => Responses.Where(r => r.ScoreEnum == score);

        /// <summary>
        /// A date is full once its yes answers reach the maximum: with 2 allowed, the second yes
        /// fills it; a maximum of 0 makes every date full.
        /// </summary>
        internal bool IsFull(int maxPerDate) => GetResponses(EventScore.Yes).Count() >= maxPerDate;

        /// <summary>Whether the participant may give this answer: a yes must fit the event's maximum per date and per participant.</summary>
        public bool CanUpdateResponse(EventDetail detail, EventParticipant participant, EventScore score, out UpdateResponseStatus status)
        {
            status = UpdateResponseStatus.Ok;
            // Only a new yes is limited; any other answer, or keeping an existing yes, passes with
            // Ok.
            if (score != EventScore.Yes || GetResponse(participant)?.ScoreEnum == EventScore.Yes)
                return true;
            // A full date is checked before the participant's own limit and wins when both apply;
            // with MaxPerParticipant 2 and yes on two undeleted dates, a third yes gives
            // MayNotIncreaseAmountOfSubscriptions. A null participant skips the second check.
            if (detail.MaxPerDate.HasValue && IsFull(detail.MaxPerDate.Value))
                status = UpdateResponseStatus.MayNotSubscribeToEvents;
            else if (detail.MaxPerParticipant.HasValue && participant != null
                     && detail.Dates.Count(d => !d.Delete && d.GetResponse(participant)?.ScoreEnum == EventScore.Yes) >= detail.MaxPerParticipant.Value)
                status = UpdateResponseStatus.MayNotIncreaseAmountOfSubscriptions;
            return status == UpdateResponseStatus.Ok;
        }

        /// <summary>
        /// Applies the answer without checking any limit, which is left to CanUpdateResponse;
        /// participant must not be null, since a missing response is then built from
        /// participant.Id.
        /// </summary>
        public void UpdateResponse(EventDetail detail, EventParticipant participant, EventScore score)
        {
            var response = GetResponse(participant);
            if (response == null)
            {
                response = new EventDateResponse { ParticipantId = participant.Id, Participant = participant };
                Responses.Add(response);
            }
            // An existing answer is overwritten in place, so no second response is added for that
            // participant.
            response.ScoreEnum = score;
        }

        /// <summary>The participants who answered the event but not this (newly added) date.</summary>
        public IEnumerable<EventParticipant> IsNewForParticipants(IEnumerable<EventParticipant> participants) =>
            participants.Where(p => !p.Delete && p.HasResponded && GetResponse(p) == null);
    }
}

namespace Shared.Models.Event.Location
{
    using Shared.Models.Event.Detail;

    public class EventLocationGeocode
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
    }

    public class EventLocationResponse
    {
        public int ParticipantId { get; set; }
    }

    public class EventLocation
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public bool Picked { get; set; }
        public bool Delete { get; set; }
        public EventLocationGeocode EventLocationGeocode { get; set; }
        public List<EventLocationResponse> Responses { get; set; } = new List<EventLocationResponse>();
        /// <summary>
        /// Votes counts every like, and Like keeps at most one per participant Id.
        /// </summary>
        [JsonIgnore] public int Votes => Responses.Count;

        // a public visitor, who has no participant yet, answers as participant 0
        public bool DidLike(EventParticipant participant) => Responses.Any(r => r.ParticipantId == (participant?.Id ?? 0));

        public void Like(EventParticipant participant, bool like)
        {
            // Removing before adding means liking twice still counts once, and like false just
            // withdraws the like.
            Responses.RemoveAll(r => r.ParticipantId == (participant?.Id ?? 0));
            if (like)
                Responses.Add(new EventLocationResponse { ParticipantId = participant?.Id ?? 0 });
        }
    }
}

namespace Shared.Models.Event.Category
{
    public class EventCategoryTitle
    {
        public string Label { get; set; }
    }

    public class EventCategory
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string FontHex { get; set; }
        public List<EventCategoryTitle> Subcategories { get; set; } = new List<EventCategoryTitle>();
    }
}

namespace Shared.Models.Event.Cover
{
    public class EventCoverPreview
    {
        public string Medium { get; set; }
    }

    public class EventCover
    {
        public string Key { get; set; }
        public bool Mask { get; set; }
        public EventCoverPreview Preview { get; set; }
    }
}

namespace Shared.Models.Roster
{
    using Shared.Models.Event.Detail;

    public class EventDateWizard
    {
        public EventDateWizard(EventDetail eventDetail, EventDate eventDate = null)
        {
            EventDetail = eventDetail;
            // Without a given date it takes the first undeleted date in list order, not start
            // order, or null if there is none.
            EventDate = eventDate ?? eventDetail.Dates.FirstOrDefault(d => !d.Delete);
        }

        public EventDetail EventDetail { get; }
        public EventDate EventDate { get; }
    }
}

namespace Shared.Models.Event.List
{
    using Shared.Models.Enums;
    using Shared.Models.Enums.Sort;

    public class EventListItem
    {
        public string Title { get; set; }
        public string OrganizerKey { get; set; }
        public string ParticipantKey { get; set; }
        public EventStatus EventStatus { get; set; }
        public DateTime Created { get; set; }
    }

    /// <summary>
    /// HasEvents ignores archived invitations, so a list holding only those reports no events.
    /// </summary>
    public class Events
    {
        public List<EventListItem> OrganizerEvents { get; set; } = new List<EventListItem>();
        public List<EventListItem> Invitations { get; set; } = new List<EventListItem>();
        public List<EventListItem> ArchivedInvitations { get; set; } = new List<EventListItem>();
        [JsonIgnore] public bool HasOrganizerEvents => OrganizerEvents.Any();
        [JsonIgnore] public bool HasInvitations => Invitations.Any();
        [JsonIgnore] public bool HasArchivedInvitations => ArchivedInvitations.Any();
        [JsonIgnore] public bool HasEvents => HasOrganizerEvents || HasInvitations;

        public void Sort(EventsSort sort)
        {
            foreach (var list in new[] { OrganizerEvents, Invitations, ArchivedInvitations })
            {
                // Any value other than AlfabeticallyAZ sorts by Created, newest first; titles
                // compare by current culture ignoring case, and equal keys keep their previous
                // order since LINQ ordering is stable.
                var sorted = sort == EventsSort.AlfabeticallyAZ
                    ? list.OrderBy(e => e.Title, StringComparer.CurrentCultureIgnoreCase).ToList()
                    : list.OrderByDescending(e => e.Created).ToList();
                // Clear then AddRange refills the same List objects, so anyone holding
                // OrganizerEvents or the other lists sees the new order.
                list.Clear();
                list.AddRange(sorted);
            }
        }
    }
}
