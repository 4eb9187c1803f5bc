// The maker's Shared.BL event jobs (the Shared library isn't in the first commit) over the planner API: the list of
// the user's events in the chosen sort, and each event by its key with what its organizer, participants and public
// visitors do to it. The organizer acts by the organizer key; anyone else by his participant key or the public one.
using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.BL.Interfaces;
using Shared.Core.Interface;
using Shared.Models.Enums;
using Shared.Models.Enums.Sort;
using Shared.Models.Event.Detail;
using Shared.Models.Event.List;
using Shared.Models.Event.Location;
using Shared.SAL.Interface;

namespace Shared.BL.Implementation
{
    public class EventsBL : IEventsBL
    {
        private readonly IEventSAL _eventSAL;
        private readonly ILocalSettingsService _settings;

        public EventsBL(IEventSAL eventSAL, ILocalSettingsService settings)
        {
            _eventSAL = eventSAL;
            _settings = settings;
        }

        public async Task<Events> GetEvents()
        {
            var events = await _eventSAL.GetEvents();
            events.Sort(Enum.TryParse<EventsSort>(_settings.GetString(LocalSettingsKeys.EventsSort), out var sort) ? sort : default);
            return events;
        }
    }

    public class EventBL : IEventBL
    {
        private readonly IEventSAL _eventSAL;
        private readonly IAccountBL _accountBL;

        public EventBL(IEventSAL eventSAL, IAccountBL accountBL)
        {
            _eventSAL = eventSAL;
            _accountBL = accountBL;
        }

        // the key the holder of this event acts by; a public event's is the end of its registration link
        private static string Key(EventDetail e) =>
            e.IsOrganizer ? e.Organizer.OrganizerKey : e.Participant?.Key ?? e.OpenRegistrationLink?.Split('/').Last();

        // the answers point at their participants, and the event's participant is the one in its list
        private static async Task<EventDetail> Load(Task<EventDetail> call)
        {
            var e = await call;
            e.Participant = e.Participants.FirstOrDefault(p => p.Id == e.Participant?.Id) ?? e.Participant;
            foreach (var response in e.Dates.SelectMany(d => d.Responses))
                response.Participant = e.Participants.FirstOrDefault(p => p.Id == response.ParticipantId);
            return e;
        }

        private Task<EventDetail> Do(EventDetail e, string action, object body, bool put = false) => Load(_eventSAL.Send(Key(e), action, body, put));

        /// <summary>A new event of one date, organized by the signed-in user (if any).</summary>
        public async Task<EventDetail> CreateEventTemplate()
        {
            var user = _accountBL.HasIdentifier() ? await _accountBL.GetUser() : null;
            return new EventDetail
            {
                IsCreating = true,
                IsOrganizer = true,
                EventType = EventType.Date,
                Organizer = new Organizer { Name = user?.Name, Emailaddress = user?.MainEmailAddress },
            };
        }

        /// <summary>The event as its organizer sees it; a draft is still being created (its wizard goes on to the invitations).</summary>
        public async Task<EventDetail> GetOrganizerEvent(string organizerKey)
        {
            var e = await Load(_eventSAL.GetEvent(organizerKey));
            e.IsCreating = e.IsConcept;
            return e;
        }
        public Task<EventDetail> GetParticipantEvent(string participantKey) => Load(_eventSAL.GetEvent(participantKey));
        public Task<EventDetail> GetPublicEvent(string key) => Load(_eventSAL.GetEvent(key));
        public Task<EventDetail> SaveEvent(EventDetail eventDetail, bool asDraft, bool sendInvitations) => Load(_eventSAL.SaveEvent(eventDetail, asDraft, sendInvitations));
        public Task DeleteEvent(EventDetail eventDetail) => _eventSAL.DeleteEvent(eventDetail.Organizer.OrganizerKey);
        public Task<EventDetail> CancelEvent(EventDetail eventDetail, string message) => Do(eventDetail, "cancel", new { Message = message });
        public Task ArchiveEvent(EventDetail eventDetail, bool archive) => _eventSAL.Send(Key(eventDetail), "archive", new { Archive = archive });
        public Task EndParticipation(EventDetail eventDetail, string reason) => _eventSAL.Send(Key(eventDetail), "retreat", new { Text = reason });
        public Task<EventDetail> SetAvailability(EventDetail eventDetail) => Do(eventDetail, "availability", new { Event = eventDetail });

        public Task<EventDetail> SetParticipantAvailabilityByOrganizer(EventDetail eventDetail, EventParticipant participant) =>
            Do(eventDetail, "availability/" + participant.Id, new { Event = eventDetail });

        public Task SetAvailabilityReminder(EventDetail eventDetail, AvailabilityReminderType reminderType) =>
            _eventSAL.Send(Key(eventDetail), "reminder", new { Type = reminderType });

        public Task<EventDetail> SubscribeToEvent(EventDetail eventDetail, string name, string email) =>
            Do(eventDetail, "subscribe", new { Event = eventDetail, Name = name, EmailAddress = email });

        public Task LikeLocation(EventDetail eventDetail, EventLocation location, bool like) =>
            _eventSAL.Send(Key(eventDetail), "like", new { LocationKey = location.Key, Like = like });

        public Task<EventDetail> NewChatMessage(EventDetail eventDetail, string body) => Do(eventDetail, "chat", new { Body = body });
        public Task<EventDetail> EditChatMessage(EventDetail eventDetail, EventMessage message) => Do(eventDetail, "chat", new { message.Id, message.Body }, true);
        public Task<EventDetail> DeleteChatMessage(EventDetail eventDetail, EventMessage message) => Do(eventDetail, "chat/remove", new { message.Id });

        // Kind 1: the picked dates and locations (none: undone), 2: the same with a message, 3: the roster, 4: closed registration dates
        private Task<EventDetail> Finalize(EventDetail e, int kind, string message = null) => Do(e, "finalize", new { Event = e, Kind = kind, Message = message });

        public Task<EventDetail> FinalizeEvent(EventDetail eventDetail) => Finalize(eventDetail, 1);
        public Task<EventDetail> FinalizeSingleEvent(EventDetail eventDetail, string message, bool sendToAll) => Finalize(eventDetail, 2, message);
        public Task<EventDetail> FinalizeRosterEvent(EventDetail eventDetail) => Finalize(eventDetail, 3);
        public Task<EventDetail> FinalizeRegistrationEvent(EventDetail eventDetail) => Finalize(eventDetail, 4);

        public Task SendExtraMessageToParticipants(EventDetail eventDetail, string text, MessageToParticipantsType type) =>
            _eventSAL.Send(Key(eventDetail), "message", new { Text = text, Type = type });
    }
}
