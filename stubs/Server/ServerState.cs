// Stand-in of the Zenriria back-end's store, which can't be had: accounts, devices, tokens, events, address books,
// the mails the back-end would send (printed to the console instead) and the Drarofen clients, all in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text.Json;
using Zenriria.Core.Constants;
using Zenriria.Core.Enumeration;
using Zenriria.Model;

namespace Zenriria.Server
{
    public class ApiException : Exception
    {
        public ApiException(string message) : base(message)
        {
        }
    }

    public class AccountRecord
    {
        public string Name;
        public string Password;
        public bool Confirmed;
        public string FeedToken;
        public int NextId;
        public List<AccountEmailAddress> EmailAddresses = new List<AccountEmailAddress>();
        public AddressBook AddressBook = new AddressBook();

        public string MainEmailAddress
        {
            get { return EmailAddresses.First(item => item.IsPrimary).EmailAddress; }
        }

        public bool Owns(string emailAddress)
        {
            return EmailAddresses.Any(item => string.Equals(item.EmailAddress, emailAddress, StringComparison.OrdinalIgnoreCase));
        }

        // an invitee who isn't in the address book yet goes in (the event's "add participants to address book")
        public void AddContact(string name, string emailAddress)
        {
            if (emailAddress != null && !AddressBook.Contacts.Any(c => c.EmailAddress == emailAddress))
            {
                AddressBook.Contacts.Add(new Contact { Id = ++NextId, Name = name, EmailAddress = emailAddress });
            }
        }
    }

    public class DeviceRecord
    {
        public string ApplicationGuid = ServerState.NewKey();
        public string UserToken;
        public string ConfirmCode;
        public AccountRecord Account;
        public DeviceType DeviceType;
        public string Version;
        public string DeviceToken;
    }

    public class EventRecord
    {
        public EventDetail Detail = new EventDetail();
        public AccountRecord Owner;
        public HashSet<int> Archived = new HashSet<int>();
        public string RegistrationKey;
        public int NextId;
    }

    public class MailRecord
    {
        public string To;
        public string Subject;
        public string Body;
    }

    public class DrarofenClient
    {
        public string Identifier;
        public string AppVersion;
        public string OsVersion;
        public DateTime LastSeen;
        public List<string> Actions = new List<string>();
        public int Heartbeats;
    }

    public record CategoryData(int Id, string Key, string Image);

    public record PlaceData(string Name, string Address, string Icon, string Type);

    public class ServerState
    {
        public const string EventNotFound = "Event not found";
        public const string ParticipantNotFound = "The appointment cannot be found, please contact the organizer for more information";
        public const string UserUndefined = "An unknown error occurred, device user undefined";
        public static readonly string[] PublicKeys = { "android@scheduler.example" };
        public static readonly Dictionary<string, string> DrarofenKeys = new Dictionary<string, string> { { "android.zenriria", "<DRAROFEN_PRIVATE_KEY>" } };
        private static readonly string[] TypeNames = { "Unknown", "Schedule", "AvailableSet", "Group" };
        private static readonly string[] StatusNames = { "ConceptWithDates", "ConceptWithoutDates", "New", "InvitationsSent", "EveryoneHasResponded", "FinalDateSet", "Cancelled", "Expired", "PARTICIPANT", "ORGANIZER" };
        private static readonly PropertyInfo TypeProperty = typeof(EventDetail).GetProperty("TypeString", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly PropertyInfo StatusProperty = typeof(EventDetail).GetProperty("StatusString", BindingFlags.Instance | BindingFlags.NonPublic);

        public readonly Dictionary<string, DateTime> Tokens = new Dictionary<string, DateTime>();
        public readonly List<AccountRecord> Accounts = new List<AccountRecord>();
        public readonly List<DeviceRecord> Devices = new List<DeviceRecord>();
        public readonly List<EventRecord> Events = new List<EventRecord>();
        public readonly List<MailRecord> Outbox = new List<MailRecord>();
        public readonly Dictionary<string, DrarofenClient> DrarofenClients = new Dictionary<string, DrarofenClient>();
        public readonly List<CategoryData> Categories = Load<CategoryData>("categories.json");
        public readonly List<PlaceData> Places = Load<PlaceData>("places.json");

        public static string NewKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        private static List<T> Load<T>(string name)
        {
            var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name));
            return JsonSerializer.Deserialize<List<T>>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        public static T Clone<T>(T item)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, item);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        public void Mail(string to, string subject, string body)
        {
            Outbox.Add(new MailRecord { To = to, Subject = subject, Body = body });
            Console.WriteLine("MAIL to {0}: {1}\n    {2}", to, subject, body);
        }

        // accounts and devices

        public AccountRecord FindAccount(string emailAddress)
        {
            return Accounts.FirstOrDefault(account => account.Owns(emailAddress?.Trim()));
        }

        public AccountRecord AddAccount(string emailAddress, string name)
        {
            var account = new AccountRecord { Name = name };
            account.EmailAddresses.Add(new AccountEmailAddress { EmailAddress = emailAddress.Trim().ToLowerInvariant(), IsPrimary = true });
            Accounts.Add(account);
            return account;
        }

        public DeviceRecord AddDevice(AccountRecord account, DeviceType type, string version, string deviceToken, bool activated)
        {
            var device = new DeviceRecord { Account = account, DeviceType = type, Version = version, DeviceToken = deviceToken };
            device.UserToken = activated ? NewKey() : null;
            Devices.Add(device);
            return device;
        }

        public DeviceRecord FindDevice(string applicationGuid)
        {
            return Devices.FirstOrDefault(item => !string.IsNullOrEmpty(applicationGuid) && item.ApplicationGuid == applicationGuid) ?? throw new ApiException(UserUndefined);
        }

        public static Device DeviceView(DeviceRecord device)
        {
            return new Device
            {
                ApplicationGuid = device.ApplicationGuid,
                UserToken = device.UserToken,
                EmailAddress = device.Account.MainEmailAddress,
                DeviceType = device.DeviceType,
                Version = device.Version,
                DeviceToken = device.DeviceToken,
            };
        }

        // event types and status: the v1 enums have several names for one value; the wire carries the canonical one

        public static EventTypes TypeOf(EventDetail detail)
        {
            EventTypes type;
            return Enum.TryParse((string)TypeProperty.GetValue(detail), true, out type) && Enum.IsDefined(type) ? type : EventTypes.Unknown;
        }

        public static EventStatus StatusOf(EventDetail detail)
        {
            EventStatus status;
            return Enum.TryParse((string)StatusProperty.GetValue(detail), true, out status) && Enum.IsDefined(status) ? status : EventStatus.Concept;
        }

        public static string TypeName(EventTypes type)
        {
            return TypeNames[(int)type];
        }

        public static string StatusName(EventStatus status)
        {
            return StatusNames[(int)status];
        }

        public static void SetType(EventDetail detail, EventTypes type)
        {
            TypeProperty.SetValue(detail, TypeName(type));
        }

        public static void SetStatus(EventDetail detail, EventStatus status)
        {
            StatusProperty.SetValue(detail, StatusName(status));
        }

        public static bool IsSent(EventStatus status)
        {
            return status != EventStatus.Concept && status != EventStatus.ConceptWithoutDates && status != EventStatus.New;
        }

        private static void RequireOpen(EventDetail detail, bool allowFinal)
        {
            var status = StatusOf(detail);
            if (status == EventStatus.InvitationsSent || status == EventStatus.EveryoneHasResponded || (allowFinal && status == EventStatus.FinalDateSet))
            {
                return;
            }
            throw new ApiException(status == EventStatus.Cancelled ? "The event has been cancelled"
                : status == EventStatus.FinalDateSet ? "No date can be set if the event is completed" : "EventNotSent");
        }

        // events: lookups and views

        public EventRecord ByOrganizerKey(string key)
        {
            return Events.FirstOrDefault(item => !string.IsNullOrEmpty(key) && item.Detail.Organizer.OrganizerKey == key) ?? throw new ApiException(EventNotFound);
        }

        public (EventRecord, Participant) ByParticipantKey(string key)
        {
            foreach (var item in Events)
            {
                var participant = item.Detail.Participants.FirstOrDefault(p => !string.IsNullOrEmpty(key) && p.Key == key);
                if (participant != null)
                {
                    return (item, participant);
                }
            }
            throw new ApiException(ParticipantNotFound);
        }

        public static EventDetail OrganizerView(EventRecord item)
        {
            var view = Clone(item.Detail);
            view.Participant = view.Participants.FirstOrDefault(p => p.Key != null && p.Key == view.Organizer.ParticipantKey);
            return view;
        }

        public static EventDetail ParticipantView(EventRecord item, Participant self)
        {
            var view = Clone(item.Detail);
            view.Organizer.OrganizerKey = null;
            view.Organizer.ParticipantKey = null;
            view.Participant = view.Participants.First(p => p.Id == self.Id);
            if (view.OptionHideParticipants)
            {
                view.Participants = new List<Participant> { view.Participant };
                view.Dates.ForEach(date => date.Responses.RemoveAll(response => response.ParticipantId != self.Id));
                view.Locations.ForEach(location => location.Responses.RemoveAll(response => response.ParticipantId != self.Id));
            }
            view.Participants.Where(p => p != view.Participant).ToList().ForEach(p => p.Key = null);
            return view;
        }

        // the scores per date and location, and whether everyone has responded
        private static void Recount(EventDetail detail)
        {
            var ids = new HashSet<int>(detail.Participants.Select(p => p.Id));
            var count = Math.Max(1, detail.Participants.Count);
            foreach (var date in detail.Dates)
            {
                date.Responses.RemoveAll(response => !ids.Contains(response.ParticipantId));
                date.Availabilities.RemoveAll(availability => !ids.Contains(availability.ParticipantId));
                date.Score = date.Responses.Sum(response => response.Score);
                date.ScorePercentage = date.Score / count;
            }
            foreach (var location in detail.Locations)
            {
                location.Responses.RemoveAll(response => !ids.Contains(response.ParticipantId));
                location.Votes = location.Responses.Count(response => response.Score == 1);
                location.Percentage = location.Votes * 100 / count;
            }
            var status = StatusOf(detail);
            if (status == EventStatus.InvitationsSent || status == EventStatus.EveryoneHasResponded)
            {
                var everyone = detail.Participants.Count > 0 && detail.Participants.All(p => p.Status == ParticipantStatus.Responded.ToString());
                SetStatus(detail, everyone ? EventStatus.EveryoneHasResponded : EventStatus.InvitationsSent);
            }
        }

        private void Invite(EventDetail detail, Participant participant)
        {
            Mail(participant.Emailaddress, "Invitation: " + detail.Title,
                string.Format("{0} has invited you to the event \"{1}\". Your participant key: {2}", detail.Organizer.Name, detail.Title, participant.Key));
        }

        // events: the calls

        public EventDetail EditEvent(Call call, EditEvent edit)
        {
            var input = edit.Event ?? throw new ApiException("InvalidRequest");
            var item = string.IsNullOrEmpty(input.Organizer?.OrganizerKey) ? null : ByOrganizerKey(input.Organizer.OrganizerKey);
            var sent = item != null && IsSent(StatusOf(item.Detail));
            if (string.IsNullOrWhiteSpace(input.Title))
            {
                throw new ApiException("Please enter the title of the event");
            }
            if (item != null && StatusOf(item.Detail) == EventStatus.Cancelled)
            {
                throw new ApiException("The event has been cancelled");
            }
            if (edit.Send && (input.Dates == null || input.Dates.Count == 0))
            {
                throw new ApiException("Please add at least one date to the event");
            }
            if (edit.Send && !input.OptionUseOpenRegistration && (input.Participants == null || input.Participants.Count == 0))
            {
                throw new ApiException("Please add at least one participant to the event");
            }
            if (item == null)
            {
                item = new EventRecord { Owner = call.Device?.Account };
                item.Detail.Organizer.OrganizerKey = NewKey();
                Events.Add(item);
            }

            var detail = item.Detail;
            detail.Title = input.Title;
            detail.Category = input.Category;
            detail.Description = input.Description;
            detail.Language = input.Language;
            detail.SubscriptionId = input.SubscriptionId;
            detail.OptionSendNotifications = input.OptionSendNotifications;
            detail.OptionHideParticipants = input.OptionHideParticipants;
            detail.OptionUseOpenRegistration = input.OptionUseOpenRegistration;
            detail.OptionAlwaysAllowResponses = input.OptionAlwaysAllowResponses;
            detail.OptionAddToAddressbook = input.OptionAddToAddressbook;
            detail.Properties = input.Properties ?? new List<EventProperty>();
            SetType(detail, TypeOf(input));
            detail.Organizer.Name = input.Organizer?.Name;
            detail.Organizer.Emailaddress = input.Organizer?.Emailaddress ?? item.Owner?.MainEmailAddress;

            detail.Dates = (input.Dates ?? new List<EventDate>()).Select(x =>
            {
                var date = detail.Dates.FirstOrDefault(old => x.Id != 0 && old.Id == x.Id)
                    ?? new EventDate { Id = ++item.NextId, Responses = new List<Response>(), Availabilities = new List<Availability>() };
                date.Start = x.Start;
                date.End = x.End;
                date.StartDay = x.StartDay;
                date.EndDay = x.EndDay;
                date.Text = x.Text;
                return date;
            }).ToList();
            detail.Locations = (input.Locations ?? new List<EventLocation>()).Select(x =>
            {
                var location = detail.Locations.FirstOrDefault(old => x.Id != 0 && old.Id == x.Id) ?? new EventLocation { Id = ++item.NextId };
                location.Name = x.Name;
                location.Address = x.Address;
                location.Geocode = x.Geocode;
                return location;
            }).ToList();
            var added = new List<Participant>();
            detail.Participants = (input.Participants ?? new List<Participant>()).Select(x =>
            {
                var participant = detail.Participants.FirstOrDefault(old => x.Id != 0 && old.Id == x.Id);
                if (participant == null)
                {
                    participant = new Participant { Id = ++item.NextId, Key = NewKey(), Status = ParticipantStatus.NotResponded.ToString() };
                    added.Add(participant);
                }
                participant.Name = x.Name;
                participant.Emailaddress = x.Emailaddress?.Trim().ToLowerInvariant();
                participant.IsOrganizer = x.IsOrganizer;
                return participant;
            }).ToList();
            detail.Organizer.ParticipantKey = detail.Participants.FirstOrDefault(p => p.IsOrganizer
                || (p.Emailaddress != null && string.Equals(p.Emailaddress, detail.Organizer.Emailaddress, StringComparison.OrdinalIgnoreCase)))?.Key;

            if (!sent)
            {
                SetStatus(detail, edit.Send ? EventStatus.InvitationsSent : detail.Dates.Count > 0 ? EventStatus.ConceptWithDates : EventStatus.ConceptWithoutDates);
            }
            if (edit.Send)
            {
                (sent ? added : detail.Participants).ForEach(participant => Invite(detail, participant));
                if (detail.OptionAddToAddressbook && item.Owner != null)
                {
                    detail.Participants.ForEach(participant => item.Owner.AddContact(participant.Name, participant.Emailaddress));
                }
            }
            if (detail.OptionUseOpenRegistration)
            {
                EnableOpenRegistration(call, item);
            }
            Recount(detail);
            return OrganizerView(item);
        }

        public BaseResult SetAvailability(AvailabilityEdit edit)
        {
            var (item, participant) = ByParticipantKey(edit.ParticipantKey);
            var detail = item.Detail;
            RequireOpen(detail, detail.OptionAlwaysAllowResponses);
            var responses = edit.Responses ?? new List<AvailabilityEditResponse>();
            var locationResponses = edit.LocationResponses ?? new List<AvailabilityEditLocationResponse>();
            if (responses.Any(r => r.Score != 0 && r.Score != 25 && r.Score != 50 && r.Score != 100) || locationResponses.Any(r => r.Score != 0 && r.Score != 1))
            {
                throw new ApiException("InvalidScore");
            }
            if (responses.Any(r => !detail.Dates.Any(d => d.Id == r.DateId)) || locationResponses.Any(r => !detail.Locations.Any(l => l.Id == r.LocationId)))
            {
                throw new ApiException("InvalidRequest");
            }
            if (TypeOf(detail) == EventTypes.AvailableSet)
            {
                // the dates this participant will be set for, with the limits per participant and per date
                var yes = detail.Dates.Where(date => responses.Any(r => r.DateId == date.Id)
                    ? responses.Last(r => r.DateId == date.Id).Score == 100
                    : date.Responses.Any(r => r.ParticipantId == participant.Id && r.Score == 100)).ToList();
                if (yes.Count > detail.MaxPerParticipant)
                {
                    throw new ApiException("MaxPerParticipantExceeded");
                }
                if (yes.Any(date => date.Responses.Count(r => r.Score == 100 && r.ParticipantId != participant.Id) >= detail.MaxPerDate))
                {
                    throw new ApiException("DateIsFull");
                }
            }
            foreach (var response in responses)
            {
                var date = detail.Dates.First(d => d.Id == response.DateId);
                date.Responses.RemoveAll(r => r.ParticipantId == participant.Id);
                date.Responses.Add(new Response { ParticipantId = participant.Id, Score = response.Score, Remark = response.Remark });
            }
            foreach (var response in locationResponses)
            {
                var location = detail.Locations.First(l => l.Id == response.LocationId);
                location.Responses.RemoveAll(r => r.ParticipantId == participant.Id);
                location.Responses.Add(new EventLocationResponse { ParticipantId = participant.Id, LocationId = location.Id, Score = response.Score, Remark = response.Remark });
            }
            participant.Status = ParticipantStatus.Responded.ToString();
            Recount(detail);
            Mail(detail.Organizer.Emailaddress, "Response: " + detail.Title, string.Format("{0} has responded to the event \"{1}\"", participant.Name, detail.Title));
            return new BaseResult();
        }

        public EventDetail SetFinalDate(SetEvent setEvent)
        {
            var item = ByOrganizerKey(setEvent.OrganizerKey);
            var detail = item.Detail;
            RequireOpen(detail, false);
            var dates = setEvent.Dates ?? new List<EventDate>();
            var locations = setEvent.Locations ?? new List<EventLocation>();
            var picked = detail.Dates.Where(date => dates.Any(x => x.Id == date.Id && x.Picked)).ToList();
            var pickedLocations = detail.Locations.Where(location => locations.Any(x => x.Id == location.Id && x.Picked)).ToList();
            var schedule = TypeOf(detail) == EventTypes.Schedule;
            if (schedule && picked.Count != 1)
            {
                throw new ApiException("Select a date");
            }
            if (schedule && detail.Locations.Count > 1 && pickedLocations.Count != 1)
            {
                throw new ApiException("Select a location");
            }
            var ids = new HashSet<int>(detail.Participants.Select(p => p.Id));
            foreach (var date in detail.Dates)
            {
                date.Picked = picked.Contains(date);
                date.Availabilities = (dates.FirstOrDefault(x => x.Id == date.Id)?.Availabilities ?? new List<Availability>())
                    .Select(x => x.ParticipantId).Where(ids.Contains).Distinct().Select(id => new Availability { ParticipantId = id }).ToList();
            }
            detail.Locations.ForEach(location => location.Picked = pickedLocations.Contains(location));
            Recount(detail);
            // a Subscription's or Registration's dates are closed or scheduled one by one, and the event stays open
            if (!schedule)
            {
                return OrganizerView(item);
            }
            SetStatus(detail, EventStatus.FinalDateSet);
            var when = string.Join(", ", picked.Select(date => date.Start)) + (pickedLocations.Count > 0 ? " at " + pickedLocations[0].Name : "");
            detail.Participants.ForEach(p => Mail(p.Emailaddress, "Final date: " + detail.Title,
                string.Format("{0} has set a final date for the event \"{1}\": {2}. {3}", detail.Organizer.Name, detail.Title, when, setEvent.Remark)));
            return OrganizerView(item);
        }

        public BaseResult Cancel(CancelEvent cancel)
        {
            var item = ByOrganizerKey(cancel.OrganizerKey);
            if (StatusOf(item.Detail) == EventStatus.Cancelled)
            {
                throw new ApiException("The event has been cancelled");
            }
            var notify = IsSent(StatusOf(item.Detail));
            SetStatus(item.Detail, EventStatus.Cancelled);
            if (notify)
            {
                item.Detail.Participants.ForEach(p => Mail(p.Emailaddress, "Cancelled: " + item.Detail.Title, cancel.Message));
            }
            return new BaseResult();
        }

        public BaseResult Delete(DeleteEvent delete)
        {
            var item = ByOrganizerKey(delete.OrganizerKey);
            if (IsSent(StatusOf(item.Detail)) && StatusOf(item.Detail) != EventStatus.Cancelled)
            {
                item.Detail.Participants.ForEach(p => Mail(p.Emailaddress, "Deleted: " + item.Detail.Title, "The event has been deleted"));
            }
            Events.Remove(item);
            return new BaseResult();
        }

        public BaseResult Archive(ArchiveEvent archive)
        {
            var (item, participant) = ByParticipantKey(archive.ParticipantKey);
            if (archive.Archive)
            {
                item.Archived.Add(participant.Id);
            }
            else
            {
                item.Archived.Remove(participant.Id);
            }
            return new BaseResult();
        }

        public BaseResult ExtraMessage(ExtraMessage message)
        {
            var detail = ByOrganizerKey(message.OrganizerKey).Detail;
            if (string.IsNullOrWhiteSpace(message.Message))
            {
                throw new ApiException("Comment required");
            }
            var recipients = (message.Participants ?? new List<int>()).Distinct()
                .Select(id => detail.Participants.FirstOrDefault(p => p.Id == id) ?? throw new ApiException(ParticipantNotFound)).ToList();
            recipients.ForEach(p => Mail(p.Emailaddress, string.Format("Message from {0}: {1}", detail.Organizer.Name, detail.Title), message.Message));
            return new BaseResult();
        }

        public BaseResult EditMessage(EditMessage edit, bool delete)
        {
            EventRecord item;
            Participant author;
            bool organizer;
            if (!string.IsNullOrEmpty(edit.ParticipantKey))
            {
                (item, author) = ByParticipantKey(edit.ParticipantKey);
                organizer = !string.IsNullOrEmpty(edit.OrganizerKey) && edit.OrganizerKey == item.Detail.Organizer.OrganizerKey;
            }
            else
            {
                item = ByOrganizerKey(edit.OrganizerKey);
                author = new Participant { Id = 0, Name = item.Detail.Organizer.Name, Emailaddress = item.Detail.Organizer.Emailaddress };
                organizer = true;
            }
            var messages = item.Detail.Messages;
            if (!delete && string.IsNullOrWhiteSpace(edit.Body))
            {
                throw new ApiException("Comment required");
            }
            if (edit.Id == 0 && !delete)
            {
                var writer = new Participant { Id = author.Id, Name = author.Name, Emailaddress = author.Emailaddress, Status = author.Status, IsOrganizer = organizer };
                messages.Add(new EventMessage { Id = ++item.NextId, Body = edit.Body, Date = DateTime.UtcNow, Participant = writer });
                return new BaseResult();
            }
            var message = messages.FirstOrDefault(m => m.Id == edit.Id && !m.Deleted && (m.Participant.Id == author.Id || (delete && organizer)))
                ?? throw new ApiException("MessageNotFound");
            if (delete)
            {
                message.Deleted = true;
            }
            else
            {
                message.Body = edit.Body;
            }
            return new BaseResult();
        }

        public BaseResult EnableOpenRegistration(Call call, EventRecord item)
        {
            item.Detail.OptionUseOpenRegistration = true;
            item.RegistrationKey = item.RegistrationKey ?? NewKey();
            item.Detail.OpenRegistrationLink = call.Base + "/event/register/" + item.RegistrationKey;
            return new BaseResult();
        }

        // the open registration page: someone who has the link adds themselves as a participant
        public Participant Register(EventRecord item, string name, string emailAddress)
        {
            RequireOpen(item.Detail, false);
            var participant = item.Detail.Participants.FirstOrDefault(p => string.Equals(p.Emailaddress, emailAddress, StringComparison.OrdinalIgnoreCase));
            if (participant == null)
            {
                participant = new Participant { Id = ++item.NextId, Key = NewKey(), Name = name, Emailaddress = emailAddress.ToLowerInvariant(), Status = ParticipantStatus.NotResponded.ToString() };
                item.Detail.Participants.Add(participant);
                Recount(item.Detail);
            }
            Invite(item.Detail, participant);
            return participant;
        }

        // the events of a user: those they organize, and those they are invited to at one of their addresses
        public List<(EventRecord Event, EventListItem Item)> EventsOf(AccountRecord account)
        {
            var result = new List<(EventRecord, EventListItem)>();
            foreach (var item in Events)
            {
                var detail = item.Detail;
                var listItem = new EventListItem
                {
                    Title = detail.Title,
                    Category = detail.Category,
                    OrganizerName = detail.Organizer.Name,
                    StatusString = StatusName(StatusOf(detail)),
                    TypeString = TypeName(TypeOf(detail)),
                };
                var self = detail.Participants.FirstOrDefault(p => account.Owns(p.Emailaddress));
                if (item.Owner == account)
                {
                    listItem.OrganizerKey = detail.Organizer.OrganizerKey;
                    listItem.ParticipantKey = detail.Organizer.ParticipantKey;
                }
                else if (self != null && IsSent(StatusOf(detail)))
                {
                    listItem.ParticipantKey = self.Key;
                    listItem.IsHidden = item.Archived.Contains(self.Id);
                }
                else
                {
                    continue;
                }
                result.Add((item, listItem));
            }
            return result;
        }

        public Occurrences OccurrencesOf(AccountRecord account)
        {
            var result = new Occurrences();
            foreach (var (item, listItem) in EventsOf(account))
            {
                var status = StatusOf(item.Detail);
                var dates = status == EventStatus.FinalDateSet ? item.Detail.Dates.Where(date => date.Picked)
                    : status == EventStatus.InvitationsSent || status == EventStatus.EveryoneHasResponded
                        || (status == EventStatus.Concept && listItem.OrganizerKey != null) ? item.Detail.Dates : Enumerable.Empty<EventDate>();
                foreach (var date in dates)
                {
                    DateTime start, end;
                    if (DateTime.TryParse(date.Start, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                    {
                        result.Items.Add(new OccurrenceItem
                        {
                            OrganizerKey = listItem.OrganizerKey,
                            ParticipantKey = listItem.ParticipantKey,
                            Title = listItem.Title,
                            StartDateTime = start,
                            // the calendar shows a date by its end: a whole day ends at the next midnight, a date without an end lasts an hour
                            EndDateTime = DateTime.TryParse(date.End, CultureInfo.InvariantCulture, DateTimeStyles.None, out end) ? end : date.StartDay ? start.Date.AddDays(1) : start.AddHours(1),
                            IsAllDay = date.StartDay,
                        });
                    }
                }
            }
            return result;
        }
    }
}
