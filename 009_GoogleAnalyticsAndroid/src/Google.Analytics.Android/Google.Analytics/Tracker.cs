// Binding of com.google.analytics.tracking.android.Tracker, in the generator's style (missing from the first commit).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='Tracker']"
	[Register ("com/google/analytics/tracking/android/Tracker", DoNotGenerateAcw=true)]
	public class Tracker : global::Java.Lang.Object {
		/// <summary>
		/// Hides the inherited field with new. FindClass stores the Java class reference here on
		/// the first access through class_ref and returns the cached value afterwards.
		/// </summary>
		new internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/Tracker", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Virtual: EasyTracker overrides it, so an EasyTracker instance also matches its own
		/// ThresholdType and takes the plain virtual branch in Get, Set and Send.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Tracker); }
		}

		protected Tracker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached method id for get, resolved against the Tracker class on the first call.
		/// </summary>
		static IntPtr id_get_Ljava_lang_String_;
		[Register ("get", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public virtual unsafe string Get (string key)
		{
			if (id_get_Ljava_lang_String_ == IntPtr.Zero)
				id_get_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "get", "(Ljava/lang/String;)Ljava/lang/String;");
			// The key becomes a Java string whose local reference is freed in finally, even when
			// the call throws.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_key);
				// When the runtime type matches exactly, no managed override can be in the way, so
				// a virtual call is used. Otherwise the non-virtual call runs the Java method
				// looked up on ThresholdClass directly.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_get_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		static IntPtr id_set_Ljava_lang_String_Ljava_lang_String_;
		[Register ("set", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public virtual unsafe void Set (string key, string value)
		{
			if (id_set_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_set_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set", "(Ljava/lang/String;Ljava/lang/String;)V");
			// Both Java strings are created before the try, and the finally deletes both local
			// references.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_key);
				__args [1] = new JValue (native_value);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_set_Ljava_lang_String_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(Ljava/lang/String;Ljava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static IntPtr id_send_Ljava_util_Map_;
		[Register ("send", "(Ljava/util/Map;)V", "")]
		public virtual unsafe void Send (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			if (id_send_Ljava_util_Map_ == IntPtr.Zero)
				id_send_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "send", "(Ljava/util/Map;)V");
			// Gets a local JNI reference for the dictionary as a java.util.Map, which the finally
			// deletes after send returns.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_send_Ljava_util_Map_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "send", "(Ljava/util/Map;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}
