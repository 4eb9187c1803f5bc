/*
 * Lets .NET code use the Java class com.google.analytics.tracking.android.MapBuilder through JNI,
 * and lets Java call back into .NET overrides of its instance methods. Each Java method has a
 * static method-ID field that is looked up on first use and reused afterwards, all resolved
 * against the class handle from class_ref. The static Create* factories turn .NET strings into JNI
 * local references, place them with the Java number objects in a stack-allocated JValue array in
 * the order of the JNI signature, call the static Java method, wrap the returned handle as a
 * MapBuilder, and free the string references in finally. Instance methods choose a virtual or a
 * nonvirtual JNI call by comparing GetType() with ThresholdType. The n_* callbacks, reached
 * through the handler methods named in each Register attribute, go the other way: they wrap Java's
 * handles, call the virtual .NET method, and return a local reference to Java. The caches are
 * static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

#pragma warning disable 1591

namespace Google.Analytics.Tracking {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']"
	[global::Android.Runtime.Register ("com/google/analytics/tracking/android/MapBuilder", DoNotGenerateAcw=true)]
	public class MapBuilder : global::Java.Lang.Object {
		/// <summary>
		/// Class-handle cache that JNIEnv.FindClass fills through the ref argument in class_ref.
		/// The new modifier hides an inherited member of the same name, so code in this class reads
		/// this cache and not the base one.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class by its JNI name. Because the field is passed by ref, FindClass
		/// can store the handle on the first call and return the stored one later. Every method-ID
		/// lookup and static call in this class depends on it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/analytics/tracking/android/MapBuilder", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java class targeted by the nonvirtual calls that instance methods make when the object
		/// is a .NET subclass. Those calls reach MapBuilder's own Java implementation and not an
		/// override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each instance method compares this with GetType(). Equality means the object is exactly
		/// MapBuilder, so a plain virtual JNI call cannot land back in a .NET override.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (MapBuilder); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists. The transfer value tells
		/// the wrapper whether it takes over the reference, as the factories below do with
		/// TransferLocalRef.
		/// </summary>
		protected MapBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// JNI method ID of the no-argument Java constructor. It is looked up only on the first
		/// construction of a plain MapBuilder.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/constructor[@name='MapBuilder' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public MapBuilder ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already bound to this wrapper, so creating
			// a second one would leave one of them unbound.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a .NET subclass, the instance is created from the runtime type, so the Java
				// object belongs to that subclass's Java class and not to plain MapBuilder. Java
				// calls to overridden methods can then reach the .NET code. The "()V" signature
				// selects the no-argument constructor.
				if (GetType () != typeof (MapBuilder)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// Creation happens in two steps: allocate, bind the handle with SetHandle,
					// then run the constructor. The wrapper is therefore already bound to its Java
					// object when the Java constructor body runs.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Path for a plain MapBuilder. It uses the cached constructor ID and the same
				// allocate, bind, then construct order against class_ref.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// JNI method ID of build, cached after the first call on a plain MapBuilder.
		/// </summary>
		static IntPtr id_build;
		/// <summary>
		/// Holds the callback delegate in a static field so it is built once and stays referenced
		/// while native code may still call through it.
		/// </summary>
		static Delegate cb_build;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Build. The runtime asks for it when it registers
		/// native methods for a Java subclass wrapper. JNINativeWrapper.CreateDelegate wraps
		/// n_Build so native code can invoke it.
		/// </summary>
		static Delegate GetBuildHandler ()
		{
			if (cb_build == null)
				cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
			return cb_build;
		}

		/// <summary>
		/// Entry point when Java calls build on an object backed by a .NET subclass. The
		/// this-reference belongs to the calling JNI frame, hence DoNotTransfer. The virtual Build
		/// runs, which may be an override. Its dictionary is converted into a new local reference
		/// that Java receives as the return value.
		/// </summary>
		static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
		{
			global::Google.Analytics.Tracking.MapBuilder __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.Build ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='build' and count(parameter)=0]"
		[global::Android.Runtime.Register ("build", "()Ljava/util/Map;", "GetBuildHandler")]
		public virtual unsafe global::System.Collections.Generic.IDictionary<string, string> Build ()
		{
			// This ID is resolved against MapBuilder's class and is used only on the virtual-call
			// path.
			if (id_build == IntPtr.Zero)
				id_build = JNIEnv.GetMethodID (class_ref, "build", "()Ljava/util/Map;");
			try {
				// Example: a subclass overrides Build and calls base.Build(). GetType() differs
				// from ThresholdType, so the nonvirtual call runs Java's MapBuilder.build
				// directly. A virtual call would dispatch to the subclass's Java wrapper, back
				// into n_Build and the override, again and again. The returned map's local
				// reference passes to the JavaDictionary with TransferLocalRef.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "build", "()Ljava/util/Map;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached static method ID for createAppView, resolved on the first call.
		/// </summary>
		static IntPtr id_createAppView;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createAppView' and count(parameter)=0]"
		[global::Android.Runtime.Register ("createAppView", "()Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateAppView ()
		{
			if (id_createAppView == IntPtr.Zero)
				id_createAppView = JNIEnv.GetStaticMethodID (class_ref, "createAppView", "()Lcom/google/analytics/tracking/android/MapBuilder;");
			try {
				// No arguments are needed, so no JValue array is built. The returned local
				// reference passes to the wrapper with TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createAppView), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached static method ID for the four-argument createEvent overload. The field name
		/// encodes the parameter types so that overloads would not share a slot.
		/// </summary>
		static IntPtr id_createEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Long_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createEvent' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.Long']]"
		[global::Android.Runtime.Register ("createEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Long;)Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateEvent (string category, string action, string label, global::Java.Lang.Long value)
		{
			if (id_createEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Long_ == IntPtr.Zero)
				id_createEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Long_ = JNIEnv.GetStaticMethodID (class_ref, "createEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Long;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// The three strings become JNI local references before the try block. They are
			// released in finally only after the call has used them.
			IntPtr native_category = JNIEnv.NewString (category);
			IntPtr native_action = JNIEnv.NewString (action);
			IntPtr native_label = JNIEnv.NewString (label);
			try {
				// Slot order must match the JNI signature: category, action and label as strings,
				// then value as a java.lang.Long object and not a primitive long.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_category);
				__args [1] = new JValue (native_action);
				__args [2] = new JValue (native_label);
				// The value argument is an existing Java wrapper with its own reference, so it is
				// passed through and not released here.
				__args [3] = new JValue (value);
				// The result's local reference is handed to the MapBuilder wrapper with
				// TransferLocalRef, so this method does not delete it.
				var __ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Runs whether the call returns or throws. Freeing each local reference stops
				// repeated calls from filling the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_category);
				JNIEnv.DeleteLocalRef (native_action);
				JNIEnv.DeleteLocalRef (native_label);
			}
		}

		/// <summary>
		/// Cached static method ID for createException with a String and a java.lang.Boolean.
		/// </summary>
		static IntPtr id_createException_Ljava_lang_String_Ljava_lang_Boolean_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createException' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Boolean']]"
		[global::Android.Runtime.Register ("createException", "(Ljava/lang/String;Ljava/lang/Boolean;)Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateException (string exceptionDescription, global::Java.Lang.Boolean fatal)
		{
			if (id_createException_Ljava_lang_String_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_createException_Ljava_lang_String_Ljava_lang_Boolean_ = JNIEnv.GetStaticMethodID (class_ref, "createException", "(Ljava/lang/String;Ljava/lang/Boolean;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// Only the description needs converting. fatal is already a Java Boolean object, so a
			// nullable flag is possible but a .NET bool is not accepted.
			IntPtr native_exceptionDescription = JNIEnv.NewString (exceptionDescription);
			try {
				// Two slots: the description string in slot 0, the Boolean object in slot 1,
				// matching the signature.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_exceptionDescription);
				__args [1] = new JValue (fatal);
				var __ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createException_Ljava_lang_String_Ljava_lang_Boolean_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the only reference this method created. The result wrapper owns its own
				// reference.
				JNIEnv.DeleteLocalRef (native_exceptionDescription);
			}
		}

		/// <summary>
		/// Cached static method ID for the seven-argument createItem.
		/// </summary>
		static IntPtr id_createItem_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Long_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createItem' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.Double'] and parameter[6][@type='java.lang.Long'] and parameter[7][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("createItem", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Double;Ljava/lang/Long;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateItem (string transactionId, string name, string sku, string category, global::Java.Lang.Double price, global::Java.Lang.Long quantity, string currencyCode)
		{
			if (id_createItem_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Long_Ljava_lang_String_ == IntPtr.Zero)
				id_createItem_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Long_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createItem", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/Double;Ljava/lang/Long;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// Five of the seven arguments are strings and need local references. price and
			// quantity are Java Double and Long objects passed as they are.
			IntPtr native_transactionId = JNIEnv.NewString (transactionId);
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_sku = JNIEnv.NewString (sku);
			IntPtr native_category = JNIEnv.NewString (category);
			IntPtr native_currencyCode = JNIEnv.NewString (currencyCode);
			try {
				// Example: CreateItem("T1", "Hat", "S1", "Clothing", new Java.Lang.Double(9.5),
				// new Java.Lang.Long(2), "USD") fills slots 0 to 3 with the four string
				// references, slot 4 with price, slot 5 with quantity and slot 6 with the currency
				// string.
				JValue* __args = stackalloc JValue [7];
				__args [0] = new JValue (native_transactionId);
				__args [1] = new JValue (native_name);
				__args [2] = new JValue (native_sku);
				__args [3] = new JValue (native_category);
				__args [4] = new JValue (price);
				__args [5] = new JValue (quantity);
				__args [6] = new JValue (native_currencyCode);
				var __ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createItem_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Long_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Five deletions, one for each NewString above. The Double and Long objects are
				// left alone because this method did not create their references.
				JNIEnv.DeleteLocalRef (native_transactionId);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_sku);
				JNIEnv.DeleteLocalRef (native_category);
				JNIEnv.DeleteLocalRef (native_currencyCode);
			}
		}

		/// <summary>
		/// Cached static method ID for createSocial with three strings.
		/// </summary>
		static IntPtr id_createSocial_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createSocial' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("createSocial", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateSocial (string network, string action, string target)
		{
			if (id_createSocial_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_createSocial_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createSocial", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// Every argument here is a string, so all three slots hold local references created in
			// this method.
			IntPtr native_network = JNIEnv.NewString (network);
			IntPtr native_action = JNIEnv.NewString (action);
			IntPtr native_target = JNIEnv.NewString (target);
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (native_network);
				__args [1] = new JValue (native_action);
				__args [2] = new JValue (native_target);
				var __ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createSocial_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// All three references are freed whatever the outcome of the call.
				JNIEnv.DeleteLocalRef (native_network);
				JNIEnv.DeleteLocalRef (native_action);
				JNIEnv.DeleteLocalRef (native_target);
			}
		}

		/// <summary>
		/// Cached static method ID for createTiming. Its signature places a Long between the first
		/// and second strings.
		/// </summary>
		static IntPtr id_createTiming_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createTiming' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Long'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("createTiming", "(Ljava/lang/String;Ljava/lang/Long;Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateTiming (string category, global::Java.Lang.Long intervalInMilliseconds, string name, string label)
		{
			if (id_createTiming_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_createTiming_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createTiming", "(Ljava/lang/String;Ljava/lang/Long;Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// Only category, name and label are converted. The interval is a Java Long object.
			IntPtr native_category = JNIEnv.NewString (category);
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_label = JNIEnv.NewString (label);
			try {
				// The order follows the Java signature, not the grouping of the conversions above:
				// category, interval, name, label. A shift here would pass a Long where Java
				// expects a String.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_category);
				__args [1] = new JValue (intervalInMilliseconds);
				__args [2] = new JValue (native_name);
				__args [3] = new JValue (native_label);
				var __ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createTiming_Ljava_lang_String_Ljava_lang_Long_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Three deletions for the three converted strings. The interval's reference is not
				// owned here.
				JNIEnv.DeleteLocalRef (native_category);
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_label);
			}
		}

		/// <summary>
		/// Cached static method ID for createTransaction.
		/// </summary>
		static IntPtr id_createTransaction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='createTransaction' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Double'] and parameter[4][@type='java.lang.Double'] and parameter[5][@type='java.lang.Double'] and parameter[6][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("createTransaction", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;", "")]
		public static unsafe global::Google.Analytics.Tracking.MapBuilder CreateTransaction (string transactionId, string affiliation, global::Java.Lang.Double revenue, global::Java.Lang.Double tax, global::Java.Lang.Double shipping, string currencyCode)
		{
			if (id_createTransaction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_String_ == IntPtr.Zero)
				id_createTransaction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createTransaction", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/Double;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// transactionId, affiliation and currencyCode need local references. revenue, tax and
			// shipping are Java Double objects.
			IntPtr native_transactionId = JNIEnv.NewString (transactionId);
			IntPtr native_affiliation = JNIEnv.NewString (affiliation);
			IntPtr native_currencyCode = JNIEnv.NewString (currencyCode);
			try {
				// Six slots: two strings, the three Doubles in slots 2 to 4 in the order revenue,
				// tax, shipping, then the currency string in slot 5.
				JValue* __args = stackalloc JValue [6];
				__args [0] = new JValue (native_transactionId);
				__args [1] = new JValue (native_affiliation);
				__args [2] = new JValue (revenue);
				__args [3] = new JValue (tax);
				__args [4] = new JValue (shipping);
				__args [5] = new JValue (native_currencyCode);
				var __ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_createTransaction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_Double_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the three string references this method created.
				JNIEnv.DeleteLocalRef (native_transactionId);
				JNIEnv.DeleteLocalRef (native_affiliation);
				JNIEnv.DeleteLocalRef (native_currencyCode);
			}
		}

		/// <summary>
		/// Static delegate for the get callback, built once by the handler below.
		/// </summary>
		static Delegate cb_get_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Get. It wraps n_Get_Ljava_lang_String_ for
		/// registration as a native method.
		/// </summary>
		static Delegate GetGet_Ljava_lang_String_Handler ()
		{
			if (cb_get_Ljava_lang_String_ == null)
				cb_get_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Get_Ljava_lang_String_);
			return cb_get_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java when get runs on a .NET-subclass object. paramName is copied from a
		/// Java string the caller still owns. The virtual Get result becomes a new Java string
		/// whose local reference is returned to Java.
		/// </summary>
		static IntPtr n_Get_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_paramName)
		{
			global::Google.Analytics.Tracking.MapBuilder __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string paramName = global::Android.Runtime.JNIEnv.GetString (native_paramName, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.NewString (__this.Get (paramName));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for get(String), used only on the virtual path.
		/// </summary>
		static IntPtr id_get_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='get' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("get", "(Ljava/lang/String;)Ljava/lang/String;", "GetGet_Ljava_lang_String_Handler")]
		public virtual unsafe string Get (string paramName)
		{
			if (id_get_Ljava_lang_String_ == IntPtr.Zero)
				id_get_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "get", "(Ljava/lang/String;)Ljava/lang/String;");
			// The parameter name becomes a local reference that lives until finally.
			IntPtr native_paramName = JNIEnv.NewString (paramName);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_paramName);
				string __ret;
				// Same dispatch rule as Build. JNIEnv.GetString with TransferLocalRef copies the
				// returned Java string into .NET and takes over its local reference.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_get_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "get", "(Ljava/lang/String;)Ljava/lang/String;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the parameter-name reference after either call path.
				JNIEnv.DeleteLocalRef (native_paramName);
			}
		}

		/// <summary>
		/// Static delegate for the set callback, created on first request.
		/// </summary>
		static Delegate cb_set_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Set. It wraps
		/// n_Set_Ljava_lang_String_Ljava_lang_String_ for native registration.
		/// </summary>
		static Delegate GetSet_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_set_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_set_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Set_Ljava_lang_String_Ljava_lang_String_);
			return cb_set_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-.NET path for set. Both strings are copied without taking ownership, and the
		/// virtual Set runs. The MapBuilder it returns goes back to Java as a local reference, so
		/// Java-side call chains keep working.
		/// </summary>
		static IntPtr n_Set_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_paramName, IntPtr native_paramValue)
		{
			global::Google.Analytics.Tracking.MapBuilder __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string paramName = global::Android.Runtime.JNIEnv.GetString (native_paramName, JniHandleOwnership.DoNotTransfer);
			string paramValue = global::Android.Runtime.JNIEnv.GetString (native_paramValue, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Set (paramName, paramValue));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for set(String, String).
		/// </summary>
		static IntPtr id_set_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='set' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;", "GetSet_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Google.Analytics.Tracking.MapBuilder Set (string paramName, string paramValue)
		{
			if (id_set_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_set_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// Both name and value get local references, and both are freed in finally.
			IntPtr native_paramName = JNIEnv.NewString (paramName);
			IntPtr native_paramValue = JNIEnv.NewString (paramValue);
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_paramName);
				__args [1] = new JValue (native_paramValue);
				global::Google.Analytics.Tracking.MapBuilder __ret;
				// Same dispatch rule as Build. The returned builder handle is wrapped with
				// TransferLocalRef, so the caller can keep chaining calls.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallObjectMethod  (Handle, id_set_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(Ljava/lang/String;Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_paramName);
				JNIEnv.DeleteLocalRef (native_paramValue);
			}
		}

		/// <summary>
		/// Static delegate for the setAll callback.
		/// </summary>
		static Delegate cb_setAll_Ljava_util_Map_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on SetAll. It wraps n_SetAll_Ljava_util_Map_ for native
		/// registration.
		/// </summary>
		static Delegate GetSetAll_Ljava_util_Map_Handler ()
		{
			if (cb_setAll_Ljava_util_Map_ == null)
				cb_setAll_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAll_Ljava_util_Map_);
			return cb_setAll_Ljava_util_Map_;
		}

		/// <summary>
		/// Java-to-.NET path for setAll. Java's map is wrapped as a JavaDictionary without taking
		/// over its reference, and the builder returned by the virtual SetAll is handed back as a
		/// local reference.
		/// </summary>
		static IntPtr n_SetAll_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Google.Analytics.Tracking.MapBuilder __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetAll (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for setAll(Map).
		/// </summary>
		static IntPtr id_setAll_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='setAll' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("setAll", "(Ljava/util/Map;)Lcom/google/analytics/tracking/android/MapBuilder;", "GetSetAll_Ljava_util_Map_Handler")]
		public virtual unsafe global::Google.Analytics.Tracking.MapBuilder SetAll (global::System.Collections.Generic.IDictionary<string, string> p0)
		{
			if (id_setAll_Ljava_util_Map_ == IntPtr.Zero)
				id_setAll_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setAll", "(Ljava/util/Map;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// Obtains a local reference to a java.util.Map standing for p0, so Java receives a Map
			// and not a .NET object. The reference is deleted in finally.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Google.Analytics.Tracking.MapBuilder __ret;
				// Same dispatch rule as Build. The returned builder is wrapped with
				// TransferLocalRef.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setAll_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAll", "(Ljava/util/Map;)Lcom/google/analytics/tracking/android/MapBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the map reference created for the call.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Static delegate for the setCampaignParamsFromUrl callback.
		/// </summary>
		static Delegate cb_setCampaignParamsFromUrl_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on SetCampaignParamsFromUrl. It wraps the n_ callback
		/// below for native registration.
		/// </summary>
		static Delegate GetSetCampaignParamsFromUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setCampaignParamsFromUrl_Ljava_lang_String_ == null)
				cb_setCampaignParamsFromUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCampaignParamsFromUrl_Ljava_lang_String_);
			return cb_setCampaignParamsFromUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-.NET path: copies the Java string, calls the virtual SetCampaignParamsFromUrl,
		/// and returns the resulting builder to Java as a local reference.
		/// </summary>
		static IntPtr n_SetCampaignParamsFromUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_utmParams)
		{
			global::Google.Analytics.Tracking.MapBuilder __this = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string utmParams = global::Android.Runtime.JNIEnv.GetString (native_utmParams, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetCampaignParamsFromUrl (utmParams));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for setCampaignParamsFromUrl(String).
		/// </summary>
		static IntPtr id_setCampaignParamsFromUrl_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.analytics.tracking.android']/class[@name='MapBuilder']/method[@name='setCampaignParamsFromUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setCampaignParamsFromUrl", "(Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;", "GetSetCampaignParamsFromUrl_Ljava_lang_String_Handler")]
		public virtual unsafe global::Google.Analytics.Tracking.MapBuilder SetCampaignParamsFromUrl (string utmParams)
		{
			if (id_setCampaignParamsFromUrl_Ljava_lang_String_ == IntPtr.Zero)
				id_setCampaignParamsFromUrl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCampaignParamsFromUrl", "(Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;");
			// The single string argument becomes a local reference that lasts only for this call.
			IntPtr native_utmParams = JNIEnv.NewString (utmParams);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_utmParams);
				global::Google.Analytics.Tracking.MapBuilder __ret;
				// Same dispatch rule as Build, so a subclass override that calls the base method
				// reaches Java's implementation without re-entering itself.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallObjectMethod  (Handle, id_setCampaignParamsFromUrl_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Google.Analytics.Tracking.MapBuilder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCampaignParamsFromUrl", "(Ljava/lang/String;)Lcom/google/analytics/tracking/android/MapBuilder;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the argument reference whether the Java call returned or threw.
				JNIEnv.DeleteLocalRef (native_utmParams);
			}
		}

	}
}
