// Stand-in of the planner API v2's event calls that the v2 core's Shared SAL makes (under /api/v2/), which can't be
// had: events with an organizer key, participant keys and a public key; dates with answers (score + remark) and roster
// availabilities; locations with likes and picks; participants; chat; archive flags; finalizing; cancelling; reminders
// and messages to participants by recipient type. Mails are printed as the v1 stand-in does. Whoever holds a key acts
// in its role (organizer, participant, public visitor); the list of events is the signed-in account's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Builder;

namespace Zenriria.Server
{
    public class PlannerResponse
    {
        public int ParticipantId { get; set; }
        public int ScoreEnum { get; set; }
        public string Remark { get; set; }
    }

    public class PlannerPick
    {
        public int ParticipantId { get; set; }
    }

    public class PlannerGeocode
    {
        public double? Lat { get; set; }
        public double? Lng { get; set; }
    }

    public class PlannerDate
    {
        public int Id { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime? EndDateTime { get; set; }
        public bool AllDay { get; set; }
        public bool StartDay { get; set; }
        public bool EndDay { get; set; }
        public bool Picked { get; set; }
        public bool Delete { get; set; }
        public List<PlannerResponse> Responses { get; set; } = new List<PlannerResponse>();
        public List<PlannerPick> Availabilities { get; set; } = new List<PlannerPick>();
    }

    public class PlannerLocation
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public bool Picked { get; set; }
        public bool Delete { get; set; }
        public PlannerGeocode EventLocationGeocode { get; set; }
        public List<PlannerPick> Responses { get; set; } = new List<PlannerPick>();
    }

    public class PlannerParticipant
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Emailaddress { get; set; }
        public bool IsOrganizer { get; set; }
        public bool HasResponded { get; set; }
        public bool Delete { get; set; }
        [JsonIgnore] public bool Invited { get; set; }
        [JsonIgnore] public bool Archived { get; set; }
        [JsonIgnore] public DateTime? RemindAt { get; set; }
    }

    public class PlannerOrganizer
    {
        public string Name { get; set; }
        public string Emailaddress { get; set; }
        public string OrganizerKey { get; set; }
    }

    public class PlannerMessage
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public int ParticipantId { get; set; }
        public string Body { get; set; }
        public bool Deleted { get; set; }
        public bool Modified { get; set; }
    }

    /// <summary>An event as the app sends it (same names as its EventDetail) and as it is kept.</summary>
    public class PlannerEvent
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public int CategoryId { get; set; }
        public int EventType { get; set; }
        public int EventStatus { get; set; }
        public PlannerOrganizer Organizer { get; set; }
        public List<PlannerParticipant> Participants { get; set; } = new List<PlannerParticipant>();
        public List<PlannerDate> Dates { get; set; } = new List<PlannerDate>();
        public List<PlannerLocation> Locations { get; set; } = new List<PlannerLocation>();
        public string ImageKey { get; set; }
        public string DayParts { get; set; }
        public bool? Formal { get; set; }
        public int? MaxPerDate { get; set; }
        public int? MaxPerParticipant { get; set; }
        public bool HideParticipants { get; set; }
        public bool SendNotifications { get; set; }
        public bool AddToAddressbook { get; set; }
        public bool SendUpdatesToParticipants { get; set; }
        [JsonIgnore] public string PublicKey { get; set; }
        [JsonIgnore] public AccountRecord Owner { get; set; }
        [JsonIgnore] public DateTime Created { get; set; }
        [JsonIgnore] public bool InvitationsSent { get; set; }
        [JsonIgnore] public List<PlannerMessage> Messages { get; set; } = new List<PlannerMessage>();
        [JsonIgnore] public int NextId { get; set; }
    }

    /// <summary>One event call's input: the event and the few values that go with the action.</summary>
    public record EventCall(PlannerEvent Event, bool AsDraft, bool SendInvitations, string Message, int Kind, bool Archive,
        int Type, string Text, string Name, string EmailAddress, string LocationKey, bool Like, int Id, string Body);

    public class PlannerEventStore
    {
        public const int Draft = 1, Unpublished = 2, Pending = 3, Completed = 4, Cancelled = 5;
        public const int Yes = 1, Roster = 2, Registration = 3;
        public readonly List<PlannerEvent> Events = new List<PlannerEvent>();

        /// <summary>The event of an organizer, participant or public key, whether the key is the organizer's, and its participant (for the organizer: himself, if he takes part).</summary>
        public (PlannerEvent Event, bool IsOrganizer, PlannerParticipant Participant) Find(string key)
        {
            foreach (var ev in Events)
            {
                if (ev.Organizer.OrganizerKey == key)
                    return (ev, true, ev.Participants.FirstOrDefault(p => p.IsOrganizer));
                if (ev.PublicKey == key || ev.Participants.Any(p => p.Key == key))
                    return (ev, false, ev.Participants.FirstOrDefault(p => p.Key == key));
            }
            throw new PlannerError(404, "EventNotFound");
        }
    }

    public static class PlannerEvents
    {
        public static void Map(WebApplication app, ServerState state)
        {
            var planner = (PlannerState)((IApplicationBuilder)app).Properties[nameof(PlannerState)];
            var store = new PlannerEventStore();
            ((IApplicationBuilder)app).Properties[nameof(PlannerEventStore)] = store;

            void Api(string verb, string path, Func<PlannerCall, EventCall, object> handler)
            {
                Func<PlannerCall, EventCall, object> run = (call, input) =>
                {
                    SendDueReminders(state, store, call.Base);
                    return handler(call, input);
                };
                if (verb == "GET" || verb == "DELETE")
                    PlannerApi.Api<object>(app, state, planner, verb, path, (call, _) => run(call, null));
                else
                    PlannerApi.Api(app, state, planner, verb, path, run);
            }

            (PlannerEvent Event, bool IsOrganizer, PlannerParticipant Participant) Viewer(PlannerCall call) =>
                store.Find(call.Http.Request.RouteValues["key"]?.ToString());

            PlannerEvent Organizer(PlannerCall call) =>
                Viewer(call) is var viewer && viewer.IsOrganizer ? viewer.Event : throw new PlannerError(403, "Access_denied");

            PlannerParticipant Participant(PlannerCall call) =>
                Viewer(call).Participant ?? throw new PlannerError(403, "Access_denied");

            object Own(PlannerCall call)
            {
                var viewer = Viewer(call);
                return View(call, viewer.Event, viewer.IsOrganizer, viewer.Participant);
            }

            // the signed-in account's events: the ones it organizes, and its invitations (archived apart)
            Api("GET", "events", (call, _) =>
            {
                var user = call.User;
                var invitations = store.Events.Where(e => e.Owner != user)
                    .SelectMany(e => e.Participants.Where(p => !p.IsOrganizer && p.Invited && user.Owns(p.Emailaddress)).Select(p => (Event: e, Participant: p))).ToList();
                return new
                {
                    OrganizerEvents = store.Events.Where(e => e.Owner == user).Select(e => Item(e, e.Organizer.OrganizerKey, null)),
                    Invitations = invitations.Where(i => !i.Participant.Archived).Select(i => Item(i.Event, null, i.Participant.Key)),
                    ArchivedInvitations = invitations.Where(i => i.Participant.Archived).Select(i => Item(i.Event, null, i.Participant.Key)),
                };
            });

            Api("GET", "event/{key}", (call, _) => Own(call));

            // creates (no organizer key yet) or updates an event; invitations go to the participants not invited yet
            Api("POST", "event", (call, save) =>
            {
                var input = save.Event ?? throw new PlannerError(400, "NoData");
                var ev = string.IsNullOrEmpty(input.Organizer?.OrganizerKey) ? null : store.Find(input.Organizer.OrganizerKey) is var found && found.IsOrganizer ? found.Event : throw new PlannerError(403, "Access_denied");
                var created = ev == null;
                if (created)
                {
                    ev = new PlannerEvent { Organizer = new PlannerOrganizer { OrganizerKey = ServerState.NewKey() }, PublicKey = ServerState.NewKey(), Created = DateTime.Now };
                    ev.Owner = call.Device?.UserToken != null ? call.Device.Account : null;
                }
                ev.Title = PlannerApi.Required(input.Title, "Title", "Title_required");
                ev.Organizer.Name = PlannerApi.Required(input.Organizer?.Name, "Name", "Name_required");
                ev.Organizer.Emailaddress = PlannerApi.EmailAddress(input.Organizer?.Emailaddress);
                (ev.Description, ev.Category, ev.CategoryId, ev.EventType, ev.ImageKey, ev.DayParts) = (input.Description, input.Category, input.CategoryId, input.EventType, input.ImageKey, input.DayParts);
                (ev.Formal, ev.MaxPerDate, ev.MaxPerParticipant, ev.HideParticipants, ev.SendNotifications, ev.AddToAddressbook) =
                    (input.Formal, input.MaxPerDate, input.MaxPerParticipant, input.HideParticipants, input.SendNotifications, input.AddToAddressbook);
                ev.EventStatus = save.AsDraft ? PlannerEventStore.Draft : ev.EventStatus >= PlannerEventStore.Pending ? ev.EventStatus
                    : save.SendInvitations ? PlannerEventStore.Pending : PlannerEventStore.Unpublished;
                foreach (var date in input.Dates.Where(d => d.Id == 0 && !d.Delete))
                {
                    ev.Dates.Add(new PlannerDate { Id = ++ev.NextId, StartDateTime = date.StartDateTime, EndDateTime = date.EndDateTime, AllDay = date.AllDay, StartDay = date.StartDay, EndDay = date.EndDay });
                }
                ev.Dates.RemoveAll(d => input.Dates.Any(i => i.Id == d.Id && i.Delete));
                foreach (var (date, sent) in ev.Dates.Join(input.Dates, d => d.Id, i => i.Id, (d, i) => (d, i)))
                {
                    (date.StartDateTime, date.EndDateTime, date.AllDay, date.StartDay, date.EndDay) = (sent.StartDateTime, sent.EndDateTime, sent.AllDay, sent.StartDay, sent.EndDay);
                }
                foreach (var location in input.Locations.Where(l => string.IsNullOrEmpty(l.Key) && !l.Delete))
                {
                    ev.Locations.Add(new PlannerLocation { Key = ServerState.NewKey(), Name = location.Name, Address = location.Address, EventLocationGeocode = location.EventLocationGeocode });
                }
                ev.Locations.RemoveAll(l => input.Locations.Any(i => i.Key == l.Key && i.Delete));
                foreach (var person in input.Participants.Where(p => p.Id == 0 && !p.Delete))
                {
                    var email = PlannerApi.EmailAddress(person.Emailaddress);
                    if (!ev.Participants.Any(p => p.Emailaddress == email))
                        ev.Participants.Add(new PlannerParticipant { Id = ++ev.NextId, Key = ServerState.NewKey(), Name = PlannerApi.Required(person.Name, "Name", "Name_required"), Emailaddress = email, IsOrganizer = person.IsOrganizer, Invited = person.IsOrganizer });
                }
                foreach (var gone in ev.Participants.Where(p => input.Participants.Any(i => i.Id == p.Id && i.Delete)).ToList())
                {
                    Forget(ev, gone);
                }
                if (created)
                {
                    store.Events.Add(ev);
                    state.Mail(ev.Organizer.Emailaddress, "Your event: " + ev.Title, call.Base + "/organizer/" + ev.Organizer.OrganizerKey);
                }
                else if (input.SendUpdatesToParticipants && !save.AsDraft)
                {
                    MailParticipants(state, ev, p => p.Invited && !p.IsOrganizer, "Changed: " + ev.Title, p => ev.Organizer.Name + " has changed the event. " + call.Base + "/participant/" + p.Key);
                }
                if (save.SendInvitations && !save.AsDraft)
                {
                    MailParticipants(state, ev, p => !p.Invited, "Invitation: " + ev.Title, p => ev.Organizer.Name + " invites you to \"" + ev.Title + "\". " + call.Base + "/participant/" + p.Key);
                    ev.Participants.ForEach(p => p.Invited = true);
                    ev.InvitationsSent = true;
                    if (ev.AddToAddressbook && ev.Owner != null)
                        ev.Participants.Where(p => !p.IsOrganizer).ToList().ForEach(p => ev.Owner.AddContact(p.Name, p.Emailaddress));
                }
                return View(call, ev, true, ev.Participants.FirstOrDefault(p => p.IsOrganizer));
            });

            Api("DELETE", "event/{key}", (call, _) =>
            {
                store.Events.Remove(Organizer(call));
                return null;
            });

            Api("POST", "event/{key}/cancel", (call, cancel) =>
            {
                var ev = Organizer(call);
                ev.EventStatus = PlannerEventStore.Cancelled;
                MailParticipants(state, ev, p => p.Invited && !p.IsOrganizer, "Cancelled: " + ev.Title, p => ev.Organizer.Name + " has cancelled the event. " + cancel.Message);
                return Own(call);
            });

            Api("POST", "event/{key}/archive", (call, archive) =>
            {
                Participant(call).Archived = archive.Archive;
                return null;
            });

            Api("POST", "event/{key}/retreat", (call, retreat) =>
            {
                var viewer = Viewer(call);
                var me = !viewer.IsOrganizer && viewer.Participant != null ? viewer.Participant : throw new PlannerError(403, "Access_denied");
                Forget(viewer.Event, me);
                state.Mail(viewer.Event.Organizer.Emailaddress, "Retreated: " + viewer.Event.Title, me.Name + " no longer takes part. " + retreat.Text);
                return null;
            });

            // the answers of the caller's own participant (given in the event as sent)
            Api("POST", "event/{key}/availability", (call, answers) =>
            {
                var viewer = Viewer(call);
                var me = viewer.Participant ?? throw new PlannerError(403, "Access_denied");
                TakeAnswers(viewer.Event, answers.Event, me, me.Id);
                if (viewer.Event.SendNotifications && !me.IsOrganizer)
                    state.Mail(viewer.Event.Organizer.Emailaddress, "Availability: " + viewer.Event.Title, me.Name + " has given the availability.");
                return Own(call);
            });

            Api("POST", "event/{key}/availability/{id}", (call, answers) =>
            {
                var ev = Organizer(call);
                var id = int.Parse(call.Http.Request.RouteValues["id"].ToString());
                var participant = ev.Participants.FirstOrDefault(p => p.Id == id) ?? throw new PlannerError(404, "NoData");
                TakeAnswers(ev, answers.Event, participant, id);
                state.Mail(participant.Emailaddress, "Availability: " + ev.Title, ev.Organizer.Name + " has set your availability. " + call.Base + "/participant/" + participant.Key);
                return Own(call);
            });

            // a public visitor's answers (given as participant 0) under the name and address he gives
            Api("POST", "event/{key}/subscribe", (call, subscribe) =>
            {
                var ev = Viewer(call).Event;
                var name = PlannerApi.Required(subscribe.Name, "Name", "Name_required");
                var email = PlannerApi.EmailAddress(subscribe.EmailAddress);
                var me = ev.Participants.FirstOrDefault(p => p.Emailaddress == email);
                if (me == null)
                    ev.Participants.Add(me = new PlannerParticipant { Id = ++ev.NextId, Key = ServerState.NewKey(), Name = name, Emailaddress = email, Invited = true });
                TakeAnswers(ev, subscribe.Event, me, 0);
                state.Mail(email, "Subscribed: " + ev.Title, call.Base + "/participant/" + me.Key);
                return View(call, ev, false, me);
            });

            Api("POST", "event/{key}/reminder", (call, reminder) =>
            {
                var now = DateTime.Now;
                Participant(call).RemindAt = reminder.Type == 1 ? now.AddHours(1) : reminder.Type == 2 ? now.Date.AddHours(now.Hour < 19 ? 19 : 24 + 19) : now.Date.AddDays(1).AddHours(9);
                return null;
            });

            Api("POST", "event/{key}/like", (call, like) =>
            {
                var me = Participant(call);
                var location = Viewer(call).Event.Locations.FirstOrDefault(l => l.Key == like.LocationKey) ?? throw new PlannerError(404, "NoData");
                location.Responses.RemoveAll(r => r.ParticipantId == me.Id);
                if (like.Like)
                    location.Responses.Add(new PlannerPick { ParticipantId = me.Id });
                return null;
            });

            // chat: the organizer writes as his participant (or as 0 when he takes no part)
            Api("POST", "event/{key}/chat", (call, chat) =>
            {
                var viewer = Viewer(call);
                var writer = viewer.Participant?.Id ?? (viewer.IsOrganizer ? 0 : throw new PlannerError(403, "Access_denied"));
                var ev = viewer.Event;
                ev.Messages.Add(new PlannerMessage { Id = ++ev.NextId, Date = DateTime.Now, ParticipantId = writer, Body = PlannerApi.Required(chat.Body, "Body", "Message_required") });
                return Own(call);
            });

            Api("PUT", "event/{key}/chat", (call, chat) =>
            {
                var message = Message(Viewer(call), chat.Id, false);
                message.Body = PlannerApi.Required(chat.Body, "Body", "Message_required");
                message.Modified = true;
                return Own(call);
            });

            Api("POST", "event/{key}/chat/remove", (call, chat) =>
            {
                Message(Viewer(call), chat.Id, true).Deleted = true;
                return Own(call);
            });

            // Kind 1: final date(s) and location(s) (none: undone), 2: the same with a message, 3: the roster, 4: closed dates
            Api("POST", "event/{key}/finalize", (call, finalize) =>
            {
                var ev = Organizer(call);
                var input = finalize.Event ?? throw new PlannerError(400, "NoData");
                foreach (var date in ev.Dates)
                {
                    var sent = input.Dates.FirstOrDefault(d => d.Id == date.Id);
                    date.Picked = sent?.Picked == true;
                    if (finalize.Kind == 3)
                        date.Availabilities = (sent?.Availabilities ?? new List<PlannerPick>()).Where(a => ev.Participants.Any(p => p.Id == a.ParticipantId)).ToList();
                }
                ev.Locations.ForEach(l => l.Picked = input.Locations.Any(i => i.Key == l.Key && i.Picked));
                ev.EventStatus = finalize.Kind == 3 || ev.Dates.Any(d => d.Picked) ? PlannerEventStore.Completed : PlannerEventStore.Pending;
                if (finalize.Kind == 3)
                    MailParticipants(state, ev, p => p.Invited, "Roster: " + ev.Title, p => "You are on: " + string.Join(", ", ev.Dates.Where(d => d.Availabilities.Any(a => a.ParticipantId == p.Id)).Select(d => d.StartDateTime.ToString("yyyy-MM-dd HH:mm"))));
                else if (finalize.Kind != 4 && ev.EventStatus == PlannerEventStore.Completed)
                    MailParticipants(state, ev, p => p.Invited && !p.IsOrganizer, "Final date: " + ev.Title, p => string.Join(", ", ev.Dates.Where(d => d.Picked).Select(d => d.StartDateTime.ToString("yyyy-MM-dd HH:mm")))
                        + " " + string.Join(", ", ev.Locations.Where(l => l.Picked).Select(l => l.Name)) + " " + finalize.Message);
                return Own(call);
            });

            // Type 1: all participants, 2: those who responded, 3: those who didn't
            Api("POST", "event/{key}/message", (call, message) =>
            {
                var ev = Organizer(call);
                var text = PlannerApi.Required(message.Text, "Text", "Message_required");
                MailParticipants(state, ev, p => p.Invited && !p.IsOrganizer && (message.Type == 1 || p.HasResponded == (message.Type == 2)), "Message: " + ev.Title, p => text + " " + call.Base + "/participant/" + p.Key);
                return null;
            });
        }

        private static object Item(PlannerEvent ev, string organizerKey, string participantKey)
        {
            return new { ev.Title, OrganizerKey = organizerKey, ParticipantKey = participantKey, ev.EventStatus, ev.Created };
        }

        private static object Person(PlannerParticipant p, bool withKey)
        {
            return new { p.Id, Key = withKey ? p.Key : null, p.Name, p.Emailaddress, p.IsOrganizer, p.HasResponded };
        }

        // the event as the holder of a key sees it: only the organizer gets the organizer key; hidden participants stay hidden
        private static object View(PlannerCall call, PlannerEvent ev, bool organizer, PlannerParticipant me)
        {
            var organizerAsWriter = new PlannerParticipant { Name = ev.Organizer.Name, Emailaddress = ev.Organizer.Emailaddress, IsOrganizer = true };
            return new
            {
                ev.Title, ev.Description, ev.Category, ev.CategoryId, ev.EventType, ev.EventStatus,
                Organizer = new { ev.Organizer.Name, ev.Organizer.Emailaddress, OrganizerKey = organizer ? ev.Organizer.OrganizerKey : null, ParticipantKey = organizer ? me?.Key : null },
                Participant = me == null ? null : Person(me, true),
                Participants = ev.Participants.Where(p => organizer || !ev.HideParticipants || p == me || p.IsOrganizer).Select(p => Person(p, organizer || p == me)),
                ev.Dates, ev.Locations,
                Messages = ev.Messages.Select(m => new { m.Id, m.Date, Participant = Person(ev.Participants.FirstOrDefault(p => p.Id == m.ParticipantId) ?? organizerAsWriter, false), Body = m.Deleted ? "" : m.Body, m.Deleted, m.Modified }),
                ev.ImageKey, EventCover = ContentService.Covers.Where(c => c.Key == ev.ImageKey).Select(c => ContentService.Cover(call.Http, c)).FirstOrDefault(), OpenRegistrationLink = call.Base + "/public/" + ev.PublicKey, ev.DayParts, ev.Formal, ev.MaxPerDate, ev.MaxPerParticipant,
                ev.HideParticipants, ev.SendNotifications, ev.AddToAddressbook, ev.InvitationsSent,
                Archived = me?.Archived == true, IsOrganizer = organizer, IsParticipant = me != null,
                CanEditAvailability = ev.EventStatus != PlannerEventStore.Cancelled && (ev.EventStatus != PlannerEventStore.Completed || ev.EventType == PlannerEventStore.Registration),
            };
        }

        // the answers that the sent event holds for participant fromId become the participant's; a yes must fit the maxima
        private static void TakeAnswers(PlannerEvent ev, PlannerEvent sent, PlannerParticipant participant, int fromId)
        {
            var answers = ev.Dates.Select(d => (Date: d, Answer: sent?.Dates.FirstOrDefault(i => i.Id == d.Id)?.Responses.FirstOrDefault(r => r.ParticipantId == fromId)))
                .Where(a => a.Answer?.ScoreEnum > 0).ToList();
            var yes = answers.Where(a => a.Answer.ScoreEnum == PlannerEventStore.Yes).ToList();
            if (yes.Count > ev.MaxPerParticipant || yes.Any(a => a.Date.Responses.Count(r => r.ParticipantId != participant.Id && r.ScoreEnum == PlannerEventStore.Yes) >= ev.MaxPerDate))
                throw new PlannerError(400, "MaxParticipantSubscriptionsExceeded");
            ev.Dates.ForEach(d => d.Responses.RemoveAll(r => r.ParticipantId == participant.Id));
            answers.ForEach(a => a.Date.Responses.Add(new PlannerResponse { ParticipantId = participant.Id, ScoreEnum = a.Answer.ScoreEnum, Remark = a.Answer.Remark }));
            foreach (var location in ev.Locations)
            {
                location.Responses.RemoveAll(r => r.ParticipantId == participant.Id);
                if (sent?.Locations.Any(l => l.Key == location.Key && l.Responses.Any(r => r.ParticipantId == fromId)) == true)
                    location.Responses.Add(new PlannerPick { ParticipantId = participant.Id });
            }
            participant.HasResponded = true;
        }

        private static void Forget(PlannerEvent ev, PlannerParticipant participant)
        {
            ev.Participants.Remove(participant);
            ev.Dates.ForEach(d =>
            {
                d.Responses.RemoveAll(r => r.ParticipantId == participant.Id);
                d.Availabilities.RemoveAll(a => a.ParticipantId == participant.Id);
            });
            ev.Locations.ForEach(l => l.Responses.RemoveAll(r => r.ParticipantId == participant.Id));
        }

        // one's own message may be edited; the organizer may also remove another's
        private static PlannerMessage Message((PlannerEvent Event, bool IsOrganizer, PlannerParticipant Participant) viewer, int id, bool removing)
        {
            var message = viewer.Event.Messages.FirstOrDefault(m => m.Id == id && !m.Deleted) ?? throw new PlannerError(404, "NoData");
            var own = message.ParticipantId == (viewer.Participant?.Id ?? (viewer.IsOrganizer ? 0 : -1));
            return own || (removing && viewer.IsOrganizer) ? message : throw new PlannerError(403, "Access_denied");
        }

        private static void MailParticipants(ServerState state, PlannerEvent ev, Func<PlannerParticipant, bool> to, string subject, Func<PlannerParticipant, string> body)
        {
            foreach (var participant in ev.Participants.Where(to))
            {
                state.Mail(participant.Emailaddress, subject, body(participant));
            }
        }

        // the reminders that participants asked for ("remind me later") go out with the first call after their time
        private static void SendDueReminders(ServerState state, PlannerEventStore store, string server)
        {
            foreach (var ev in store.Events)
            {
                MailParticipants(state, ev, p => p.RemindAt <= DateTime.Now, "Reminder: " + ev.Title, p => "Please give your availability. " + server + "/participant/" + p.Key);
                ev.Participants.Where(p => p.RemindAt <= DateTime.Now).ToList().ForEach(p => p.RemindAt = null);
            }
        }
    }
}
