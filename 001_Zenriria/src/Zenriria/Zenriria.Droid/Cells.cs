/*
 * Builds list cells in code. CellBase creates five hidden decorations. Each subclass adds its own
 * text or edit views through AddPart, which places them after the top border and before the other
 * four decorations. Screens then switch the decorations on or off per row with the Show methods.
 */
using Android.App;
using Android.Views;
using Android.Widget;

namespace Zenriria
{
	/// <summary>
	/// A list cell built in code: a vertical layout of its texts with the borders, check mark and arrow that
	/// the screens show or hide.
	/// </summary>
	public abstract class CellBase : LinearLayout
	{
		protected readonly Activity Activity;
		readonly ImageView topBorder, bottomBorder, indentedBottomBorder, checkMark, arrowNext;

		protected CellBase(Activity activity) : base(activity)
		{
			Activity = activity;
			// While indentedBottomBorder is still null, AddPart appends, so the children are top
			// border, check mark, arrow, bottom border and indented border, all Gone.
			topBorder = AddPart(new ImageView(activity), Resource.Id.topBorder, false);
			checkMark = AddPart(new ImageView(activity), Resource.Id.checkMark, false);
			arrowNext = AddPart(new ImageView(activity), Resource.Id.arrowNext, false);
			bottomBorder = AddPart(new ImageView(activity), Resource.Id.bottomBorder, false);
			indentedBottomBorder = AddPart(new ImageView(activity), Resource.Id.indentedBottomBorder, false);
		}

		// a part of the cell, placed before the borders and marks
		protected T AddPart<T>(T view, int id, bool visible = true) where T : View
		{
			view.Id = id;
			view.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
			// Index ChildCount - 4 lands just before the check mark, arrow and both bottom
			// borders. For example, the first subclass part sees 5 children and goes to index 1,
			// right after the top border. The next part sees 6 and goes to index 2, so parts keep
			// the order in which they were added.
			AddView(view, indentedBottomBorder == null ? -1 : ChildCount - 4);
			return view;
		}

		/// <summary>
		/// Gone rather than Invisible, so a hidden part takes no space.
		/// </summary>
		static void Show(View view, bool show) { view.Visibility = show ? ViewStates.Visible : ViewStates.Gone; }

		public void ShowTopBorder(bool show) { Show(topBorder, show); }
		public void ShowBottomBorder(bool show) { Show(bottomBorder, show); }
		public void ShowIndentedBottomBorder(bool show) { Show(indentedBottomBorder, show); }
		public void ShowCheckMark(bool show) { Show(checkMark, show); }
		public void ShowArrowNextImage(bool show) { Show(arrowNext, show); }
	}

	public class CellHeader : CellBase
	{
		readonly TextView mainText, detailText;

		public CellHeader(Activity activity) : this(activity, "", "") { }

		public CellHeader(Activity activity, string text) : this(activity, text, "") { }

		public CellHeader(Activity activity, string text, string detail) : base(activity)
		{
			mainText = AddPart(new TextView(activity) { Text = text }, Resource.Id.text1);
			// The detail line is shown only when it has text.
			detailText = AddPart(new TextView(activity) { Text = detail }, Resource.Id.detail1, !string.IsNullOrEmpty(detail));
		}

		public void SetHeaderMainText(string text) { mainText.Text = text; }
	}

	public class CellEditText : CellBase
	{
		readonly EditText editText;

		public CellEditText(Activity activity) : base(activity)
		{
			editText = AddPart(new EditText(activity), Resource.Id.cellEditTextEditText);
		}

		public void SetHintText(string hint) { editText.Hint = hint; }
		public void SetText(string text) { editText.Text = text; }
		public EditText GetEditTextView() { return editText; }
	}

	public class CellContact : CellBase
	{
		public CellContact(Activity activity, string name, string emailAddress) : base(activity)
		{
			AddPart(new TextView(activity) { Text = name }, Resource.Id.text1);
			// The address is hidden when it is empty or equals the name, as for an address-book
			// contact without a display name, whose name is its address.
			AddPart(new TextView(activity) { Text = emailAddress }, Resource.Id.detail1, !string.IsNullOrEmpty(emailAddress) && emailAddress != name);
		}
	}

	public class CellSubscriptionTypeCount : CellBase
	{
		readonly TextView text;

		public CellSubscriptionTypeCount(Activity activity) : base(activity)
		{
			text = AddPart(new TextView(activity), Resource.Id.text1);
			CountEditText = AddPart(new EditText(activity), Resource.Id.cellSubscriptionCountEditText);
		}

		public EditText CountEditText { get; private set; }

		public void SetText(string value) { text.Text = value; }

		// the number typed, or null when none is
		public int? GetCountValue()
		{
			int count;
			// Text that is not a whole number in int range also gives null, for example "abc" or
			// "99999999999"; "-3" gives -3.
			return int.TryParse(CountEditText.Text, out count) ? count : (int?)null;
		}
	}
}
