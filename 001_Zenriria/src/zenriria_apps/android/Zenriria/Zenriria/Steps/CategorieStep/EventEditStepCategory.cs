/*
 * Shows the event's categories as a two-column grid of tiles in one step of the event editing
 * flow, and lets the user pick one. OnCreateView inflates the layout and keeps its grid, and
 * OnStart later fills that grid. OnStart awaits the category fetch, wraps the device's category
 * list and builds one tile per category with its image and translated name. Tapping a tile writes
 * that category's name to EventDetail.Category and removes this fragment.
 */
namespace Zenriria
{
    using System;

    using Android.OS;
    using Android.Views;
    using Android.Widget;

    using Zenriria.AL;
    using Zenriria.Core;
    using Zenriria.Model;
    using global::Zenriria.AL;
    using global::Zenriria.Core;

    public class OldEventEditStepCategory : EventEditStepBase
    {
        public GridLayout GridLayout { get; set; }

        public EventCategories EventCategories { get; set; }

        /// <summary>
        /// Only Back is shown, and NextClick does nothing, because tapping a tile is what ends this
        /// step.
        /// </summary>
        public OldEventEditStepCategory()
        {
            ShowNext = false;
            ShowCancel = false;
            ShowBack = true;
        }

        public override void NextClick()
        {
        }

        public override string GetTitle()
        {
            return LanguageHelper.GetTranslation(Activity, Resource.String.CategoryChoose);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var view = inflater.Inflate(Resource.Layout.fragment_event_category, container, false);

            // OnStart fills this grid, so it depends on Android calling OnCreateView before
            // OnStart.
            this.GridLayout = (GridLayout)view.FindViewById(Resource.Id.CategoryGridLayout);

            return view;
        }

        public override async void OnStart()
        {
            base.OnStart();

            try
            {
                // If this throws ZenririaException, EventCategories keeps its earlier value, which
                // is null on a first start, and the check below then returns without touching the
                // grid.
                await CategoryHelper.Instance.GetCategories(ScreenHelper.GetDensity(this.Activity));

                this.EventCategories = new EventCategories() { Categories = DeviceManager.Instance.Categories };
            }
            catch (ZenririaException)
            {
            }

            // This check covers both cases: no wrapper was built, or the wrapper has no list.
            if (this.EventCategories?.Categories == null)
            {
                return;
            }

            // Removing the old tiles first stops a repeated OnStart from adding duplicate tiles.
            this.GridLayout.RemoveAllViews();
            this.GridLayout.ColumnCount = 2;
            // With integer division plus one, 5 categories give 5/2+1 = 3 rows, and 4 categories
            // also give 3 rows.
            GridLayout.RowCount = this.EventCategories.Categories.Count / GridLayout.ColumnCount + 1;

            var totalWidth = ScreenHelper.GetWidth(this.Activity);
            // Each column is 320 px, the tile width, and half the leftover width becomes left
            // padding to centre the grid. For example, 1080 - 640 = 440 gives padding of 220.
            var totalPadding = GridLayout.ColumnCount * 320;
            var totalRemaining = totalWidth - totalPadding;

            var paddingPerSide = totalRemaining / 2;

            this.GridLayout.SetPadding(paddingPerSide, 20, 0, 0);

            var i = 0;
            foreach (EventCategory category in this.EventCategories.Categories)
            {
                var gridCell = new RelativeLayout(this.Activity);
                gridCell.LayoutParameters = new ViewGroup.LayoutParams(320, 170);

                gridCell.SetPadding(10, 10, 10, 10);

                gridCell.SetBackgroundDrawable(ImageHelper.GetImage(this.Activity, Resource.Drawable.ColorGridBackground));

                // The inner layout holds the text and the image and takes the click.
                var secondCell = new RelativeLayout(this.Activity);
                var layoutParams = new RelativeLayout.LayoutParams(320, 170);

                secondCell.LayoutParameters = layoutParams;

                gridCell.AddView(secondCell);

                var categoryTextView = new TextView(this.Activity);
                var textViewLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                textViewLayoutParams.AddRule(LayoutRules.CenterHorizontal);
                categoryTextView.LayoutParameters = textViewLayoutParams;

                var translationFromCategory = CategoryHelper.GetTranslation(category);

                categoryTextView.SetText(LanguageHelper.GetTranslation(this.Activity, translationFromCategory), TextView.BufferType.Normal);
                categoryTextView.TextSize = 14f;
                // The 80 px top padding puts the name below the 70 px image, which is centred at
                // the top.
                categoryTextView.SetPadding(0, 80, 0, 0);

                secondCell.AddView(categoryTextView);

                var categoryImage = new ImageView(this.Activity);
                var imageLayoutParams = new RelativeLayout.LayoutParams(70, 70);
                imageLayoutParams.AddRule(LayoutRules.CenterHorizontal);
                categoryImage.LayoutParameters = imageLayoutParams;

                var bitmap = CategoryHelper.Instance.GetCategoryImage(category.Name);

                categoryImage.SetImageBitmap(bitmap);

                secondCell.AddView(categoryImage);

                this.GridLayout.AddView(gridCell);

                // In C# each foreach iteration has its own category variable, so each tile's
                // handler stores its own name.
                secondCell.Click += (sender, e) =>
                {
                    EventDetail.Category = category.Name;

                    this.RemoveCurrentFragment();
                };

                i++;
            }
        }
    }
}
