/*
 * Notification types for push messages about an event. Each concrete class fixes the Android
 * string resource id of its text through GetNotificationType, while the shared fields say which
 * event and title the message concerns. ParticipantNotification is the base for messages sent to a
 * participant and adds the organizer's name; OrganizerNotification is the base for messages sent
 * to the organizer and adds the organizer key. Constructors set every field, so a caller only
 * picks the subclass and passes the keys and title.
 */
namespace Zenriria.Model
{
    /// <summary>
    /// A push message about an event; GetNotificationType gives the string resource of its text.
    /// </summary>
    public abstract class Notification
    {
        /// <summary>
        /// Set by the constructors of both abstract subclasses, so every notification carries a
        /// participant key.
        /// </summary>
        public string ParticipantKey { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Returns a resource id, not text, so turning it into a message needs an Android context
        /// to resolve the string.
        /// </summary>
        public abstract int GetNotificationType();
    }

    public abstract class ParticipantNotification : Notification
    {
        protected ParticipantNotification(string participantKey, string title, string organizerName)
        {
            ParticipantKey = participantKey;
            Title = title;
            OrganizerName = organizerName;
        }

        /// <summary>
        /// This can be null: CancelledNotification always passes null here.
        /// </summary>
        public string OrganizerName { get; set; }
    }

    public abstract class OrganizerNotification : Notification
    {
        protected OrganizerNotification(string organizerKey, string participantKey, string title)
        {
            OrganizerKey = organizerKey;
            ParticipantKey = participantKey;
            Title = title;
        }

        /// <summary>
        /// Together with the inherited ParticipantKey, this forms the same key pair that EventKeys
        /// carries.
        /// </summary>
        public string OrganizerKey { get; set; }
    }

    public class InviteNotification : ParticipantNotification
    {
        public InviteNotification(string participantKey, string title, string organizerName) : base(participantKey, title, organizerName) { }

        /// <summary>
        /// Each subclass returns a different named resource, so the returned id alone identifies
        /// the kind of message.
        /// </summary>
        public override int GetNotificationType() { return Resource.String.has_invited_you_to_the_event; }
    }

    public class EventChangedNotification : ParticipantNotification
    {
        public EventChangedNotification(string participantKey, string title, string organizerName) : base(participantKey, title, organizerName) { }

        public override int GetNotificationType() { return Resource.String.has_changed_the_event; }
    }

    public class SetAppointmentNotification : ParticipantNotification
    {
        public SetAppointmentNotification(string participantKey, string title, string organizerName) : base(participantKey, title, organizerName) { }

        public override int GetNotificationType() { return Resource.String.has_set_a_final_date_for_the_event; }
    }

    public class SetRosterNotification : ParticipantNotification
    {
        public SetRosterNotification(string participantKey, string title, string organizerName) : base(participantKey, title, organizerName) { }

        public override int GetNotificationType() { return Resource.String.has_scheduled_you_for_the_event; }
    }

    public class CancelledNotification : ParticipantNotification
    {
        /// <summary>
        /// Passes null for the organizer name, so OrganizerName is null on every cancellation
        /// notice.
        /// </summary>
        public CancelledNotification(string participantKey, string title) : base(participantKey, title, null) { }

        public override int GetNotificationType() { return Resource.String.the_event_has_been_cancelled; }
    }

    public class AllRespondedNotification : OrganizerNotification
    {
        public AllRespondedNotification(string organizerKey, string participantKey, string title) : base(organizerKey, participantKey, title) { }

        public override int GetNotificationType() { return Resource.String.everyone_has_responded_to_the_event; }
    }

    public class AvaialibilityParticipantChangedNotification : OrganizerNotification
    {
        public AvaialibilityParticipantChangedNotification(string organizerKey, string participantKey, string title, string participantName) : base(organizerKey, participantKey, title)
        {
            // Only this organizer notification carries the responding participant's name, in
            // addition to the keys and title.
            ParticipantName = participantName;
        }

        public string ParticipantName { get; set; }

        public override int GetNotificationType() { return Resource.String.has_responded_to_the_event; }
    }
}
