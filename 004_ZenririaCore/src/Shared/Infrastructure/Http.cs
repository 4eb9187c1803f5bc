// The maker's Shared HTTP layer (the Shared library isn't in the
// first commit). HttpHandler sends one request to the planner API with the app's public key (X-App-Key) and the
// stored user identifier (X-User-Identifier), and turns the error answers ({ key, param, action }) into the DTP
// exceptions; a failed transport stays an HttpRequestException. HttpService makes the JSON calls at PlannerApiUrl.
// The content-service client is in CS/ContentService.cs.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Shared.Core.Http.Handler
{
    public interface IHttpHandler
    {
        /// <summary>Sends the JSON body (or none) and returns the answer's body; throws the DTP exception of an error answer.
        /// The app key is the planner API's unless another (the content service's) is given.</summary>
        Task<string> SendAsync(HttpMethod method, string url, string json, string appKey = null);
    }
}

namespace Shared.Infrastructure.Http.Http.Handler
{
    using Shared.Core.Exceptions;
    using Shared.Core.Http.Handler;
    using Shared.Core.Interface;
    using Shared.IConfiguration;

    public class HttpHandler : IHttpHandler
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly IConfigurationService _configuration;
        private readonly ILocalSettingsService _settings;

        public HttpHandler(IConfigurationService configuration, ILocalSettingsService settings)
        {
            _configuration = configuration;
            _settings = settings;
        }

        private class Error
        {
            public string Key { get; set; }
            public string Param { get; set; }
            public string Action { get; set; }
        }

        public async Task<string> SendAsync(HttpMethod method, string url, string json, string appKey = null)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Add("X-App-Key", appKey ?? _configuration.PlannerApiPublicKey);
            request.Headers.Add("X-User-Identifier", _settings.GetString(LocalSettingsKeys.UserIdentifier) ?? "");
            if (json != null)
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            HttpResponseMessage response;
            try
            {
                response = await Client.SendAsync(request);
            }
            catch (TaskCanceledException e)
            {
                throw new HttpRequestException("the planner API did not answer", e);
            }
            var body = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
                return body;
            Error error = null;
            try
            {
                error = JsonConvert.DeserializeObject<Error>(body);
            }
            catch (JsonException)
            {
            }
            if (string.IsNullOrEmpty(error?.Key))
                throw new HttpRequestException($"the planner API answered {(int)response.StatusCode} {response.ReasonPhrase}");
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                throw new DTPUnauthorizedException(error.Key, error.Action);
            throw error.Param != null ? new DTPArgumentException(error.Param, error.Key) : new DTPException(error.Key);
        }
    }
}

namespace Shared.Infrastructure.Http.Http
{
    using Shared.Core.Http.Handler;
    using Shared.IConfiguration;

    public interface IHttpService
    {
        /// <summary>A call of the planner API: path under PlannerApiUrl, body sent as JSON, answer read as T.</summary>
        Task<T> Send<T>(HttpMethod method, string path, object body = null);
    }

    public class HttpService : IHttpService
    {
        private readonly IHttpHandler _handler;
        private readonly IConfigurationService _configuration;

        public HttpService(IHttpHandler handler, IConfigurationService configuration)
        {
            _handler = handler;
            _configuration = configuration;
        }

        public async Task<T> Send<T>(HttpMethod method, string path, object body = null)
        {
            var json = await _handler.SendAsync(method, _configuration.PlannerApiUrl + path, body == null ? null : JsonConvert.SerializeObject(body));
            return string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json);
        }
    }
}
