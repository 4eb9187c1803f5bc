// Binding of com.google.analytics.tracking.android.EasyTracker, in the generator's style (missing from the first commit).
using System;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='EasyTracker']"
	[Register ("com/google/analytics/tracking/android/EasyTracker", DoNotGenerateAcw=true)]
	public class EasyTracker : global::Google.Analytics.Tracking.Tracker {
		/// <summary>
		/// Hides Tracker's field with new, so this class caches its own Java class reference.
		/// FindClass fills the field on first use through the ref argument.
		/// </summary>
		new internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/EasyTracker", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark where the bound Java type ends. The method bodies
		/// compare the runtime type against ThresholdType to choose between a virtual and a
		/// non-virtual call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (EasyTracker); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; the transfer value says who owns
		/// the handle.
		/// </summary>
		protected EasyTracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The method id is cached in this static after the first lookup, which is made against
		/// class_ref.
		/// </summary>
		static IntPtr id_getInstance_Landroid_content_Context_;
		[Register ("getInstance", "(Landroid/content/Context;)Lcom/google/analytics/tracking/android/EasyTracker;", "")]
		public static unsafe global::Google.Analytics.Tracking.EasyTracker GetInstance (global::Android.Content.Context ctx)
		{
			if (id_getInstance_Landroid_content_Context_ == IntPtr.Zero)
				id_getInstance_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "(Landroid/content/Context;)Lcom/google/analytics/tracking/android/EasyTracker;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (ctx);
				// Takes ownership of the returned local reference and returns the managed peer of
				// whatever object the Java getInstance returns.
				return global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.EasyTracker> (JNIEnv.CallStaticObjectMethod (class_ref, id_getInstance_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id_activityStart_Landroid_app_Activity_;
		[Register ("activityStart", "(Landroid/app/Activity;)V", "")]
		public virtual unsafe void ActivityStart (global::Android.App.Activity activity)
		{
			// The id is resolved only on the first call; later calls reuse the cached value.
			if (id_activityStart_Landroid_app_Activity_ == IntPtr.Zero)
				id_activityStart_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "activityStart", "(Landroid/app/Activity;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (activity);
				// An object that is exactly an EasyTracker gets a normal virtual call. A managed
				// subclass gets the non-virtual call, which runs the Java activityStart itself so
				// that an override calling base does not dispatch back into that override.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_activityStart_Landroid_app_Activity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "activityStart", "(Landroid/app/Activity;)V"), __args);
			} finally {
			}
		}

		static IntPtr id_activityStop_Landroid_app_Activity_;
		[Register ("activityStop", "(Landroid/app/Activity;)V", "")]
		public virtual unsafe void ActivityStop (global::Android.App.Activity activity)
		{
			if (id_activityStop_Landroid_app_Activity_ == IntPtr.Zero)
				id_activityStop_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "activityStop", "(Landroid/app/Activity;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (activity);
				// Same dispatch choice as ActivityStart, applied to activityStop.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_activityStop_Landroid_app_Activity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "activityStop", "(Landroid/app/Activity;)V"), __args);
			} finally {
			}
		}
	}
}
