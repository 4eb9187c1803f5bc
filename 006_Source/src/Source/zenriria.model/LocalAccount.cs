/*
 * Holds the access token of a locally stored account.
 */
namespace Zenriria.Model
{
	public class LocalAccount
	{
		public LocalAccount ()
		{ }

		public string AccessToken { get; set;}
	}
}
