/*
 * Sends authenticated JSON requests to a REST API and unwraps each response from an ApiResult<T>
 * envelope. Each public request method builds an HttpWebRequest through CreateRequest, writes a
 * JSON body for the POST-with-data and DELETE variants, and hands it to Request<T>. Request<T>
 * reads the response and turns a server error message into a ZenririaException. If that message is
 * "AuthorizationTokenInvalid" and the call was not already forced, the method calls itself once
 * with forceGetToken true, so AuthorisationSAL.GetToken is asked for a fresh token. Other failures
 * are reported to Insights and replaced by an exception with the generic code.
 */
namespace Zenriria.SAL {
    using System;
    using System.IO;
    using System.Net;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Runtime.Serialization.Json;
    using Zenriria.Model;
    using Zenriria.Core;
    using Zenriria.Core.Enumeration;
    using Xamarin;

    public class BaseSAL {
        protected string PublicKey { get; set; }
        protected string Language { get; set; }
        protected string UserToken { get; set; }
        protected AuthorisationSAL AuthenticationSAL { get; set; }
        /// <summary>
        /// Uses the environment's BaseUrl when BaseModel.Environment exists and returns a non-null
        /// value, otherwise the fixed fallback; it is evaluated once per instance.
        /// </summary>
        protected readonly string _BaseURL = BaseModel.Environment?.BaseUrl() ?? "https://rest.scheduler.example/v1/api";

        public BaseSAL(string publicKey, string language, string userToken) {
            this.PublicKey = publicKey;
            this.Language = language;
			// Each instance owns its own AuthorisationSAL, and every request gets its token
			// through it.
			this.AuthenticationSAL = new AuthorisationSAL ();
            this.UserToken = userToken;
        }

        /// <summary>
        /// The token is awaited before any header is set, and forceGetToken is passed straight to
        /// GetToken, which is how the retry paths obtain a new token.
        /// </summary>
        public async Task<WebRequest> CreateRequest(string link, string method = "GET", bool forceGetToken = false)
        {
            var request = (HttpWebRequest)WebRequest.Create(link);
            // When GetToken yields null, the AUTH_TOKEN header is left out and the request is
            // still sent.
            Model.Token token = await AuthenticationSAL.GetToken(forceGetToken);

            //SERVER
            request.Headers.Add(HttpRequestHeader.AcceptLanguage, this.Language);
            //ENVIRONMENT
            request.Headers.Add("ENV_KEY", PublicKey);
            //USER
            if (this.UserToken != null) {
                // Only a null user token skips this header; an empty string is still sent.
                request.Headers.Add("USR_KEY", this.UserToken);
            }
            //Authorization
            if (token != null) {
                request.Headers.Add("AUTH_TOKEN", token.Value);
            }
            request.Method = method;
            //GENERAL
            request.ContentType = "application/json";
            // The JSON content type is set for every method, GET included.
            return request;
        }

        /// <summary>
        /// Sends a POST with no body, so ContentLength and the request stream are never touched.
        /// </summary>
        public async Task<T> PostRequest<T>(string link, bool forceGetToken = false) where T : new()
        {
            bool authenticationTokenInvalid = false;
            T result;
			try {
				WebRequest req = await CreateRequest (link, "POST", forceGetToken);
				HttpWebRequest request = (HttpWebRequest)req;

                result = await Request<T>(request);
                return result;
			}
			catch (Zenriria.Core.ZenririaException ex) {
				// A forced call never retries, so at most two attempts are made; a second token
				// failure is rethrown to the caller.
				if (ex.ErrorMessage == "AuthorizationTokenInvalid" && !forceGetToken) {
					authenticationTokenInvalid = true;
				} else {
					throw ex;
				}
			}
			catch (Exception ex) {
                // Reached mainly by failures in CreateRequest, because Request<T> already wraps
                // its own errors as ZenririaException.
                Insights.Report(ex);
				throw new ZenririaException () { Code = ZenririaExceptionCode.generic };
			}

			if (authenticationTokenInvalid) {
				return await PostRequest<T> (link, true);
			}

			result = new T ();

            return result;
        }

        public async Task<T> PostRequest<T, D>(string link, D data, bool forceGetToken = false) where T : new()
        {

            bool authenticationTokenInvalid = false;
            T result;

            try
            {
                //Data aanmaken
                MemoryStream mem = new MemoryStream();
                // The payload is serialized with the declared type D, not the runtime type of
                // data.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(D));
                serializer.WriteObject(mem, data);
                mem.Position = 0;
                byte[] messageBytes = mem.ToArray();

                WebRequest req = await CreateRequest(link, "POST", forceGetToken);
                HttpWebRequest request = (HttpWebRequest)req;

                //Serialize
                if (messageBytes.Length > 0)
                {
                    //load the stream into the request
                    request.ContentLength = messageBytes.Length;
                    // ContentLength has to be set before GetRequestStream, and disposing the
                    // writer closes the request stream before Request<T> asks for the response.
                    using (BinaryWriter requestWriter = new BinaryWriter(request.GetRequestStream()))
                    {
                        requestWriter.Write(messageBytes);
                        requestWriter.Flush();
                    }
                }

                result = await Request<T>(request);
                return result;
            }
            catch (Zenriria.Core.ZenririaException ex)
            {
                //Last chance to correct item
                if(ex.ErrorMessage == "AuthorizationTokenInvalid" && !forceGetToken)
                {
                    authenticationTokenInvalid = true;
                } else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                Insights.Report(ex);
                throw new ZenririaException() { Code = ZenririaExceptionCode.generic };
            }

			if (authenticationTokenInvalid) {
				// The retry serializes data again and builds a new request, since a request whose
				// stream was written cannot be sent twice.
				return await PostRequest<T,D> (link, data, true);
			}

			result = new T ();

            return result;
        }

		/// <summary>
		/// Works like the POST with a body, but uses the DELETE verb and still sends the JSON
		/// payload.
		/// </summary>
		public async Task<T> DeleteRequest<T, D>(string link, D data, bool forceGetToken = false) where T : new()
		{
			bool authenticationTokenInvalid = false;
			T result;

			try
			{
				//Data aanmaken
				MemoryStream mem = new MemoryStream();
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(D));
				serializer.WriteObject(mem, data);
				mem.Position = 0;
				byte[] messageBytes = mem.ToArray();

				WebRequest req = await CreateRequest(link, "DELETE", forceGetToken);
				HttpWebRequest request = (HttpWebRequest)req;

				//Serialize
				if (messageBytes.Length > 0)
				{
					//load the stream into the request
					request.ContentLength = messageBytes.Length;
					using (BinaryWriter requestWriter = new BinaryWriter(request.GetRequestStream()))
					{
						requestWriter.Write(messageBytes);
						requestWriter.Flush();
					}
				}

				result = await Request<T>(request);
				return result;
			}
			catch (Zenriria.Core.ZenririaException ex)
			{
				//Last chance to correct item
				if(ex.ErrorMessage == "AuthorizationTokenInvalid" && !forceGetToken)
				{
					authenticationTokenInvalid = true;
				} else
				{
					throw ex;
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				throw new ZenririaException() { Code = ZenririaExceptionCode.generic };
			}

			if (authenticationTokenInvalid) {
                return await DeleteRequest<T,D> (link, data, true);
			}

			result = new T ();

			return result;
		}

        /// <summary>
        /// Unlike the POST and DELETE methods, this has no catch-all, so an exception from
        /// CreateRequest reaches the caller unwrapped.
        /// </summary>
        public async Task<T> GetRequest<T>(string link, bool forceGetToken = false) where T : new()
        {
            bool authenticationTokenInvalid = false;

            try
            {
                WebRequest req = await CreateRequest(link, "GET", forceGetToken);
                HttpWebRequest request = (HttpWebRequest)req;

                return await Request<T>(request);
            }
            catch (Zenriria.Core.ZenririaException ex)
            {
                if (ex.ErrorMessage == "AuthorizationTokenInvalid" && !forceGetToken)
                {
                    authenticationTokenInvalid = true;
                } else
                {
                    //gooi weg
                    throw ex;
                }
            }

            if (authenticationTokenInvalid)
            {
                // Same single retry rule as the POST methods: the forced call rethrows any further
                // ZenririaException.
                return await GetRequest<T>(link, true);
            }

            throw new ZenririaException() { ErrorMessage = "AuthorizationTokenInvalid" };
        }

        //Build request
        public async Task<T> Request<T>(WebRequest request) where T : new()
        {
            try
            {
                // Writes the full URL and start and end markers to the console, for tracing only.
                Console.WriteLine(request.RequestUri.AbsoluteUri);
                Console.WriteLine(string.Format("{0} - {1} - {2}", "start request ", "", ""));
                using (WebResponse response = await request.GetResponseAsync())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // The whole body is parsed as an ApiResult<T> envelope, read from the
                    // underlying stream rather than through the StreamReader.
                    ApiResult<T> mod = (ApiResult<T>)new DataContractJsonSerializer(typeof(ApiResult<T>)).ReadObject(reader.BaseStream);

                    if (mod == null)
                    {
						// A null envelope gives "parseError", which is never retried.
						throw new ZenririaException() { ErrorMessage = "parseError" };
                    } else if (!string.IsNullOrEmpty(mod.ErrorMessage))
                    {
						// Any non-empty server message becomes the exception message; callers
						// compare it with "AuthorizationTokenInvalid" to decide on a retry.
						throw new ZenririaException() { ErrorMessage = mod.ErrorMessage };
                    }
                
                    Console.WriteLine(string.Format("{0} - {1} - {2}", "end request ", "", ""));
                    // Returns the envelope's Result as is, which may be null or default when the
                    // server sent none.
                    return mod.Result;
                }
            }
            catch (Core.ZenririaException ex)
            {
                // Rethrown here so the catch-all below does not replace the message the callers'
                // retry check depends on.
                throw ex;
            }
            catch (System.Security.SecurityException ex)
            {
                Insights.Report(ex);
                throw new ZenririaException() { Code = ZenririaExceptionCode.generic };
            }
            catch (System.Runtime.Serialization.SerializationException ex)
            {
                Insights.Report(ex);
                throw new ZenririaException() { Code = ZenririaExceptionCode.generic };
            }
            catch (System.Net.WebException ex)
            {
                // HttpWebRequest raises WebException for HTTP error statuses too, so an error body
                // is not parsed; the error response is disposed and a generic-code exception is
                // thrown instead.
                ex.Response?.Dispose();
                Insights.Report(ex);
                throw new ZenririaException() { Code = ZenririaExceptionCode.generic };
            }
            catch (Exception ex)
            {
                Insights.Report(ex);
                throw new ZenririaException() { Code = ZenririaExceptionCode.generic };
            }
        }
    }
}
