// Binding of com.google.analytics.tracking.android.ServiceManager, in the generator's style (missing from the first commit).
using System;
using Android.Runtime;

namespace Google.Analytics.Tracking
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='ServiceManager']"
	[Register ("com/google/analytics/tracking/android/ServiceManager", DoNotGenerateAcw=true)]
	public abstract class ServiceManager : global::Java.Lang.Object {
		/// <summary>
		/// Cached Java class reference, filled by FindClass on the first access to class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/ServiceManager", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ServiceManager); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; because the class is abstract, only
		/// a subclass can be instantiated.
		/// </summary>
		protected ServiceManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// All three members are abstract and marked Obsolete, so a managed subclass must implement
		/// them and callers get a compiler warning.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("dispatchLocalHits", "()V", "")]
		public abstract void DispatchLocalHits ();

		[Obsolete ("deprecated")]
		[Register ("setForceLocalDispatch", "()V", "")]
		public abstract void SetForceLocalDispatch ();

		/// <summary>
		/// The dispatch period is given in whole seconds, as an int.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("setLocalDispatchPeriod", "(I)V", "")]
		public abstract void SetLocalDispatchPeriod (int dispatchPeriodInSeconds);
	}
}
