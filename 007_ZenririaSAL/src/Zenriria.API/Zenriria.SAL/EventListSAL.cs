/*
 * Read-only event list calls: GET /events returns the user's EventList, and GET
 * /events/occurrences returns the dated Occurrences. Both go through BaseSAL.GetRequest.
 */
namespace Zenriria.SAL {
    using System.Threading.Tasks;
    using Zenriria.Model;

    public class EventListSAL : BaseSAL {
        public EventListSAL(string publicKey, string language, string userToken) : base(publicKey, language, userToken) {
        }

        public async Task<EventList> GetEventList() {
            return await GetRequest<EventList>(_BaseURL + "/events");
        }

        public async Task<Occurrences> GetOccurances() {
            return await GetRequest<Occurrences>(_BaseURL + "/events/occurrences");
        }
    }
}
