// Stand-in for Mono.Android's Android.Content, .Content.Res and .Content.PM: contexts with their system services,
// intents (the app's activities started, other intents recorded), the clipboard, broadcast receivers, the app's
// resources read from its Resources folder (values/*.xml, layout/*), and the package manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.Res;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method", NotificationService = "notification", ClipboardService = "clipboard",
			TelephonyService = "phone", VibratorService = "vibrator";

		protected Context() { }
		protected Context(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public virtual Resources Resources => Resources.App;
		public AssetManager Assets { get; } = new AssetManager();
		public virtual string PackageName => Resources.Package;
		public virtual Context ApplicationContext => Android.App.Application.Context;
		public ContentResolver ContentResolver { get; } = new ContentResolver();

		public string GetString(int resId) => Resources.GetString(resId);

		public PM.PackageManager PackageManager { get; } = new PM.PackageManager();

		static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object> {
			[InputMethodService] = Android.Views.InputMethods.InputMethodManager.Instance, [NotificationService] = Android.App.NotificationManager.Instance,
			[ClipboardService] = new ClipboardManager(), [TelephonyService] = new Android.Telephony.TelephonyManager(), [VibratorService] = new Android.OS.Vibrator(),
		};

		public virtual Java.Lang.Object GetSystemService(string name) => services.TryGetValue(name, out var service) ? service : null;

		public virtual void StartActivity(Intent intent) => Android.App.Activity.Start(intent);
		public void StartActivity(Type type) => StartActivity(new Intent(this, type));
	}

	[Flags]
	public enum ActivityFlags { NoHistory = 0x40000000, SingleTop = 0x20000000, NewTask = 0x10000000, ClearTop = 0x04000000, ClearWhenTaskReset = 0x00080000 }

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW", ActionSend = "android.intent.action.SEND",
			ActionChooser = "android.intent.action.CHOOSER", CategoryDefault = "android.intent.category.DEFAULT",
			CategoryBrowsable = "android.intent.category.BROWSABLE", ExtraEmail = "android.intent.extra.EMAIL",
			ExtraSubject = "android.intent.extra.SUBJECT", ExtraText = "android.intent.extra.TEXT", ExtraIntent = "android.intent.extra.INTENT",
			ExtraTitle = "android.intent.extra.TITLE";

		// the intents that no activity of the app handles (browser, mail, share, ...), in the order sent
		public static List<Intent> Sent { get; } = new List<Intent>();

		public Intent() { }
		public Intent(string action) { Action = action; }
		public Intent(string action, Android.Net.Uri uri) : this(action) { Data = uri; }
		/// <summary>
		/// The context argument is ignored and only the activity type is kept as the component,
		/// whereas Android builds the component name from that context's package and the class.
		/// </summary>
		public Intent(Context packageContext, Type type) { Component = type; }

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string DataString => Data?.ToString();
		public Type Component { get; set; }
		public ActivityFlags Flags { get; set; }
		public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

		public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
		public string Type { get; set; }
		public string Package { get; set; }
		public Intent SetType(string type) { Type = type; return this; }
		public Intent SetAction(string action) { Action = action; return this; }
		public Intent SetPackage(string packageName) { Package = packageName; return this; }
		public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
		/// <summary>
		/// Unlike Android, which keeps the string array as an array extra, the array is stored here
		/// as one comma-joined string, so GetStringExtra returns that text where Android returns
		/// null for an array extra.
		/// </summary>
		public Intent PutExtra(string name, string[] value) { Extras[name] = string.Join(",", value); return this; }
		public void RemoveExtra(string name) => Extras.Remove(name);

		// the system's app chooser for the target intent
		public static Intent CreateChooser(Intent target, string title) =>
			new Intent(ActionChooser) { Extras = { [ExtraIntent] = target, [ExtraTitle] = title } };
		public string GetStringExtra(string name) => Extras.TryGetValue(name, out var value) ? value as string : null;
		public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

		/// <summary>
		/// Unlike Android's Intent.toString, which gives the "Intent { act=... dat=... }" form,
		/// this joins the parts that are set with spaces, writes each extra as key=value and leaves
		/// out null parts.
		/// </summary>
		public override string ToString() =>
			string.Join(" ", new[] { Action, DataString, Type, Package, Component?.Name }.Concat(Extras.Select(e => e.Key + "=" + e.Value)).Where(s => s != null));
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException(string message) : base(message) { }
	}

	public class ClipData : Java.Lang.Object
	{
		ClipData(string label, string text) { Label = label; Text = text; }
		public string Label { get; }
		public string Text { get; }
		public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
	}

	public class ClipboardManager : Java.Lang.Object
	{
		public ClipData PrimaryClip { get; set; }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Permission { get; set; }
	}

	public interface IDialogInterface : Android.Runtime.IJavaObject
	{
		void Dismiss();
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.Content.Res
{
	// the app's assets: files in the Assets folder beside its Resources folder
	public class AssetManager : Java.Lang.Object
	{
		internal bool Exists(string path) => Resources.Directory != null && File.Exists(Path.Combine(Resources.Directory, "..", "Assets", path));
	}

	// The app's resources: ids and names come from the app's Resource class (by reflection), values from
	// the values/*.xml files of its Resources folder, views from its layout/*.axml files.
	public class Resources : Java.Lang.Object
	{
		// the Resource class's nested classes by the resource kind they hold
		static readonly Dictionary<string, string> kinds = new Dictionary<string, string> {
			["Animator"] = "animator", ["Attribute"] = "attr", ["Boolean"] = "bool", ["Color"] = "color", ["Dimension"] = "dimen",
			["Drawable"] = "drawable", ["Id"] = "id", ["Integer"] = "integer", ["Layout"] = "layout", ["String"] = "string", ["Style"] = "style",
		};
		static Type designer;
		static Dictionary<int, string> names;
		static Dictionary<string, int> ids;
		static Dictionary<string, string> values;

		public static Resources App { get; } = new Resources();

		static string directory = System.Environment.GetEnvironmentVariable("ANDROID_RESOURCES");

		// the folder that holds layout/ and values/ (by default the setting ANDROID_RESOURCES)
		public static string Directory
		{
			get => directory;
			set { directory = value; values = null; }
		}

		// the app's Resource class: by default the one whose UpdateIdValues the runtime called
		public static Type Designer
		{
			get { if (designer == null) Android.Runtime.ResourceIdManager.UpdateIdValues(); return designer ?? Android.Runtime.ResourceIdManager.AppResource; }
			set { designer = value; names = null; }
		}

		internal static string Package => Designer?.Namespace?.ToLowerInvariant();

		public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

		static void Load()
		{
			if (names != null)
				return;
			var byId = new Dictionary<int, string>();
			var byName = new Dictionary<string, int>();
			foreach (var nested in Designer?.GetNestedTypes() ?? Type.EmptyTypes) {
				if (!kinds.TryGetValue(nested.Name, out var kind))
					continue;
				foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int))) {
					var id = (int)field.GetValue(null);
					byId[id] = kind + "/" + field.Name;
					byName[kind + "/" + field.Name] = id;
				}
			}
			ids = byName;
			names = byId;
		}

		// "kind/name" of a resource id, e.g. "string/OK"
		public static string NameOf(int id)
		{
			Load();
			return names.TryGetValue(id, out var name) ? name : null;
		}

		internal static string Values(string kindAndName)
		{
			if (values == null) {
				var all = new Dictionary<string, string>();
				var folder = Directory == null ? null : Path.Combine(Directory, "values");
				foreach (var file in folder != null && System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "*.xml") : new string[0])
					foreach (var element in XDocument.Load(file).Root.Elements().Where(e => e.Attribute("name") != null))
						all[element.Name.LocalName + "/" + element.Attribute("name").Value] = Unescape(element.Value);
				values = all;
			}
			return values.TryGetValue(kindAndName, out var value) ? value : null;
		}

		// Android's escapes in string values: \' \" \n \t and surrounding quotes
		static string Unescape(string text)
		{
			text = text.Trim();
			if (text.Length > 1 && text[0] == '"' && text[text.Length - 1] == '"')
				text = text.Substring(1, text.Length - 2);
			return text.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\'", "'").Replace("\\\"", "\"");
		}

		// the file of a layout, a drawable, ... under the resource folder
		internal static string FileOf(int id)
		{
			var name = NameOf(id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			var parts = name.Split('/');
			var folder = Path.Combine(Directory ?? ".", parts[0]);
			var file = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, parts[1] + ".*").FirstOrDefault() : null;
			return file ?? throw new NotFoundException("File res/" + name + " from resource ID #0x" + id.ToString("x"));
		}

		public string GetString(int id)
		{
			var name = NameOf(id);
			// A value that refers to another resource, such as @string/other, is returned here as
			// that literal text, whereas Android returns the referenced string.
			return (name != null && name.StartsWith("string/") ? Values(name) : null) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
		}

		public Android.Graphics.Color GetColor(int id) =>
			Android.Graphics.Color.ParseColor(Values(NameOf(id) ?? "") ?? throw new NotFoundException("Color resource ID #0x" + id.ToString("x")));

		public Android.Graphics.Drawables.Drawable GetDrawable(int id) =>
			NameOf(id) != null ? new Android.Graphics.Drawables.Drawable(id) : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

		// name may be "kind/name" or "@kind/name", or a plain name with its kind in defType; 0 when there is none
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			Load();
			name = name.TrimStart('@');
			if (!name.Contains('/'))
				name = defType + "/" + name;
			return ids.TryGetValue(name, out var id) ? id : 0;
		}

		internal static int IdOf(string reference)
		{
			Load();
			return ids.TryGetValue(reference.TrimStart('@').Replace("+", ""), out var id) ? id : 0;
		}

		public class NotFoundException : Exception
		{
			public NotFoundException(string message) : base(message) { }
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

	public class PackageInfo : Java.Lang.Object
	{
		public string VersionName { get; internal set; }
	}

	public class ApplicationInfo : Java.Lang.Object
	{
		public string ClassName { get; internal set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		// the app's version is the version of its assembly
		public PackageInfo GetPackageInfo(string packageName, int flags) =>
			new PackageInfo { VersionName = Resources.Designer?.Assembly.GetName().Version?.ToString() ?? "1.0" };

		// the other apps on the device: the class names in the setting ANDROID_INSTALLED_APPS, comma-separated
		public IList<ApplicationInfo> GetInstalledApplications(int flags) =>
			(System.Environment.GetEnvironmentVariable("ANDROID_INSTALLED_APPS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)
				.Select(name => new ApplicationInfo { ClassName = name.Trim() }).ToList();
	}
}
