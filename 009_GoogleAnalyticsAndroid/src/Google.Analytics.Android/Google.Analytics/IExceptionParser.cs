// Binding of the interface com.google.analytics.tracking.android.ExceptionParser, in the generator's style (missing from the first commit).
using System;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.analytics.tracking.android']/interface[@name='ExceptionParser']"
	[Register ("com/google/analytics/tracking/android/ExceptionParser", "", "Google.Analytics.Tracking.IExceptionParserInvoker")]
	public partial interface IExceptionParser : IJavaObject {
		/// <summary>
		/// Register ties this member to the Java method by name and JNI signature: a String and a
		/// Throwable in, a String out.
		/// </summary>
		[Register ("getDescription", "(Ljava/lang/String;Ljava/lang/Throwable;)Ljava/lang/String;", "")]
		string GetDescription (string p0, global::Java.Lang.Throwable p1);
	}

	/// <summary>
	/// The interface's Register attribute names this invoker, which the runtime uses when a Java
	/// object implementing the interface reaches managed code.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/analytics/tracking/android/ExceptionParser", DoNotGenerateAcw=true)]
	internal class IExceptionParserInvoker : global::Java.Lang.Object, IExceptionParser {
		/// <summary>
		/// Resolved once when the type is initialized, unlike the lazy class_ref in the class
		/// bindings.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/google/analytics/tracking/android/ExceptionParser");

		protected override IntPtr ThresholdClass {
			get { return java_class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IExceptionParserInvoker); }
		}

		public IExceptionParserInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// An instance field, so each invoker looks up the method id once, on its own first call to
		/// GetDescription.
		/// </summary>
		IntPtr id_getDescription_Ljava_lang_String_Ljava_lang_Throwable_;
		public unsafe string GetDescription (string p0, global::Java.Lang.Throwable p1)
		{
			if (id_getDescription_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_getDescription_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (java_class_ref, "getDescription", "(Ljava/lang/String;Ljava/lang/Throwable;)Ljava/lang/String;");
			// The managed string goes into a new Java string, and its local reference is deleted
			// after the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			// TransferLocalRef lets GetString free the returned Java string's local reference once
			// it has been read into a managed string.
			string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getDescription_Ljava_lang_String_Ljava_lang_Throwable_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}
	}
}
