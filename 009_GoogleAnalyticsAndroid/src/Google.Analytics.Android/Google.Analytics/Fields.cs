using System;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']"
	[Register ("com/google/analytics/tracking/android/Fields", DoNotGenerateAcw=true)]
	public sealed class Fields : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ANDROID_APP_UID']"
		[Register ("ANDROID_APP_UID")]
		public const string AndroidAppUid = (string) "AppUID";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ANONYMIZE_IP']"
		[Register ("ANONYMIZE_IP")]
		public const string AnonymizeIp = (string) "&aip";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='APP_ID']"
		[Register ("APP_ID")]
		public const string AppId = (string) "&aid";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='APP_INSTALLER_ID']"
		[Register ("APP_INSTALLER_ID")]
		public const string AppInstallerId = (string) "&aiid";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='APP_NAME']"
		[Register ("APP_NAME")]
		public const string AppName = (string) "&an";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='APP_VERSION']"
		[Register ("APP_VERSION")]
		public const string AppVersion = (string) "&av";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CAMPAIGN_CONTENT']"
		[Register ("CAMPAIGN_CONTENT")]
		public const string CampaignContent = (string) "&cc";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CAMPAIGN_ID']"
		[Register ("CAMPAIGN_ID")]
		public const string CampaignId = (string) "&ci";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CAMPAIGN_KEYWORD']"
		[Register ("CAMPAIGN_KEYWORD")]
		public const string CampaignKeyword = (string) "&ck";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CAMPAIGN_MEDIUM']"
		[Register ("CAMPAIGN_MEDIUM")]
		public const string CampaignMedium = (string) "&cm";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CAMPAIGN_NAME']"
		[Register ("CAMPAIGN_NAME")]
		public const string CampaignName = (string) "&cn";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CAMPAIGN_SOURCE']"
		[Register ("CAMPAIGN_SOURCE")]
		public const string CampaignSource = (string) "&cs";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CLIENT_ID']"
		[Register ("CLIENT_ID")]
		public const string ClientId = (string) "&cid";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='CURRENCY_CODE']"
		[Register ("CURRENCY_CODE")]
		public const string CurrencyCode = (string) "&cu";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='DESCRIPTION']"
		[Register ("DESCRIPTION")]
		public const string Description = (string) "&cd";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ENCODING']"
		[Register ("ENCODING")]
		public const string Encoding = (string) "&de";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='EVENT_ACTION']"
		[Register ("EVENT_ACTION")]
		public const string EventAction = (string) "&ea";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='EVENT_CATEGORY']"
		[Register ("EVENT_CATEGORY")]
		public const string EventCategory = (string) "&ec";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='EVENT_LABEL']"
		[Register ("EVENT_LABEL")]
		public const string EventLabel = (string) "&el";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='EVENT_VALUE']"
		[Register ("EVENT_VALUE")]
		public const string EventValue = (string) "&ev";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='EX_DESCRIPTION']"
		[Register ("EX_DESCRIPTION")]
		public const string ExDescription = (string) "&exd";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='EX_FATAL']"
		[Register ("EX_FATAL")]
		public const string ExFatal = (string) "&exf";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='FLASH_VERSION']"
		[Register ("FLASH_VERSION")]
		public const string FlashVersion = (string) "&fl";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='HIT_TYPE']"
		[Register ("HIT_TYPE")]
		public const string HitType = (string) "&t";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='HOSTNAME']"
		[Register ("HOSTNAME")]
		public const string Hostname = (string) "&dh";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ITEM_CATEGORY']"
		[Register ("ITEM_CATEGORY")]
		public const string ItemCategory = (string) "&iv";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ITEM_NAME']"
		[Register ("ITEM_NAME")]
		public const string ItemName = (string) "&in";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ITEM_PRICE']"
		[Register ("ITEM_PRICE")]
		public const string ItemPrice = (string) "&ip";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ITEM_QUANTITY']"
		[Register ("ITEM_QUANTITY")]
		public const string ItemQuantity = (string) "&iq";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='ITEM_SKU']"
		[Register ("ITEM_SKU")]
		public const string ItemSku = (string) "&ic";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='JAVA_ENABLED']"
		[Register ("JAVA_ENABLED")]
		public const string JavaEnabled = (string) "&je";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='LANGUAGE']"
		[Register ("LANGUAGE")]
		public const string Language = (string) "&ul";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='LOCATION']"
		[Register ("LOCATION")]
		public const string Location = (string) "&dl";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='NON_INTERACTION']"
		[Register ("NON_INTERACTION")]
		public const string NonInteraction = (string) "&ni";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='PAGE']"
		[Register ("PAGE")]
		public const string Page = (string) "&dp";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='REFERRER']"
		[Register ("REFERRER")]
		public const string Referrer = (string) "&dr";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SAMPLE_RATE']"
		[Register ("SAMPLE_RATE")]
		public const string SampleRate = (string) "&sf";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SCREEN_COLORS']"
		[Register ("SCREEN_COLORS")]
		public const string ScreenColors = (string) "&sd";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SCREEN_NAME']"
		[Register ("SCREEN_NAME")]
		public const string ScreenName = (string) "&cd";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SCREEN_RESOLUTION']"
		[Register ("SCREEN_RESOLUTION")]
		public const string ScreenResolution = (string) "&sr";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SESSION_CONTROL']"
		[Register ("SESSION_CONTROL")]
		public const string SessionControl = (string) "&sc";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SOCIAL_ACTION']"
		[Register ("SOCIAL_ACTION")]
		public const string SocialAction = (string) "&sa";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SOCIAL_NETWORK']"
		[Register ("SOCIAL_NETWORK")]
		public const string SocialNetwork = (string) "&sn";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='SOCIAL_TARGET']"
		[Register ("SOCIAL_TARGET")]
		public const string SocialTarget = (string) "&st";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TIMING_CATEGORY']"
		[Register ("TIMING_CATEGORY")]
		public const string TimingCategory = (string) "&utc";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TIMING_LABEL']"
		[Register ("TIMING_LABEL")]
		public const string TimingLabel = (string) "&utl";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TIMING_VALUE']"
		[Register ("TIMING_VALUE")]
		public const string TimingValue = (string) "&utt";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TIMING_VAR']"
		[Register ("TIMING_VAR")]
		public const string TimingVar = (string) "&utv";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TITLE']"
		[Register ("TITLE")]
		public const string Title = (string) "&dt";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TRACKING_ID']"
		[Register ("TRACKING_ID")]
		public const string TrackingId = (string) "&tid";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TRANSACTION_AFFILIATION']"
		[Register ("TRANSACTION_AFFILIATION")]
		public const string TransactionAffiliation = (string) "&ta";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TRANSACTION_ID']"
		[Register ("TRANSACTION_ID")]
		public const string TransactionId = (string) "&ti";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TRANSACTION_REVENUE']"
		[Register ("TRANSACTION_REVENUE")]
		public const string TransactionRevenue = (string) "&tr";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TRANSACTION_SHIPPING']"
		[Register ("TRANSACTION_SHIPPING")]
		public const string TransactionShipping = (string) "&ts";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='TRANSACTION_TAX']"
		[Register ("TRANSACTION_TAX")]
		public const string TransactionTax = (string) "&tt";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='USE_SECURE']"
		[Register ("USE_SECURE")]
		public const string UseSecure = (string) "useSecure";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/field[@name='VIEWPORT_SIZE']"
		[Register ("VIEWPORT_SIZE")]
		public const string ViewportSize = (string) "&vp";
		new internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/Fields", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Fields); }
		}

		internal Fields (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_contentGroup_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/method[@name='contentGroup' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("contentGroup", "(I)Ljava/lang/String;", "")]
		public static unsafe string ContentGroup (int index)
		{
			if (id_contentGroup_I == IntPtr.Zero)
				id_contentGroup_I = JNIEnv.GetStaticMethodID (class_ref, "contentGroup", "(I)Ljava/lang/String;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (index);
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_contentGroup_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_customDimension_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/method[@name='customDimension' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("customDimension", "(I)Ljava/lang/String;", "")]
		public static unsafe string CustomDimension (int index)
		{
			if (id_customDimension_I == IntPtr.Zero)
				id_customDimension_I = JNIEnv.GetStaticMethodID (class_ref, "customDimension", "(I)Ljava/lang/String;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (index);
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_customDimension_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_customMetric_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Fields']/method[@name='customMetric' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("customMetric", "(I)Ljava/lang/String;", "")]
		public static unsafe string CustomMetric (int index)
		{
			if (id_customMetric_I == IntPtr.Zero)
				id_customMetric_I = JNIEnv.GetStaticMethodID (class_ref, "customMetric", "(I)Ljava/lang/String;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (index);
			return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_customMetric_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
