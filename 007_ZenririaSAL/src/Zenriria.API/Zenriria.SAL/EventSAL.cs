/*
 * Event calls to the service, each a single request through the BaseSAL helpers to a path under
 * /event. GetEvent has three overloads, and all of them reduce their argument to an EventKeys pair
 * that is sent as the query string. The write calls post their command objects. Deleting an event
 * or a message is a DELETE with a body. Editing and finalizing return the updated EventDetail; the
 * other write calls return a BaseResult.
 */
namespace Zenriria.SAL {
    using System;
    using System.Threading.Tasks;
    using Zenriria.Core.Enumeration;
    using Zenriria.Model;

    public class EventSAL : BaseSAL {
        public EventSAL(string publicKey, string language, string userToken) : base(publicKey, language, userToken) {
        }

        public async Task<EventCategories> GetCategories(CategorySize size) {
            // The enum is appended by its member name through string concatenation, so renaming a
            // CategorySize member changes the value in the query.
            return await GetRequest<EventCategories>(_BaseURL + "/event/categories?size=" + size);
        }

        public async Task<EventDetail> GetEvent(EventKeys keys) {
            // Each key is URL-escaped, and a null key becomes an empty value: an OrganizerKey of
            // "a b" with no ParticipantKey gives organizerKey=a%20b&participantKey=.
            return await GetRequest<EventDetail>(string.Format("{0}/event?organizerKey={1}&participantKey={2}", _BaseURL,
                Uri.EscapeDataString(keys.OrganizerKey ?? ""), Uri.EscapeDataString(keys.ParticipantKey ?? "")));
        }

        public async Task<EventDetail> GetEvent(EventListItem item) {
            return await GetEvent(new EventKeys() { OrganizerKey = item.OrganizerKey, ParticipantKey = item.ParticipantKey });
        }

        public async Task<EventDetail> GetEvent(EventDetail detail) {
            // A missing Organizer or Participant yields a null key, which the EventKeys overload
            // sends as an empty parameter.
            return await GetEvent(new EventKeys() {
                OrganizerKey = detail.Organizer != null ? detail.Organizer.OrganizerKey : null,
                ParticipantKey = detail.Participant != null ? detail.Participant.Key : null,
            });
        }

        public async Task<EventDetail> EditEvent(EditEvent editEvent) {
            return await PostRequest<EventDetail, EditEvent>(_BaseURL + "/event", editEvent);
        }

        public async Task<BaseResult> SetAvailability(AvailabilityEdit availability) {
            return await PostRequest<BaseResult, AvailabilityEdit>(_BaseURL + "/event/availability", availability);
        }

        public async Task<EventDetail> SetEvent(SetEvent setEvent) {
            // Finalizing returns the updated EventDetail rather than only a status.
            return await PostRequest<EventDetail, SetEvent>(_BaseURL + "/event/finalize", setEvent);
        }

        public async Task<BaseResult> ArchiveEvent(ArchiveEvent archiveEvent) {
            return await PostRequest<BaseResult, ArchiveEvent>(_BaseURL + "/event/archive", archiveEvent);
        }

        public async Task<BaseResult> DeleteEvent(DeleteEvent deleteEvent) {
            return await DeleteRequest<BaseResult, DeleteEvent>(_BaseURL + "/event", deleteEvent);
        }

        public async Task<BaseResult> CancelEvent(CancelEvent cancelEvent) {
            return await PostRequest<BaseResult, CancelEvent>(_BaseURL + "/event/cancel", cancelEvent);
        }

        public async Task<BaseResult> ExtraMessage(ExtraMessage extraMessage) {
            return await PostRequest<BaseResult, ExtraMessage>(_BaseURL + "/event/extramessage", extraMessage);
        }

        public async Task<BaseResult> EditMessage(EditMessage message) {
            // EditMessage and DeleteMessage share this path and the EditMessage type; only the
            // HTTP verb differs.
            return await PostRequest<BaseResult, EditMessage>(_BaseURL + "/event/message", message);
        }

        public async Task<BaseResult> DeleteMessage(EditMessage message) {
            return await DeleteRequest<BaseResult, EditMessage>(_BaseURL + "/event/message", message);
        }

        public async Task<BaseResult> SetOpenRegistration(EnableOpenRegistration openRegistration) {
            return await PostRequest<BaseResult, EnableOpenRegistration>(_BaseURL + "/event/openregistration", openRegistration);
        }
    }
}
