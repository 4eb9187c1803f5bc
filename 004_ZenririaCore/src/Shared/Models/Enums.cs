// The maker's Shared.Models enums that the core uses (the Shared library isn't in the first commit).
// Names that the core uses for one value (renames between versions of the sample) are aliases with one number.
using Shared.Core.Attributes;

namespace Shared.Models.Enums
{
    /// <summary>
    /// Aliases share one number, so any names of one group compare equal (EventType.Poll ==
    /// EventType.Giveaway == EventType.None), and a switch can't list two of them as separate
    /// cases; Newtonsoft writes only the number by default.
    /// </summary>
    public enum EventType
    {
        None = 0,
        Poll = None,
        Giveaway = None,

        Date = 1,
        Appointment = Date,
        OneDate = Date,
        Event = Date,
        DateMatch = Date,

        Roster = 2,
        Rosterpoll = Roster,
        Dienstensysteem = Roster,
        MultipleDates = Roster,
        TimeWithDuration = Roster,
        TimeSchedule = Roster,

        Registration = 3,
        Subscription = Registration,
        Availabilitypoll = Registration,
        Time = Registration,
        DateSchedule = Registration,

        DateAndTime = 4,
        RSVP = DateAndTime,
        Combo = DateAndTime,
        Chat = DateAndTime,
        TimeMatch = DateAndTime,
        Datetimepoll = DateAndTime,
        Evaluation = DateAndTime,
    }

    /// <summary>
    /// EventDetail reads Draft, Completed and Cancelled through IsConcept, IsCompleted and
    /// IsCancelled, so CONCEPT, Finalize and Closed give the same results.
    /// </summary>
    public enum EventStatus
    {
        NONE = 0,
        Draft = 1,
        CONCEPT = Draft,
        Unpublished = 2,
        Pending = 3,
        Completed = 4,
        Finalize = Completed,
        Closed = Completed,
        Cancelled = 5,
    }

    /// <summary>
    /// Only Yes (alias CanParticipate) counts toward date capacity, the per-participant limit and a
    /// date's yes share; Maybe, No and Rostered don't.
    /// </summary>
    public enum EventScore
    {
        None = 0,
        Yes = 1,
        CanParticipate = Yes,
        Maybe = 2,
        No = 3,
        CanNotParticipate = No,
        Rostered = 4,
    }

    public enum ParticipantStatus
    {
        // an active participant; other states (retreated, removed) are not used by the core
        None = 0,
    }

    public enum AccountType
    {
        /// <summary>
        /// GetAttribute&lt;T&gt; reads these attributes from the field whose name the value's
        /// ToString gives.
        /// </summary>
        [Localize("Free")]
        Free = 0,
        [Localize("Plus")]
        Plus = 1,
        Premium = Plus,
    }

    public enum AvailabilityReminderType
    {
        HourSpan = 1,
        Tonight = 2,
        Tomorrow = 3,
    }

    public enum MessageToParticipantsType
    {
        [Localize("Participants")]
        All = 1,
        [Localize("Responded")]
        Responded = 2,
        [Localize("Not_responded")]
        NotResponded = 3,
    }

    public enum EmailStatus
    {
        NotAdded = 0,
        NotConfirmed = 1,
        Confirmed = 2,
    }

    /// <summary>
    /// Set by EventDate.CanUpdateResponse: Ok when the answer may be given, otherwise the limit
    /// that blocked a yes.
    /// </summary>
    public enum UpdateResponseStatus
    {
        Ok = 0,
        MayNotIncreaseAmountOfSubscriptions = 1,
        MayNotSubscribeToEvents = 2,
    }
}

namespace Shared.Models.Enums.Sort
{
    /// <summary>
    /// Events.Sort checks only for AlfabeticallyAZ and treats every other value as newest first by
    /// Created.
    /// </summary>
    public enum EventsSort
    {
        DateCreatedNewestFirst = 0,
        AlfabeticallyAZ = 1,
    }

    public enum EventDatesSort
    {
        Date = 0,
        Availability = 1,
    }

    public enum EventLocationsSort
    {
        Name = 0,
        Votes = 1,
    }

    public enum EventParticipantsSort
    {
        Name = 0,
        ParticipantStatus = 1,
    }
}
