// The maker's Shared.BL implementations (the Shared library isn't in the first commit): the local settings
// (language, sorts), the account (its session identifier stored in the local settings), e-mail addresses, the
// address book and the helpdesk over the planner API SAL (the events are in Events.cs); the categories, covers and
// venues over the content service.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Shared.BL.Interfaces;
using Shared.CS.SAL.Interface;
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
using Shared.SAL.Interface;

namespace Shared.BL.Implementation
{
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

    /// <summary>The content service's categories in the language of the app (asked once per language).</summary>
    public class EventCategoryBL : IEventCategoryBL
    {
        private readonly IContentSAL _contentSAL;
        private readonly Dictionary<string, IEnumerable<EventCategory>> _categories = new Dictionary<string, IEnumerable<EventCategory>>();

        public EventCategoryBL(IContentSAL contentSAL)
        {
            _contentSAL = contentSAL;
        }

        public async Task<IEnumerable<EventCategory>> GetCategories()
        {
            var language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (!_categories.TryGetValue(language, out var categories))
                _categories[language] = categories = (await _contentSAL.GetCategories(language)).ToList();
            return categories;
        }

        /// <summary>The category of the id, null for none (0) or an unknown one.</summary>
        public async Task<EventCategory> GetCategoryById(int id) => id == 0 ? null : (await GetCategories()).FirstOrDefault(c => c.Id == id);
    }

    public class EventCoverBL : IEventCoverBL
    {
        private readonly IContentSAL _contentSAL;

        public EventCoverBL(IContentSAL contentSAL)
        {
            _contentSAL = contentSAL;
        }

        /// <summary>The covers for the event's category first, then the general ones.</summary>
        public Task<IEnumerable<EventCover>> GetCovers(EventDetail eventDetail) => _contentSAL.GetCovers(eventDetail.Category);
    }

    public class LocationBL : ILocationBL
    {
        private readonly ILocationSAL _locationSAL;

        public LocationBL(ILocationSAL locationSAL)
        {
            _locationSAL = locationSAL;
        }

        /// <summary>Venues whose name or address hold the term, near the position first; none for a blank term (no call).</summary>
        public async Task<IEnumerable<Venue>> Search(string term, Location near) =>
            string.IsNullOrWhiteSpace(term) ? Enumerable.Empty<Venue>() : await _locationSAL.Search(term.Trim(), near);

        /// <summary>Venues for the event's category near the position; one the event has already can't be added again.</summary>
        public async Task<IEnumerable<Venue>> Suggestions(EventDetail eventDetail, Location near)
        {
            var venues = (await _locationSAL.Suggestions(eventDetail.Category, near)).ToList();
            foreach (var venue in venues)
                venue.AddEnabled = !eventDetail.Locations.Any(l => !l.Delete && l.Name == venue.Name && l.Address == venue.Address);
            return venues;
        }
    }

    public class AddressBookBL : IAddressBookBL
    {
        private readonly IAddressBookSAL _addressBookSAL;

        public AddressBookBL(IAddressBookSAL addressBookSAL)
        {
            _addressBookSAL = addressBookSAL;
        }

        public Task<AddressBook> GetAddressBook() => _addressBookSAL.GetAddressBook();
        public Task EditContact(AddressBookContact contact) => _addressBookSAL.EditContact(contact);
        public Task EditGroup(AddressBookGroup group) => _addressBookSAL.EditGroup(group);
        public Task RemoveContact(AddressBookContact contact) => _addressBookSAL.RemoveContact(contact.Id);
        public Task RemoveGroup(AddressBookGroup group) => _addressBookSAL.RemoveGroup(group.Id);
    }

    public class EmailBL : IEmailBL
    {
        private readonly IAccountSAL _accountSAL;

        public EmailBL(IAccountSAL accountSAL)
        {
            _accountSAL = accountSAL;
        }

        public Task AddEmailAddress(string emailAddress) => _accountSAL.AddEmailAddress(emailAddress);
        public Task EditEmailAdress(Email email, string newEmailAddress) => _accountSAL.EditEmailAddress(email.EmailAddress, newEmailAddress);
        public Task RemoveEmailAddress(Email email) => _accountSAL.RemoveEmailAddress(email.EmailAddress);
        public Task SetPrimaryEmailAddress(Email email) => _accountSAL.SetPrimaryEmailAddress(email.EmailAddress);
    }

    public class HelpdeskBL : IHelpdeskBL
    {
        private readonly IHelpdeskSAL _helpdeskSAL;

        public HelpdeskBL(IHelpdeskSAL helpdeskSAL)
        {
            _helpdeskSAL = helpdeskSAL;
        }

        public Task SendRequest(string message) => _helpdeskSAL.SendRequest(message);
    }
}

namespace Shared.BL.Account
{
    using System.Net.Http;
    using Shared.Core.Exceptions;

    public class AccountBL : IAccountBL
    {
        private readonly ILocalSettingsService _settings;
        private readonly IAccountSAL _accountSAL;

        public AccountBL(ILocalSettingsService settings, IAccountSAL accountSAL)
        {
            _settings = settings;
            _accountSAL = accountSAL;
        }

        /// <summary>Whether a user identifier is stored (set by a login).</summary>
        public bool HasIdentifier() => !string.IsNullOrEmpty(_settings.GetString(LocalSettingsKeys.UserIdentifier));

        /// <summary>False with no stored identifier; else the server checks the session (DTPUnauthorizedException if it is refused).</summary>
        public async Task<bool> IsLoggedIn()
        {
            if (!HasIdentifier())
                return false;
            await _accountSAL.GetUser();
            return true;
        }

        private void Store(string identifier) => _settings.SetString(LocalSettingsKeys.UserIdentifier, identifier);

        public async Task Login(string emailAddress, string password) => Store(await _accountSAL.Login(emailAddress, password));
        public async Task Register(string name, string emailAddress) => Store(await _accountSAL.Register(name, emailAddress));
        public async Task ValidateSocialLogin(string guid) => Store(await _accountSAL.ValidateSocialLogin(guid));

        /// <summary>Ends the session on the server if it can, and forgets it here in any case.</summary>
        public async Task Logout()
        {
            try
            {
                if (HasIdentifier())
                    await _accountSAL.Logout();
            }
            catch (Exception e) when (e is DTPException || e is HttpRequestException)
            {
            }
            Store(null);
        }

        /// <summary>The signed-in user; none without a session (an event opened by its key needs none).</summary>
        public Task<User> GetUser() => HasIdentifier() ? _accountSAL.GetUser() : Task.FromResult<User>(null);
        public Task<User> SaveUser(User user) => _accountSAL.SaveUser(user);
        public Task ForgotPassword(string email) => _accountSAL.ForgotPassword(email);
        public Task SetPassword(SetPassword setPassword) => _accountSAL.SetPassword(setPassword);
        public Task<User> ActivateCalendarFeed(User user) => _accountSAL.ActivateCalendarFeed();
    }
}
