// The maker's Shared SAL (the Shared library isn't in the first commit): the planner API v2 calls of the account
// (session, user, password, e-mail addresses, calendar feed), the address book and the helpdesk.
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Shared.Infrastructure.Http.Http;
using Shared.Models.AddressBook;
using Shared.Models.User;
using Shared.Models.User.Actions.Password;
using Shared.SAL.Interface;

namespace Shared.SAL.Interface
{
    /// <summary>
    /// Account calls, each one HTTP request through the shared IHttpService. Login, Register and
    /// ValidateSocialLogin hand back the new session's identifier; the other calls give back a
    /// User, or nothing.
    /// </summary>
    public interface IAccountSAL
    {
        /// <summary>Each of the three returns the identifier of the new session.</summary>
        Task<string> Login(string emailAddress, string password);
        /// <summary>
        /// Register sends only a name and an e-mail address, with no password, and opens a session
        /// the same way Login does.
        /// </summary>
        Task<string> Register(string name, string emailAddress);
        /// <summary>
        /// The key is posted as the Key field of the body, and the answer is read like any other
        /// session answer.
        /// </summary>
        Task<string> ValidateSocialLogin(string key);
        /// <summary>
        /// Logout carries no body. Whatever the server answers is discarded.
        /// </summary>
        Task Logout();
        Task<User> GetUser();
        Task<User> SaveUser(User user);
        /// <summary>
        /// Takes no arguments. The answer is the whole User, so callers pick up the feed state from
        /// the returned object.
        /// </summary>
        Task<User> ActivateCalendarFeed();
        Task ForgotPassword(string emailAddress);
        Task SetPassword(SetPassword setPassword);
        Task AddEmailAddress(string emailAddress);
        /// <summary>
        /// The address to change is named by its current value, and the replacement goes in a
        /// second field of the same body.
        /// </summary>
        Task EditEmailAddress(string emailAddress, string newEmailAddress);
        Task RemoveEmailAddress(string emailAddress);
        Task SetPrimaryEmailAddress(string emailAddress);
    }

    /// <summary>
    /// Address-book calls. Contacts and groups are removed by their integer id.
    /// </summary>
    public interface IAddressBookSAL
    {
        Task<AddressBook> GetAddressBook();
        Task EditContact(AddressBookContact contact);
        Task EditGroup(AddressBookGroup group);
        /// <summary>
        /// Removing takes only the id, not the whole contact.
        /// </summary>
        Task RemoveContact(int id);
        Task RemoveGroup(int id);
    }

    public interface IHelpdeskSAL
    {
        /// <summary>
        /// The helpdesk request is plain text. The server's answer is ignored.
        /// </summary>
        Task SendRequest(string message);
    }
}

namespace Shared.SAL.Account
{
    /// <summary>
    /// Every call is a single Send on the injected IHttpService with a path under "account". Calls
    /// that expect no data read the answer as object and drop it.
    /// </summary>
    public class AccountSAL : IAccountSAL
    {
        private readonly IHttpService _http;

        public AccountSAL(IHttpService http)
        {
            _http = http;
        }

        /// <summary>
        /// The answer shape of the three session-opening calls. Only Identifier is read from it.
        /// </summary>
        private class Session
        {
            public string Identifier { get; set; }
        }

        /// <summary>
        /// Posts the body, waits for the answer, and returns just its Identifier, so Login,
        /// Register and ValidateSocialLogin share one path.
        /// </summary>
        private async Task<string> Open(string path, object body) => (await _http.Send<Session>(HttpMethod.Post, path, body)).Identifier;

        /// <summary>
        /// The anonymous object's property names become the field names of the request body, here
        /// EmailAddress and Password.
        /// </summary>
        public Task<string> Login(string emailAddress, string password) => Open("account/login", new { EmailAddress = emailAddress, Password = password });
        public Task<string> Register(string name, string emailAddress) => Open("account/register", new { Name = name, EmailAddress = emailAddress });
        public Task<string> ValidateSocialLogin(string key) => Open("account/social", new { Key = key });
        /// <summary>
        /// Send&lt;object&gt; is used where the caller needs only completion. The returned Task is
        /// passed on without being awaited here.
        /// </summary>
        public Task Logout() => _http.Send<object>(HttpMethod.Delete, "account/session");
        public Task<User> GetUser() => _http.Send<User>(HttpMethod.Get, "account");
        /// <summary>
        /// Only the Name of the given user is sent, so edits to any other User property are not
        /// saved by this call. The result is the user as the server returns it.
        /// </summary>
        public Task<User> SaveUser(User user) => _http.Send<User>(HttpMethod.Put, "account", new { user.Name });
        public Task<User> ActivateCalendarFeed() => _http.Send<User>(HttpMethod.Post, "account/calendarfeed");
        public Task ForgotPassword(string emailAddress) => _http.Send<object>(HttpMethod.Post, "account/password/forgot", new { EmailAddress = emailAddress });
        /// <summary>
        /// Unlike the other calls, the SetPassword model is sent whole as the body instead of being
        /// wrapped in an anonymous object.
        /// </summary>
        public Task SetPassword(SetPassword setPassword) => _http.Send<object>(HttpMethod.Post, "account/password", setPassword);
        public Task AddEmailAddress(string emailAddress) => _http.Send<object>(HttpMethod.Post, "account/emailaddress", new { EmailAddress = emailAddress });
        public Task EditEmailAddress(string emailAddress, string newEmailAddress) =>
            _http.Send<object>(HttpMethod.Put, "account/emailaddress", new { EmailAddress = emailAddress, NewEmailAddress = newEmailAddress });
        /// <summary>
        /// Removing uses POST to a "/remove" path with the address in the body, where Logout uses
        /// DELETE.
        /// </summary>
        public Task RemoveEmailAddress(string emailAddress) => _http.Send<object>(HttpMethod.Post, "account/emailaddress/remove", new { EmailAddress = emailAddress });
        /// <summary>
        /// Makes the named address the primary one. The address travels in the body as for every
        /// other address call.
        /// </summary>
        public Task SetPrimaryEmailAddress(string emailAddress) => _http.Send<object>(HttpMethod.Post, "account/emailaddress/primary", new { EmailAddress = emailAddress });
    }
}

namespace Shared.SAL.Contacts
{
    /// <summary>
    /// Address-book calls over the injected IHttpService. Edits send a reduced copy of the model
    /// rather than the model itself.
    /// </summary>
    public class AddressBookSAL : IAddressBookSAL
    {
        private readonly IHttpService _http;

        public AddressBookSAL(IHttpService http)
        {
            _http = http;
        }

        /// <summary>
        /// A single GET returns the whole address book.
        /// </summary>
        public Task<AddressBook> GetAddressBook() => _http.Send<AddressBook>(HttpMethod.Get, "addressbook");

        // the memberships travel as ids
        public Task EditContact(AddressBookContact contact) => _http.Send<object>(HttpMethod.Post, "addressbook/contact",
            new { contact.Id, contact.Name, contact.EmailAddress, Groups = contact.Groups.Select(g => g.Id) });

        /// <summary>
        /// As with contacts, members travel as ids: a group holding contacts 3 and 7 sends Contacts
        /// [3, 7]. A null Contacts list makes Select throw ArgumentNullException before any request
        /// is made.
        /// </summary>
        public Task EditGroup(AddressBookGroup group) => _http.Send<object>(HttpMethod.Post, "addressbook/group",
            new { group.Id, group.Name, Contacts = group.Contacts.Select(c => c.Id) });

        /// <summary>
        /// Removal is a POST of just the id to a "/remove" path.
        /// </summary>
        public Task RemoveContact(int id) => _http.Send<object>(HttpMethod.Post, "addressbook/contact/remove", new { Id = id });
        public Task RemoveGroup(int id) => _http.Send<object>(HttpMethod.Post, "addressbook/group/remove", new { Id = id });
    }
}

namespace Shared.SAL.Helpdesk
{
    /// <summary>
    /// The single helpdesk call over the injected IHttpService.
    /// </summary>
    public class HelpdeskSAL : IHelpdeskSAL
    {
        private readonly IHttpService _http;

        public HelpdeskSAL(IHttpService http)
        {
            _http = http;
        }

        /// <summary>
        /// The message is wrapped as the Message field of the body.
        /// </summary>
        public Task SendRequest(string message) => _http.Send<object>(HttpMethod.Post, "helpdesk", new { Message = message });
    }
}
