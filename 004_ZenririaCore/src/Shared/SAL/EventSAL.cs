// The maker's Shared SAL (the Shared library isn't in the first commit): the planner API v2 calls of the events. An
// event is reached by one of its keys (organizer, participant or public); the server acts in that key's role.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Shared.Infrastructure.Http.Http;
using Shared.Models.Event.Detail;
using Shared.Models.Event.List;
using Shared.SAL.Interface;

namespace Shared.SAL.Interface
{
    public interface IEventSAL
    {
        Task<Events> GetEvents();
        Task<EventDetail> GetEvent(string key);
        Task<EventDetail> SaveEvent(EventDetail eventDetail, bool asDraft, bool sendInvitations);
        Task DeleteEvent(string key);

        /// <summary>An action on the event of the key (cancel, availability, chat, finalize...): its answer is the event as the key sees it, or nothing.</summary>
        Task<EventDetail> Send(string key, string action, object body, bool put = false);
    }
}

namespace Shared.SAL.Event
{
    public class EventSAL : IEventSAL
    {
        private readonly IHttpService _http;

        public EventSAL(IHttpService http)
        {
            _http = http;
        }

        private static string Path(string key) => "event/" + Uri.EscapeDataString(key ?? "");

        public Task<Events> GetEvents() => _http.Send<Events>(HttpMethod.Get, "events");
        public Task<EventDetail> GetEvent(string key) => _http.Send<EventDetail>(HttpMethod.Get, Path(key));

        public Task<EventDetail> SaveEvent(EventDetail eventDetail, bool asDraft, bool sendInvitations) =>
            _http.Send<EventDetail>(HttpMethod.Post, "event", new { Event = eventDetail, AsDraft = asDraft, SendInvitations = sendInvitations });

        public Task DeleteEvent(string key) => _http.Send<object>(HttpMethod.Delete, Path(key));

        public Task<EventDetail> Send(string key, string action, object body, bool put = false) =>
            _http.Send<EventDetail>(put ? HttpMethod.Put : HttpMethod.Post, Path(key) + "/" + action, body);
    }
}
