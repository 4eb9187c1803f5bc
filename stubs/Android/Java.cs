// Stand-in for Mono.Android's Java.Lang: the Java objects that the app and the
// generated bindings use. A managed-only object is its own "Java object"; a binding's peer holds a handle.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject
	{
		internal static IntPtr java_class_handle;
		readonly bool managedOnly;
		IntPtr handle;

		// a managed-only object gets its handle when it first crosses the bridge
		public Object()
		{
			managedOnly = true;
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle != IntPtr.Zero)
				SetHandle(handle, transfer);
		}

		public IntPtr Handle
		{
			get {
				if (handle == IntPtr.Zero && managedOnly)
					SetHandle(JNIEnv.NewHandle(this), JniHandleOwnership.DoNotTransfer);
				return handle;
			}
		}

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass("java/lang/Object", ref java_class_handle);

		protected virtual Type ThresholdType => typeof(Object);

		/// <summary>
		/// The transfer argument is ignored here, whereas Mono.Android uses it to decide whether to
		/// take over, copy or delete the incoming JNI reference.
		/// </summary>
		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			JNIEnv.SetPeer(value, this);
		}

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			GetObject<T>(handle, transfer);

		// the managed peer of a handle: the object itself, its registered peer, or a new peer made like the generator's
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			if (JNIEnv.Peer(handle) is T peer)
				return peer;
			if (JNIEnv.Target(handle) is T target)
				return target;
			var type = typeof(T).IsInterface ? typeof(T).Assembly.GetType(typeof(T).FullName + "Invoker") : typeof(T);
			return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object[] { handle, transfer }, null);
		}

		/// <summary>
		/// This is empty, unlike Mono.Android, where Dispose releases the object's JNI reference;
		/// here the handle stays set.
		/// </summary>
		public void Dispose() { }

		public static implicit operator Object(string value) => value == null ? null : new String(value);
	}

	public sealed class Class : Object
	{
		Class(Type type) { Type = type; }
		public Type Type { get; }
		public static Class FromType(Type type) => new Class(type);
	}

	public interface ICharSequence : IJavaObject
	{
		int Length();
	}

	public sealed class String : Object, ICharSequence
	{
		readonly string value;
		public String(string value) { this.value = value ?? ""; }
		public int Length() => value.Length;
		public override string ToString() => value;
		public static implicit operator String(string value) => value == null ? null : new String(value);
	}

	public interface IRunnable : IJavaObject
	{
		void Run();
	}

	public class Runnable : Object, IRunnable
	{
		readonly Action action;
		public Runnable(Action handler) { action = handler; }
		public void Run() => action();
	}

	public class Throwable : Exception, IJavaObject
	{
		public Throwable(string message) : base(message) { }
		public IntPtr Handle => JNIEnv.NewHandle(this);
		public void Dispose() { }
	}

	public class Thread : Object
	{
		public interface IUncaughtExceptionHandler : IJavaObject
		{
			void UncaughtException(Thread t, Throwable e);
		}

		public string Name { get; set; } = System.Threading.Thread.CurrentThread.Name ?? "main";
	}

	public abstract class Number : Object
	{
		public abstract long LongValue();
		public override string ToString() => LongValue().ToString();
	}

	public sealed class Integer : Number
	{
		readonly int value;
		public Integer(int value) { this.value = value; }
		public override long LongValue() => value;
		public static explicit operator int(Integer value) => value.value;
	}

	public sealed class Long : Number
	{
		readonly long value;
		public Long(long value) { this.value = value; }
		public override long LongValue() => value;
		public static explicit operator long(Long value) => value.value;
	}

	public sealed class Double : Number
	{
		readonly double value;
		public Double(double value) { this.value = value; }
		public override long LongValue() => (long)value;
		public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	public sealed class Boolean : Object
	{
		readonly bool value;
		public Boolean(bool value) { this.value = value; }
		public static explicit operator bool(Boolean value) => value.value;
		public override string ToString() => value ? "true" : "false";
	}
}
