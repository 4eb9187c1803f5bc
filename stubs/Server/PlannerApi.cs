// Stand-in of the planner API v2 that the v2 core's Shared SAL calls (under /api/v2/), which can't be had: sessions,
// the account with its e-mail addresses, password and calendar feed, the address book and helpdesk requests. It shares
// the accounts, devices, mails and the confirmation, social-login and calendar-feed pages of the v1 stand-in.
// The caller sends X-App-Key (the app's public key) and X-User-Identifier (its session); errors come back as
// 400/401/404 with { key, param, action }.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Zenriria.Core;
using Zenriria.Core.Enumeration;
using Zenriria.Model;

namespace Zenriria.Server
{
    public class PlannerError : Exception
    {
        public PlannerError(int status, string key, string param = null, string action = null) : base(key)
        {
            Status = status;
            Param = param;
            Action = action;
        }

        public int Status { get; }
        public string Param { get; }
        public string Action { get; }
    }

    public class PlannerState
    {
        public static readonly string[] AppKeys = { "android@planner.example", "iphone@planner.example", "android@scheduler.example", "iphone@scheduler.example" };
        public readonly Dictionary<string, DeviceRecord> Sessions = new Dictionary<string, DeviceRecord>();
        public readonly Dictionary<string, (AccountRecord Account, string EmailAddress)> PendingEmails = new Dictionary<string, (AccountRecord, string)>();
        public readonly Dictionary<string, AccountRecord> PasswordResets = new Dictionary<string, AccountRecord>();
        public readonly List<string> HelpdeskRequests = new List<string>();
    }

    public record Credentials(string Name, string EmailAddress, string Password, string Key);

    public record EmailChange(string EmailAddress, string NewEmailAddress);

    public record PasswordChange(string CurrentPassword, string NewPassword, string RepeatNewPassword);

    public record BookItem(int Id, string Name, string EmailAddress, List<int> Groups, List<int> Contacts);

    public record HelpdeskRequest(string Message);

    /// <summary>
    /// One v2 call: its request, the session's device (if any) and the signed-in account.
    /// </summary>
    public class PlannerCall
    {
        public HttpContext Http;
        public DeviceRecord Device;

        public string Base
        {
            get { return Http.Request.Scheme + "://" + Http.Request.Host; }
        }

        // a session of a registration whose mail is not confirmed yet asks the app to show the confirmation
        public AccountRecord User
        {
            get
            {
                var device = Device ?? throw new PlannerError(401, "Access_denied");
                return device.UserToken != null ? device.Account
                    : throw new PlannerError(401, "DeviceNotActivated", null, "login_confirmation");
            }
        }
    }

    public static class PlannerApi
    {
        public static void Map(WebApplication app, ServerState state)
        {
            var planner = new PlannerState();
            ((IApplicationBuilder)app).Properties[nameof(PlannerState)] = planner;

            Api<Credentials>(app, state, planner, "POST", "account/login", (call, login) =>
            {
                var account = state.FindAccount(login.EmailAddress);
                if (account == null || string.IsNullOrEmpty(account.Password) || account.Password != login.Password)
                {
                    throw new PlannerError(401, "Your_credentials_are_invalid");
                }
                return account.Confirmed ? Session(planner, state.AddDevice(account, DeviceType.Android, null, null, true)) : throw new PlannerError(401, "DeviceNotActivated");
            });

            // a new account (or a new link for one not confirmed yet): the mail's link is the v1 confirmation page
            Api<Credentials>(app, state, planner, "POST", "account/register", (call, register) =>
            {
                var name = Required(register.Name, "Name", "Name_required");
                var email = EmailAddress(register.EmailAddress);
                var account = state.FindAccount(email);
                if (account != null && account.Confirmed)
                {
                    throw new PlannerError(400, "EmailAddressInUse", "EmailAddress");
                }
                account = account ?? state.AddAccount(email, name);
                account.Name = name;
                var device = state.AddDevice(account, DeviceType.Android, null, null, false);
                device.ConfirmCode = ServerState.NewKey();
                state.Mail(account.MainEmailAddress, "Confirm your registration", call.Base + "/account/confirm/" + device.ConfirmCode);
                return Session(planner, device);
            });

            // the key that the social-login page handed back (wcl://sociallogin/KEY) is its signed-in device
            Api<Credentials>(app, state, planner, "POST", "account/social", (call, social) =>
                Session(planner, state.Devices.FirstOrDefault(d => d.UserToken != null && d.ApplicationGuid == social.Key) ?? throw new PlannerError(401, "Your_credentials_are_invalid")));

            Api<object>(app, state, planner, "DELETE", "account/session", (call, _) =>
            {
                state.Devices.Remove(call.Device ?? throw new PlannerError(401, "Access_denied"));
                planner.Sessions.Remove(call.Http.Request.Headers["X-User-Identifier"].ToString());
                return null;
            });

            Api<object>(app, state, planner, "GET", "account", (call, _) => UserView(call, planner));

            Api<Credentials>(app, state, planner, "PUT", "account", (call, user) =>
            {
                call.User.Name = Required(user.Name, "Name", "Name_required");
                return UserView(call, planner);
            });

            Api<object>(app, state, planner, "POST", "account/calendarfeed", (call, _) =>
            {
                call.User.FeedToken = call.User.FeedToken ?? ServerState.NewKey();
                return UserView(call, planner);
            });

            Api<PasswordChange>(app, state, planner, "POST", "account/password", (call, change) =>
            {
                var user = call.User;
                if (!string.IsNullOrEmpty(user.Password) && user.Password != change.CurrentPassword)
                {
                    throw new PlannerError(400, "Your_credentials_are_invalid", "CurrentPassword");
                }
                var password = Required(change.NewPassword, "NewPassword", "Password_required");
                user.Password = password == change.RepeatNewPassword ? password : throw new PlannerError(400, "PasswordsDoNotMatch", "RepeatNewPassword");
                return null;
            });

            Api<Credentials>(app, state, planner, "POST", "account/password/forgot", (call, forgot) =>
            {
                var account = state.FindAccount(forgot.EmailAddress) ?? throw new PlannerError(400, "EmailAddressInvalid", "EmailAddress");
                var code = ServerState.NewKey();
                planner.PasswordResets[code] = account;
                state.Mail(forgot.EmailAddress, "Set a new password", call.Base + "/account/password/reset/" + code + "?password=");
                return null;
            });

            Api<EmailChange>(app, state, planner, "POST", "account/emailaddress", (call, add) =>
            {
                var user = call.User;
                user.EmailAddresses.Add(new AccountEmailAddress { EmailAddress = NewEmailAddress(call, state, planner, add.EmailAddress) });
                return null;
            });

            Api<EmailChange>(app, state, planner, "PUT", "account/emailaddress", (call, edit) =>
            {
                var item = OwnEmailAddress(call, edit.EmailAddress);
                item.EmailAddress = NewEmailAddress(call, state, planner, edit.NewEmailAddress);
                return null;
            });

            Api<EmailChange>(app, state, planner, "POST", "account/emailaddress/remove", (call, remove) =>
            {
                var item = OwnEmailAddress(call, remove.EmailAddress);
                call.User.EmailAddresses.Remove(!item.IsPrimary ? item : throw new PlannerError(400, "PrimaryEmailAddressCannotBeRemoved"));
                return null;
            });

            Api<EmailChange>(app, state, planner, "POST", "account/emailaddress/primary", (call, primary) =>
            {
                var item = OwnEmailAddress(call, primary.EmailAddress);
                if (planner.PendingEmails.Values.Contains((call.User, item.EmailAddress)))
                {
                    throw new PlannerError(400, "Please_follow_the_link_in_the_email_to_confirm_the_email_address_");
                }
                call.User.EmailAddresses.ForEach(e => e.IsPrimary = e == item);
                return null;
            });

            Api<HelpdeskRequest>(app, state, planner, "POST", "helpdesk", (call, request) =>
            {
                var text = string.Format("HELPDESK from {0} <{1}>: {2}", call.User.Name, call.User.MainEmailAddress, Required(request.Message, "Message", "Message_required"));
                planner.HelpdeskRequests.Add(text);
                Console.WriteLine(text);
                return null;
            });

            Api<object>(app, state, planner, "GET", "addressbook", (call, _) => BookView(call.User.AddressBook));

            Api<BookItem>(app, state, planner, "POST", "addressbook/contact", (call, edit) =>
            {
                var book = call.User.AddressBook;
                var name = Required(edit.Name, "Name", "Name_required");
                var email = EmailAddress(edit.EmailAddress);
                if (book.Contacts.Any(c => c.Id != edit.Id && c.EmailAddress == email))
                {
                    throw new PlannerError(400, "This_contact_has_already_been_added", "EmailAddress");
                }
                var groups = (edit.Groups ?? new List<int>()).Select(id => Find(book.Groups, g => g.Id == id)).ToList();
                var contact = edit.Id == 0 ? new Contact { Id = ++call.User.NextId } : Find(book.Contacts, c => c.Id == edit.Id);
                contact.Name = name;
                contact.EmailAddress = email;
                if (edit.Id == 0)
                {
                    book.Contacts.Add(contact);
                }
                book.Groups.ForEach(g => g.Contacts.Remove(contact));
                groups.ForEach(g => g.Contacts.Add(contact));
                return null;
            });

            Api<BookItem>(app, state, planner, "POST", "addressbook/group", (call, edit) =>
            {
                var book = call.User.AddressBook;
                var name = Required(edit.Name, "Name", "Name_required");
                var contacts = (edit.Contacts ?? new List<int>()).Distinct().Select(id => Find(book.Contacts, c => c.Id == id)).ToList();
                var group = edit.Id == 0 ? new Group { Id = ++call.User.NextId } : Find(book.Groups, g => g.Id == edit.Id);
                group.Name = name;
                group.Contacts = contacts;
                if (edit.Id == 0)
                {
                    book.Groups.Add(group);
                }
                return null;
            });

            Api<BookItem>(app, state, planner, "POST", "addressbook/contact/remove", (call, remove) =>
            {
                var book = call.User.AddressBook;
                var contact = Find(book.Contacts, c => c.Id == remove.Id);
                book.Groups.ForEach(g => g.Contacts.Remove(contact));
                book.Contacts.Remove(contact);
                return null;
            });

            Api<BookItem>(app, state, planner, "POST", "addressbook/group/remove", (call, remove) =>
            {
                call.User.AddressBook.Groups.Remove(Find(call.User.AddressBook.Groups, g => g.Id == remove.Id));
                return null;
            });

            // the links in the mails: confirm an added address, set a new password (?password=)
            app.MapGet("/account/emailaddress/confirm/{code}", (string code) =>
            {
                lock (state)
                {
                    return planner.PendingEmails.Remove(code, out var pending) ? Results.Text("Confirmed: " + pending.EmailAddress) : Results.NotFound("Unknown confirmation link");
                }
            });

            app.MapGet("/account/password/reset/{code}", (HttpContext http, string code) =>
            {
                var password = http.Request.Query["password"].ToString();
                lock (state)
                {
                    if (!planner.PasswordResets.TryGetValue(code, out var account))
                    {
                        return Results.NotFound("Unknown link");
                    }
                    if (password.Length == 0)
                    {
                        return Results.Content("<html><body><form method=\"get\"><p>New password <input name=\"password\" type=\"password\"/></p><button>Save</button></form></body></html>", "text/html");
                    }
                    planner.PasswordResets.Remove(code);
                    account.Password = password;
                    return Results.Text("Your new password is set");
                }
            });
        }

        private static object Session(PlannerState planner, DeviceRecord device)
        {
            var identifier = ServerState.NewKey();
            planner.Sessions[identifier] = device;
            return new { Identifier = identifier };
        }

        private static object UserView(PlannerCall call, PlannerState planner)
        {
            var user = call.User;
            return new
            {
                user.Name,
                AccountType = 0,
                EmailAddresses = user.EmailAddresses.Select((e, i) => new
                {
                    Id = i + 1,
                    e.EmailAddress,
                    e.IsPrimary,
                    Status = planner.PendingEmails.Values.Contains((user, e.EmailAddress)) ? 1 : 2,
                }),
                HasCalendarFeed = user.FeedToken != null,
                CalendarFeedURL = user.FeedToken == null ? null : "webcal://" + call.Http.Request.Host + "/account/calendarfeed/" + user.FeedToken + ".ics",
            };
        }

        private static object BookView(AddressBook book)
        {
            return new
            {
                Contacts = book.Contacts.Select(c => new { c.Id, c.Name, c.EmailAddress, Groups = book.Groups.Where(g => g.Contacts.Contains(c)).Select(g => new { g.Id, g.Name }) }),
                Groups = book.Groups.Select(g => new { g.Id, g.Name, Contacts = g.Contacts.Select(c => new { c.Id, c.Name, c.EmailAddress }) }),
            };
        }

        internal static string Required(string value, string param, string key)
        {
            return string.IsNullOrWhiteSpace(value) ? throw new PlannerError(400, key, param) : value.Trim();
        }

        internal static string EmailAddress(string value)
        {
            var email = Required(value, "EmailAddress", "Email_address_required").ToLowerInvariant();
            return email.ValidateEmail() ? email : throw new PlannerError(400, "EmailAddressInvalid", "EmailAddress");
        }

        // an address to add to the signed-in account: free, and confirmed by the link of a mail
        private static string NewEmailAddress(PlannerCall call, ServerState state, PlannerState planner, string value)
        {
            var email = EmailAddress(value);
            if (state.FindAccount(email) != null)
            {
                throw new PlannerError(400, "EmailAddressInUse", "EmailAddress");
            }
            var code = ServerState.NewKey();
            planner.PendingEmails[code] = (call.User, email);
            state.Mail(email, "Confirm your email address", call.Base + "/account/emailaddress/confirm/" + code);
            return email;
        }

        private static AccountEmailAddress OwnEmailAddress(PlannerCall call, string value)
        {
            return call.User.EmailAddresses.FirstOrDefault(e => string.Equals(e.EmailAddress, value?.Trim(), StringComparison.OrdinalIgnoreCase))
                ?? throw new PlannerError(404, "EmailAddressInvalid", "EmailAddress");
        }

        private static T Find<T>(List<T> items, Func<T, bool> match)
        {
            return items.FirstOrDefault(match) ?? throw new PlannerError(404, "NoData");
        }

        // one v2 call: checks the app key, finds the session, reads the JSON body, answers JSON or the error
        internal static void Api<TIn>(WebApplication app, ServerState state, PlannerState planner, string verb, string path, Func<PlannerCall, TIn, object> handler)
        {
            app.MapMethods("/api/v2/" + path, new[] { verb }, async (HttpContext http) =>
            {
                TIn input = default(TIn);
                try
                {
                    input = http.Request.HasJsonContentType() ? await http.Request.ReadFromJsonAsync<TIn>() : default(TIn);
                }
                catch (JsonException)
                {
                }
                lock (state)
                {
                    try
                    {
                        if (!PlannerState.AppKeys.Contains(http.Request.Headers["X-App-Key"].ToString()))
                        {
                            throw new PlannerError(401, "Access_denied");
                        }
                        DeviceRecord device;
                        planner.Sessions.TryGetValue(http.Request.Headers["X-User-Identifier"].ToString(), out device);
                        var call = new PlannerCall { Http = http, Device = device != null && state.Devices.Contains(device) ? device : null };
                        return Results.Json(input != null || typeof(TIn) == typeof(object) ? handler(call, input) ?? new { } : throw new PlannerError(400, "NoData"));
                    }
                    catch (PlannerError ex)
                    {
                        Console.WriteLine("{0} /api/v2/{1}: {2}", verb, path, ex.Message);
                        return Results.Json(new { key = ex.Message, param = ex.Param, action = ex.Action }, statusCode: ex.Status);
                    }
                }
            });
        }
    }
}
