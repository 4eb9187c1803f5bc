/*
 * Supplies the app's IEnvironment settings: back-end, website and social-login addresses, keys and
 * identifiers, language, and text substitution. When the ZENRIRIA_SERVER environment variable is
 * set, the API base, the website and the Drarofen API address are built from it instead of from
 * the fixed hosts.
 */
using System.Globalization;
using Zenriria.Core.Constants;
using Zenriria.Core.Enumeration;
using Zenriria.Model;

namespace Zenriria
{
    /// <summary>
    /// The settings of this app. With ZENRIRIA_SERVER set, the back-end addresses point at that server.
    /// </summary>
    public class Environment : IEnvironment
    {
        private const string WebsiteUrl = "https://scheduler.example";
        private const string SupportEmailAddress = "info@scheduler.example";

        private static string Server
        {
            // Trailing slashes are trimmed so the appended paths, which start with a slash, do not
            // double it; the variable is read on every access rather than cached.
            get { return System.Environment.GetEnvironmentVariable("ZENRIRIA_SERVER")?.TrimEnd('/'); }
        }

        private static string Website
        {
            get { return string.IsNullOrEmpty(Server) ? WebsiteUrl : Server; }
        }

        public ApplicationType GetApplicationType() { return ApplicationType.Default; }

        public string BaseUrl()
        {
            return string.IsNullOrEmpty(Server) ? "https://rest.scheduler.example/v1/api" : Server + "/v1/api";
        }

        /// <summary>
        /// The two-letter code of the current UI culture, for example en.
        /// </summary>
        public string GetLanguage() { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; }

        public string GetPublicKey() { return "android@scheduler.example"; }

        public string Filter(string value)
        {
            // Replaces three placeholders in a text; [website] always takes the fixed site, never
            // the Server override.
            return value == null ? null : value.Replace("[application]", "Zenriria").Replace("[website]", WebsiteUrl).Replace("[supportmail]", SupportEmailAddress);
        }

        /// <summary>
        /// Both social-login addresses follow the Server override through Website.
        /// </summary>
        public string GetFacebookLoginUrl() { return Website + "/account/social/login/facebook/android"; }

        public string GetGoogleLoginUrl() { return Website + "/account/social/login/google/android"; }

        public string GetTwitterUrl() { return "https://twitter.com/zenriria"; }

        public string GetFacebookUrl() { return "https://m.facebook.com/zenriria"; }

        public string GetSupportEmailAddress() { return SupportEmailAddress; }

        public string GetApplicationUrl() { return Website; }

        public string GetProjectSenderId() { return "<GCM_SENDER_ID>"; }

        public string GetAnalytics() { return "<GOOGLE_ANALYTICS_TRACKING_ID>"; }

        public string GetXamarinInsights() { return "<XAMARIN_INSIGHTS_API_KEY>"; }

        public DrarofenApplication GetDrarofenApplication()
        {
            // The API address ends in a slash in both branches.
            return new DrarofenApplication()
            {
                PublicKey = "android.zenriria",
                PrivateKey = "<DRAROFEN_PRIVATE_KEY>",
                ApiUrl = string.IsNullOrEmpty(Server) ? "https://drarofen.example/api/" : Server + "/drarofen/",
            };
        }

        public DeviceType GetDeviceType() { return DeviceType.Android; }
    }
}
