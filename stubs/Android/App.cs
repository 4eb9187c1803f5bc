// Stand-in for Mono.Android's Android.App: the application, activities started by type or intent filter on one
// UI thread with their lifecycle and back key, dialogs (the open ones are listed in Dialog.Showing), the date
// picker dialog, and notifications (the posted ones are kept by the NotificationManager).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public enum ActionBarNavigationMode { Standard = 0, List = 1, Tabs = 2 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
		public string DataScheme { get; set; }
		public string DataHost { get; set; }
		public int Priority { get; set; }

		/// <summary>
		/// Categories are never compared here, unlike Android, which requires each category of the
		/// intent to be in the filter.
		/// </summary>
		internal bool Matches(Intent intent) =>
			Actions.Contains(intent.Action) && (DataScheme == null || intent.Data?.Scheme == DataScheme)
			&& (DataHost == null || intent.DataString?.StartsWith(DataScheme + "://" + DataHost) == true);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute { }

	// the app's [Application] class is made and created before its first activity (see Device.Run)
	public class Application : Context
	{
		public static Context Context { get; } = new Application();

		public Application() { }
		protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public virtual void OnCreate() { }
	}

	public class Activity : Context
	{
		static readonly List<Activity> stack = new List<Activity>();
		View content;
		bool started, resumed;

		// the started activities, the one on screen last
		public static IReadOnlyList<Activity> Stack => stack;
		public static Activity Current => stack.LastOrDefault();

		public Intent Intent { get; set; }
		public bool IsFinishing { get; private set; }
		public bool IsResumed => resumed;
		internal bool IsStarted => started;
		public LayoutInflater LayoutInflater => new LayoutInflater(this);
		public Context BaseContext => Application.Context;
		public IWindowManager WindowManager { get; } = new WindowManagerImpl();
		public Window Window { get; } = new Window();
		public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
		public View CurrentFocus => View.Focused != null && View.Focused.RootView == content?.RootView ? View.Focused : null;
		internal View Content => content;

		// the app's activity with an intent filter for the intent (the highest priority first), if any
		static Type Handler(Intent intent) =>
			AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == typeof(Activity).Assembly.GetName().Name))
				.SelectMany(a => a.GetTypes()).Where(t => typeof(Activity).IsAssignableFrom(t))
				.SelectMany(t => t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>().Where(f => f.Matches(intent)).Select(f => (t, f.Priority)))
				.OrderByDescending(h => h.Priority).Select(h => h.t).FirstOrDefault();

		// starts the intent's activity on the UI thread; intents that no activity of the app handles
		// (browser, mail, share, ...) are recorded in Intent.Sent
		internal static void Start(Intent intent)
		{
			var type = intent.Component ?? Handler(intent);
			if (type == null) {
				Intent.Sent.Add(intent);
				return;
			}
			var activity = (Activity)Activator.CreateInstance(type);
			activity.Intent = intent;
			RunOnUi(() => {
				var previous = Current;
				previous?.Pause();
				stack.Add(activity);
				activity.OnCreate(null);
				if (!activity.IsFinishing)
					activity.Resume();
				if (previous != null && !previous.IsFinishing)
					previous.Stop();
			});
		}

		static void RunOnUi(Action action)
		{
			if (Looper.MainLooper.IsCurrentThread) action();
			else Looper.MainLooper.Post(action);
		}

		internal void Pause()
		{
			if (resumed) { resumed = false; OnPause(); }
		}

		/// <summary>
		/// A stopped activity that comes back gets only OnStart and OnResume here, while Android
		/// calls onRestart before them.
		/// </summary>
		internal void Resume()
		{
			if (!started) { started = true; OnStart(); }
			if (!resumed) { resumed = true; OnResume(); }
		}

		internal void Stop()
		{
			Pause();
			if (started) { started = false; OnStop(); }
		}

		public virtual void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			RunOnUi(() => {
				bool current = Current == this;
				Stop();
				OnDestroy();
				stack.Remove(this);
				if (current)
					Current?.Resume();
			});
		}

		public void RunOnUiThread(Action action) => RunOnUi(action);

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnStart() { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnStop() { }
		protected virtual void OnDestroy() { }
		public virtual void OnBackPressed() => Finish();

		public void SetContentView(int layoutResId) => SetContentView(LayoutInflater.Inflate(layoutResId, null));
		public void SetContentView(View view) { content = view; }

		public View FindViewById(int id) => content?.FindViewById(id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
		{
			public Display DefaultDisplay { get; } = new Display();
		}
	}

	public class Dialog : Java.Lang.Object, IDialogInterface
	{
		static readonly List<Dialog> showing = new List<Dialog>();

		public Dialog(Context context) { Context = context; }

		// the dialogs on screen, the top one last
		public static IReadOnlyList<Dialog> Showing => showing;

		public Context Context { get; }
		public bool IsShowing => showing.Contains(this);
		public event EventHandler DismissEvent;

		public void Show()
		{
			if (!IsShowing) showing.Add(this);
		}

		public void Dismiss()
		{
			if (showing.Remove(this))
				DismissEvent?.Invoke(this, EventArgs.Empty);
		}
	}

	public class AlertDialog : Dialog
	{
		// DialogInterface.BUTTON_POSITIVE, BUTTON_NEGATIVE, BUTTON_NEUTRAL
		public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;

		protected AlertDialog(Context context) : base(context) { }

		public string Title { get; private set; }
		public string Message { get; private set; }
		public bool Cancelable { get; private set; } = true;
		public View View { get; private set; }
		public IDictionary<int, string> Buttons { get; } = new SortedDictionary<int, string>();
		readonly Dictionary<int, EventHandler<DialogClickEventArgs>> handlers = new Dictionary<int, EventHandler<DialogClickEventArgs>>();

		internal void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
		{
			Buttons[which] = text;
			handlers[which] = handler;
		}

		// a button press: its handler, then the dialog closes
		public void Press(int which)
		{
			if (!Buttons.ContainsKey(which))
				throw new ArgumentException("the dialog has no such button");
			if (handlers.TryGetValue(which, out var handler))
				handler?.Invoke(this, new DialogClickEventArgs(which));
			Dismiss();
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog dialog;

			public Builder(Context context) { dialog = new AlertDialog(context); }

			string Text(int resId) => dialog.Context.Resources.GetString(resId);

			public Builder SetTitle(string title) { dialog.Title = title; return this; }
			public Builder SetTitle(int titleId) => SetTitle(Text(titleId));
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetMessage(int messageId) => SetMessage(Text(messageId));
			public Builder SetView(View view) { dialog.View = view; return this; }
			public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }

			Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.SetButton(which, text, handler);
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(ButtonPositive, text, handler);
			public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(ButtonPositive, Text(textId), handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(ButtonNegative, text, handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(ButtonNeutral, text, handler);

			/// <summary>
			/// Each call returns the same dialog that the builder holds, unlike Android, whose
			/// Builder.create makes a new dialog every time.
			/// </summary>
			public AlertDialog Create() => dialog;
			public AlertDialog Show() { dialog.Show(); return dialog; }
		}
	}

	// a date picker in an alert dialog; SetButton/SetButton2/SetButton3 are the positive/negative/neutral buttons
	public class DatePickerDialog : AlertDialog, Android.Widget.DatePicker.IOnDateChangedListener
	{
		readonly IOnDateSetListener listener;

		/// <summary>
		/// The theme argument is ignored here, and the positive button is always labelled "OK",
		/// while Android styles the dialog with the theme and takes the button text from its
		/// resources.
		/// </summary>
		public DatePickerDialog(Context context, int theme, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base(context)
		{
			this.listener = listener;
			DatePicker = new Android.Widget.DatePicker(context);
			DatePicker.Init(year, monthOfYear, dayOfMonth, this);
			SetButton(ButtonPositive, "OK", (sender, e) => listener?.OnDateSet(DatePicker, DatePicker.DateTime.Year, DatePicker.DateTime.Month - 1, DatePicker.DateTime.Day));
		}

		public Android.Widget.DatePicker DatePicker { get; }

		public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonPositive, text, handler);
		public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNegative, text, handler);
		public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(ButtonNeutral, text, handler);

		public virtual void OnDateChanged(Android.Widget.DatePicker view, int year, int month, int day) { }

		public interface IOnDateSetListener : Android.Runtime.IJavaObject
		{
			void OnDateSet(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}
	}

	public enum PendingIntentFlags { CancelCurrent = 0x10000000 }

	public enum Result { Ok = -1 }

	// the intents to start when it is sent (e.g. when a notification is opened)
	public class PendingIntent : Java.Lang.Object
	{
		internal PendingIntent(IEnumerable<Intent> intents) { Intents = intents.ToList(); }
		public IReadOnlyList<Intent> Intents { get; }
		public void Send() { foreach (var intent in Intents) Application.Context.StartActivity(intent); }
	}

	public class Notification : Java.Lang.Object
	{
		internal Notification() { }
		public string Title { get; internal set; }
		public string Text { get; internal set; }
		public PendingIntent ContentIntent { get; internal set; }
		public bool AutoCancel { get; internal set; }
	}

	// the posted notifications, by id
	public class NotificationManager : Java.Lang.Object
	{
		internal static NotificationManager Instance { get; } = new NotificationManager();
		public IDictionary<int, Notification> Posted { get; } = new SortedDictionary<int, Notification>();

		public void Notify(int id, Notification notification) => Posted[id] = notification;

		// a tap on a notification: its intent is sent, and it goes away when it cancels itself
		public void Open(int id)
		{
			var notification = Posted[id];
			if (notification.AutoCancel)
				Posted.Remove(id);
			notification.ContentIntent?.Send();
		}
	}
}
