/*
 * Extension helpers: Unix timestamp conversion in both directions, Base64 of UTF-8 text, and an
 * HMAC-SHA512 signature in Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Zenriria.Drarofen
{
	public static class DrarofenExtensions
	{
		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static double ConvertToUnixTimestamp(this DateTime date)
		{
			// Converts to UTC first and then floors, so 1.7 seconds after the epoch gives 1 and
			// half a second before it gives -1.
			return Math.Floor((date.ToUniversalTime() - Epoch).TotalSeconds);
		}

		public static DateTime TimeStampToDateTime(this double timestamp)
		{
			// Returns local time, so a round trip through ConvertToUnixTimestamp keeps the instant
			// to the whole second but not the original DateTimeKind.
			return Epoch.AddSeconds(timestamp).ToLocalTime();
		}

		public static string EncodeToBase64(this string value)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		}

		/// <summary>
		/// The HMAC of the data with the key, in base 64; the service signs with HS512.
		/// </summary>
		public static string Hash(this string data, string key, string algorithm)
		{
			// Any other algorithm name throws NotSupportedException, including "hs512" in lower
			// case.
			if (algorithm != "HS512")
			{
				throw new NotSupportedException(algorithm);
			}
			// The key and the data are both UTF-8 encoded, and the 64-byte MAC becomes an
			// 88-character Base64 string.
			return Convert.ToBase64String(HMACSHA512.HashData(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(data)));
		}
	}
}
