/*
 * A list cell that inflates the ListViewEditItem layout into itself and lets callers set its
 * title, its image and whether its top and bottom borders show. Every constructor stores the
 * activity and inflates the layout first, so the setters always have the inflated view to search.
 * Each setter finds its child view by id on its first call and caches it in a field, so later
 * calls skip the lookup.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Graphics.Drawables;
using System;
using Zenriria.AL;

namespace Zenriria
{
    public class CellAddItem : RelativeLayout
    {
        
        /// <summary>
        /// Kept for its LayoutInflater, which CreateView uses to inflate the cell layout.
        /// </summary>
        private Activity Activity;
        /// <summary>
        /// Root of the inflated layout; every child lookup searches within it.
        /// </summary>
        private View AddItemCell;
        private TextView EditTextView;
        private ImageView EditImageView;
        private ImageView TopBorder;
        private ImageView Bottomborder; 

        public CellAddItem(Activity activity) : base(activity)
        {
            Activity = activity;
            CreateView();
        }

        public CellAddItem(Activity activity, int resourceId) : base(activity.BaseContext)
        {
            Activity = activity;
            CreateView();
            // The title is LanguageHelper's translation for this resource id, looked up through
            // the activity.
            SetEditText(LanguageHelper.GetTranslation(activity, resourceId));
        }

        public CellAddItem(Activity activity, String editText) : base(activity.BaseContext)
        {
            Activity = activity;
            CreateView();
            SetEditText(editText);
        }


        void CreateView()
        {
            AddItemCell = Activity.LayoutInflater.Inflate(Resource.Layout.ListViewEditItem, null);
            this.AddView(AddItemCell);
        }

        public void SetEditText(String text)
        {
            if (EditTextView == null)
            {
                EditTextView = AddItemCell.FindViewById<TextView>(Resource.Id.listViewEditItemTitle);
            }
            EditTextView.Text = text;
        }
        
        
        public void SetEditImage(Drawable drawable)
        {
            if (EditImageView == null)
            {
                EditImageView = AddItemCell.FindViewById<ImageView>(Resource.Id.listViewEditItemImage);
            }
            EditImageView.SetImageDrawable(drawable);
        }


        public void ShowTopBorder(Boolean show)
        {
            if (TopBorder == null)
            {
                TopBorder = AddItemCell.FindViewById<ImageView>(Resource.Id.editItemCellTopBorder);
            }
            // Gone, unlike Invisible, also frees the border's space, so a hidden border adds no
            // height to the cell.
            TopBorder.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }
        

        public void ShowBottomBorder(Boolean show)
        {
            if (Bottomborder == null)
            {
                Bottomborder = AddItemCell.FindViewById<ImageView>(Resource.Id.editItemCellBottomBorder);
            }
            Bottomborder.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
