// The maker's Shared.CS content-service client (the Shared library isn't in the first commit): GraphQL queries at the
// brand's ContentServiceGraphQLUrl (the venue search) and REST calls under its ContentServiceUrl (venue suggestions,
// event categories, covers), sent with the brand's content-service public key through the same HTTP handler.
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Core.Exceptions;
using Shared.Core.Http.Handler;
using Shared.IConfiguration;
using Shared.Models.Event.Category;
using Shared.Models.Event.Cover;
using Shared.Models.Locations;

namespace Shared.CS.SAL.Interface
{
    /// <summary>
    /// Used for the venue search. The query and its variables go out together as one JSON body.
    /// </summary>
    public interface IGraphQLClient
    {
        /// <summary>The data of the query's answer; an answer with errors throws a DTPException with the first message.</summary>
        Task<JObject> Query(string query, object variables);
    }

    /// <summary>
    /// Search goes through GraphQL and Suggestions through a REST GET.
    /// </summary>
    public interface ILocationSAL
    {
        Task<IEnumerable<Venue>> Search(string term, Location near);
        Task<IEnumerable<Venue>> Suggestions(string category, Location near);
    }

    public interface IContentSAL
    {
        Task<IEnumerable<EventCategory>> GetCategories(string language);
        Task<IEnumerable<EventCover>> GetCovers(string category);
    }
}

namespace Shared.CS.SAL
{
    using Shared.CS.SAL.Interface;

    public class GraphQLClient : IGraphQLClient
    {
        private readonly IHttpHandler _handler;
        private readonly IConfigurationService _configuration;

        public GraphQLClient(IHttpHandler handler, IConfigurationService configuration)
        {
            _handler = handler;
            _configuration = configuration;
        }

        public async Task<JObject> Query(string query, object variables)
        {
            // The anonymous object serializes as a body with query and variables properties and is
            // posted with the content-service public key. JObject.Parse throws if the answer is
            // not a JSON object.
            var answer = JObject.Parse(await _handler.SendAsync(HttpMethod.Post, _configuration.ContentServiceGraphQLUrl,
                JsonConvert.SerializeObject(new { query, variables }), _configuration.ContentServicePublicKey));
            // Only a non-empty errors array throws, and only its first message is kept, becoming
            // the exception's translation key. An empty array falls through to the data.
            if (answer["errors"] is JArray errors && errors.Count > 0)
                throw new DTPException((string)errors[0]["message"]);
            // With no data property the indexer gives null, and the cast keeps it null.
            return (JObject)answer["data"];
        }
    }

    internal static class ContentRest
    {
        /// <summary>
        /// The path is appended to ContentServiceUrl by plain concatenation. No body is sent, and
        /// the answer is deserialized straight into T.
        /// </summary>
        public static async Task<T> Get<T>(IHttpHandler handler, IConfigurationService configuration, string path) =>
            JsonConvert.DeserializeObject<T>(await handler.SendAsync(HttpMethod.Get, configuration.ContentServiceUrl + path, null, configuration.ContentServicePublicKey));

        /// <summary>
        /// Gives an empty string when the location, its coordinate or either value is missing.
        /// Otherwise invariant formatting keeps the decimal point, so 52.37 and 4.89 give
        /// "&amp;lat=52.37&amp;lng=4.89". Its leading ampersand needs an earlier query parameter.
        /// </summary>
        public static string Position(Location near) => near?.Coordinate?.Latitude == null || near.Coordinate.Longitude == null ? "" :
            string.Format(CultureInfo.InvariantCulture, "&lat={0}&lng={1}", near.Coordinate.Latitude, near.Coordinate.Longitude);
    }

    public class LocationSAL : ILocationSAL
    {
        /// <summary>
        /// Only term is required (String!). Search sends null lat, lng and country when it has no
        /// position.
        /// </summary>
        private const string VenuesQuery = "query Venues($term: String!, $lat: Float, $lng: Float, $country: String) { venues(term: $term, lat: $lat, lng: $lng, country: $country) "
            + "{ name address description openingHours geocode { lat lng } images { templateUrl } } }";

        private readonly IGraphQLClient _graphQLClient;
        private readonly IHttpHandler _handler;
        private readonly IConfigurationService _configuration;

        public LocationSAL(IGraphQLClient graphQLClient, IHttpHandler handler, IConfigurationService configuration)
        {
            _graphQLClient = graphQLClient;
            _handler = handler;
            _configuration = configuration;
        }

        public async Task<IEnumerable<Venue>> Search(string term, Location near)
        {
            // The anonymous member names must match the $term, $lat, $lng and $country variables
            // of the query.
            var data = await _graphQLClient.Query(VenuesQuery, new { term, lat = near?.Coordinate?.Latitude, lng = near?.Coordinate?.Longitude, country = near?.CountryCode });
            return data["venues"].ToObject<List<Venue>>();
        }

        /// <summary>
        /// A null category or country becomes an empty value, and both are escaped. Category "bar"
        /// near 52.1, 4.3 in NL yields
        /// "venues/suggestions?category=bar&amp;lat=52.1&amp;lng=4.3&amp;country=NL".
        /// </summary>
        public Task<IEnumerable<Venue>> Suggestions(string category, Location near) =>
            ContentRest.Get<IEnumerable<Venue>>(_handler, _configuration, "venues/suggestions?category=" + System.Uri.EscapeDataString(category ?? "")
                + ContentRest.Position(near) + "&country=" + System.Uri.EscapeDataString(near?.CountryCode ?? ""));
    }

    public class ContentSAL : IContentSAL
    {
        private readonly IHttpHandler _handler;
        private readonly IConfigurationService _configuration;

        public ContentSAL(IHttpHandler handler, IConfigurationService configuration)
        {
            _handler = handler;
            _configuration = configuration;
        }

        /// <summary>
        /// Unlike the other calls, language is not coalesced, and Uri.EscapeDataString throws
        /// ArgumentNullException on null. EventCategoryBL passes the current UI culture's
        /// two-letter name.
        /// </summary>
        public Task<IEnumerable<EventCategory>> GetCategories(string language) =>
            ContentRest.Get<IEnumerable<EventCategory>>(_handler, _configuration, "categories?language=" + System.Uri.EscapeDataString(language));

        /// <summary>
        /// A null category still sends "category=" with an empty value.
        /// </summary>
        public Task<IEnumerable<EventCover>> GetCovers(string category) =>
            ContentRest.Get<IEnumerable<EventCover>>(_handler, _configuration, "covers?category=" + System.Uri.EscapeDataString(category ?? ""));
    }
}
