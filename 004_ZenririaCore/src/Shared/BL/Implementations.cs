// The maker's Shared.BL implementations (the Shared library isn't in the first commit). The local ones are
// real: settings (language, sorts) and the account's stored identifier. The ones that call the planner API
// are PLACEHOLDERS until its client is written (issues 13-15): they throw NotImplementedException.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.BL.Interfaces;
using Shared.Core.Interface;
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

namespace Shared.BL.Implementation
{
    internal static class Planner
    {
        public static Exception NotWritten() => new NotImplementedException("the planner API client is not written yet");
    }

    public class LocalSettingsBL : ILocalSettingsBL
    {
        private readonly ILocalSettingsService _settings;

        public LocalSettingsBL(ILocalSettingsService settings)
        {
            _settings = settings;
        }

        private T Get<T>(LocalSettingsKeys key) where T : struct, Enum =>
            Enum.TryParse<T>(_settings.GetString(key), out var value) ? value : default;

        private void Set<T>(LocalSettingsKeys key, T value) where T : struct, Enum => _settings.SetString(key, value.ToString());

        public string GetLanguage() => string.IsNullOrEmpty(_settings.GetString(LocalSettingsKeys.Language)) ? null : _settings.GetString(LocalSettingsKeys.Language);
        public void SetLanguage(string language) => _settings.SetString(LocalSettingsKeys.Language, language);
        public void SetEventsSort(EventsSort sort) => Set(LocalSettingsKeys.EventsSort, sort);
        public EventDatesSort GetEventDatesSort() => Get<EventDatesSort>(LocalSettingsKeys.EventDatesSort);
        public void SetEventDatesSort(EventDatesSort sort) => Set(LocalSettingsKeys.EventDatesSort, sort);
        public EventLocationsSort GetEventLocationsSort() => Get<EventLocationsSort>(LocalSettingsKeys.EventLocationsSort);
        public void SetEventLocationsSort(EventLocationsSort sort) => Set(LocalSettingsKeys.EventLocationsSort, sort);
        public EventParticipantsSort GetEventParticipantsSort() => Get<EventParticipantsSort>(LocalSettingsKeys.EventParticipantsSort);
        public void SetEventParticipantsSort(EventParticipantsSort sort) => Set(LocalSettingsKeys.EventParticipantsSort, sort);
    }

    public class EventBL : IEventBL
    {
        public Task<EventDetail> CreateEventTemplate() => throw Planner.NotWritten();
        public Task<EventDetail> GetOrganizerEvent(string organizerKey) => throw Planner.NotWritten();
        public Task<EventDetail> GetParticipantEvent(string participantKey) => throw Planner.NotWritten();
        public Task<EventDetail> GetPublicEvent(string key) => throw Planner.NotWritten();
        public Task<EventDetail> SaveEvent(EventDetail eventDetail, bool asDraft, bool sendInvitations) => throw Planner.NotWritten();
        public Task DeleteEvent(EventDetail eventDetail) => throw Planner.NotWritten();
        public Task<EventDetail> CancelEvent(EventDetail eventDetail, string message) => throw Planner.NotWritten();
        public Task ArchiveEvent(EventDetail eventDetail, bool archive) => throw Planner.NotWritten();
        public Task EndParticipation(EventDetail eventDetail, string reason) => throw Planner.NotWritten();
        public Task<EventDetail> SetAvailability(EventDetail eventDetail) => throw Planner.NotWritten();
        public Task<EventDetail> SetParticipantAvailabilityByOrganizer(EventDetail eventDetail, EventParticipant participant) => throw Planner.NotWritten();
        public Task SetAvailabilityReminder(EventDetail eventDetail, AvailabilityReminderType reminderType) => throw Planner.NotWritten();
        public Task<EventDetail> SubscribeToEvent(EventDetail eventDetail, string name, string email) => throw Planner.NotWritten();
        public Task LikeLocation(EventDetail eventDetail, EventLocation location, bool like) => throw Planner.NotWritten();
        public Task<EventDetail> NewChatMessage(EventDetail eventDetail, string body) => throw Planner.NotWritten();
        public Task<EventDetail> EditChatMessage(EventDetail eventDetail, EventMessage message) => throw Planner.NotWritten();
        public Task<EventDetail> DeleteChatMessage(EventDetail eventDetail, EventMessage message) => throw Planner.NotWritten();
        public Task<EventDetail> FinalizeEvent(EventDetail eventDetail) => throw Planner.NotWritten();
        public Task<EventDetail> FinalizeSingleEvent(EventDetail eventDetail, string message, bool sendToAll) => throw Planner.NotWritten();
        public Task<EventDetail> FinalizeRosterEvent(EventDetail eventDetail) => throw Planner.NotWritten();
        public Task<EventDetail> FinalizeRegistrationEvent(EventDetail eventDetail) => throw Planner.NotWritten();
        public Task SendExtraMessageToParticipants(EventDetail eventDetail, string text, MessageToParticipantsType type) => throw Planner.NotWritten();
    }

    public class EventsBL : IEventsBL
    {
        public Task<Events> GetEvents() => throw Planner.NotWritten();
    }

    public class EventCategoryBL : IEventCategoryBL
    {
        public Task<IEnumerable<EventCategory>> GetCategories() => throw Planner.NotWritten();
        public Task<EventCategory> GetCategoryById(int id) => throw Planner.NotWritten();
    }

    public class EventCoverBL : IEventCoverBL
    {
        public Task<IEnumerable<EventCover>> GetCovers(EventDetail eventDetail) => throw Planner.NotWritten();
    }

    public class LocationBL : ILocationBL
    {
        public Task<IEnumerable<Venue>> Search(string term, Location near) => throw Planner.NotWritten();
        public Task<IEnumerable<Venue>> Suggestions(EventDetail eventDetail, Location near) => throw Planner.NotWritten();
    }

    public class AddressBookBL : IAddressBookBL
    {
        public Task<AddressBook> GetAddressBook() => throw Planner.NotWritten();
        public Task EditContact(AddressBookContact contact) => throw Planner.NotWritten();
        public Task EditGroup(AddressBookGroup group) => throw Planner.NotWritten();
        public Task RemoveContact(AddressBookContact contact) => throw Planner.NotWritten();
        public Task RemoveGroup(AddressBookGroup group) => throw Planner.NotWritten();
    }

    public class EmailBL : IEmailBL
    {
        public Task AddEmailAddress(string emailAddress) => throw Planner.NotWritten();
        public Task EditEmailAdress(Email email, string newEmailAddress) => throw Planner.NotWritten();
        public Task RemoveEmailAddress(Email email) => throw Planner.NotWritten();
        public Task SetPrimaryEmailAddress(Email email) => throw Planner.NotWritten();
    }

    public class HelpdeskBL : IHelpdeskBL
    {
        public Task SendRequest(string message) => throw Planner.NotWritten();
    }
}

namespace Shared.BL.Account
{
    using Shared.BL.Implementation;

    public class AccountBL : IAccountBL
    {
        private readonly ILocalSettingsService _settings;

        public AccountBL(ILocalSettingsService settings)
        {
            _settings = settings;
        }

        /// <summary>Whether a user identifier is stored (set by a login).</summary>
        public bool HasIdentifier() => !string.IsNullOrEmpty(_settings.GetString(LocalSettingsKeys.UserIdentifier));

        // PLACEHOLDER: logged in = an identifier is stored; the session check against the planner API comes with its client
        public Task<bool> IsLoggedIn() => Task.FromResult(HasIdentifier());

        public Task Logout()
        {
            _settings.SetString(LocalSettingsKeys.UserIdentifier, null);
            return Task.CompletedTask;
        }

        public Task<User> GetUser() => throw Planner.NotWritten();
        public Task ValidateSocialLogin(string guid) => throw Planner.NotWritten();
        public Task<User> SaveUser(User user) => throw Planner.NotWritten();
        public Task ForgotPassword(string email) => throw Planner.NotWritten();
        public Task SetPassword(SetPassword setPassword) => throw Planner.NotWritten();
        public Task<User> ActivateCalendarFeed(User user) => throw Planner.NotWritten();
    }
}
