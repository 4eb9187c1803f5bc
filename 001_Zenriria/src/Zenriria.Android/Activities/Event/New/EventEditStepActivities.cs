/*
 * Shows the category-picking step of event editing: each category held by DeviceManager is drawn
 * as an image-and-label tile, laid out three per row across five fixed rows. OnCreate stores the
 * category list, and OnCreateView inflates the layout, binds the row containers and then adds the
 * tiles, so BindViews must run before any AddActivityView call. Tapping a tile writes that
 * category's name into the shared EventDetail and removes this fragment.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Core;
using Zenriria.Model;
using Java.Lang;

namespace Zenriria
{
    public class EventEditStepActivities : EventEditStepBase
	{
		private View ActivitiesView { get; set; }

		private EventCategories EventCategories { get; set; }

		private LinearLayout EventEditActivitiesRow1LinearLayout { get; set; }
		private LinearLayout EventEditActivitiesRow2LinearLayout { get; set; }
		private LinearLayout EventEditActivitiesRow3LinearLayout { get; set; }
		private LinearLayout EventEditActivitiesRow4LinearLayout { get; set; }
		private LinearLayout EventEditActivitiesRow5LinearLayout { get; set; }

		#region Overrides

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			EventCategories = new EventCategories () 
                    { 
                        Categories = DeviceManager.Instance.Categories 
                    };
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			ActivitiesView = inflater.Inflate (Resource.Layout.EventEditActivities, container, false);

			BindViews ();

			// Each tile's position comes from IndexOf, so a category that appears twice gets the
			// first index both times and both tiles go into the same row.
			EventCategories.Categories.ForEach (x => AddActivityView (x, EventCategories.Categories.IndexOf (x)));

			return ActivitiesView;
		}

		private void BindViews ()
		{
			EventEditActivitiesRow1LinearLayout = ActivitiesView.FindViewById<LinearLayout > (Resource.Id.eventEditActivitiesRow1LinearLayout);
			EventEditActivitiesRow2LinearLayout = ActivitiesView.FindViewById<LinearLayout > (Resource.Id.eventEditActivitiesRow2LinearLayout);
			EventEditActivitiesRow3LinearLayout = ActivitiesView.FindViewById<LinearLayout > (Resource.Id.eventEditActivitiesRow3LinearLayout);
			EventEditActivitiesRow4LinearLayout = ActivitiesView.FindViewById<LinearLayout > (Resource.Id.eventEditActivitiesRow4LinearLayout);
			EventEditActivitiesRow5LinearLayout = ActivitiesView.FindViewById<LinearLayout > (Resource.Id.eventEditActivitiesRow5LinearLayout);
		}

		private void AddActivityView (EventCategory category, int position)
		{
			var drawable = CategoryHelper.GetCategoryImageDrawable (this.Activity, category.Name);

			var translationCategory = LanguageHelper.GetTranslation (this.Activity, CategoryHelper.GetTranslation(category));
			
			var activityView = Activity.LayoutInflater.Inflate (Resource.Layout.GridViewItem4ImageText, null);
            activityView.FindViewById <ImageView>(Resource.Id.imageview).SetImageDrawable (drawable);
            activityView.FindViewById <TextView>(Resource.Id.textview).Text = translationCategory;

			// Each tile is a third of the screen width, so three tiles fill a row; a 1080 px wide
			// screen, for example, gives 360 px tiles.
			var width = ScreenHelper.GetWidth (this.Activity) / 3;
			activityView.LayoutParameters = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.WrapContent);

			activityView.Click += delegate {
				LoadEventEditGeneralFragment (category);
			};

			// Rows take positions 0-2, 3-5, 6-8, 9-11 and 12-14, which is why BindViews binds five
			// rows. A tile at position 15 or beyond matches no branch and is never added to the
			// layout.
			if (position < 3) {
				EventEditActivitiesRow1LinearLayout.AddView (activityView);
			} else if (position >= 3 && position < 6) {
				EventEditActivitiesRow2LinearLayout.AddView (activityView);
			} else if (position >= 6 && position < 9) {
				EventEditActivitiesRow3LinearLayout.AddView (activityView);
			} else if (position >= 9 && position < 12) {
				EventEditActivitiesRow4LinearLayout.AddView (activityView);
			} else if (position >= 12 && position < 15) {
				EventEditActivitiesRow5LinearLayout.AddView (activityView);
			}
		}

		/// <summary>
		/// Loads the event edit general fragment.
		/// </summary>
		private void LoadEventEditGeneralFragment (EventCategory category)
		{
            // Only the category name is stored on EventDetail. Removing this fragment is this
            // step's only navigation, and nothing else is handed back.
            EventDetail.Category = category.Name;
			this.RemoveFragment ();
		}

		/// <summary>
		/// Left empty because tapping a tile, not a Next action, completes this step.
		/// </summary>
		public override void NextClick ()
		{
		}

		public override string GetTitle ()
		{
			return LanguageHelper.GetTranslation (this.Activity, TranslationNames.Event);
		}
		
		#endregion
	}
}
