// The maker's Shared.BL interfaces (the Shared library isn't in the first commit): the methods the view
// models call.
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Models.AddressBook;
using Shared.Models.Enums;
using Shared.Models.Enums.Sort;
using Shared.Models.Event.Category;
using Shared.Models.Event.Cover;
using Shared.Models.Event.Detail;
using Shared.Models.Event.List;
using Shared.Models.Event.Location;
using Shared.Models.Locations;
using Shared.Models.User;
using Shared.Models.User.Actions.Password;

namespace Shared.BL.Interfaces
{
    /// <summary>
    /// HasIdentifier only checks the locally stored identifier. IsLoggedIn also asks the server for
    /// the user, so it can throw when the session is refused. Login, Register and
    /// ValidateSocialLogin store the identifier the server returns, and Logout clears it even when
    /// the server call fails.
    /// </summary>
    public interface IAccountBL
    {
        Task<bool> IsLoggedIn();
        bool HasIdentifier();
        Task<User> GetUser();
        Task ValidateSocialLogin(string guid);
        Task Logout();
        Task<User> SaveUser(User user);
        Task ForgotPassword(string email);
        Task SetPassword(SetPassword setPassword);
        Task<User> ActivateCalendarFeed(User user);
        Task Login(string emailAddress, string password);
        Task Register(string name, string emailAddress);
    }

    /// <summary>
    /// An event is addressed by the organizer key when IsOrganizer is set, else by the participant
    /// key, else by the last segment of OpenRegistrationLink. Methods returning an EventDetail hand
    /// back the server's copy, with Participant and each response's Participant pointed at entries
    /// of its Participants list. Methods returning a bare Task give back nothing to refresh from.
    /// </summary>
    public interface IEventBL
    {
        Task<EventDetail> CreateEventTemplate();
        Task<EventDetail> GetOrganizerEvent(string organizerKey);
        Task<EventDetail> GetParticipantEvent(string participantKey);
        Task<EventDetail> GetPublicEvent(string key);
        Task<EventDetail> SaveEvent(EventDetail eventDetail, bool asDraft, bool sendInvitations);
        /// <summary>
        /// Uses Organizer.OrganizerKey directly instead of the shared key choice, so the event
        /// needs its Organizer set.
        /// </summary>
        Task DeleteEvent(EventDetail eventDetail);
        Task<EventDetail> CancelEvent(EventDetail eventDetail, string message);
        Task ArchiveEvent(EventDetail eventDetail, bool archive);
        Task EndParticipation(EventDetail eventDetail, string reason);
        Task<EventDetail> SetAvailability(EventDetail eventDetail);
        Task<EventDetail> SetParticipantAvailabilityByOrganizer(EventDetail eventDetail, EventParticipant participant);
        Task SetAvailabilityReminder(EventDetail eventDetail, AvailabilityReminderType reminderType);
        Task<EventDetail> SubscribeToEvent(EventDetail eventDetail, string name, string email);
        Task LikeLocation(EventDetail eventDetail, EventLocation location, bool like);
        Task<EventDetail> NewChatMessage(EventDetail eventDetail, string body);
        Task<EventDetail> EditChatMessage(EventDetail eventDetail, EventMessage message);
        Task<EventDetail> DeleteChatMessage(EventDetail eventDetail, EventMessage message);
        /// <summary>
        /// All four send the same finalize action, with kinds 1 to 4 in this order.
        /// </summary>
        Task<EventDetail> FinalizeEvent(EventDetail eventDetail);
        Task<EventDetail> FinalizeSingleEvent(EventDetail eventDetail, string message, bool sendToAll);
        Task<EventDetail> FinalizeRosterEvent(EventDetail eventDetail);
        Task<EventDetail> FinalizeRegistrationEvent(EventDetail eventDetail);
        Task SendExtraMessageToParticipants(EventDetail eventDetail, string text, MessageToParticipantsType type);
    }

    /// <summary>
    /// The list is sorted by the stored EventsSort, falling back to the enum's default when nothing
    /// is stored or the value fails to parse.
    /// </summary>
    public interface IEventsBL
    {
        Task<Events> GetEvents();
    }

    /// <summary>
    /// Categories are cached per current UI two-letter language for the life of the instance. Id 0
    /// yields null without a call.
    /// </summary>
    public interface IEventCategoryBL
    {
        Task<IEnumerable<EventCategory>> GetCategories();
        Task<EventCategory> GetCategoryById(int id);
    }

    public interface IEventCoverBL
    {
        Task<IEnumerable<EventCover>> GetCovers(EventDetail eventDetail);
    }

    /// <summary>
    /// A blank term returns no venues without a call, and other terms are trimmed. Suggestions get
    /// AddEnabled false when a not-deleted event location has the same Name and Address.
    /// </summary>
    public interface ILocationBL
    {
        Task<IEnumerable<Venue>> Search(string term, Location near);
        Task<IEnumerable<Venue>> Suggestions(EventDetail eventDetail, Location near);
    }

    public interface IAddressBookBL
    {
        Task<AddressBook> GetAddressBook();
        Task EditContact(AddressBookContact contact);
        Task EditGroup(AddressBookGroup group);
        Task RemoveContact(AddressBookContact contact);
        Task RemoveGroup(AddressBookGroup group);
    }

    public interface IEmailBL
    {
        Task AddEmailAddress(string emailAddress);
        Task EditEmailAdress(Email email, string newEmailAddress);
        Task RemoveEmailAddress(Email email);
        Task SetPrimaryEmailAddress(Email email);
    }

    public interface IHelpdeskBL
    {
        Task SendRequest(string message);
    }

    /// <summary>
    /// Each sort getter falls back to its enum's default when nothing parsable is stored, and
    /// GetLanguage turns an empty value into null. The events sort has only a setter here, because
    /// EventsBL reads that setting directly.
    /// </summary>
    public interface ILocalSettingsBL
    {
        string GetLanguage();
        void SetLanguage(string language);
        void SetEventsSort(EventsSort sort);
        EventDatesSort GetEventDatesSort();
        void SetEventDatesSort(EventDatesSort sort);
        EventLocationsSort GetEventLocationsSort();
        void SetEventLocationsSort(EventLocationsSort sort);
        EventParticipantsSort GetEventParticipantsSort();
        void SetEventParticipantsSort(EventParticipantsSort sort);
    }
}
