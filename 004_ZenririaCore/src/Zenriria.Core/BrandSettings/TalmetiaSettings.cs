/*
 * Brand variant of BaseSettings that overrides every virtual member with its own name, hosts,
 * keys, store and help links, ad paths, language list and DeviceType values, and turns
 * HasAccountType off. Non-virtual members are inherited: PlannerApiUrl, the social login URLs and
 * PlusPageUrl follow the overridden Url and WebsiteUrl, and the colors stay those of the base.
 */
namespace Zenriria.Core.BrandSettings {
	using System.Collections.Generic;
	using Xamarin.Essentials;

	public class TalmetiaSettings : BaseSettings {
		/// <summary>
		/// Five languages with en first, whereas the base lists nl before en; a new list is built
		/// on every read, so changes made to a returned list do not persist.
		/// </summary>
		public override List<string> GetLanguages => new List<string>() { "en", "nl", "de", "fr", "es" };
		/// <summary>
		/// StringExtensions.ReplaceStringValue uses this value for both [application] and
		/// [CFBundleDisplayName], so localized texts show it.
		/// </summary>
		public override string Name => "Talmetia.com";
		/// <summary>
		/// A fixed host, so ZENRIRIA_SERVER no longer affects Url. Because the content service URLs
		/// are fixed too, no URL of this brand reads that variable.
		/// </summary>
		public override string Url => "https://scheduler.example";
		/// <summary>
		/// Keeps the base split between iOS and everything else, so every non-iOS platform gets the
		/// android key.
		/// </summary>
		public override string PlannerApiPublicKey => DeviceInfo.Platform == DevicePlatform.iOS ? "iphone@scheduler.example" : "android@scheduler.example";
		public override string PlannerApiPrivateKey => DeviceInfo.Platform == DevicePlatform.iOS ? "<SCHEDULER_API_PRIVATE_KEY_IOS>" : "<SCHEDULER_API_PRIVATE_KEY_ANDROID>";
		public override string PlannerApiEnvironmentKey => DeviceInfo.Platform == DevicePlatform.iOS ? "<SCHEDULER_API_ENVIRONMENT_KEY_IOS>" : "<SCHEDULER_API_ENVIRONMENT_KEY_ANDROID>";

		/*================================SIGN UP================================*/

		public override string WebsiteUrl => "https://scheduler.example";
		/// <summary>
		/// Fills the [supportmail] placeholder in localized texts.
		/// </summary>
		public override string SupportMail => "info@scheduler.example";
		public override string ForgotPasswordUrl => "https://scheduler.example/account/setnewpassword";

		/*================================MORE================================*/

		public override string FacebookPageUrl => "https://www.facebook.com/schedulerapp";
		public override string TwitterPageUrl => "https://twitter.com/schedulerapp_info";

		public override string AppStoreUrl => "https://itunes.apple.com/nl/app/schedulerapp/id<SCHEDULER_APP_STORE_ID>?mt=8";
		public override string PlayStoreUrl => "https://play.google.com/store/apps/details?id=com.example.schedulerapp";
		public override string HelpDeskUrlAndroid => "https://support.scheduler.example/category/285-android";
		public override string HelpDeskUrliOS => "https://support.scheduler.example/category/284-ios";
		public override string PrivacyStatement => "https://scheduler.example/info/privacy";
		public override string TermsOfUse => "https://scheduler.example/info/tos";

		/*================================ADS================================*/

		public override string AndroidAdUnitEventTop => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/SCHEDULER_APP_ANDROID/SCHEDULER_APP_ANDROID_EVENT_TOP";
		/// <summary>
		/// These Mid and AvailabilityTop paths have one network segment, while the other ad paths
		/// in both classes have two comma-separated ones.
		/// </summary>
		public override string AndroidAdUnitEventMid => "/<AD_NETWORK_ID>/SCHEDULER_APP_ANDROID/SCHEDULER_APP_ANDROID_EVENTS_MID";
		public override string AndroidAdUnitAvailabilityTop => "/<AD_NETWORK_ID>/SCHEDULER_APP_ANDROID/SCHEDULER_APP_ANDROID_AVAILABILITY_TOP";
		public override string IOSAdUnitEventTop => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/SCHEDULER_APP_IOS/SCHEDULER_APP_IOS_EVENT_TOP";
		public override string IOSAdUnitEventMid => "/<AD_NETWORK_ID>/SCHEDULER_APP_IOS/SCHEDULER_APP_IOS_EVENTS_MID";
		public override string IOSAdUnitAvailabilityTop => "/<AD_NETWORK_ID>/SCHEDULER_APP_IOS/SCHEDULER_APP_IOS_AVAILABILITY_TOP";

		/*================================CONTENT=SERVICE=================================*/

		public override string ContentServiceGraphQLUrl => "https://re.scheduler.example/graph";
		/// <summary>
		/// Both content service URLs are fixed strings, whereas the base versions read
		/// ZENRIRIA_SERVER.
		/// </summary>
		public override string ContentServiceUrl => "https://re.scheduler.example/sgg/v2/api/";
		public override string ContentServicePublicKey => "apps.scheduler.example";
		public override string ContentServicePrivateKey => "<SCHEDULER_CONTENT_SERVICE_PRIVATE_KEY>";

		/*================================ACCOUNT=================================*/
		public override bool HasAccountType => false;

		/*================================SOCIAL LOGIN================================*/
		public override int DeviceType => DeviceInfo.Platform == DevicePlatform.iOS ? 1702 : 1703;

		/*================================ADS================================*/

		public override string AndroidAd_EVENT_MID => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/SCHEDULER_APP_ANDROID/SCHEDULER_APP_ANDROID_EVENT_MID";
		public override string AndroidAd_EVENT_DOWN => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/SCHEDULER_APP_ANDROID/SCHEDULER_APP_ANDROID_EVENT_DOWN";
		public override string IOSAd_EVENT_MID => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/SCHEDULER_APP_IOS/SCHEDULER_APP_IOS_EVENT_MID";
		public override string IOSAd_EVENT_DOWN => "/<AD_NETWORK_ID>,<AD_CHILD_NETWORK_ID>/SCHEDULER_APP_IOS/SCHEDULER_APP_IOS_EVENT_DOWN";
		public override string DeleteAccount => "https://scheduler.example/account/login";
	}
}
