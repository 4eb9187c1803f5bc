/*
 * Wraps the SingleTextCell layout as a table-style cell whose text, detail text, borders, check
 * mark and arrow can be set after construction. Each setter looks up its child view by id on first
 * use and caches it in a field, so later calls skip the search. Every setter needs CreateView to
 * have run first, and both constructors call it before doing anything else.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Zenriria
{
	public class CellSingleText : RelativeLayout
	{
		Android.App.Activity Activity;

		View SingleTextCell;
		TextView MainText;
		TextView DetailText;
		ImageView TopBorder;
		ImageView BottomBorder;
		ImageView IndentedBottomBorder;
		ImageView CheckMark;
		ImageView ArrowNext;

		public CellSingleText (Android.App.Activity activity) : base (activity)
		{
			Activity = activity;
			CreateView ();
		}

		public CellSingleText (Android.App.Activity activity, string text) : base (activity)
		{
			Activity = activity;
			CreateView ();
			SetText (text);
		}

		void CreateView()
		{
			// With a null root, the layout_ attributes on the inflated root element are not
			// applied; the view gets default params when it is added.
			SingleTextCell = Activity.LayoutInflater.Inflate (Resource.Layout.SingleTextCell, null);
			this.AddView (SingleTextCell);
		}

		public void SetText(string text)
		{
			if (MainText == null) {
				MainText = SingleTextCell.FindViewById<TextView> (Resource.Id.text1);
			}

			MainText.Text = text;
		}


		public void SetDetailText(string text)
		{
			if (DetailText == null) {
				DetailText = SingleTextCell.FindViewById<TextView> (Resource.Id.detail1);
			}

			// Null or whitespace text collapses the detail view with Gone, so it takes no space;
			// any other text makes it visible again.
			if (string.IsNullOrWhiteSpace (text)) {
				DetailText.Visibility = ViewStates.Gone;
			} else {
				DetailText.Visibility = ViewStates.Visible;
			}

			DetailText.Text = text;
		}

		public void ShowTopBorder(bool show)
		{
			if (TopBorder == null) {
				TopBorder = SingleTextCell.FindViewById<ImageView> (Resource.Id.topBorder);
			}

			TopBorder.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		public void ShowBottomBorder(bool show)
		{
			if (BottomBorder == null) {
				BottomBorder = SingleTextCell.FindViewById<ImageView> (Resource.Id.bottomBorder);
			}

			BottomBorder.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		public void ShowIndentedBottomBorder(bool show)
		{
			if (IndentedBottomBorder == null) {
				IndentedBottomBorder = SingleTextCell.FindViewById<ImageView> (Resource.Id.indentedBottomBorder);
			}

			IndentedBottomBorder.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		public void ShowCheckMark(bool show)
		{
			if (CheckMark == null) {
				CheckMark = SingleTextCell.FindViewById<ImageView> (Resource.Id.checkMark);
			}

			CheckMark.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}

		public void ShowArrowNext(bool show)
		{
			if (ArrowNext == null) {
				ArrowNext = SingleTextCell.FindViewById<ImageView> (Resource.Id.arrowNext);
			}

			ArrowNext.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
		}
	}
}
