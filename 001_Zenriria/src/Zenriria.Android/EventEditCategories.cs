/*
 * A list fragment that loads event categories when it starts and shows them. Tapping one stores
 * that category's name on the shared EventDetail and closes the fragment, so the caller must set
 * EventDetail before any tap.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria
{
	/// <summary>
	/// Event edit categories.
	/// </summary>
	public class EventEditCategories : BaseSherlockListFragment
	{
		public EventDetail EventDetail { get; set; }
		EventCategories Categories { get; set; }

		public EventEditCategories() : base()
		{
		}

		public override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}
		
		public override async void OnStart()
		{
			base.OnStart ();

			// track the page view
			AnalyticsHelper.TrackScreen (SherlockActivity, "Edit event set category");

			// A ZenririaException is swallowed here, and then no new adapter is assigned.
			try
			{
        var eventBL = new EventBL();
        // Awaited so that loading finishes before the device manager's categories are read.
        bool result = await CategoryHelper.Instance.GetCategories(ScreenHelper.GetDensity(Activity));
        
        Categories = new EventCategories() { Categories = DeviceManager.Instance.Categories };
        
        ListAdapter = new EventEditCategoriesListAdapter(SherlockActivity, Categories);
			}
			catch (ZenririaException)
			{
			}
		}

		public override void OnResume ()
		{
			base.OnResume ();
			
			// set the title
			SherlockListFragmentExtensions.SetActivityTitle (SherlockActivity, Resource.String.tit_edit_event_category, true, true);
		}

		public override void OnListItemClick (ListView l, View v, int position, long id)
		{
			base.OnListItemClick (l, v, position, id);

			// The tap position indexes the same list the adapter was built from, so positions line
			// up.
			var category = Categories.Categories [position];

			// Only the category name is stored, not the category object.
			EventDetail.Category = category.Name;

			this.RemoveFragment ();
		}
	}
}
