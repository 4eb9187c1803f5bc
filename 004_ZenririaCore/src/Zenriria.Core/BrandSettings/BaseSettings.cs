/*
 * Supplies brand configuration for IConfigurationService as expression-bodied properties, so every
 * value is recomputed on each read. Most members are virtual, so brand subclasses override only
 * what differs. Several values branch on DeviceInfo.Platform, giving one string on iOS and another
 * on every other platform. Url and both content service URLs read the ZENRIRIA_SERVER environment
 * variable on each access. Non-virtual URLs such as PlannerApiUrl, the social login URLs and
 * PlusPageUrl are built from overridable members, so overriding Url or WebsiteUrl changes them
 * too.
 */
namespace Zenriria.Core.BrandSettings {
    using Shared.IConfiguration;
    using System.Collections.Generic;
    using Xamarin.Essentials;

    /// <summary>
    /// Holds no state; every member is computed from constants, the environment or DeviceInfo.
    /// </summary>
    public class BaseSettings : IConfigurationService {
        public virtual string Name => "Zenriria";
        /// <summary>
        /// Only an unset variable (null) falls back to the default host; any value that is set is
        /// used as it is.
        /// </summary>
        public virtual string Url => System.Environment.GetEnvironmentVariable("ZENRIRIA_SERVER") ?? "https://planner.example";
        /// <summary>
        /// For a Url of H this yields H/api/v2/, so a Url that ends in a slash would give a double
        /// slash.
        /// </summary>
        public string PlannerApiUrl => $"{this.Url}/api/v2/";
        /// <summary>
        /// Any platform that is not iOS, not only Android, takes the second value; the keys below
        /// and DeviceType split the same way.
        /// </summary>
        public virtual string PlannerApiPublicKey => DeviceInfo.Platform == DevicePlatform.iOS ? "iphone@planner.example" : "android@planner.example";
        public virtual string PlannerApiPrivateKey => DeviceInfo.Platform == DevicePlatform.iOS ? "<PLANNER_API_PRIVATE_KEY_IOS>" : "<PLANNER_API_PRIVATE_KEY_ANDROID>";
        public virtual string PlannerApiEnvironmentKey => DeviceInfo.Platform == DevicePlatform.iOS ? "<PLANNER_API_ENVIRONMENT_KEY_IOS>" : "<PLANNER_API_ENVIRONMENT_KEY_ANDROID>";

        /*================================CONTENT=SERVICE=================================*/

        public virtual string ContentServiceGraphQLUrl => (System.Environment.GetEnvironmentVariable("ZENRIRIA_SERVER") ?? "https://re.planner.example") + "/graph";
        /// <summary>
        /// Shares ZENRIRIA_SERVER with Url, so setting it moves the planner API and both content
        /// service endpoints to one host; when it is unset, the fallback host differs from Url's.
        /// </summary>
        public virtual string ContentServiceUrl => (System.Environment.GetEnvironmentVariable("ZENRIRIA_SERVER") ?? "https://re.planner.example") + "/sgg/v2/api/";
        public virtual string ContentServicePublicKey => "planner.example";
        public virtual string ContentServicePrivateKey => "<CONTENT_SERVICE_PRIVATE_KEY>";

        /*================================LANGUAGE================================*/

        public virtual List<string> GetLanguages => new List<string>() {"nl", "en"};

        /*================================SOCIAL LOGIN================================*/

        public virtual int DeviceType => DeviceInfo.Platform == DevicePlatform.iOS ? 1700 : 1701;

        /// <summary>
        /// Path segment for the social login URLs: a Url of H gives
        /// H/account/social/login/facebook/ios on iOS and .../android elsewhere.
        /// </summary>
        private string DescriptionPlatform => DeviceInfo.Platform == DevicePlatform.iOS ? "ios" : "android";
        public string FacebookLoginUrl => $"{Url}/account/social/login/facebook/{DescriptionPlatform}";
        public string GoogleLoginUrl => $"{Url}/account/social/login/google/{DescriptionPlatform}";

        /*================================COLORS================================*/

        public string PrimaryColor => "#179fe8";
        /// <summary>
        /// Not virtual, so subclasses cannot override the colors; InterActionMessageType.Info and
        /// EventMessageType.Info use the same color code as PrimaryColor.
        /// </summary>
        public string SecondaryColor => "#47d074";

        /*================================SIGN UP================================*/

        public virtual string WebsiteUrl => "https://planner.example";
        public virtual string SupportMail => "info@planner.example";
        public virtual string ForgotPasswordUrl => "https://planner.example/account/nieuwwachtwoordinstellen";

        /*================================MORE================================*/
        public string PlusPageUrl => $"{WebsiteUrl}/appplus";
        public virtual string FacebookPageUrl => "https://m.facebook.com/plannerapp";

        public virtual string TwitterPageUrl => "https://twitter.com/plannerapp";

        public virtual string AppStoreUrl => "https://itunes.apple.com/nl/app/plannerapp/id<APP_STORE_ID>?mt=8";
        public virtual string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.example.plannerapp";
        public virtual string PrivacyStatement => "https://planner.example/algemeen/privacy";
        public virtual string TermsOfUse => "https://planner.example/algemeen/tos";
        public virtual string HelpDeskUrlAndroid => "https://support.planner.example/category/20-android-app";
        public virtual string HelpDeskUrliOS => "https://support.planner.example/category/19-ios-app";

		public virtual bool HasAccountType => true;

		public virtual string DeleteAccount => "https://planner.example/account/login";

		/*================================ADS================================*/
		
		public virtual string AndroidAdUnitEventTop => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_ANDROID/PLANNER_APP_ANDROID_EVENT_TOP";
        /// <summary>
        /// The ad unit paths do not branch on platform; each platform has its own property, so
        /// callers must pick the Android or iOS one.
        /// </summary>
        public virtual string AndroidAdUnitEventMid => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_ANDROID/PLANNER_APP_ANDROID_EVENTS_MID";
        public virtual string AndroidAdUnitAvailabilityTop => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_ANDROID/PLANNER_APP_ANDROID_AVAILABILITY_TOP";
        public virtual string IOSAdUnitEventTop => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_IOS/PLANNER_APP_IOS_EVENT_TOP";
        public virtual string IOSAdUnitEventMid => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_IOS/PLANNER_APP_IOS_EVENTS_MID";
        public virtual string IOSAdUnitAvailabilityTop => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_IOS/PLANNER_APP_IOS_AVAILABILITY_TOP";

        /// <summary>
        /// A second set of ad paths; AndroidAd_EVENT_MID and AndroidAdUnitEventMid hold different
        /// strings, so the two sets are not interchangeable.
        /// </summary>
        public virtual string AndroidAd_EVENT_MID => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_ANDROID/PLANNER_APP_ANDROID_EVENT_MID";
        public virtual string AndroidAd_EVENT_DOWN => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_ANDROID/PLANNER_APP_ANDROID_EVENT_DOWN";
        public virtual string IOSAd_EVENT_MID => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_IOS/PLANNER_APP_IOS_EVENT_MID";
        public virtual string IOSAd_EVENT_DOWN => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/PLANNER_APP_IOS/PLANNER_APP_IOS_EVENT_DOWN";
    }
}
