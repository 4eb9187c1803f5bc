/*
 * Binds the Java GAServiceManager so managed code can get its shared instance and drive local
 * dispatch: sending pending hits now, forcing local dispatch, and setting the dispatch period in
 * seconds. Each override caches its JNI method ID on first use and calls the Java method on
 * Handle. It calls virtually for a plain GAServiceManager and nonvirtually on ThresholdClass for a
 * managed subclass, so a subclass override does not re-enter itself. When Java calls these methods
 * on a managed subclass, the call comes back through the static n_ callbacks, which look up the
 * managed object and invoke the override. The three dispatch methods carry Obsolete marks that
 * only warn.
 */
using System;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='GAServiceManager']"
	[Register ("com/google/analytics/tracking/android/GAServiceManager", DoNotGenerateAcw=true)]
	public class GAServiceManager : global::Google.Analytics.Tracking.ServiceManager {
		/// <summary>
		/// Holds this type's own cached class handle; the new modifier hides the one inherited from
		/// ServiceManager.
		/// </summary>
		new internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/GAServiceManager", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each call compares this with GetType() to choose virtual or nonvirtual dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (GAServiceManager); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether the wrapper takes over
		/// the reference.
		/// </summary>
		protected GAServiceManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_getInstance;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='GAServiceManager']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Google.Analytics.Tracking.GAServiceManager Instance {
			[Register ("getInstance", "()Lcom/google/analytics/tracking/android/GAServiceManager;", "GetGetInstanceHandler")]
			get {
				// Resolves the static getInstance ID once and reuses it afterwards.
				if (id_getInstance == IntPtr.Zero)
					id_getInstance = JNIEnv.GetStaticMethodID (class_ref, "getInstance", "()Lcom/google/analytics/tracking/android/GAServiceManager;");
				try {
					// Each read of Instance calls Java again; nothing is cached on the managed
					// side, and the wrapper takes over the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.GAServiceManager> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_dispatchLocalHits;
#pragma warning disable 0169
		static Delegate GetDispatchLocalHitsHandler ()
		{
			if (cb_dispatchLocalHits == null)
				cb_dispatchLocalHits = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DispatchLocalHits);
			return cb_dispatchLocalHits;
		}

		/// <summary>
		/// Entry point when Java calls dispatchLocalHits on a managed-bound object; the this
		/// reference is only borrowed.
		/// </summary>
		static void n_DispatchLocalHits (IntPtr jnienv, IntPtr native__this)
		{
			global::Google.Analytics.Tracking.GAServiceManager __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.GAServiceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DispatchLocalHits ();
		}
#pragma warning restore 0169

		static IntPtr id_dispatchLocalHits;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='GAServiceManager']/method[@name='dispatchLocalHits' and count(parameter)=0]"
		[Obsolete ("deprecated", false)]
		[Register ("dispatchLocalHits", "()V", "GetDispatchLocalHitsHandler")]
		public override void DispatchLocalHits ()
		{
			if (id_dispatchLocalHits == IntPtr.Zero)
				id_dispatchLocalHits = JNIEnv.GetMethodID (class_ref, "dispatchLocalHits", "()V");
			try {

				// A plain instance calls the Java method directly. A subclass calls this class's
				// implementation nonvirtually and looks the ID up on every call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_dispatchLocalHits);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "dispatchLocalHits", "()V"));
			} finally {
			}
		}

		static Delegate cb_setForceLocalDispatch;
#pragma warning disable 0169
		static Delegate GetSetForceLocalDispatchHandler ()
		{
			if (cb_setForceLocalDispatch == null)
				cb_setForceLocalDispatch = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetForceLocalDispatch);
			return cb_setForceLocalDispatch;
		}

		/// <summary>
		/// Entry point for Java's setForceLocalDispatch; it forwards to the virtual method so
		/// overrides run.
		/// </summary>
		static void n_SetForceLocalDispatch (IntPtr jnienv, IntPtr native__this)
		{
			global::Google.Analytics.Tracking.GAServiceManager __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.GAServiceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetForceLocalDispatch ();
		}
#pragma warning restore 0169

		static IntPtr id_setForceLocalDispatch;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='GAServiceManager']/method[@name='setForceLocalDispatch' and count(parameter)=0]"
		[Obsolete ("deprecated", false)]
		[Register ("setForceLocalDispatch", "()V", "GetSetForceLocalDispatchHandler")]
		public override void SetForceLocalDispatch ()
		{
			if (id_setForceLocalDispatch == IntPtr.Zero)
				id_setForceLocalDispatch = JNIEnv.GetMethodID (class_ref, "setForceLocalDispatch", "()V");
			try {

				// Uses the same dispatch choice as DispatchLocalHits; the subclass path does not
				// use the cached ID.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setForceLocalDispatch);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setForceLocalDispatch", "()V"));
			} finally {
			}
		}

		static Delegate cb_setLocalDispatchPeriod_I;
#pragma warning disable 0169
		static Delegate GetSetLocalDispatchPeriod_IHandler ()
		{
			if (cb_setLocalDispatchPeriod_I == null)
				cb_setLocalDispatchPeriod_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLocalDispatchPeriod_I);
			return cb_setLocalDispatchPeriod_I;
		}

		/// <summary>
		/// Forwards the period from Java to the managed override unchanged.
		/// </summary>
		static void n_SetLocalDispatchPeriod_I (IntPtr jnienv, IntPtr native__this, int dispatchPeriodInSeconds)
		{
			global::Google.Analytics.Tracking.GAServiceManager __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.GAServiceManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetLocalDispatchPeriod (dispatchPeriodInSeconds);
		}
#pragma warning restore 0169

		static IntPtr id_setLocalDispatchPeriod_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='GAServiceManager']/method[@name='setLocalDispatchPeriod' and count(parameter)=1 and parameter[1][@type='int']]"
		[Obsolete ("deprecated", false)]
		[Register ("setLocalDispatchPeriod", "(I)V", "GetSetLocalDispatchPeriod_IHandler")]
		public override unsafe void SetLocalDispatchPeriod (int dispatchPeriodInSeconds)
		{
			if (id_setLocalDispatchPeriod_I == IntPtr.Zero)
				id_setLocalDispatchPeriod_I = JNIEnv.GetMethodID (class_ref, "setLocalDispatchPeriod", "(I)V");
			try {
				// Creates a single JValue slot carrying the period as a Java int; no range or sign
				// check is made here, so zero or negative values reach Java as they are.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (dispatchPeriodInSeconds);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setLocalDispatchPeriod_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocalDispatchPeriod", "(I)V"), __args);
			} finally {
			}
		}

	}
}
