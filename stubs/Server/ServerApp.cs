// Stand-in of the Zenriria back-end, which can't be had: an in-memory ASP.NET Core minimal API serving the calls
// that the v1 clients make (the REST API under /v1/api with its ApiResult envelope, the auth token, the e-mail
// confirmation and social-login pages, the calendar feed) and the Drarofen registration service under /drarofen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Syretia.Authorization.Api.Models;
using Zenriria.Core;
using Zenriria.Core.Enumeration;
using Zenriria.Model;

namespace Zenriria.Server
{
    /// <summary>
    /// The caller of a v1 API call: its device (from USR_KEY) if it has one.
    /// </summary>
    public class Call
    {
        public HttpContext Http;
        public DeviceRecord Device;

        public string Base
        {
            get { return Http.Request.Scheme + "://" + Http.Request.Host; }
        }

        public AccountRecord User
        {
            get { return Device?.Account ?? throw new ApiException(ServerState.UserUndefined); }
        }

        public string Query(string name)
        {
            return Http.Request.Query[name].ToString();
        }
    }

    public static class ServerApp
    {
        public static WebApplication Create(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            builder.Services.AddSingleton<ServerState>();
            var app = builder.Build();
            var state = app.Services.GetRequiredService<ServerState>();

            MapAccount(app, state);
            MapEvents(app, state);
            MapDrarofen(app, state);
            PlannerApi.Map(app, state);
            PlannerEvents.Map(app, state);
            ContentService.Map(app);
            return app;
        }

        private static void MapAccount(WebApplication app, ServerState state)
        {
            app.MapPost("/v1/api/authorization/token", async (HttpContext http) =>
            {
                var parts = (await new StreamReader(http.Request.Body).ReadToEndAsync()).Split('.');
                AuthorisationClaimSet claims = null;
                try
                {
                    claims = parts.Length == 3 ? Read<AuthorisationClaimSet>(new MemoryStream(Convert.FromBase64String(parts[1]))) : null;
                }
                catch (Exception ex) when (ex is FormatException || ex is SerializationException)
                {
                }
                if (claims == null || !ServerState.PublicKeys.Contains(claims.Issuer) || claims.Expires < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                {
                    return Results.Text("invalid assertion", statusCode: 401);
                }
                var token = new ResponseToken { Token = ServerState.NewKey(), Type = "bearer", Expires = 3600 };
                lock (state)
                {
                    state.Tokens[token.Token] = DateTime.UtcNow.AddSeconds(token.Expires);
                }
                return Results.Bytes(Write(token), "application/json");
            });

            Api<RegisterDevice, Device>(app, state, "POST", "/account/register", (call, register) =>
            {
                if (string.IsNullOrWhiteSpace(register.Name))
                {
                    throw new ApiException("Please enter your name");
                }
                if (!(register.EmailAddress ?? "").ValidateEmail())
                {
                    throw new ApiException("Email address invalid");
                }
                var account = state.FindAccount(register.EmailAddress);
                if (account != null && account.Confirmed)
                {
                    throw new ApiException("EmailAddressAlreadyExists");
                }
                account = account ?? state.AddAccount(register.EmailAddress, register.Name);
                account.Name = register.Name;
                var device = state.AddDevice(account, register.DeviceType, register.Version, register.DeviceToken, false);
                device.ConfirmCode = ServerState.NewKey();
                state.Mail(account.MainEmailAddress, "Confirm your registration", call.Base + "/account/confirm/" + device.ConfirmCode);
                return ServerState.DeviceView(device);
            });

            // the link in the confirmation mail; ?password= sets the password for logging in
            app.MapGet("/account/confirm/{code}", (HttpContext http, string code) =>
            {
                lock (state)
                {
                    var device = state.Devices.FirstOrDefault(item => item.ConfirmCode == code);
                    if (device == null)
                    {
                        return Results.NotFound("Unknown confirmation link");
                    }
                    device.ConfirmCode = null;
                    device.UserToken = ServerState.NewKey();
                    device.Account.Confirmed = true;
                    var password = http.Request.Query["password"].ToString();
                    device.Account.Password = password.Length > 0 ? password : device.Account.Password;
                    return Results.Text("Your registration is confirmed: " + device.Account.MainEmailAddress);
                }
            });

            Api<LoginUser, Device>(app, state, "POST", "/account/login", (call, login) =>
            {
                var account = state.FindAccount(login.EmailAddress) ?? throw new ApiException("There is no existing account for this email address");
                if (!account.Confirmed)
                {
                    throw new ApiException("DeviceNotActivated");
                }
                if (string.IsNullOrEmpty(account.Password) || account.Password != login.Password)
                {
                    throw new ApiException("InvalidPassword");
                }
                return ServerState.DeviceView(state.AddDevice(account, login.DeviceType, login.Version, login.DeviceToken, true));
            });

            Api<Device, Device>(app, state, "POST", "/account/device/validate", (call, device) =>
            {
                var record = state.FindDevice(device.ApplicationGuid);
                return record.UserToken != null ? ServerState.DeviceView(record) : throw new ApiException("DeviceNotActivated");
            });

            Api<Device, BaseResult>(app, state, "POST", "/account/device", (call, device) =>
            {
                var record = state.FindDevice(device.ApplicationGuid);
                record.DeviceToken = device.DeviceToken;
                record.Version = device.Version;
                record.DeviceType = device.DeviceType;
                return new BaseResult();
            });

            Api<UnregisterDevice, BaseResult>(app, state, "DELETE", "/account/device", (call, device) =>
            {
                state.Devices.Remove(state.FindDevice(device.ApplicationGuid));
                return new BaseResult();
            });

            Api<object, Account>(app, state, "GET", "/account", (call, _) => AccountView(call));

            Api<Account, Account>(app, state, "POST", "/account", (call, account) =>
            {
                call.User.Name = !string.IsNullOrWhiteSpace(account.Name) ? account.Name.Trim() : throw new ApiException("Please enter your name");
                return AccountView(call);
            });

            Api<AddEmailAddress, BaseResult>(app, state, "POST", "/account/emailaddress", (call, add) =>
            {
                call.User.EmailAddresses.Add(new AccountEmailAddress { EmailAddress = NewEmailAddress(state, add.EmailAddress) });
                return new BaseResult();
            });

            Api<EditEmailAddress, BaseResult>(app, state, "POST", "/account/emailaddress/edit", (call, edit) =>
            {
                var item = call.User.EmailAddresses.FirstOrDefault(e => string.Equals(e.EmailAddress, edit.OldEmailAddress, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ApiException("EmailAddressNotFound");
                item.EmailAddress = NewEmailAddress(state, edit.NewEmailAddress);
                return new BaseResult();
            });

            Api<RemoveEmailAddress, BaseResult>(app, state, "DELETE", "/account/emailaddress", (call, remove) =>
            {
                var item = call.User.EmailAddresses.FirstOrDefault(e => string.Equals(e.EmailAddress, remove.EmailAddress, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ApiException("EmailAddressNotFound");
                call.User.EmailAddresses.Remove(!item.IsPrimary ? item : throw new ApiException("PrimaryEmailAddressCannotBeRemoved"));
                return new BaseResult();
            });

            Api<object, Account>(app, state, "POST", "/account/calendarfeed", (call, _) =>
            {
                call.User.FeedToken = call.User.FeedToken ?? ServerState.NewKey();
                return AccountView(call);
            });

            // the calendar feed that the webcal:// URL points at
            app.MapGet("/account/calendarfeed/{file}", (string file) =>
            {
                lock (state)
                {
                    var account = state.Accounts.FirstOrDefault(item => item.FeedToken != null && item.FeedToken + ".ics" == file);
                    if (account == null)
                    {
                        return Results.NotFound();
                    }
                    var ics = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Zenriria server stand-in//EN\r\n");
                    foreach (var item in state.OccurrencesOf(account).Items)
                    {
                        var format = item.IsAllDay ? ";VALUE=DATE:{0:yyyyMMdd}" : ":{0:yyyyMMdd'T'HHmmss}";
                        ics.AppendFormat("BEGIN:VEVENT\r\nUID:{0}-{1:yyyyMMddHHmm}\r\nSUMMARY:{2}\r\nDTSTART", item.OrganizerKey ?? item.ParticipantKey, item.StartDateTime,
                            (item.Title ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\n", "\\n"))
                            .AppendFormat(format + "\r\n", item.StartDateTime);
                        if (item.EndDateTime.HasValue)
                        {
                            ics.Append("DTEND").AppendFormat(format + "\r\n", item.EndDateTime.Value);
                        }
                        ics.Append("END:VEVENT\r\n");
                    }
                    return Results.Text(ics.Append("END:VCALENDAR\r\n").ToString(), "text/calendar");
                }
            });

            // the social login page that the app opens: it signs in whoever gives an address, and hands back the device key
            app.MapGet("/account/social/login/{provider}/android", (HttpContext http, string provider) =>
            {
                var email = http.Request.Query["email"].ToString().Trim();
                var name = http.Request.Query["name"].ToString().Trim();
                if (provider != "google" && provider != "facebook")
                {
                    return Results.NotFound();
                }
                if (!email.ValidateEmail())
                {
                    return Results.Content("<html><body><form method=\"get\"><p>Sign in with " + provider + " (stand-in)</p>"
                        + "<p>Name <input name=\"name\"/></p><p>Email <input name=\"email\"/></p><button>Sign in</button></form></body></html>", "text/html");
                }
                lock (state)
                {
                    var account = state.FindAccount(email) ?? state.AddAccount(email, name.Length > 0 ? name : email.Split('@')[0]);
                    account.Confirmed = true;
                    var device = state.AddDevice(account, DeviceType.Android, null, null, true);
                    return Results.Redirect("wcl://sociallogin/" + device.ApplicationGuid);
                }
            });

            Api<object, AddressBook>(app, state, "GET", "/addressbook", (call, _) => call.User.AddressBook);

            Api<EditContact, BaseResult>(app, state, "POST", "/addressbook/contact", (call, edit) =>
            {
                var book = call.User.AddressBook;
                var email = (edit.EmailAddress ?? "").Trim().ToLowerInvariant();
                if (string.IsNullOrWhiteSpace(edit.Name))
                {
                    throw new ApiException("Contact name required");
                }
                if (!email.ValidateEmail())
                {
                    throw new ApiException("Contact email address invalid");
                }
                if (book.Contacts.Any(c => c.Id != edit.Id && c.EmailAddress == email))
                {
                    throw new ApiException("This contact has already been added");
                }
                var groups = (edit.Groups ?? new List<int>()).Select(id => FindGroup(book, id)).ToList();
                var contact = edit.Id == 0 ? new Contact { Id = ++call.User.NextId } : FindContact(book, edit.Id);
                contact.Name = edit.Name.Trim();
                contact.EmailAddress = email;
                if (edit.Id == 0)
                {
                    book.Contacts.Add(contact);
                }
                foreach (var group in book.Groups)
                {
                    group.Contacts.Remove(contact);
                    if (groups.Contains(group))
                    {
                        group.Contacts.Add(contact);
                    }
                }
                return new BaseResult();
            });

            Api<RemoveContact, BaseResult>(app, state, "DELETE", "/addressbook/contact", (call, remove) =>
            {
                var book = call.User.AddressBook;
                var contact = FindContact(book, remove.Id);
                book.Groups.ForEach(group => group.Contacts.Remove(contact));
                book.Contacts.Remove(contact);
                return new BaseResult();
            });

            Api<EditGroup, BaseResult>(app, state, "POST", "/addressbook/group", (call, edit) =>
            {
                var book = call.User.AddressBook;
                if (string.IsNullOrWhiteSpace(edit.Name))
                {
                    throw new ApiException("Group name required");
                }
                var contacts = (edit.Contacts ?? new List<int>()).Distinct().Select(id => FindContact(book, id)).ToList();
                var group = edit.Id == 0 ? new Group { Id = ++call.User.NextId } : FindGroup(book, edit.Id);
                group.Name = edit.Name.Trim();
                group.Contacts = contacts;
                if (edit.Id == 0)
                {
                    book.Groups.Add(group);
                }
                return new BaseResult();
            });

            Api<RemoveGroup, BaseResult>(app, state, "DELETE", "/addressbook/group", (call, remove) =>
            {
                var group = FindGroup(call.User.AddressBook, remove.Id);
                call.User.AddressBook.Groups.Remove(group.Contacts.Count == 0 ? group : throw new ApiException("GroupInUse"));
                return new BaseResult();
            });

            Api<object, List<LocationItem>>(app, state, "GET", "/location/search", (call, _) =>
            {
                var words = call.Query("query").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var type = call.Query("type");
                return state.Places
                    .Where(place => words.Length > 0 && words.All(word => (place.Name + " " + place.Address).Contains(word, StringComparison.OrdinalIgnoreCase)))
                    .Where(place => type.Length == 0 || string.Equals(place.Type, type, StringComparison.OrdinalIgnoreCase))
                    .Take(10).Select(place => new LocationItem { Name = place.Name, Address = place.Address, Icon = place.Icon }).ToList();
            });
        }

        // the blank image that answers the picture paths handed out (category images here, covers and venues in ContentService)
        public static readonly byte[] Placeholder = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        private static void MapEvents(WebApplication app, ServerState state)
        {
            app.MapGet("/images/categories/{size}/{name}", () => Results.Bytes(Placeholder, "image/png"));
            Api<object, EventCategories>(app, state, "GET", "/event/categories", (call, _) =>
            {
                CategorySize size;
                if (!Enum.TryParse(call.Query("size"), true, out size))
                {
                    throw new ApiException("InvalidRequest");
                }
                return new EventCategories
                {
                    Categories = state.Categories.Select(item => new EventCategory
                    {
                        Id = item.Id,
                        Name = item.Key,
                        Image = call.Base + "/" + item.Image.Replace("{size}", size.ToString().ToLowerInvariant()),
                    }).ToList(),
                };
            });

            Api<object, EventDetail>(app, state, "GET", "/event", (call, _) =>
            {
                if (call.Query("organizerKey").Length > 0)
                {
                    return ServerState.OrganizerView(state.ByOrganizerKey(call.Query("organizerKey")));
                }
                var (item, participant) = state.ByParticipantKey(call.Query("participantKey"));
                return ServerState.ParticipantView(item, participant);
            });

            Api<EditEvent, EventDetail>(app, state, "POST", "/event", state.EditEvent);
            Api<AvailabilityEdit, BaseResult>(app, state, "POST", "/event/availability", (call, edit) => state.SetAvailability(edit));
            Api<SetEvent, EventDetail>(app, state, "POST", "/event/finalize", (call, setEvent) => state.SetFinalDate(setEvent));
            Api<ArchiveEvent, BaseResult>(app, state, "POST", "/event/archive", (call, archive) => state.Archive(archive));
            Api<DeleteEvent, BaseResult>(app, state, "DELETE", "/event", (call, delete) => state.Delete(delete));
            Api<CancelEvent, BaseResult>(app, state, "POST", "/event/cancel", (call, cancel) => state.Cancel(cancel));
            Api<ExtraMessage, BaseResult>(app, state, "POST", "/event/extramessage", (call, message) => state.ExtraMessage(message));
            Api<EditMessage, BaseResult>(app, state, "POST", "/event/message", (call, message) => state.EditMessage(message, false));
            Api<EditMessage, BaseResult>(app, state, "DELETE", "/event/message", (call, message) => state.EditMessage(message, true));
            Api<EnableOpenRegistration, BaseResult>(app, state, "POST", "/event/openregistration",
                (call, open) => state.EnableOpenRegistration(call, state.ByOrganizerKey(open.OrganizerKey)));

            // the open registration link: ?name=&email= adds that person as a participant
            app.MapGet("/event/register/{key}", (HttpContext http, string key) =>
            {
                var name = http.Request.Query["name"].ToString().Trim();
                var email = http.Request.Query["email"].ToString().Trim();
                lock (state)
                {
                    var item = state.Events.FirstOrDefault(e => e.RegistrationKey == key && e.Detail.OptionUseOpenRegistration);
                    if (item == null)
                    {
                        return Results.NotFound(ServerState.EventNotFound);
                    }
                    if (name.Length == 0 || !email.ValidateEmail())
                    {
                        return Results.Content("<html><body><form method=\"get\"><p>Sign up for " + WebUtility.HtmlEncode(item.Detail.Title) + "</p>"
                            + "<p>Name <input name=\"name\"/></p><p>Email <input name=\"email\"/></p><button>Sign up</button></form></body></html>", "text/html");
                    }
                    try
                    {
                        var participant = state.Register(item, name, email);
                        return Results.Text("You are signed up for " + item.Detail.Title + ". Your participant key: " + participant.Key);
                    }
                    catch (ApiException ex)
                    {
                        return Results.Text(ex.Message, statusCode: 409);
                    }
                }
            });

            Api<object, EventList>(app, state, "GET", "/events", (call, _) =>
                new EventList { Events = state.EventsOf(call.User).Select(item => item.Item).ToList() });
            Api<object, Occurrences>(app, state, "GET", "/events/occurrences", (call, _) => state.OccurrencesOf(call.User));
        }

        private static void MapDrarofen(WebApplication app, ServerState state)
        {
            app.MapPost("/drarofen/registration/set", async (HttpContext http) => { return await Drarofen(http, state, null); });
            app.MapPost("/drarofen/registration/action/{action}", (HttpContext http, string action) => Drarofen(http, state, action));
            app.MapGet("/drarofen/registration/location", (HttpContext http) =>
            {
                var address = http.Connection.RemoteIpAddress;
                return DrarofenClaims(http) == null ? DrarofenResult(null, "InvalidSignature")
                    : DrarofenResult(new { ip = address?.ToString(), local = address != null && IPAddress.IsLoopback(address) }, null);
            });
        }

        // registration/set registers a new client (or beats the heart of a known one); an action is recorded for the client
        private static async Task<IResult> Drarofen(HttpContext http, ServerState state, string action)
        {
            var claims = DrarofenClaims(http);
            if (claims == null)
            {
                return DrarofenResult(null, "InvalidSignature");
            }
            var data = await new StreamReader(http.Request.Body).ReadToEndAsync();
            var claimed = claims.Value.TryGetProperty("client", out var client) && client.ValueKind == JsonValueKind.String ? client.GetString() : null;
            lock (state)
            {
                DrarofenClient record;
                if (claimed == null || !state.DrarofenClients.TryGetValue(claimed, out record))
                {
                    record = new DrarofenClient { Identifier = ServerState.NewKey() };
                    state.DrarofenClients[record.Identifier] = record;
                }
                record.AppVersion = claims.Value.GetProperty("app_version").ToString();
                record.OsVersion = claims.Value.GetProperty("os_version").ToString();
                record.LastSeen = DateTime.UtcNow;
                if (action != null)
                {
                    record.Actions.Add(action);
                }
                else
                {
                    record.Heartbeats++;
                }
                Console.WriteLine("DRAROFEN client {0}: {1} {2}", record.Identifier, action ?? "heartbeat", data);
                return DrarofenResult(record.Identifier, null);
            }
        }

        // the claim set of the AUTH header, if it is signed with the app's private key (HMAC-SHA512 of the base64 claim set) and not expired
        private static JsonElement? DrarofenClaims(HttpContext http)
        {
            var parts = http.Request.Headers["AUTH"].ToString().Split('.');
            try
            {
                var claims = JsonDocument.Parse(Convert.FromBase64String(parts.Length == 3 ? parts[1] : "")).RootElement;
                string key;
                if (!ServerState.DrarofenKeys.TryGetValue(claims.GetProperty("app").GetString() ?? "", out key))
                {
                    return null;
                }
                var signature = Convert.ToBase64String(HMACSHA512.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(parts[1])));
                var valid = CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(signature), Encoding.UTF8.GetBytes(parts[2]));
                return valid && claims.GetProperty("exp").GetDouble() > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? claims : null;
            }
            catch (Exception ex) when (ex is FormatException || ex is JsonException || ex is KeyNotFoundException || ex is InvalidOperationException)
            {
                return null;
            }
        }

        private static IResult DrarofenResult(object data, string error)
        {
            return Results.Json(new { error_occurred = error != null, error_message = error, data = data });
        }

        // one v1 API call: checks the token and the environment key, reads the body, answers in the ApiResult envelope
        private static void Api<TIn, TOut>(WebApplication app, ServerState state, string verb, string path, Func<Call, TIn, TOut> handler) where TOut : new()
        {
            app.MapMethods("/v1/api" + path, new[] { verb }, async (HttpContext http) =>
            {
                var body = new MemoryStream();
                await http.Request.Body.CopyToAsync(body);
                body.Position = 0;
                var result = new ApiResult<TOut>();
                byte[] answer;
                lock (state)
                {
                    try
                    {
                        var call = Open(http, state);
                        var input = body.Length > 0 && typeof(TIn) != typeof(object) ? Read<TIn>(body) : default(TIn);
                        result.Result = input != null || typeof(TIn) == typeof(object) ? handler(call, input) : throw new ApiException("InvalidRequest");
                    }
                    catch (ApiException ex)
                    {
                        result.ErrorMessage = ex.Message;
                    }
                    catch (SerializationException)
                    {
                        result.ErrorMessage = "InvalidRequest";
                    }
                    answer = Write(result);
                }
                if (result.ErrorMessage != null)
                {
                    Console.WriteLine("{0} {1}: {2}", verb, path, result.ErrorMessage);
                }
                http.Response.ContentType = "application/json; charset=utf-8";
                await http.Response.Body.WriteAsync(answer);
            });
        }

        private static Call Open(HttpContext http, ServerState state)
        {
            DateTime expires;
            if (!state.Tokens.TryGetValue(http.Request.Headers["AUTH_TOKEN"].ToString(), out expires) || expires < DateTime.UtcNow)
            {
                throw new ApiException("AuthorizationTokenInvalid");
            }
            if (!ServerState.PublicKeys.Contains(http.Request.Headers["ENV_KEY"].ToString()))
            {
                throw new ApiException("Invalid application key, access to application is denied");
            }
            var userToken = http.Request.Headers["USR_KEY"].ToString();
            return new Call { Http = http, Device = state.Devices.FirstOrDefault(device => userToken.Length > 0 && device.UserToken == userToken) };
        }

        private static Account AccountView(Call call)
        {
            var user = call.User;
            return new Account
            {
                Name = user.Name,
                MainEmailAddress = user.MainEmailAddress,
                EmailAddresses = user.EmailAddresses.Select(e => new AccountEmailAddress { EmailAddress = e.EmailAddress, IsPrimary = e.IsPrimary }).ToList(),
                CalendarFeedURL = user.FeedToken == null ? null : "webcal://" + call.Http.Request.Host + "/account/calendarfeed/" + user.FeedToken + ".ics",
            };
        }

        private static string NewEmailAddress(ServerState state, string emailAddress)
        {
            emailAddress = (emailAddress ?? "").Trim().ToLowerInvariant();
            if (!emailAddress.ValidateEmail())
            {
                throw new ApiException("Email address invalid");
            }
            return state.FindAccount(emailAddress) == null ? emailAddress : throw new ApiException("EmailAddressAlreadyExists");
        }

        private static Contact FindContact(AddressBook book, int id)
        {
            return book.Contacts.FirstOrDefault(c => c.Id == id) ?? throw new ApiException("ContactNotFound");
        }

        private static Group FindGroup(AddressBook book, int id)
        {
            return book.Groups.FirstOrDefault(g => g.Id == id) ?? throw new ApiException("GroupNotFound");
        }

        private static T Read<T>(Stream stream)
        {
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
        }

        private static byte[] Write<T>(T item)
        {
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, item);
                return stream.ToArray();
            }
        }
    }
}
