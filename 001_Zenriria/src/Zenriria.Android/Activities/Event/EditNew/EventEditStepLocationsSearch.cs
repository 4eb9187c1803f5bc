/*
 * Runs a location search step: as the user types, it looks up matching locations, shows them in a
 * list and hands the tapped one back through the ILocation field. Each text change calls
 * InitializeAdapter, which awaits SearchQuery, drops the result if a newer search has started in
 * the meantime, replaces null Address and Icon values with empty strings and binds a new adapter.
 * SearchResult is shared with the click handler, so a row position indexes the same list the
 * adapter shows. ILocation must be assigned before any row is tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Zenriria.Activities.Event.EditNew.Adapter;
using Zenriria.Activities.Event.EditNew.Interface;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;

namespace Zenriria.Activities.Event.EditNew
{
    class EventEditStepLocationsSearch : EventEditStepBase
    {
        private List<LocationItem> SearchResult;
        private EventEditStepAddLocationsAdapter EventEditStepAddLocationsAdapter;
        private EditText SearchLocationText;
        private ListView SearchListView;
        /// <summary>
        /// Raised by one on every search. A finished search is applied only if the counter still
        /// equals the value it took at the start, so a slow earlier query cannot overwrite a newer
        /// one.
        /// </summary>
        private int SearchVersion;

        public ILocation ILocation;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.EventEditStepLocationsSearchFragment, container, false);

            HookUpViews(view);

            return view;
        }

        private void HookUpViews(View view)
        {
            SearchLocationText = view.FindViewById<EditText>(Resource.Id.SearchLocationText);
            SearchLocationText.RequestFocus();
            this.HideKeyboard();
            SearchListView = view.FindViewById<ListView>(Resource.Id.SearchListView);
            SearchListView.ItemClick += SearchListView_ItemClick;
            // Empty or whitespace-only text starts no search, so the list keeps showing the last
            // results.
            SearchLocationText.TextChanged += (sender, e) =>
            {
                if (!string.IsNullOrWhiteSpace(SearchLocationText.Text))
                {
                    InitializeAdapter(SearchLocationText.Text);
                }
            };
        }
        
        private void SearchListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes SearchResult, which is the same list given to the adapter.
            // Position 0 is always the typed text itself, as SearchQuery puts it first.
            LocationItem item = SearchResult.ElementAt(e.Position);

            ILocation.SetLocationActivity(item);

            this.RemoveCurrentFragment();
        }

        public async void InitializeAdapter(string text)
        {
            int version = ++SearchVersion;
            List<LocationItem> result = await SearchQuery(Activity, text);
            // Example: typing "ca" and then "caf" gives versions 1 and 2. If the "ca" lookup
            // finishes after "caf" started, 1 != 2 and its result is dropped.
            if (version != SearchVersion)
                return;
            SearchResult = result;

            foreach (LocationItem locationItem in SearchResult)
            {
                if (locationItem.Address == null)
                    locationItem.Address = "";

                if (locationItem.Icon == null)
                    locationItem.Icon = "";
                
            }

            EventEditStepAddLocationsAdapter = new EventEditStepAddLocationsAdapter(Activity, EventDetail, SearchResult, true);
            SearchListView.Adapter = EventEditStepAddLocationsAdapter;
        }

        public static async System.Threading.Tasks.Task<List<LocationItem>> SearchQuery(Android.App.Activity activity, string query)
        {
            
            List<LocationItem> searchResult = new List<LocationItem>();
            // The typed query always comes first, so the user can pick free text even when the
            // lookup finds nothing or fails.
            searchResult.Add(new LocationItem { Name = query, Address = "", Icon = "" });
            // A ZenririaException shows a dialog, and any other exception is ignored. Either way
            // the returned list still holds at least the free-text entry.
            try
            {
                LocationBL locationBl = new LocationBL();

                if (string.IsNullOrWhiteSpace(query))
                    return searchResult;

                searchResult.AddRange(await locationBl.Search(query, ""));

            }
            catch (ZenririaException zenririaException)
            {
                new MessageBoxHelper(activity).ExceptionDialog(zenririaException);
            }
            catch (System.Exception)
            {
            }

            return searchResult;
        }

        public override void NextClick()
        {
        }

        public override string GetTitle()
        {
            return LanguageHelper.GetTranslation(this.Activity, Resource.String.search);
        }
    }
}
