/*
 * Location search: a GET to /location/search with the query and type URL-escaped and null values
 * sent as empty, with the response decoded into a list of LocationItem.
 */
namespace Zenriria.SAL {
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenriria.Model;

    public class LocationSAL : BaseSAL {
        public LocationSAL(string publicKey, string language, string userToken) : base(publicKey, language, userToken) {
        }

        public async Task<List<LocationItem>> Search(string query, string type) {
            // Escaping keeps each parameter intact: the query "café & bar" is sent as
            // caf%C3%A9%20%26%20bar, so its ampersand cannot split the query string.
            return await GetRequest<List<LocationItem>>(string.Format("{0}/location/search?query={1}&type={2}", _BaseURL,
                Uri.EscapeDataString(query ?? ""), Uri.EscapeDataString(type ?? "")));
        }
    }
}
