// Stand-in for the Android Support library v4: fragments with their lifecycle, the FragmentManager running
// transactions on the UI thread with a back stack, dialog fragments, notifications (Android.Support.V4.App),
// and the ViewPager (Android.Support.V4.View).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
	using View = Android.Views.View;

	public class Fragment : Java.Lang.Object
	{
		bool created, viewCreated, started, resumed;

		public FragmentActivity Activity { get; private set; }
		public FragmentManager FragmentManager => Activity?.SupportFragmentManager;
		public string Tag { get; internal set; }
		public int Id { get; internal set; }
		public View View { get; private set; }
		public bool IsAdded { get; internal set; }
		public bool IsDetached { get; internal set; }
		public bool IsRemoving { get; internal set; }
		public bool IsVisible => IsAdded && !IsDetached && View != null;
		public bool HasOptionsMenu { get; set; }
		public bool RetainInstance { get; set; }
		public Resources Resources => Activity.Resources;

		public string GetString(int resId) => Resources.GetString(resId);
		public void StartActivity(Intent intent) => Activity.StartActivity(intent);

		public virtual void OnCreate(Bundle savedInstanceState) { }
		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnActivityCreated(Bundle savedInstanceState) { }
		public virtual void OnStart() { }
		public virtual void OnResume() { }
		public virtual void OnPause() { }
		public virtual void OnStop() { }
		public virtual void OnDestroyView() { }
		public virtual void OnDestroy() { }
		public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

		// a long click on the view opens the context menu that this fragment fills and answers
		public void RegisterForContextMenu(View view) { view.ContextMenuOwner = this; }
		public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
		public virtual bool OnContextItemSelected(Android.Views.IMenuItem item) => false;

		// up to the activity's state: attached and created once, its view made, started and resumed
		internal void MoveUp(FragmentActivity activity, ViewGroup container)
		{
			Activity = activity;
			if (!created) {
				created = true;
				// Gets null, where the support library passes the saved state of a recreated
				// fragment; there is also no OnAttach step before it.
				OnCreate(null);
			}
			if (!viewCreated && !IsDetached) {
				viewCreated = true;
				View = OnCreateView(activity.LayoutInflater, container, null);
				if (View != null && container != null)
					container.AddView(View);
				OnActivityCreated(null);
				RestoreViewState();
			}
			if (activity.IsStarted && !started) { started = true; OnStart(); }
			if (activity.IsResumed && !resumed) { resumed = true; OnResume(); }
		}

		// a view taken down while the fragment stays (on the back stack) keeps the text of its edit texts,
		// the state of its check boxes and the place of its scroll views, by id, and gets them back when it is made again
		List<(int Id, object Value)> savedViewState;

		static List<View> Views(View view) =>
			(view == null ? new View[0] : new[] { view }.Concat(view is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Views(g.GetChildAt(i))) : new View[0]))
				.Where(v => v.Id > 0 && (v is Android.Widget.EditText || v is Android.Widget.CompoundButton || v is Android.Widget.ScrollView)).ToList();

		void RestoreViewState()
		{
			var views = Views(View);
			for (int i = 0; savedViewState != null && i < views.Count && i < savedViewState.Count; i++) {
				if (views[i].Id != savedViewState[i].Id) continue;
				if (views[i] is Android.Widget.CompoundButton box && savedViewState[i].Value is bool isChecked && box.Checked != isChecked) box.Checked = isChecked;
				else if (views[i] is Android.Widget.EditText text && savedViewState[i].Value is string value && text.Text != value) text.Text = value;
				else if (views[i] is Android.Widget.ScrollView scroll && savedViewState[i].Value is int y) scroll.ScrollTo(0, y);
			}
			savedViewState = null;
		}

		// down to stopped (activity stopped), to its view gone (removed on the back stack, detached) or destroyed
		internal void MoveDown(bool destroyView, bool destroy)
		{
			if (resumed) { resumed = false; OnPause(); }
			if (started) { started = false; OnStop(); }
			if ((destroyView || destroy) && viewCreated) {
				viewCreated = false;
				savedViewState = destroy ? null : Views(View).Select(v => (v.Id, (v as Android.Widget.CompoundButton)?.Checked ?? (v as Android.Widget.EditText)?.Text ?? (object)v.ScrollY)).ToList();
				OnDestroyView();
				(View?.Parent as ViewGroup)?.RemoveView(View);
				View = null;
			}
			if (destroy && created) {
				created = false;
				OnDestroy();
				Activity = null;
			}
		}
	}

	public class ListFragment : Fragment
	{
		Android.Widget.BaseAdapter adapter;

		// the adapter can be set before the list view exists
		public Android.Widget.BaseAdapter ListAdapter
		{
			get => adapter;
			set { adapter = value; if (ListView != null) ListView.Adapter = value; }
		}

		public Android.Widget.ListView ListView { get; private set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			ListView = new Android.Widget.ListView(Activity) { Adapter = adapter };
			ListView.ItemClick += (sender, e) => OnListItemClick(ListView, e.View, e.Position, e.Id);
			return ListView;
		}

		public virtual void OnListItemClick(Android.Widget.ListView l, View v, int position, long id) { }
	}

	public class DialogFragment : Fragment
	{
		public Dialog Dialog { get; private set; }

		public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
		// a closed dialog takes its fragment away
		public virtual void OnDismiss(IDialogInterface dialog)
		{
			if (IsAdded)
				FragmentManager.BeginTransaction().Remove(this).Commit();
		}

		public void Show(FragmentTransaction transaction, string tag)
		{
			transaction.Add(this, tag);
			transaction.Commit();
		}

		public void Show(FragmentManager manager, string tag) => Show(manager.BeginTransaction(), tag);

		public void Dismiss() => Dialog?.Dismiss();

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			Dialog = OnCreateDialog(savedInstanceState);
			Dialog.DismissEvent += (sender, e) => OnDismiss(Dialog);
		}

		public override void OnStart()
		{
			base.OnStart();
			Dialog.Show();
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			Dialog?.Dismiss();
		}
	}

	public class FragmentActivity : Android.App.Activity
	{
		public FragmentActivity() { SupportFragmentManager = new FragmentManager(this); }

		public FragmentManager SupportFragmentManager { get; }

		protected override void OnStart()
		{
			base.OnStart();
			SupportFragmentManager.MoveAll(f => f.MoveUp(this, SupportFragmentManager.ContainerOf(f)));
		}

		protected override void OnResume()
		{
			base.OnResume();
			SupportFragmentManager.MoveAll(f => f.MoveUp(this, SupportFragmentManager.ContainerOf(f)));
		}

		protected override void OnStop()
		{
			base.OnStop();
			SupportFragmentManager.MoveAll(f => f.MoveDown(false, false));
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			SupportFragmentManager.MoveAll(f => f.MoveDown(true, true));
		}

		// the back key pops the fragment back stack first
		public override void OnBackPressed()
		{
			if (!SupportFragmentManager.PopBackStackImmediate())
				base.OnBackPressed();
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity activity;
		readonly List<Fragment> added = new List<Fragment>();
		readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
		readonly Queue<Action> pending = new Queue<Action>();

		internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

		public IReadOnlyList<Fragment> Fragments => added;
		public int BackStackEntryCount => backStack.Count;

		public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
		public Fragment FindFragmentById(int id) => added.LastOrDefault(f => f.Id == id);
		public Fragment FindFragmentByTag(string tag) => added.LastOrDefault(f => f.Tag == tag);

		internal ViewGroup ContainerOf(Fragment f) => f.Id == 0 ? null : activity.FindViewById(f.Id) as ViewGroup;
		internal void MoveAll(Action<Fragment> move) { foreach (var f in added.ToList()) move(f); }

		// transactions and pops run in order on the UI thread, as on Android
		internal void Enqueue(Action action)
		{
			lock (pending) pending.Enqueue(action);
			Looper.MainLooper.Post(() => ExecutePendingTransactions());
		}

		public bool ExecutePendingTransactions()
		{
			bool any = false;
			for (Action next; (next = Next()) != null; any = true)
				next();
			return any;
		}

		Action Next() { lock (pending) return pending.Count > 0 ? pending.Dequeue() : null; }

		public void PopBackStack() => Enqueue(() => Pop());

		public bool PopBackStackImmediate()
		{
			ExecutePendingTransactions();
			return Pop();
		}

		bool Pop()
		{
			if (backStack.Count == 0)
				return false;
			var transaction = backStack[backStack.Count - 1];
			backStack.RemoveAt(backStack.Count - 1);
			transaction.Run(true);
			return true;
		}

		internal void Push(FragmentTransaction transaction) => backStack.Add(transaction);

		internal void Add(Fragment f, int containerId, string tag)
		{
			// Adding a fragment that is already added is quietly ignored, where the support
			// library throws IllegalStateException.
			if (added.Contains(f))
				return;
			f.Id = containerId;
			f.Tag = tag ?? f.Tag;
			f.IsAdded = true;
			f.IsRemoving = false;
			added.Add(f);
			f.MoveUp(activity, ContainerOf(f));
		}

		internal void Remove(Fragment f, bool keepForBackStack)
		{
			if (f == null || !added.Remove(f))
				return;
			f.IsRemoving = true;
			f.MoveDown(true, !keepForBackStack);
			f.IsAdded = false;
		}

		internal void SetDetached(Fragment f, bool detached)
		{
			f.IsDetached = detached;
			if (detached) f.MoveDown(true, false);
			else if (added.Contains(f)) f.MoveUp(activity, ContainerOf(f));
		}

		internal IEnumerable<Fragment> In(int containerId) => added.Where(f => f.Id == containerId).ToList();
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		enum Kind { Add, Remove, Replace, Attach, Detach }
		sealed class Op { public Kind Kind; public Fragment Fragment; public int Container; public string Tag; public List<Fragment> Replaced = new List<Fragment>(); }

		readonly FragmentManager manager;
		readonly List<Op> ops = new List<Op>();
		bool addToBackStack, committed;

		internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

		FragmentTransaction With(Kind kind, Fragment fragment, int container = 0, string tag = null)
		{
			ops.Add(new Op { Kind = kind, Fragment = fragment, Container = container, Tag = tag });
			return this;
		}

		public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => With(Kind.Add, fragment, containerViewId, tag);
		public FragmentTransaction Add(Fragment fragment, string tag) => With(Kind.Add, fragment, 0, tag);
		public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => With(Kind.Replace, fragment, containerViewId, tag);
		public FragmentTransaction Remove(Fragment fragment) => With(Kind.Remove, fragment);
		public FragmentTransaction Attach(Fragment fragment) => With(Kind.Attach, fragment);
		public FragmentTransaction Detach(Fragment fragment) => With(Kind.Detach, fragment);
		/// <summary>
		/// The name is not kept, so entries cannot be found or popped by name as in the support
		/// library.
		/// </summary>
		public FragmentTransaction AddToBackStack(string name) { addToBackStack = true; return this; }

		public int Commit()
		{
			// The support library throws IllegalStateException here, not
			// InvalidOperationException.
			if (committed)
				throw new InvalidOperationException("commit already called");
			committed = true;
			manager.Enqueue(() => Run(false));
			// Always 0, where the support library returns the back stack entry's id after
			// AddToBackStack and a negative number otherwise.
			return 0;
		}

		/// <summary>
		/// Neither commit checks state here, while the support library's Commit throws once the
		/// activity has saved its state.
		/// </summary>
		public int CommitAllowingStateLoss() => Commit();

		// the operations in order, or (popping the back stack) undone in reverse order
		internal void Run(bool reverse)
		{
			foreach (var op in reverse ? Enumerable.Reverse(ops) : ops) {
				var f = op.Fragment;
				switch (op.Kind) {
				case Kind.Add:
					if (reverse) manager.Remove(f, false); else manager.Add(f, op.Container, op.Tag);
					break;
				case Kind.Remove:
					if (reverse) manager.Add(f, f.Id, f.Tag); else manager.Remove(f, addToBackStack);
					break;
				case Kind.Replace:
					if (reverse) {
						manager.Remove(f, false);
						foreach (var old in op.Replaced) manager.Add(old, old.Id, old.Tag);
					} else {
						op.Replaced = manager.In(op.Container).Where(old => old != f).ToList();
						foreach (var old in op.Replaced) manager.Remove(old, addToBackStack);
						manager.Add(f, op.Container, op.Tag);
					}
					break;
				case Kind.Attach:
				case Kind.Detach:
					manager.SetDetached(f, (op.Kind == Kind.Detach) != reverse);
					break;
				}
			}
			if (!reverse && addToBackStack)
				manager.Push(this);
		}
	}
}

namespace Android.Support.V4.App
{
	public class TaskStackBuilder : Java.Lang.Object
	{
		readonly List<Intent> intents = new List<Intent>();
		TaskStackBuilder() { }

		public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

		// the parent activities are the app's own: this stand-in starts just the next intents
		public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass) => this;
		public TaskStackBuilder AddNextIntent(Intent nextIntent) { intents.Add(nextIntent); return this; }
		public PendingIntent GetPendingIntent(int requestCode, int flags) => new PendingIntent(intents);
	}

	public class NotificationCompat : Java.Lang.Object
	{
		public class Builder : Java.Lang.Object
		{
			readonly Notification notification = new Notification();
			public Builder(Context context) { }
			public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
			public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
			public Builder SetContentTitle(string title) { notification.Title = title; return this; }
			public Builder SetContentText(string text) { notification.Text = text; return this; }
			/// <summary>
			/// The small icon, the large icon and the sound are not stored in the notification,
			/// unlike the support library's builder.
			/// </summary>
			public Builder SetSmallIcon(int icon) => this;
			public Builder SetLargeIcon(Android.Graphics.Bitmap icon) => this;
			public Builder SetSound(Android.Net.Uri sound) => this;
			public Notification Build() => notification;
		}
	}
}

namespace Android.Support.V4.View
{
	using Android.Views;

	public abstract class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
		public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => InstantiateItem((View)container, position);
		public virtual Java.Lang.Object InstantiateItem(View container, int position) => throw new NotSupportedException("the adapter makes no pages");
		/// <summary>
		/// Does nothing, where the support library's PagerAdapter throws
		/// UnsupportedOperationException unless this is overridden.
		/// </summary>
		public virtual void DestroyItem(View container, int position, Java.Lang.Object @object) { }
	}

	// shows its adapter's page at CurrentItem (the other pages are destroyed)
	public class ViewPager : ViewGroup
	{
		PagerAdapter adapter;
		Java.Lang.Object page;
		int current;

		public ViewPager(Context context) : base(context) { }

		public event EventHandler<PageSelectedEventArgs> PageSelected;

		public PagerAdapter Adapter
		{
			get => adapter;
			set { Show(null); adapter = value; current = 0; Show(0); }
		}

		public int CurrentItem
		{
			get => current;
			set => SetCurrentItem(value, true);
		}

		public void SetCurrentItem(int item, bool smoothScroll)
		{
			// An item out of range is ignored and smoothScroll has no effect, where Android's
			// ViewPager clamps the item into range.
			if (adapter == null || item < 0 || item >= adapter.Count || item == current)
				return;
			Show(null);
			current = item;
			Show(item);
			PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
		}

		// a finger moved sideways and lifted turns one page, the way it moved
		float downX;

		public override bool OnTouchEvent(MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down)
				downX = e.GetX();
			else if (e.Action == MotionEventActions.Up && Math.Abs(e.GetX() - downX) > 16)
				SetCurrentItem(current + (e.GetX() < downX ? 1 : -1), true);
			return true;
		}

		void Show(int? position)
		{
			if (adapter == null)
				return;
			if (page != null)
				adapter.DestroyItem(this, current, page);
			// Only the current page exists at a time, while Android's ViewPager by default also
			// keeps one page on each side of it.
			page = position.HasValue && adapter.Count > 0 ? adapter.InstantiateItem(this, position.Value) : null;
		}

		public class PageSelectedEventArgs : EventArgs
		{
			public PageSelectedEventArgs(int position) { Position = position; }
			public int Position { get; }
		}
	}
}
