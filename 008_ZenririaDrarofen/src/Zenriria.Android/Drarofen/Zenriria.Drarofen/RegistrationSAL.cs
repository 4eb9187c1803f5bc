/*
 * Calls the registration API over HTTP. Each public call builds a fresh HttpClient whose AUTH
 * header carries a token built from the header, the claim set and the application's private key.
 * It then sends a GET or a JSON POST to ApiUrl plus a relative path, reads the reply as
 * ApiResult<T> and returns only its Data.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Zenriria.Core;
using Zenriria.Model;
using Xamarin;

namespace Zenriria.Drarofen
{
	public class RegistrationSAL
	{
		public RegistrationSAL()
		{

		}

		/// <summary>
		/// A null or empty Action posts to "registration/set"; an Action of "x" posts to
		/// "registration/action/x" instead.
		/// </summary>
		public async Task<string> Register(DrarofenApplication application, RequestClaimSet claimset, RequestHeader header, RegistrationData registrationData)
		{
			var apiMethod = "registration/set";
			if (!string.IsNullOrEmpty(registrationData.Action))
			{
				apiMethod = $"registration/action/{registrationData.Action}";
			}

			var httpClient = CreateRequestHttpClient(application, claimset, header);
			return await PostRequest<string, RegistrationData>(registrationData, application, httpClient, apiMethod);
		}

		public async Task<IpInformation> LocationInformation(DrarofenApplication application, RequestClaimSet claimset, RequestHeader header)
		{
			var httpClient = CreateRequestHttpClient(application, claimset, header);
			return await Request<IpInformation>(application, httpClient, "registration/location");
		}

		/// <summary>
		/// Joins three dot-separated parts: the Base64 header, the Base64 claim set, and Hash of
		/// that encoded claim set using PrivateKey and the header's Algorithm.
		/// </summary>
		public string GetToken(DrarofenApplication application, RequestClaimSet claimset, RequestHeader header)
		{
			var serializedHeader = JsonSerializer.Serialize(header).EncodeToBase64();
			var serializedClaimSet = JsonSerializer.Serialize(claimset).EncodeToBase64();

			var hash = serializedClaimSet.Hash(application.PrivateKey, header.Algorithm);
			return $"{serializedHeader}.{serializedClaimSet}.{hash}";
		}

		/// <summary>
		/// The token is computed once here, so later changes to claimset do not reach this client's
		/// AUTH header.
		/// </summary>
		public HttpClient CreateRequestHttpClient(DrarofenApplication application, RequestClaimSet claimset, RequestHeader header)
		{
			var httpClient = new HttpClient();
			httpClient.DefaultRequestHeaders.Accept.Clear();

			httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
			httpClient.DefaultRequestHeaders.Add("AUTH", GetToken(application, claimset, header));
			return httpClient;
		}

		/// <summary>
		/// ApiUrl and extra are joined with no separator, so "base/" plus "registration/set" gives
		/// "base/registration/set". A non-success status, or any exception reported through
		/// Insights, yields default(T).
		/// </summary>
		public async Task<T> PostRequest<T, D>(D data, DrarofenApplication application, HttpClient httpClient, string extra)
		{
			try
			{
				var stringContent = new StringContent(JsonSerializer.Serialize(data), Encoding.UTF8, "application/json");
				var url = $"{application.ApiUrl}{extra}";
				var response = await httpClient.PostAsync(url, stringContent);

				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					return JsonSerializer.Deserialize<ApiResult<T>>(stream).Data;
				}
			}
			catch (Exception e)
			{
				Insights.Report(e);
			}

			return default(T);
		}

		/// <summary>
		/// Uses the same URL joining and failure handling as PostRequest, but sends a GET with no
		/// body.
		/// </summary>
		public async Task<T> Request<T>(DrarofenApplication application, HttpClient httpClient, string extra)
		{
			try
			{
				var url = $"{application.ApiUrl}{extra}";
				var response = await httpClient.GetAsync(url);

				if (response.IsSuccessStatusCode)
				{
					var stream = await response.Content.ReadAsStreamAsync();
					return JsonSerializer.Deserialize<ApiResult<T>>(stream).Data;
				}
			}
			catch (Exception e)
			{
				Insights.Report(e);
			}

			return default(T);
		}
	}
}
