// Stand-in for Mono.Android's Android.Runtime: the JNI bridge that generated bindings call, run in-process.
// Handles name .NET objects; a JNI class is found as the C# class of the same full name in this assembly
// (e.g. com/google/analytics/tracking/android/MapBuilder), and its methods are called by their Java names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	[StructLayout(LayoutKind.Explicit)]
	public struct JValue
	{
		[FieldOffset(0)] byte z;
		[FieldOffset(0)] int i;
		[FieldOffset(0)] long j;
		[FieldOffset(0)] float f;
		[FieldOffset(0)] double d;
		[FieldOffset(0)] IntPtr l;

		public JValue(bool value) : this() { z = (byte)(value ? 1 : 0); }
		public JValue(int value) : this() { i = value; }
		public JValue(long value) : this() { j = value; }
		public JValue(float value) : this() { f = value; }
		public JValue(double value) : this() { d = value; }
		public JValue(IntPtr value) : this() { l = value; }
		public JValue(IJavaObject value) : this() { l = value == null ? IntPtr.Zero : value.Handle; }

		internal object Read(char kind) => kind switch
		{
			'Z' => z != 0, 'I' => i, 'J' => j, 'F' => f, 'D' => d,
			_ => JNIEnv.Target(l),
		};
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Gives back the same delegate, where Mono.Android wraps it so that a managed exception
		/// thrown from a Java callback is passed to the Java side; here such exceptions propagate
		/// as they are.
		/// </summary>
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public class JavaDictionary<K, V> : Dictionary<K, V>
	{
		public JavaDictionary(IDictionary<K, V> items) : base(items) { }

		public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) =>
			JNIEnv.Target(handle) is IDictionary<K, V> map ? new JavaDictionary<K, V>(map) : null;

		public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) =>
			dictionary == null ? IntPtr.Zero : JNIEnv.NewHandle(new Dictionary<K, V>(dictionary));
	}

	public static class JNIEnv
	{
		sealed class JavaClass { public string Name; public Type Type; }
		sealed class JavaMethod { public JavaClass Class; public string Name; public string Signature; public MethodBase Member; }

		static readonly object gate = new object();
		static readonly Dictionary<IntPtr, object> targets = new Dictionary<IntPtr, object>();
		static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<string, IntPtr> named = new Dictionary<string, IntPtr>();
		static readonly Dictionary<IntPtr, Java.Lang.Object> peers = new Dictionary<IntPtr, Java.Lang.Object>();
		static long last;

		internal static IntPtr NewHandle(object target)
		{
			if (target == null)
				return IntPtr.Zero;
			lock (gate) {
				if (!handles.TryGetValue(target, out var handle)) {
					handle = new IntPtr(++last);
					handles[target] = handle;
					targets[handle] = target;
				}
				return handle;
			}
		}

		internal static object Target(IntPtr handle)
		{
			lock (gate)
				return handle != IntPtr.Zero && targets.TryGetValue(handle, out var target) ? target : null;
		}

		internal static Java.Lang.Object Peer(IntPtr handle)
		{
			lock (gate)
				return peers.TryGetValue(handle, out var peer) ? peer : Target(handle) as Java.Lang.Object;
		}

		internal static void SetPeer(IntPtr handle, Java.Lang.Object peer)
		{
			lock (gate)
				peers[handle] = peer;
		}

		static IntPtr Named(string key, Func<object> create)
		{
			lock (gate) {
				if (!named.TryGetValue(key, out var handle))
					named[key] = handle = NewHandle(create());
				return handle;
			}
		}

		public static IntPtr FindClass(string className, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass(className);
			return cachedJniClassHandle;
		}

		public static IntPtr FindClass(string className) => Named(className, () => new JavaClass {
			Name = className,
			Type = typeof(JNIEnv).Assembly.GetType(className.Replace('/', '.').Replace('$', '+')),
		});

		public static IntPtr GetMethodID(IntPtr jclass, string name, string jniSignature) => Method(jclass, name, jniSignature, false);

		public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string jniSignature) => Method(jclass, name, jniSignature, true);

		static IntPtr Method(IntPtr jclass, string name, string signature, bool isStatic)
		{
			var cls = (JavaClass)Target(jclass);
			return Named(cls.Name + "." + name + signature, () => {
				var kinds = Parameters(signature);
				var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
				IEnumerable<MethodBase> members = cls.Type == null ? Enumerable.Empty<MethodBase>()
					: name == "<init>" ? cls.Type.GetConstructors(flags) : cls.Type.GetMethods(flags).Where(m => m.Name == name);
				// Overloads are told apart only by parameter count, the first match winning, where
				// JNI matches the exact signature; a method that is not found throws
				// MissingMethodException here, not Java.Lang.NoSuchMethodError.
				var member = members.FirstOrDefault(m => m.GetParameters().Length == kinds.Count);
				if (member == null)
					throw new MissingMethodException(cls.Name, name + signature);
				return new JavaMethod { Class = cls, Name = name, Signature = signature, Member = member };
			});
		}

		// the kind of each parameter in a JNI signature: Z I J F D for primitives, L for references
		static List<char> Parameters(string signature)
		{
			var kinds = new List<char>();
			for (int p = 1; signature[p] != ')'; p++) {
				bool array = false;
				while (signature[p] == '[') { array = true; p++; }
				if (signature[p] == 'L')
					p = signature.IndexOf(';', p);
				kinds.Add(array || signature[p] == ';' ? 'L' : signature[p]);
			}
			return kinds;
		}

		static unsafe object Invoke(IntPtr jobject, IntPtr jmethod, JValue* args)
		{
			var method = (JavaMethod)Target(jmethod);
			var kinds = Parameters(method.Signature);
			var parameters = method.Member.GetParameters();
			var values = new object[kinds.Count];
			for (int n = 0; n < values.Length; n++)
				values[n] = Convert(args[n].Read(kinds[n]), parameters[n].ParameterType);
			try {
				return method.Member is ConstructorInfo ctor ? ctor.Invoke(values) : method.Member.Invoke(Target(jobject), values);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (type.IsPrimitive)
				return System.Convert.ChangeType(value, type);
			throw new InvalidCastException(value.GetType() + " is not a " + type);
		}

		public static unsafe IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) =>
			NewHandle(Invoke(IntPtr.Zero, constructorId, constructorParameters));

		public static unsafe IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId) => StartCreateInstance(jclass, constructorId, null);

		public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* constructorParameters)
		{
			var register = type.GetCustomAttributes<RegisterAttribute>(true).FirstOrDefault();
			for (var t = type; register == null; t = t.BaseType)
				register = t.BaseType.GetCustomAttribute<RegisterAttribute>(false);
			var jclass = FindClass(register.Name);
			return StartCreateInstance(jclass, GetMethodID(jclass, "<init>", jniCtorSignature), constructorParameters);
		}

		public static unsafe IntPtr StartCreateInstance(Type type, string jniCtorSignature) => StartCreateInstance(type, jniCtorSignature, null);

		/// <summary>
		/// Does nothing: StartCreateInstance here has already run the constructor, while in
		/// Mono.Android it only allocates the object and FinishCreateInstance calls the
		/// constructor.
		/// </summary>
		public static unsafe void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* constructorParameters) { }
		public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId) { }
		public static unsafe void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* constructorParameters) { }
		public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature) { }

		public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => NewHandle(Invoke(jobject, jmethod, parms));
		public static unsafe IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => CallObjectMethod(jobject, jmethod, null);
		/// <summary>
		/// The class is ignored and reflection dispatches virtually, so an override runs, unlike a
		/// JNI nonvirtual call, which runs the given class's implementation.
		/// </summary>
		public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObjectMethod(jobject, jmethod, parms);
		public static unsafe IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallObjectMethod(jobject, jmethod, null);
		public static unsafe IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObjectMethod(IntPtr.Zero, jmethod, parms);
		public static unsafe IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod) => CallObjectMethod(IntPtr.Zero, jmethod, null);
		public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms);
		public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => Invoke(jobject, jmethod, null);
		public static unsafe void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => Invoke(jobject, jmethod, parms);
		public static unsafe void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => Invoke(jobject, jmethod, null);

		public static IntPtr NewString(string text) => NewHandle(text);

		/// <summary>
		/// The ownership is ignored, where Mono.Android deletes the reference when it is
		/// TransferLocalRef.
		/// </summary>
		public static string GetString(IntPtr value, JniHandleOwnership transfer) => (string)Target(value);

		/// <summary>
		/// Does nothing, and no handle is ever released: targets keeps every object it has handed a
		/// handle for, where JNI frees the local reference.
		/// </summary>
		public static void DeleteLocalRef(IntPtr jobject) { }

		public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;
	}

	// Finds the app's Resource class (the one with UpdateIdValues, in an assembly built on this stand-in) and lets it
	// assign the library ids, once, as Xamarin.Android does.
	public static class ResourceIdManager
	{
		static bool updated;
		internal static Type AppResource { get; private set; }

		public static void UpdateIdValues()
		{
			if (updated)
				return;
			updated = true;
			var self = typeof(ResourceIdManager).Assembly.GetName().Name;
			AppResource = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == self))
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.FirstOrDefault(t => t.Name == "Resource" && t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static) != null);
			AppResource?.GetMethod("UpdateIdValues").Invoke(null, null);
		}
	}
}

namespace Xamarin.Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() => global::Android.Runtime.ResourceIdManager.UpdateIdValues();
	}
}
