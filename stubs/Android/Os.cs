// Stand-in for Mono.Android's small namespaces: Android.OS (Bundle, Build, the UI thread's Looper, Handler, Vibrator),
// Android.Util, Android.Net, Android.Media, Android.Telephony, Android.Graphics(.Drawables) and Android.Text(.Style).
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	public class Bundle : Java.Lang.Object { }

	public enum BuildVersionCodes { Gingerbread = 9, Honeycomb = 11, IceCreamSandwich = 14, JellyBean = 16, Kitkat = 19, Lollipop = 21 }

	public static class Build
	{
		public static string Manufacturer { get; } = "unknown";
		public static string Model { get; } = "stand-in";

		// the Android version of the stand-in device: the setting ANDROID_SDK_INT (19, Android 4.4, when unset)
		public static class VERSION
		{
			public static BuildVersionCodes SdkInt { get; set; } =
				(BuildVersionCodes)(int.TryParse(System.Environment.GetEnvironmentVariable("ANDROID_SDK_INT"), out var sdk) ? sdk : 19);
		}
	}

	public interface IBinder : Android.Runtime.IJavaObject { }

	// runs work on the UI thread, at once or after a delay
	public class Handler : Java.Lang.Object
	{
		/// <summary>
		/// Always returns true here; Android's Handler returns false when its looper is exiting.
		/// </summary>
		public bool Post(Action action) { Looper.MainLooper.Post(action); return true; }

		// the delayed work counts as the UI thread's work until it is posted
		public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
		{
			Looper.MainLooper.OperationStarted();
			System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(delayMillis)).ContinueWith(t => {
				Looper.MainLooper.Post(r.Run);
				Looper.MainLooper.OperationCompleted();
			});
			return true;
		}
	}

	// the vibrations asked for, in milliseconds
	public class Vibrator : Java.Lang.Object
	{
		public List<long> Vibrations { get; } = new List<long>();
		public void Vibrate(long milliseconds) => Vibrations.Add(milliseconds);
	}

	// The one UI thread: work posted from anywhere runs on the thread that runs the looper,
	// and awaited calls made on it come back to it.
	public sealed class Looper : SynchronizationContext
	{
		readonly Queue<Action> queue = new Queue<Action>();
		Thread thread;
		int operations;

		// async void methods started on the UI thread count as work until they end
		public override void OperationStarted() => Interlocked.Increment(ref operations);
		public override void OperationCompleted() => Interlocked.Decrement(ref operations);

		// work is posted or an async void method has not ended
		public bool Busy { get { lock (queue) return queue.Count > 0 || operations > 0; } }

		public static Looper MainLooper { get; } = new Looper();

		public bool IsCurrentThread => thread == Thread.CurrentThread;

		// makes the calling thread the UI thread
		public void Prepare()
		{
			// Can be called again on the same thread here, unlike Android's Looper.prepare, which
			// throws.
			thread = Thread.CurrentThread;
			SetSynchronizationContext(this);
		}

		public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

		public void Post(Action action)
		{
			lock (queue) {
				queue.Enqueue(action);
				Monitor.PulseAll(queue);
			}
		}

		// runs posted work on the UI thread until none is left
		public int RunPending()
		{
			int count = 0;
			for (Action next; (next = Take(0)) != null; count++)
				next();
			return count;
		}

		// waits up to the timeout for posted work (e.g. an awaited call coming back), then runs all of it
		public bool RunNext(TimeSpan timeout)
		{
			var next = Take((int)timeout.TotalMilliseconds);
			if (next == null)
				return false;
			next();
			RunPending();
			return true;
		}

		Action Take(int timeout)
		{
			lock (queue) {
				if (queue.Count == 0 && timeout > 0)
					Monitor.Wait(queue, timeout);
				return queue.Count > 0 ? queue.Dequeue() : null;
			}
		}
	}
}

namespace Android.Util
{
	public class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 2f;
		public int WidthPixels { get; set; } = 720;
		public int HeightPixels { get; set; } = 1280;
		public int DensityDpi => (int)(Density * 160);
	}

	public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

	// the log goes to standard error
	public static class Log
	{
		/// <summary>
		/// Returns 0 here; Android's Log returns the number of bytes written.
		/// </summary>
		static int Write(string level, string tag, string msg) { Console.Error.WriteLine($"{level}/{tag}: {msg}"); return 0; }
		public static int Info(string tag, string msg) => Write("I", tag, msg);
		public static int Warn(string tag, string msg) => Write("W", tag, msg);
		public static int Error(string tag, string msg) => Write("E", tag, msg);
	}

	public static class TypedValue
	{
		/// <summary>
		/// Sp is scaled by Density alone here, ignoring the user's font scale that Android applies.
		/// </summary>
		public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
			unit == ComplexUnitType.Px ? value : value * metrics.Density;
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string text;
		Uri(string text) { this.text = text; }
		public static Uri Parse(string uriString) => new Uri(uriString);
		public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
		public override string ToString() => text;
	}
}

namespace Android.Graphics
{
	public struct Color
	{
		public Color(int r, int g, int b) : this(r, g, b, 255) { }
		public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
		public byte R { get; }
		public byte G { get; }
		public byte B { get; }
		public byte A { get; }

		public static Color White => new Color(255, 255, 255);
		public static Color Transparent => new Color(0, 0, 0, 0);
		public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

		// #RRGGBB or #AARRGGBB
		public static Color ParseColor(string colorString)
		{
			// A string without # is read as hex here, and color names are refused, unlike Android.
			var argb = Convert.ToUInt32(colorString.TrimStart('#'), 16);
			if (colorString.Length == 7)
				argb |= 0xFF000000;
			return new Color((int)(argb >> 16) & 255, (int)(argb >> 8) & 255, (int)argb & 255, (int)(argb >> 24));
		}

		public override string ToString() => A == 255 ? $"#{R:X2}{G:X2}{B:X2}" : $"#{A:X2}{R:X2}{G:X2}{B:X2}";
	}

	// an image: its bytes, or the drawable resource it was decoded from
	public class Bitmap : Java.Lang.Object
	{
		internal Bitmap(byte[] data, string resource) { Data = data; Resource = resource; }
		public byte[] Data { get; }
		public string Resource { get; }
	}

	public static class BitmapFactory
	{
		public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap(null, res.GetDrawable(id).ToString());

		// a picture file; null when there is none
		public static Bitmap DecodeFile(string pathName) =>
			System.IO.File.Exists(pathName) ? new Bitmap(System.IO.File.ReadAllBytes(pathName), null) : null;

		public static Bitmap DecodeStream(System.IO.Stream stream)
		{
			var data = new System.IO.MemoryStream();
			stream.CopyTo(data);
			return DecodeByteArray(data.ToArray(), 0, (int)data.Length);
		}

		/// <summary>
		/// Any bytes give a Bitmap here; Android gives null for data it cannot decode.
		/// </summary>
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
			data == null || length <= 0 ? null : new Bitmap(data.AsSpan(offset, length).ToArray(), null);
	}

	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2 }

	[Flags]
	public enum PaintFlags { UnderlineText = 8 }

	public class Typeface : Java.Lang.Object
	{
		public static Typeface Default { get; } = new Typeface();

		public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) =>
			mgr.Exists(path) ? new Typeface() : throw new Exception("native typeface cannot be made");
	}

	public class Paint : Java.Lang.Object
	{
		public float TextSize { get; set; }
		public Typeface Typeface { get; private set; }
		public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
	}
}

namespace Android.Graphics.Drawables
{
	// a drawable resource, known by its id
	public class Drawable : Java.Lang.Object
	{
		public Drawable(int resourceId) { ResourceId = resourceId; }
		public int ResourceId { get; }
		public override string ToString() => Android.Content.Res.Resources.NameOf(ResourceId);
	}
}

namespace Android.Text
{
	public enum SpanTypes { ExclusiveExclusive = 33 }

	[Flags]
	public enum InputTypes { ClassText = 1, TextFlagCapWords = 0x2000, TextVariationEmailAddress = 0x20, TextVariationPassword = 0x80, TextVariationPersonName = 0x60 }

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(string editable) { Editable = editable; }
		public string Editable { get; }
	}

	public class TextPaint : Android.Graphics.Paint { }

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(string text) { Text = text; }
		public IEnumerable<char> Text { get; }
	}

	// text with styles over ranges of it
	public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
	{
		readonly string text;
		public SpannableString(string source) { text = source ?? ""; }
		public List<(Java.Lang.Object span, int start, int end)> Spans { get; } = new List<(Java.Lang.Object, int, int)>();
		public int Length() => text.Length;
		public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => Spans.Add((what, start, end));
		public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end) => new SpannableString(text.Substring(start, end - start));
		public override string ToString() => text;
	}
}

namespace Android.Text.Style
{
	public class TypefaceSpan : Java.Lang.Object
	{
		public TypefaceSpan(string family) { Family = family; }
		public string Family { get; }
		public virtual void UpdateDrawState(TextPaint ds) { }
		public virtual void UpdateMeasureState(TextPaint paint) { }
	}

	public class StyleSpan : Java.Lang.Object
	{
		public StyleSpan(Android.Graphics.TypefaceStyle style) { Style = style; }
		public Android.Graphics.TypefaceStyle Style { get; }
	}
}

namespace Android.Media
{
	public enum RingtoneType { Notification = 2 }

	public static class RingtoneManager
	{
		public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
	}
}

namespace Android.Telephony
{
	public enum PhoneType { None = 0, Gsm = 1 }

	// the stand-in device is a phone, so it can send texts
	public class TelephonyManager : Java.Lang.Object
	{
		public PhoneType PhoneType => PhoneType.Gsm;
	}
}
