// Stand-in for an Android phone: a console loop that starts the app's launcher activity, reads typed
// commands (tap, type, pick, menu, back, ...) and prints the screen after each one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Menu = Xamarin.ActionbarSherlockBinding.Views.Menu;

namespace Android.StandIn
{
	public class Device
	{
		const string Help = @"screen | tap ID[#N] | longtap ID[#N] | type ID[#N] TEXT | check ID[#N] | pick ID INDEX | menu TITLE|ITEMID
tab INDEX|TAG | dialog positive|negative|neutral | date YYYY-MM-DD [BUTTON] | time HH:MM | back | intent URI
push KEY=VALUE ... | notification N | wait | touch ID[#N] X Y [MS] | drag ID[#N] X Y X2 Y2 | quit";

		readonly TextWriter output;
		// the views on screen as last listed, with the rows their lists' adapters made
		List<View> shown = new List<View>();
		readonly Dictionary<View, AdapterView> rowOf = new Dictionary<View, AdapterView>();
		readonly Dictionary<View, int> positionOf = new Dictionary<View, int>();

		public Device(TextWriter output) { this.output = output; }

		// the UI thread is the calling thread; the app's activity with MainLauncher = true is started on it
		public static void Run(Assembly app, TextReader input, TextWriter output)
		{
			Looper.MainLooper.Prepare();
			var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			var device = new Device(output);
			var application = app.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
			if (application != null)
				((Application)Activator.CreateInstance(application, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)).OnCreate();
			Application.Context.StartActivity(launcher);
			device.Settle();
			device.Screen();
			for (string line; (line = input.ReadLine()) != null && line.Trim() != "quit";) {
				if (line.Trim().Length == 0)
					continue;
				output.WriteLine("> " + line);
				try {
					device.Do(line.Trim());
				} catch (Exception e) {
					output.WriteLine("! " + e.GetType().Name + ": " + e.Message);
					Console.Error.WriteLine(e);
				}
				device.Settle();
				device.Screen();
			}
		}

		void Settle() => Looper.MainLooper.RunPending();

		// runs the app's posted and awaited work until none is left (at most 30 seconds)
		void Wait()
		{
			var end = DateTime.UtcNow.AddSeconds(30);
			while (DateTime.UtcNow < end)
				if (!Looper.MainLooper.RunNext(TimeSpan.FromMilliseconds(300)) && !Looper.MainLooper.Busy)
					break;
		}

		public void Do(string command)
		{
			var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			string Arg(int n) => words.Length > n ? words[n] : throw new ArgumentException(Help);
			switch (words[0]) {
			case "screen": break;
			case "tap": Tap(Find(Arg(1))); break;
			case "longtap": for (var v = Find(Arg(1)); v != null && !v.PerformLongClick(); v = v.Parent) { } break;
			case "type": var field = (TextView)Find(Arg(1)); field.RequestFocus(); field.Text = words.Length > 2 ? words[2] : ""; break;
			case "check": ((CompoundButton)Find(Arg(1))).PerformClick(); break;
			case "pick": Pick((AdapterView)Find(Arg(1)), int.Parse(Arg(2))); break;
			case "menu": ChooseMenu(command.Substring(5).Trim()); break;
			case "tab": SelectTab(Arg(1)); break;
			case "dialog": Press(Arg(1)); break;
			case "date": SetDate(DateTime.ParseExact(Arg(1), "yyyy-MM-dd", null), words.Length > 2 ? words[2] : "positive"); break;
			case "time": SetTime(TimeSpan.ParseExact(Arg(1), "hh\\:mm", null)); break;
			case "back": Back(); break;
			case "intent": Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(Arg(1)))); break;
			case "push": Push(words.Skip(1).SelectMany(w => w.Split(' ', StringSplitOptions.RemoveEmptyEntries))); break;
			case "notification": NotificationManager.Instance.Open(NotificationManager.Instance.Posted.Keys.ElementAt(int.Parse(Arg(1)) - 1)); break;
			case "wait": Wait(); break;
			case "touch": Touch(Find(Arg(1)), Numbers(words[2]), false); break;
			case "drag": Touch(Find(Arg(1)), Numbers(words[2]), true); break;
			default: throw new ArgumentException(Help);
			}
		}

		static float[] Numbers(string text) => text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();

		// a finger put down at (x, y) pixels of the view and lifted there (after ms milliseconds, 100 when not given);
		// a drag is held until its long press starts a drag, which is dropped at (x2, y2) of the view
		void Touch(View view, float[] at, bool drag)
		{
			var location = new int[2];
			view.GetLocationOnScreen(location);
			MotionEvent Event(MotionEventActions action, float x, float y) => new MotionEvent(action, x, y, location[0] + x, location[1] + y);
			var root = view.RootView;
			if (!view.DispatchTouchEvent(Event(MotionEventActions.Down, at[0], at[1])))
				throw new ArgumentException("the view takes no touches");
			var end = DateTime.UtcNow.AddMilliseconds(drag ? 700 : at.Length > 2 ? at[2] : 100);
			while (DateTime.UtcNow < end)
				Looper.MainLooper.RunNext(end - DateTime.UtcNow);
			if (!drag || View.Dragged == null) {
				// a view that has left the screen meanwhile (e.g. replaced by the long press) gets a cancel instead
				if (View.Dragged == null)
					view.DispatchTouchEvent(Event(view.RootView == root ? MotionEventActions.Up : MotionEventActions.Cancel, drag ? at[2] : at[0], drag ? at[3] : at[1]));
				return;
			}
			view.DispatchTouchEvent(Event(MotionEventActions.Cancel, at[0], at[1]));
			var state = View.Dragged;
			var listeners = Tree(Activity.Current?.Content).ToList();
			foreach (var v in listeners) v.DispatchDragEvent(new DragEvent(DragAction.Started, 0, 0, state));
			view.DispatchDragEvent(new DragEvent(DragAction.Location, at[2], at[3], state));
			view.DispatchDragEvent(new DragEvent(DragAction.Drop, at[2], at[3], state));
			foreach (var v in listeners) v.DispatchDragEvent(new DragEvent(DragAction.Ended, at[2], at[3], state));
		}

		// ID or ID#N: the N-th (from 1) shown view with that id name (or, for a view without an id, type name)
		View Find(string reference)
		{
			var parts = reference.Split('#');
			var matches = shown.Where(v => (Name(v) ?? v.GetType().Name) == parts[0]).ToList();
			int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
			return n >= 1 && n <= matches.Count ? matches[n - 1] : throw new ArgumentException("no view " + reference + " on the screen");
		}

		// a tap on a list row is an item click; elsewhere a click on the view or the nearest clickable parent
		// (a list row when the tapped view is in one)
		void Tap(View view)
		{
			if (view is EditText)
				view.RequestFocus();
			for (var v = view; v != null; v = v.Parent) {
				if (rowOf.TryGetValue(v, out var list)) {
					list.PerformItemClick(v, positionOf[v], list.Adapter?.GetItemId(positionOf[v]) ?? 0);
					return;
				}
				if (v.PerformClick())
					return;
			}
		}

		void Pick(AdapterView view, int position)
		{
			if (view is Spinner spinner)
				spinner.SetSelection(position);
			else
				Tap(shown.First(v => rowOf.TryGetValue(v, out var list) && list == view && positionOf[v] == position));
		}

		static SherlockFragmentActivity Sherlock => Activity.Current as SherlockFragmentActivity ?? throw new InvalidOperationException("no action bar");

		void ChooseMenu(string titleOrId)
		{
			var menu = View.OpenContextMenu ?? Sherlock.OptionsMenu;
			var item = menu.Items.FirstOrDefault(i => i.Title == titleOrId || i.ItemId.ToString() == titleOrId)
				?? throw new ArgumentException("no menu item " + titleOrId);
			if (menu == View.OpenContextMenu) menu.Choose(item);
			else Sherlock.SelectOptionsItem(item);
		}

		void SelectTab(string indexOrTag)
		{
			var tabs = Sherlock.SupportActionBar.Tabs;
			var tab = int.TryParse(indexOrTag, out var index) ? tabs[index] : tabs.First(t => t.Tag?.ToString() == indexOrTag);
			tab.Select();
		}

		// the dialogs of the activity on screen
		static IEnumerable<Dialog> Dialogs => Dialog.Showing.Where(d => !(d.Context is Activity owner) || owner == Activity.Current);

		static AlertDialog TopDialog => Dialogs.LastOrDefault() as AlertDialog ?? throw new InvalidOperationException("no dialog");

		void Press(string button) =>
			TopDialog.Press(button == "positive" ? AlertDialog.ButtonPositive : button == "negative" ? AlertDialog.ButtonNegative
				: button == "neutral" ? AlertDialog.ButtonNeutral : throw new ArgumentException(Help));

		static IEnumerable<View> Tree(View view) =>
			view == null ? Enumerable.Empty<View>() : new[] { view }.Concat(view is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Tree(g.GetChildAt(i))) : Enumerable.Empty<View>());

		// the dialog's pickers are set; it is confirmed when no other picker is left to set
		void SetDate(DateTime date, string button)
		{
			var dialog = TopDialog;
			var picker = (dialog as DatePickerDialog)?.DatePicker ?? Tree(dialog.View).OfType<DatePicker>().First();
			picker.UpdateDate(date.Year, date.Month - 1, date.Day);
			if (!Tree(dialog.View).OfType<TimePicker>().Any())
				Press(button);
		}

		void SetTime(TimeSpan time)
		{
			var dialog = TopDialog;
			var picker = Tree(dialog.View).OfType<TimePicker>().First();
			picker.CurrentHour = new Java.Lang.Integer(time.Hours);
			picker.CurrentMinute = new Java.Lang.Integer(time.Minutes);
			dialog.Press(AlertDialog.ButtonPositive);
		}

		// the back key closes an open dialog or context menu first
		void Back()
		{
			if (View.OpenContextMenu != null)
				View.OpenContextMenu = null;
			else if (Dialogs.LastOrDefault() is Dialog dialog && (dialog as AlertDialog)?.Cancelable != false)
				dialog.Dismiss();
			else
				Activity.Current?.OnBackPressed();
		}

		// a push message goes to the app's receiver of com.google.android.c2dm.intent.RECEIVE
		void Push(IEnumerable<string> pairs)
		{
			var intent = new Intent("com.google.android.c2dm.intent.RECEIVE");
			foreach (var pair in pairs.Select(p => p.Split('=', 2)))
				intent.PutExtra(pair[0], pair.Length > 1 ? pair[1] : "");
			PushSharp.Client.PushClient.Deliver(intent);
		}

		static string Name(View view)
		{
			var name = view.Id > 0 ? Resources.NameOf(view.Id) : null;
			return name?.Substring(name.IndexOf('/') + 1);
		}

		public void Screen()
		{
			var activity = Activity.Current;
			output.WriteLine("== " + (activity?.GetType().Name ?? "(no activity)"));
			if (activity is SherlockFragmentActivity sherlock) {
				var bar = sherlock.SupportActionBar;
				output.WriteLine("action bar: " + (bar.DisplayHomeAsUpEnabled ? "< " : "") + bar.Title
					+ string.Concat(bar.Tabs.Select(t => (t == bar.SelectedTab ? "  [*" : "  [") + t.Position + " " + (t.Tag?.ToString() ?? Tree(t.CustomView).OfType<TextView>().FirstOrDefault()?.Text) + "]")));
				var menu = sherlock.OptionsMenu;
				if (menu.Items.Count > 0)
					output.WriteLine("menu: " + string.Join(", ", menu.Items.Select(i => i.Title + " (" + i.ItemId + ")" + (i.Enabled ? "" : " disabled"))));
			}
			if (activity is FragmentActivity fragments && fragments.SupportFragmentManager.Fragments.Count > 0)
				output.WriteLine("fragments: " + string.Join(", ", fragments.SupportFragmentManager.Fragments.Select(f => f.GetType().Name + (f.Tag != null ? " (" + f.Tag + ")" : "")))
					+ ", back stack " + fragments.SupportFragmentManager.BackStackEntryCount);
			shown = new List<View>();
			rowOf.Clear();
			positionOf.Clear();
			Print(activity?.Content, 1);
			foreach (var dialog in Dialogs.OfType<AlertDialog>()) {
				output.WriteLine("dialog: " + dialog.Title + (string.IsNullOrEmpty(dialog.Message) ? "" : " | " + dialog.Message)
					+ string.Concat(dialog.Buttons.Select(b => "  [" + (b.Key == AlertDialog.ButtonPositive ? "positive" : b.Key == AlertDialog.ButtonNegative ? "negative" : "neutral") + ": " + b.Value + "]")));
				if (dialog is DatePickerDialog picker)
					output.WriteLine("  date picker " + picker.DatePicker.DateTime.ToString("yyyy-MM-dd"));
				Print(dialog.View, 1);
			}
			if (View.OpenContextMenu is Menu context)
				output.WriteLine("context menu: " + context.HeaderTitle + "  " + string.Join(", ", context.Items.Select(i => i.Title + " (" + i.ItemId + ")")));
			foreach (var toast in Toast.Shown.Skip(toastsShown))
				output.WriteLine("toast: " + toast.Text);
			toastsShown = Toast.Shown.Count;
			foreach (var intent in Intent.Sent.Skip(intentsShown))
				output.WriteLine("intent sent: " + intent + (intent.Extras.TryGetValue(Intent.ExtraIntent, out var target) ? " -> " + target : ""));
			intentsShown = Intent.Sent.Count;
			if (((ClipboardManager)Application.Context.GetSystemService(Context.ClipboardService)).PrimaryClip is ClipData clip && clip != clipShown)
				output.WriteLine("clipboard: " + (clipShown = clip).Text);
			foreach (var (n, notification) in NotificationManager.Instance.Posted.Values.Select((v, i) => (i + 1, v)))
				output.WriteLine("notification " + n + ": " + notification.Title + " | " + notification.Text);
			foreach (var hit in GoogleAnalytics.HitLog.All.Skip(hitsShown))
				output.WriteLine("analytics: " + GoogleAnalytics.HitLog.Format(hit));
			hitsShown = GoogleAnalytics.HitLog.All.Count();
		}

		int toastsShown, intentsShown, hitsShown;
		ClipData clipShown;

		// moved (e.g. slid away by an animation) by at least the screen's width or height
		static bool OffScreen(View view)
		{
			var metrics = Resources.App.DisplayMetrics;
			return Math.Abs(view.TranslationX) >= metrics.WidthPixels || Math.Abs(view.TranslationY) >= metrics.HeightPixels;
		}

		// a line per shown view: id name, type, text, checked, image; a list's rows below it
		void Print(View view, int depth)
		{
			if (view == null || view.Visibility == ViewStates.Gone)
				return;
			shown.Add(view);
			var line = new List<string> { view.GetType().Name };
			if (Name(view) != null) line.Insert(0, Name(view));
			if (view.Visibility == ViewStates.Invisible || OffScreen(view)) {
				output.WriteLine(new string(' ', 2 * depth) + string.Join(" ", line) + (view.Visibility == ViewStates.Invisible ? " (invisible)" : " (off screen)"));
				return;
			}
			if (view.Selected) line.Add("(selected)");
			if (!view.Enabled) line.Add("(disabled)");
			if (view is CompoundButton box) line.Add(box.Checked ? "[x]" : "[ ]");
			if (view is TextView text && (text.Text.Length > 0 || text.Hint != null)) line.Add(text.Text.Length > 0 ? "\"" + text.Text + "\"" : "(" + text.Hint + ")");
			if (view is ImageView image && image.Image != null) line.Add("<" + image.Image + ">");
			if (view.Background != null && view.Background.StartsWith("drawable/")) line.Add("[" + view.Background + "]");
			if (view is Spinner spinner && spinner.SelectedItemPosition >= 0) line.Add("selected " + spinner.SelectedItemPosition);
			if (view is ScrollView && view.ScrollY > 0) line.Add("scrolled " + view.ScrollY);
			output.WriteLine(new string(' ', 2 * depth) + string.Join(" ", line));
			if (view is ViewGroup group)
				for (int i = 0; i < group.ChildCount; i++)
					Print(group.GetChildAt(i), depth + 1);
			if (view is AdapterView list && !(view is Spinner)) {
				var rows = ((list as ListView)?.HeaderViews ?? new List<View>()).Concat(list.Rows).ToList();
				for (int position = 0; position < rows.Count; position++) {
					output.WriteLine(new string(' ', 2 * depth + 2) + "[" + position + "]");
					rowOf[rows[position]] = list;
					positionOf[rows[position]] = position;
					Print(rows[position], depth + 2);
				}
			}
		}
	}
}
