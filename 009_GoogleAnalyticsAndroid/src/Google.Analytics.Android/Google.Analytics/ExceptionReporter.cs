/*
 * Wraps the Java ExceptionReporter class for managed code. Managed code can construct it, read and
 * replace its exception parser, and forward uncaught exceptions to it, while Java can call back
 * into managed overrides of the same members. Calls from managed code to Java look up each JNI
 * method ID once and cache it in a static field, pack arguments into stack-allocated JValue
 * arrays, and invoke the Java method on Handle. Calls from Java to managed code enter through the
 * static n_ methods, which are reached through cached delegates named in each Register attribute;
 * they find the managed wrapper for the Java object and call the virtual member. ThresholdType and
 * ThresholdClass decide which dispatch route each outgoing call takes.
 */
using System;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='ExceptionReporter']"
	[Register ("com/google/analytics/tracking/android/ExceptionReporter", DoNotGenerateAcw=true)]
	public class ExceptionReporter : global::Java.Lang.Object, global::Java.Lang.Thread.IUncaughtExceptionHandler {
		/// <summary>
		/// Holds the JNI class handle once FindClass has filled it in. It is declared new so it
		/// hides the base class field of the same name, and this type keeps its own class.
		/// </summary>
		new internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass is passed the field by ref, so it can store the resolved class there
				// and reuse it on later reads.
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/ExceptionReporter", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the Java class whose own implementation is called nonvirtually when the managed
		/// object is a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each wrapper call compares this with GetType(). When they match, the object is a plain
		/// ExceptionReporter and the Java method is called virtually. For a managed subclass, this
		/// class's Java method is called nonvirtually, so the call does not loop back into the
		/// subclass override.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ExceptionReporter); }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java object that already exists; transfer says whether
		/// the wrapper takes over the given reference.
		/// </summary>
		protected ExceptionReporter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Caches the constructor ID; it is filled only on the path for a plain ExceptionReporter.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_analytics_tracking_android_Tracker_Lcom_google_analytics_tracking_android_ServiceManager_Ljava_lang_Thread_UncaughtExceptionHandler_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='ExceptionReporter']/constructor[@name='ExceptionReporter' and count(parameter)=4 and parameter[1][@type='com.google.analytics.tracking.android.Tracker'] and parameter[2][@type='com.google.analytics.tracking.android.ServiceManager'] and parameter[3][@type='java.lang.Thread.UncaughtExceptionHandler'] and parameter[4][@type='android.content.Context']]"
		[Register (".ctor", "(Lcom/google/analytics/tracking/android/Tracker;Lcom/google/analytics/tracking/android/ServiceManager;Ljava/lang/Thread$UncaughtExceptionHandler;Landroid/content/Context;)V", "")]
		public unsafe ExceptionReporter (global::Google.Analytics.Tracking.Tracker p0, global::Google.Analytics.Tracking.ServiceManager p1, global::Java.Lang.Thread.IUncaughtExceptionHandler p2, global::Android.Content.Context p3)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this wrapper, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates four JValue slots on the stack, one per constructor argument, in the
				// order of the JNI signature; they live only for this call.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// A managed subclass needs a Java object of its own type. Creation therefore goes
				// by the managed Type and the signature string instead of this class's cached
				// constructor ID.
				if (GetType () != typeof (ExceptionReporter)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/analytics/tracking/android/Tracker;Lcom/google/analytics/tracking/android/ServiceManager;Ljava/lang/Thread$UncaughtExceptionHandler;Landroid/content/Context;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor with the same arguments on the object that
					// StartCreateInstance allocated; the two calls must come in this order.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/analytics/tracking/android/Tracker;Lcom/google/analytics/tracking/android/ServiceManager;Ljava/lang/Thread$UncaughtExceptionHandler;Landroid/content/Context;)V", __args);
					return;
				}

				// Looks up the constructor ID on first use and reuses it for later instances.
				if (id_ctor_Lcom_google_analytics_tracking_android_Tracker_Lcom_google_analytics_tracking_android_ServiceManager_Ljava_lang_Thread_UncaughtExceptionHandler_Landroid_content_Context_ == IntPtr.Zero)
					id_ctor_Lcom_google_analytics_tracking_android_Tracker_Lcom_google_analytics_tracking_android_ServiceManager_Ljava_lang_Thread_UncaughtExceptionHandler_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/analytics/tracking/android/Tracker;Lcom/google/analytics/tracking/android/ServiceManager;Ljava/lang/Thread$UncaughtExceptionHandler;Landroid/content/Context;)V");
				// TransferLocalRef lets the wrapper take over the local reference returned by
				// StartCreateInstance instead of holding a borrowed one.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_analytics_tracking_android_Tracker_Lcom_google_analytics_tracking_android_ServiceManager_Ljava_lang_Thread_UncaughtExceptionHandler_Landroid_content_Context_, __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_analytics_tracking_android_Tracker_Lcom_google_analytics_tracking_android_ServiceManager_Ljava_lang_Thread_UncaughtExceptionHandler_Landroid_content_Context_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate Java uses to reach n_GetExceptionParser; it is created on first
		/// request and reused.
		/// </summary>
		static Delegate cb_getExceptionParser;
#pragma warning disable 0169
		static Delegate GetGetExceptionParserHandler ()
		{
			if (cb_getExceptionParser == null)
				cb_getExceptionParser = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExceptionParser);
			return cb_getExceptionParser;
		}

		/// <summary>
		/// Runs when Java calls getExceptionParser on an object bound to a managed instance. It
		/// looks up the managed wrapper without taking ownership of the borrowed this reference,
		/// then reads the virtual property so any override applies.
		/// </summary>
		static IntPtr n_GetExceptionParser (IntPtr jnienv, IntPtr native__this)
		{
			global::Google.Analytics.Tracking.ExceptionReporter __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.ExceptionReporter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local JNI reference to the managed result, so Java receives a
			// reference it can use after this method returns.
			return JNIEnv.ToLocalJniHandle (__this.ExceptionParser);
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the delegate Java uses to reach n_SetExceptionParser; it is created once and
		/// reused.
		/// </summary>
		static Delegate cb_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_;
#pragma warning disable 0169
		static Delegate GetSetExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_Handler ()
		{
			if (cb_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_ == null)
				cb_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_);
			return cb_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_;
		}

		/// <summary>
		/// Runs when Java calls setExceptionParser. It converts both the this reference and the
		/// parser argument into managed wrappers without taking ownership of either reference.
		/// </summary>
		static void n_SetExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_ (IntPtr jnienv, IntPtr native__this, IntPtr native_exceptionParser)
		{
			global::Google.Analytics.Tracking.ExceptionReporter __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.ExceptionReporter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Google.Analytics.Tracking.IExceptionParser exceptionParser = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.IExceptionParser> (native_exceptionParser, JniHandleOwnership.DoNotTransfer);
			// Assigns through the virtual property so a managed override sees the new parser.
			__this.ExceptionParser = exceptionParser;
		}
#pragma warning restore 0169

		static IntPtr id_getExceptionParser;
		static IntPtr id_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_;
		/// <summary>
		/// Reads and writes the parser held by the Java object. Each accessor resolves its method
		/// ID the first time it runs, and the getter wraps the returned Java object, taking over
		/// its local reference.
		/// </summary>
		public virtual unsafe global::Google.Analytics.Tracking.IExceptionParser ExceptionParser {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='ExceptionReporter']/method[@name='getExceptionParser' and count(parameter)=0]"
			[Register ("getExceptionParser", "()Lcom/google/analytics/tracking/android/ExceptionParser;", "GetGetExceptionParserHandler")]
			get {
				if (id_getExceptionParser == IntPtr.Zero)
					id_getExceptionParser = JNIEnv.GetMethodID (class_ref, "getExceptionParser", "()Lcom/google/analytics/tracking/android/ExceptionParser;");
				try {

					// The nonvirtual branch looks the method ID up on ThresholdClass on every call
					// instead of using the cached ID.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.IExceptionParser> (JNIEnv.CallObjectMethod (Handle, id_getExceptionParser), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.IExceptionParser> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getExceptionParser", "()Lcom/google/analytics/tracking/android/ExceptionParser;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='ExceptionReporter']/method[@name='setExceptionParser' and count(parameter)=1 and parameter[1][@type='com.google.analytics.tracking.android.ExceptionParser']]"
			[Register ("setExceptionParser", "(Lcom/google/analytics/tracking/android/ExceptionParser;)V", "GetSetExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_Handler")]
			set {
				if (id_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_ == IntPtr.Zero)
					id_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_ = JNIEnv.GetMethodID (class_ref, "setExceptionParser", "(Lcom/google/analytics/tracking/android/ExceptionParser;)V");
				try {
					// Creates one JValue slot holding the new parser, as setExceptionParser
					// expects.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// Uses the same dispatch choice as the getter, so a subclass override of the
					// setter does not re-enter itself through Java.
					if (GetType () == ThresholdType)
						JNIEnv.CallVoidMethod (Handle, id_setExceptionParser_Lcom_google_analytics_tracking_android_ExceptionParser_, __args);
					else
						JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setExceptionParser", "(Lcom/google/analytics/tracking/android/ExceptionParser;)V"), __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Holds the delegate Java uses to reach n_UncaughtException; it is created once and
		/// reused.
		/// </summary>
		static Delegate cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetUncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_Handler ()
		{
			if (cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ == null)
				cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_UncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_);
			return cb_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// Runs when Java reports an uncaught exception to a managed-bound reporter. It wraps the
		/// thread and the throwable as borrowed references before handing them on.
		/// </summary>
		static void n_UncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_t, IntPtr native_e)
		{
			global::Google.Analytics.Tracking.ExceptionReporter __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.ExceptionReporter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Thread t = global::Java.Lang.Object.GetObject<global::Java.Lang.Thread> (native_t, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Throwable e = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_e, JniHandleOwnership.DoNotTransfer);
			// Calling the virtual method lets a managed override handle the exception first; the
			// base implementation passes it back to Java.
			__this.UncaughtException (t, e);
		}
#pragma warning restore 0169

		static IntPtr id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='ExceptionReporter']/method[@name='uncaughtException' and count(parameter)=2 and parameter[1][@type='java.lang.Thread'] and parameter[2][@type='java.lang.Throwable']]"
		[Register ("uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V", "GetUncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_Handler")]
		public virtual unsafe void UncaughtException (global::Java.Lang.Thread t, global::Java.Lang.Throwable e)
		{
			// Caches the ID of uncaughtException on the first report so later reports skip the
			// lookup.
			if (id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V");
			try {
				// Creates two JValue slots, holding the thread and then the throwable, in the
				// order of the signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (t);
				__args [1] = new JValue (e);
				// A plain ExceptionReporter dispatches virtually; a subclass calls this class's
				// Java implementation nonvirtually.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_uncaughtException_Ljava_lang_Thread_Ljava_lang_Throwable_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "uncaughtException", "(Ljava/lang/Thread;Ljava/lang/Throwable;)V"), __args);
			} finally {
			}
		}

	}
}
