using System.ComponentModel;

namespace Zenriria.Core.Constants
{
    /// <summary>
    /// The event types. The app versions named the same type in several ways; names of one type share its value.
    /// </summary>
    public enum EventTypes
    {
        Unknown = 0,

        // one date is picked for everyone
        Schedule = 1,
        Appointment = Schedule,
        APPOINTMENT = Schedule,
        Standard = Schedule,
        Prikking = Schedule,
        AppointmentVote = Schedule,
        Preliminary = Schedule,
        SIMPLEPOLL = Schedule,
        Date = Schedule,
        Event = Schedule,
        Normal = Schedule,
        Matrix = Schedule,

        // participants subscribe to dates, limited per date and per participant
        AvailableSet = 2,
        Subscription = AvailableSet,
        SUBSCRIPTION = AvailableSet,
        Suscribe = AvailableSet,
        Anoniem = AvailableSet,
        Poll = AvailableSet,
        ROOMPOLL = AvailableSet,
        DateSubscription = AvailableSet,
        ContinuousAvailability = AvailableSet,

        // participants are registered for the picked dates
        Group = 3,
        Registration = Group,
        REGISTRATION = Group,
        ChooseOne = Group,
        Selfsignup = Group,
        RegisterAttendance = Group,
        Planner = Group,
        Visit = Group,
        ROSTERPOLL = Group,
        Participant = Group,
    }

    /// <summary>
    /// The event status. The app versions named the same status in several ways; names of one status share its value.
    /// </summary>
    public enum EventStatus
    {
        Concept = 0,
        ConceptWithDates = Concept,
        CONCEPT = Concept,
        Draft = Concept,
        Created = Concept,
        Normal = Concept,

        ConceptWithoutDates = 1,

        New = 2,
        NEW = New,
        Versturen = New,
        FinishedEditing = New,

        InvitationsSent = 3,
        Verzonden = InvitationsSent,
        Planned = InvitationsSent,
        Announced = InvitationsSent,
        Processed = InvitationsSent,

        EveryoneHasResponded = 4,

        FinalDateSet = 5,
        Closed = FinalDateSet,
        CLOSED = FinalDateSet,
        Gesloten = FinalDateSet,
        Completed = FinalDateSet,
        Confirmed = FinalDateSet,

        Cancelled = 6,
        Expired = 7,
        PARTICIPANT = 8,
        ORGANIZER = 9,
    }

    public enum Scores
    {
        No = 0,
        Unknown = 25,
        PreferNot = 50,
        Yes = 100,
    }

    public enum ParticipantStatus
    {
        Responded,
        NotResponded,
    }

    public enum EventProperties
    {
        [Description("MaxPerParticipant")] MaxPerParticipant,
        [Description("MaxPerDate")] MaxPerDate,
    }

    /// <summary>
    /// Who receives an extra message: everyone (General), who hasn't responded (Reminder), who has (UpdatedInfo).
    /// </summary>
    public enum ExtraMessageType
    {
        responded,
        notResponded,
        never,
        General = responded,
        Reminder = notResponded,
        UpdatedInfo = never,
    }

    public enum ApplicationType
    {
        Default,
        Holiday,
    }
}

namespace Zenriria.Core.Constants.Routes
{
}

namespace Zenriria.Core.WS
{
}

namespace Zenriria.Core.Helpers
{
}
