// Stand-in for Mono.Android's Android.Views (+ .Animations, .InputMethods): the view tree with ids, visibility,
// position, focus and click/long click/key/focus events, property animations that end on the UI thread, touch and
// drag types, and the LayoutInflater that builds views from the app's layout XML (views by tag name, custom views
// by class name, ids by name through Resources).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	public enum Keycode { Back = 4, Enter = 66 }

	public enum KeyEventActions { Down = 0, Up = 1 }

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
		public KeyEventActions Action { get; }
		public Keycode KeyCode { get; }
	}

	[Flags]
	public enum GravityFlags { Top = 0x30, Right = 0x05, CenterHorizontal = 0x01, Center = 0x11 }

	[Flags]
	public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }

	// the names of other Mono.Android versions for ShowAsAction.Always
	public enum MenuItemShowAs { Always = 2 }
	public enum MenuItemShowAsAction { Always = 2 }

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

	// a touch at a point of the view (x, y) and of the screen (raw)
	public class MotionEvent : Java.Lang.Object
	{
		public MotionEvent(MotionEventActions action, float x, float y, float rawX, float rawY) { Action = action; X = x; Y = y; RawX = rawX; RawY = rawY; }
		public MotionEventActions Action { get; }
		float X { get; }
		float Y { get; }
		public float RawX { get; }
		public float RawY { get; }
		public float GetX() => X;
		public float GetY() => Y;
	}

	public enum DragAction { Started = 1, Location = 2, Drop = 3, Ended = 4, Entered = 5, Exited = 6 }

	public class DragEvent : Java.Lang.Object
	{
		public DragEvent(DragAction action, float x, float y, Java.Lang.Object localState) { Action = action; X = x; Y = y; LocalState = localState; }
		public DragAction Action { get; }
		float X { get; }
		float Y { get; }
		public Java.Lang.Object LocalState { get; }
		public float GetX() => X;
		public float GetY() => Y;
	}

	// a tap (down and up at one point) is a single tap; a down held is a long press
	public class GestureDetector : Java.Lang.Object
	{
		readonly IOnGestureListener listener;
		MotionEvent down;

		public GestureDetector(IOnGestureListener listener) { this.listener = listener; }

		public bool OnTouchEvent(MotionEvent e)
		{
			if (e.Action == MotionEventActions.Down) {
				down = e;
				return listener.OnDown(e);
			}
			if (e.Action == MotionEventActions.Up && down != null) {
				var first = down;
				down = null;
				// Unlike Android's detector, no velocity or movement threshold applies here. An up
				// at exactly the down's point is a single tap, and any other up is a fling with
				// zero velocities. OnScroll, OnShowPress and OnLongPress are never called.
				return first.GetX() == e.GetX() && first.GetY() == e.GetY() ? listener.OnSingleTapUp(e)
					: listener.OnFling(first, e, 0, 0);
			}
			return false;
		}

		public interface IOnGestureListener : Android.Runtime.IJavaObject
		{
			bool OnDown(MotionEvent e);
			bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress(MotionEvent e);
			bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress(MotionEvent e);
			bool OnSingleTapUp(MotionEvent e);
		}
	}

	public interface IContextMenuContextMenuInfo : Android.Runtime.IJavaObject { }

	public class View : Java.Lang.Object
	{
		internal static View Focused;
		ViewStates visibility;

		public View(Context context) { Context = context; }

		public Context Context { get; }
		public Resources Resources => Context.Resources;
		public int Id { get; set; } = -1;
		public ViewStates Visibility { get => visibility; set => visibility = value; }
		public bool Enabled { get; set; } = true;
		public bool Clickable { get; set; }
		public bool Selected { get; set; }
		public ViewGroup Parent { get; internal set; }
		public View RootView => Parent == null ? this : Parent.RootView;
		public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		public string Background { get; private set; }
		public Android.Views.Animations.Animation Animation { get; private set; }
		/// <summary>
		/// Always null here, whereas Android gives the token of the window the view is attached to.
		/// </summary>
		public Android.OS.IBinder WindowToken { get; } = null;
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }
		// without a layout pass: the place the margins give the view in its parent
		int? left, top;
		public int Left { get => left ?? (LayoutParameters as ViewGroup.MarginLayoutParams)?.Margins[0] ?? 0; set => left = value; }
		public int Top { get => top ?? (LayoutParameters as ViewGroup.MarginLayoutParams)?.Margins[1] ?? 0; set => top = value; }
		/// <summary>
		/// Android gives the width and height measured by the last layout pass. Here they are the
		/// layout parameters' size when that is in pixels, and 0 for MatchParent (-1) or
		/// WrapContent (-2).
		/// </summary>
		public int Width => LayoutParameters.Width > 0 ? LayoutParameters.Width : 0;
		public int Height => LayoutParameters.Height > 0 ? LayoutParameters.Height : 0;
		public float TranslationX { get; set; }
		public float TranslationY { get; set; }
		public float ScaleX { get; set; } = 1;
		public float ScaleY { get; set; } = 1;
		public float Rotation { get; set; }
		public float RotationY { get; set; }
		public float Alpha { get; set; } = 1;
		public int ScrollY { get; set; }
		public int[] Padding { get; private set; } = new int[4];
		public TextAlignment TextAlignment { get; set; }
		public bool IsFocused => Focused == this;

		// the position is the layout position moved by the translation
		public float GetX() => Left + TranslationX;
		public float GetY() => Top + TranslationY;
		public void SetX(float x) { TranslationX = x - Left; }
		public void SetY(float y) { TranslationY = y - Top; }

		// the position on screen: the positions of the view and its parents added up
		public void GetLocationOnScreen(int[] location)
		{
			float x = 0, y = 0;
			for (var v = this; v != null; v = v.Parent) { x += v.GetX(); y += v.GetY() - (v.Parent?.ScrollY ?? 0); }
			location[0] = (int)x;
			location[1] = (int)y;
		}

		public void SetPadding(int left, int top, int right, int bottom) { Padding = new[] { left, top, right, bottom }; }

		// drawn over its siblings: the last child of its parent
		public void BringToFront()
		{
			var parent = Parent;
			if (parent == null) return;
			parent.RemoveView(this);
			parent.AddView(this);
		}

		public bool Post(Java.Lang.IRunnable action) => Post(action.Run);

		public bool Post(Action action)
		{
			Android.OS.Looper.MainLooper.Post(action);
			return true;
		}

		public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => new Android.OS.Handler().PostDelayed(action, delayMillis);

		public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
		public bool HasFocus => Focused != null && Focused.IsDescendantOf(this);

		public event EventHandler Click;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public event EventHandler<KeyEventArgs> KeyPress;
		public event EventHandler<TouchEventArgs> Touch;
		IOnDragListener dragListener;

		public void SetOnDragListener(IOnDragListener l) { dragListener = l; }

		// a drag of this view starts: its local state is kept until the drag ends
		public bool StartDrag(Android.Content.ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
		{
			// When a drag begins, Android sends a Started drag event to the views' drag listeners.
			// Here no drag event is sent and only the local state is kept, so drag events reach
			// listeners only through DispatchDragEvent.
			Dragged = myLocalState;
			return true;
		}

		public static Java.Lang.Object Dragged { get; internal set; }

		// a touch on the view goes to its touch handlers, or else to the view's own handling; false when none takes it
		public bool DispatchTouchEvent(MotionEvent e)
		{
			if (Touch == null)
				return OnTouchEvent(e);
			// Android passes the event on to OnTouchEvent when the touch listener leaves it
			// unhandled. Here any Touch handler counts as handling it, whatever it sets in
			// Handled, and OnTouchEvent is not called.
			Touch(this, new TouchEventArgs(true, e));
			return true;
		}

		public virtual bool OnTouchEvent(MotionEvent e) => false;

		// a drag event goes to the view's drag listener; the drag is over when it has ended
		public bool DispatchDragEvent(DragEvent e)
		{
			var handled = dragListener?.OnDrag(this, e) ?? false;
			if (e.Action == DragAction.Ended)
				Dragged = null;
			return handled;
		}

		bool IsDescendantOf(View ancestor) => this == ancestor || (Parent != null && Parent.IsDescendantOf(ancestor));

		// runs the click handlers; false when there are none
		public virtual bool PerformClick()
		{
			if (Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		// the long click handlers, or else the context menu
		public bool PerformLongClick()
		{
			var e = new LongClickEventArgs(true);
			if (LongClick == null)
				return ShowContextMenu();
			LongClick(this, e);
			return e.Handled;
		}

		internal Android.Support.V4.App.Fragment ContextMenuOwner;

		// the open context menu, filled by the fragment that registered the view; choosing an item closes it
		public static Xamarin.ActionbarSherlockBinding.Views.Menu OpenContextMenu { get; internal set; }

		public bool ShowContextMenu()
		{
			var owner = ContextMenuOwner;
			if (owner == null)
				return false;
			var menu = new Xamarin.ActionbarSherlockBinding.Views.Menu(item => { OpenContextMenu = null; return owner.OnContextItemSelected(item); });
			owner.OnCreateContextMenu(menu, this, null);
			OpenContextMenu = menu;
			return true;
		}

		// a key typed while the view has the focus; false when no handler took it
		public bool DispatchKeyEvent(KeyEvent keyEvent)
		{
			var e = new KeyEventArgs(false, keyEvent.KeyCode, keyEvent);
			KeyPress?.Invoke(this, e);
			return e.Handled;
		}

		public bool RequestFocus()
		{
			// Unlike Android, Focusable and FocusableInTouchMode are not checked: any visible view
			// takes the focus.
			if (Focused == this || Visibility != ViewStates.Visible)
				return Focused == this;
			var old = Focused;
			Focused = this;
			old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
			FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
			return true;
		}

		public void ClearFocus()
		{
			if (Focused != this)
				return;
			Focused = null;
			FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
		}

		public void SetBackgroundResource(int resid) { Background = Resources.NameOf(resid); }
		public void SetBackgroundColor(Color color) { Background = color.ToString(); }
		public void SetBackgroundDrawable(Drawable d) { Background = d?.ToString(); }

		public void StartAnimation(Android.Views.Animations.Animation animation) { Animation = animation; }
		public void ClearAnimation() { Animation = null; }

		public View FindViewById(int id) => Find(v => v.Id == id);
		public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

		internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public interface IOnDragListener : Android.Runtime.IJavaObject
		{
			bool OnDrag(View v, DragEvent e);
		}

		public class DragShadowBuilder : Java.Lang.Object
		{
			public DragShadowBuilder() { }
			public DragShadowBuilder(View view) { View = view; }
			public DragShadowBuilder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
			public View View { get; }
		}

		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}
	}

	public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4 }

	// an animation of a view's properties: it ends on the UI thread after it is started, with the properties
	// at their targets, and then runs its end action
	public class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;
		readonly List<Action> targets = new List<Action>();
		Java.Lang.IRunnable endAction;

		internal ViewPropertyAnimator(View view)
		{
			this.view = view;
			Android.OS.Looper.MainLooper.Post(() => {
				foreach (var target in targets) target();
				endAction?.Run();
			});
		}

		ViewPropertyAnimator To(Action target) { targets.Add(target); return this; }

		public ViewPropertyAnimator TranslationX(float value) => To(() => view.TranslationX = value);
		public ViewPropertyAnimator TranslationXBy(float value) => To(() => view.TranslationX += value);
		public ViewPropertyAnimator TranslationY(float value) => To(() => view.TranslationY = value);
		public ViewPropertyAnimator ScaleX(float value) => To(() => view.ScaleX = value);
		public ViewPropertyAnimator ScaleY(float value) => To(() => view.ScaleY = value);
		public ViewPropertyAnimator ScaleXBy(float value) => To(() => view.ScaleX += value);
		public ViewPropertyAnimator ScaleYBy(float value) => To(() => view.ScaleY += value);
		public ViewPropertyAnimator Rotation(float value) => To(() => view.Rotation = value);
		public ViewPropertyAnimator RotationBy(float value) => To(() => view.Rotation += value);
		public ViewPropertyAnimator RotationYBy(float value) => To(() => view.RotationY += value);
		public ViewPropertyAnimator Alpha(float value) => To(() => view.Alpha = value);
		/// <summary>
		/// Duration, start delay and interpolator are ignored here, unlike Android. The properties
		/// jump to their targets when the posted work runs.
		/// </summary>
		public ViewPropertyAnimator SetDuration(long duration) => this;
		public ViewPropertyAnimator SetStartDelay(long startDelay) => this;
		public ViewPropertyAnimator SetInterpolator(Android.Views.Animations.IInterpolator value) => this;
		public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { endAction = runnable; return this; }
	}

	public enum SoftInput { StateAlwaysHidden = 3 }

	public class Window : Java.Lang.Object
	{
		public SoftInput SoftInputMode { get; private set; }
		public void SetSoftInputMode(SoftInput mode) { SoftInputMode = mode; }
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context) { }

		public int ChildCount => children.Count;
		public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

		public void AddView(View child) => AddView(child, -1);

		public virtual void AddView(View child, int index)
		{
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent.");
			child.Parent = this;
			children.Insert(index < 0 ? children.Count : index, child);
		}

		public void AddView(View child, LayoutParams layoutParams)
		{
			child.LayoutParameters = layoutParams;
			AddView(child);
		}

		public virtual void RemoveView(View view)
		{
			if (children.Remove(view))
				view.Parent = null;
		}

		public void RemoveAllViews()
		{
			foreach (var child in children.ToList())
				RemoveView(child);
		}

		public void RemoveAllViewsInLayout() => RemoveAllViews();

		internal override View Find(Func<View, bool> match) =>
			base.Find(match) ?? children.Select(c => c.Find(match)).FirstOrDefault(v => v != null);

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1, WrapContent = -2;
			public LayoutParams(int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height) { }
			public int[] Margins { get; private set; } = new int[4];
			public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
		}
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	public class Display : Java.Lang.Object
	{
		public void GetMetrics(Android.Util.DisplayMetrics outMetrics)
		{
			var metrics = Resources.App.DisplayMetrics;
			outMetrics.Density = metrics.Density;
			outMetrics.WidthPixels = metrics.WidthPixels;
			outMetrics.HeightPixels = metrics.HeightPixels;
		}
	}

	public interface IMenuItem : Android.Runtime.IJavaObject
	{
		int ItemId { get; }
	}

	public interface IContextMenu : Android.Runtime.IJavaObject
	{
		IMenuItem Add(int groupId, int itemId, int order, int titleRes);
		IContextMenu SetHeaderTitle(string title);
	}

	// Builds views from the layout XML files: a tag is a view class of Android.Widget / Android.Views or a full
	// class name; android:id, text, hint, visibility, checked and src/background are read; <include> and <merge> work.
	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		readonly Context context;

		public LayoutInflater(Context context) { this.context = context; }

		public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var element = XDocument.Load(Resources.FileOf(resource)).Root;
			if (element.Name.LocalName == "merge") {
				foreach (var child in element.Elements())
					Add(root, Build(child));
				return root;
			}
			var view = Build(element);
			// When a root is given without attaching, Android gives the view layout parameters
			// made by that root from the XML. Here the view keeps its default parameters, and
			// layout_width and layout_height are never read.
			if (root != null && attachToRoot) {
				root.AddView(view);
				return root;
			}
			return view;
		}

		static void Add(ViewGroup parent, View child)
		{
			if (parent == null)
				throw new InvalidOperationException(child.GetType().Name + " can't hold child views");
			parent.AddView(child);
		}

		View Build(XElement element)
		{
			View view;
			if (element.Name.LocalName == "include") {
				view = Inflate(Resources.IdOf(element.Attribute("layout").Value), null, false);
			} else {
				view = Create(element.Name.LocalName);
				foreach (var child in element.Elements())
					Add(view as ViewGroup, Build(child));
			}
			string Attr(string name) => element.Attribute(android + name)?.Value;
			if (Attr("id") != null)
				view.Id = Resources.IdOf(Attr("id"));
			if (Attr("visibility") != null)
				view.Visibility = Enum.Parse<ViewStates>(Attr("visibility"), true);
			if (Attr("background") != null && Attr("background").StartsWith("@"))
				view.SetBackgroundResource(Resources.IdOf(Attr("background")));
			if (view is Android.Widget.TextView text) {
				if (Attr("text") != null) text.Text = Value(Attr("text"));
				if (Attr("hint") != null) text.Hint = Value(Attr("hint"));
			}
			if (view is Android.Widget.CompoundButton button && Attr("checked") != null)
				button.Checked = Attr("checked") == "true";
			if (view is Android.Widget.ImageView image && Attr("src") != null)
				image.SetImageResource(Resources.IdOf(Attr("src")));
			return view;
		}

		string Value(string text) => text.StartsWith("@string/") ? context.Resources.GetString(Resources.IdOf(text)) : text;

		View Create(string tag)
		{
			var type = tag.Contains('.')
				? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(tag)).FirstOrDefault(t => t != null)
				: typeof(View).Assembly.GetType("Android.Widget." + tag) ?? typeof(View).Assembly.GetType("Android.Views." + tag);
			if (type == null)
				throw new InvalidOperationException("Binary XML file: Error inflating class " + tag);
			return (View)Activator.CreateInstance(type, context);
		}
	}
}

namespace Android.Views.Animations
{
	public interface IInterpolator : Android.Runtime.IJavaObject { }

	public class OvershootInterpolator : Java.Lang.Object, IInterpolator
	{
		public OvershootInterpolator(float tension) { Tension = tension; }
		public float Tension { get; }
	}

	public class Animation : Java.Lang.Object
	{
		public Animation(int resourceId) { ResourceId = resourceId; }
		public int ResourceId { get; }
		public int RepeatCount { get; set; }
	}

	public static class AnimationUtils
	{
		/// <summary>
		/// Android loads the animation from its XML resource; here only the id is kept, and
		/// StartAnimation merely records the animation without running it.
		/// </summary>
		public static Animation LoadAnimation(Context context, int id) => new Animation(id);
	}
}

namespace Android.Views.InputMethods
{
	public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

	public enum ShowFlags { Implicit = 1, Forced = 2 }

	// the soft keyboard: only whether it is shown
	public class InputMethodManager : Java.Lang.Object
	{
		internal static InputMethodManager Instance { get; } = new InputMethodManager();
		public bool IsShown { get; set; }

		public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
		{
			var wasShown = IsShown;
			IsShown = false;
			return wasShown;
		}

		public bool ShowSoftInput(View view, ShowFlags flags) => IsShown = true;
		public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) { IsShown = !IsShown; }
	}
}
