// Stand-in for Mono.Android's Android.Widget: text views that hold their text and fire TextChanged,
// buttons, check boxes, images, layouts, adapters and the adapter views (list, spinner) that ask them for
// rows, the date and time pickers, the search view and toasts (the shown ones are kept in Toast.Shown).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		string text = "";

		public TextView(Context context) : base(context) { }

		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

		public string Text
		{
			get => text;
			set {
				value ??= "";
				// Setting the same text again fires no event in this stub, while Android's setText
				// notifies its text watchers on every call.
				if (value == text) return;
				text = value;
				TextChanged?.Invoke(this, new TextChangedEventArgs(value));
				AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(value));
			}
		}

		public string Hint { get; set; }
		public Color? TextColor { get; private set; }
		public float TextSize { get; set; }
		public GravityFlags Gravity { get; set; }
		public InputTypes InputType { get; set; }
		public TypefaceStyle TypefaceStyle { get; private set; }
		public PaintFlags PaintFlags { get; set; }
		public Drawable[] CompoundDrawables { get; private set; } = new Drawable[4];

		public void SetText(int resid) => Text = Context.Resources.GetString(resid);
		public void SetText(string text, BufferType type) => Text = text;
		public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();

		public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
		public void SetHint(int resid) => Hint = Context.Resources.GetString(resid);
		public void SetTextColor(Color color) { TextColor = color; }
		public void SetTextSize(ComplexUnitType unit, float size) { TextSize = TypedValue.ApplyDimension(unit, size, Resources.App.DisplayMetrics); }
		/// <summary>
		/// Only the style is kept and the typeface is dropped, while Android draws the text in the
		/// given typeface.
		/// </summary>
		public void SetTypeface(Typeface tf, TypefaceStyle style) { TypefaceStyle = style; }
		public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) { CompoundDrawables = new[] { left, top, right, bottom }; }
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context) { }
		public int SelectionStart { get; private set; }
		/// <summary>
		/// The index is clamped to the text's length and a negative one is kept as it is, while
		/// Android throws an IndexOutOfBoundsException for an index outside the text.
		/// </summary>
		public void SetSelection(int index) { SelectionStart = Math.Min(index, Text.Length); }
	}

	public class Button : TextView
	{
		public Button(Context context) : base(context) { }
		public void SetHeight(int pixels) { LayoutParameters.Height = pixels; }
		public void SetWidth(int pixels) { LayoutParameters.Width = pixels; }
	}

	public class CompoundButton : Button
	{
		bool isChecked;

		public CompoundButton(Context context) : base(context) { }

		public event EventHandler<CheckedChangeEventArgs> CheckedChange;

		public bool Checked
		{
			get => isChecked;
			set {
				if (value == isChecked) return;
				isChecked = value;
				CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
			}
		}

		// a tap toggles the box, then the click handlers run
		public override bool PerformClick()
		{
			Checked = !Checked;
			base.PerformClick();
			// This stub always returns true, while Android returns whether a click listener
			// handled the click.
			return true;
		}

		public class CheckedChangeEventArgs : EventArgs
		{
			public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
			public bool IsChecked { get; }
		}
	}

	public class CheckBox : CompoundButton
	{
		public CheckBox(Context context) : base(context) { }
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context) { }

		// what is shown: a drawable's resource name or "bitmap"
		public string Image { get; private set; }

		public void SetImageResource(int resId) { Image = Resources.NameOf(resId); }
		public void SetImageDrawable(Drawable drawable) { Image = drawable?.ToString(); }
		public void SetImageBitmap(Bitmap bm) { Image = bm == null ? null : "bitmap"; }
	}

	public enum LayoutRules { Below = 3, CenterHorizontal = 14 }

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
			public IDictionary<LayoutRules, int> Rules { get; } = new Dictionary<LayoutRules, int>();
			public void AddRule(LayoutRules verb) => Rules[verb] = -1;
			public void AddRule(LayoutRules verb, int anchor) => Rules[verb] = anchor;
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height) { }
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context) { }
	}

	public class TableRow : LinearLayout
	{
		public TableRow(Context context) : base(context) { }
	}

	public class GridLayout : ViewGroup
	{
		public GridLayout(Context context) : base(context) { }
		public int ColumnCount { get; set; }
		public int RowCount { get; set; }
	}

	// a scrolled view: only the scroll position
	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context) { }
		/// <summary>
		/// The x offset is ignored and y is clamped only at zero, not at the end of the content as
		/// Android clamps it.
		/// </summary>
		public void ScrollTo(int x, int y) { ScrollY = Math.Max(0, y); }
		public void ScrollBy(int x, int y) => ScrollTo(0, ScrollY + y);
		public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
		public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);
		/// <summary>
		/// This does nothing in the stub, while Android starts a fling scroll.
		/// </summary>
		public void Fling(int velocityY) { }
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context) { }
	}

	public class SearchView : LinearLayout
	{
		string query = "";

		public SearchView(Context context) : base(context) { }

		public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;

		public string Query
		{
			get => query;
			set { query = value ?? ""; QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, query)); }
		}

		public class QueryTextChangeEventArgs : EventArgs
		{
			public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
			public bool Handled { get; set; }
			public string NewText { get; }
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		public event EventHandler Changed;
		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);
		public virtual bool IsEnabled(int position) => true;
		public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	// one row per item: the layout's text view shows the item's text
	public class ArrayAdapter<T> : BaseAdapter<T>
	{
		readonly Context context;
		readonly int resource;
		readonly IList<T> objects;

		public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
		{
			this.context = context;
			resource = textViewResourceId;
			this.objects = objects;
		}

		public int DropDownViewResource { get; private set; }
		public override int Count => objects.Count;
		public override T this[int position] => objects[position];
		public override long GetItemId(int position) => position;
		public void SetDropDownViewResource(int resource) { DropDownViewResource = resource; }
		public int GetPosition(T item) => objects.IndexOf(item);

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView ?? new LayoutInflater(context).Inflate(resource, parent, false);
			((TextView)view).Text = objects[position]?.ToString();
			return view;
		}
	}

	// a view that shows its adapter's rows, built when asked for
	public class AdapterView : ViewGroup
	{
		public AdapterView(Context context) : base(context) { }

		public BaseAdapter Adapter { get; set; }

		public event EventHandler<ItemClickEventArgs> ItemClick;
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		public IEnumerable<View> Rows => Enumerable.Range(0, Adapter?.Count ?? 0).Select(p => Adapter.GetView(p, null, this));

		public bool PerformItemClick(View view, int position, long id)
		{
			if (ItemClick == null)
				return false;
			ItemClick(this, new ItemClickEventArgs(this, view, position, id));
			return true;
		}

		protected void OnItemSelected(int position) =>
			ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, Adapter.GetItemId(position)));

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	// its header views come before the adapter's rows
	public class ListView : AdapterView
	{
		readonly List<View> headers = new List<View>();

		public ListView(Context context) : base(context) { }

		public Color CacheColorHint { get; set; }
		public int HeaderViewsCount => headers.Count;
		public IReadOnlyList<View> HeaderViews => headers;
		public void AddHeaderView(View v) => headers.Add(v);
		public bool RemoveHeaderView(View v) => headers.Remove(v);
	}

	public class Spinner : AdapterView
	{
		public Spinner(Context context) : base(context) { }

		// with items and nothing selected yet, the first item shows as selected
		int selected = -1;
		public int SelectedItemPosition { get => selected < 0 && Adapter?.Count > 0 ? 0 : selected; private set => selected = value; }

		public void SetSelection(int position)
		{
			if (position == SelectedItemPosition) return;
			SelectedItemPosition = position;
			// ItemSelected fires at once here, with a null view, while Android reports a selection
			// later, during layout, with the row's view.
			OnItemSelected(position);
		}
	}

	public class DatePicker : ViewGroup
	{
		IOnDateChangedListener listener;

		public DatePicker(Context context) : base(context) { }

		public DateTime DateTime { get; set; } = DateTime.Today;
		/// <summary>
		/// MinDate and MaxDate are only stored, while Android keeps the picker's date within them.
		/// </summary>
		public long MinDate { get; set; }
		public long MaxDate { get; set; }

		// monthOfYear counts from 0, as in Java
		public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener)
		{
			DateTime = new DateTime(year, monthOfYear + 1, dayOfMonth);
			listener = onDateChangedListener;
		}

		public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
		{
			DateTime = new DateTime(year, monthOfYear + 1, dayOfMonth);
			// The listener is called on every update here, while Android calls it only when the
			// date actually changes.
			listener?.OnDateChanged(this, year, monthOfYear, dayOfMonth);
		}

		public interface IOnDateChangedListener : Android.Runtime.IJavaObject
		{
			void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
		}
	}

	public class TimePicker : ViewGroup
	{
		public TimePicker(Context context) : base(context) { }

		public Java.Lang.Integer CurrentHour { get; set; } = new Java.Lang.Integer(0);
		public Java.Lang.Integer CurrentMinute { get; set; } = new Java.Lang.Integer(0);
		public bool Is24HourView { get; private set; }
		public void SetIs24HourView(Java.Lang.Boolean is24HourView) { Is24HourView = (bool)is24HourView; }

		public interface IOnTimeChangedListener : Android.Runtime.IJavaObject
		{
			void OnTimeChanged(TimePicker view, int hourOfDay, int minute);
		}
	}
}

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }

	// the toasts shown, the latest last
	public class Toast : Java.Lang.Object
	{
		static readonly List<Toast> shown = new List<Toast>();

		Toast(string text) { Text = text; }

		public static IReadOnlyList<Toast> Shown => shown;
		public string Text { get; }

		public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
		public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));
		/// <summary>
		/// This is ignored in the stub, while Android places the toast using these values.
		/// </summary>
		public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
		public void Show() => shown.Add(this);
	}
}
