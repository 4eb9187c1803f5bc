/*
 * Fetches the event category list once, sized to the screen density, and stores it on the shared
 * DeviceManager singleton. Category images are then served from that list. GetCategories must
 * complete first, because GetCategoryImage returns null while DeviceManager.Instance.Categories is
 * unset. Downloaded bitmaps are kept per requested name in an instance dictionary. The static
 * helpers map category names to string ids and bundled drawables without touching any of that
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Net;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Zenriria.Model;
using System.Threading.Tasks;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.PerformanceHelper;
using Zenriria.Core.Enumeration;

namespace Zenriria.AL
{
	public class CategoryHelper
	{
        /// <summary>
        /// Keyed by the category name exactly as requested, so "Eat" and "eat" become separate
        /// entries; a null bitmap can be stored too.
        /// </summary>
        private Dictionary<string, Bitmap> Categories;

        private static CategoryHelper _instance { get; set; }
        /// <summary>
        /// Created on first read; the constructor is public, so other instances with their own
        /// caches can also exist.
        /// </summary>
        public static CategoryHelper Instance {
            get
            {
                if(_instance == null)
                {
                    _instance = new CategoryHelper();
                }
                return _instance;
            }
        }
        
        public CategoryHelper()
        {
            Categories = new Dictionary<string, Bitmap>();
        }

        /// <summary>
        /// Returns true at once when the shared list is already loaded, so repeated calls make no
        /// request. Otherwise it requests the list at a size chosen from the density and stores it
        /// on DeviceManager. It returns false only when a ZenririaException is thrown.
        /// </summary>
        public async Task<bool> GetCategories(float density)
        {
            if (DeviceManager.Instance.Categories != null)
                return true;                        
            try
            {
                EventBL eventBL = new EventBL();

                ScreenType screenType = ScreenHelper.GetScreenType(density);

                // Medium remains the size for any screen type the switch does not list.
                CategorySize categorySize = CategorySize.Medium;

                switch (screenType)
                {
                    case ScreenType.Android5:
                        categorySize = CategorySize.Android5;
                        break;
                    case ScreenType.Small:
                    {
                        categorySize = CategorySize.Small;
                    }
                    break;
                    case ScreenType.Medium:
                    {
                        categorySize = CategorySize.Medium;
                    }
                    break;
                    case ScreenType.High:
                    {
                        // From here up, sizes shift one step: High asks for Large, XHigh for
                        // XLarge and XXHigh for XXLarge.
                        categorySize = CategorySize.Large;
                    }
                    break;
                    case ScreenType.XHigh:
                    {
                        categorySize = CategorySize.XLarge;
                    }
                    break;
                    case ScreenType.XXHigh:
                    {
                        categorySize = CategorySize.XXLarge;
                    }
                    break;
                }
                
                Console.WriteLine(String.Format("{0} - {1}", "Before get categories (2)", Stopwatch.ElapsedMilliseconds));
                var categories = await eventBL.GetEventCategories(categorySize);
                    
                var cats = categories;

                Console.WriteLine(String.Format("{0} - {1}", "After get categories (2)", Stopwatch.ElapsedMilliseconds));
                    
                    // Stored on DeviceManager rather than on this helper; the early return above
                    // checks the same property.
                    DeviceManager.Instance.Categories = cats.Categories;

                    return true;
            }
            catch (ZenririaException ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Checks the cache first, then matches the name case-insensitively against the loaded
        /// list. If no name matches, it falls back to the category whose Id is 4300.
        /// WebClient.DownloadData fetches the image synchronously, blocking the calling thread. An
        /// exception while downloading or decoding yields null and leaves the cache untouched, so a
        /// later call tries again.
        /// </summary>
        public Bitmap GetCategoryImage(string category)
        {
            Bitmap bitmap = null;
            category = category ?? "";
            
            if (Categories.ContainsKey(category))
            {
                return Categories[category];
            }

            using (WebClient wc = new WebClient())
            {
                if(DeviceManager.Instance.Categories == null)
                {
                    return null;
                }
                EventCategory eventCategory = DeviceManager.Instance.Categories.FirstOrDefault(item => item.Name.ToLower() == category.ToLower());

                if(eventCategory == null)
                {
                    eventCategory = DeviceManager.Instance.Categories.FirstOrDefault(item => item.Id == 4300);
                }

                if(eventCategory == null)
                {
                    return null;
                }
                try
                {
                    byte[] bytes = wc.DownloadData(eventCategory.Image);
                    if (bytes != null && bytes.Length > 0)
                    {
                        bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    }

                    // The result is added even when an empty download left it null, so later calls
                    // for that name return null without downloading again.
                    if(Categories.ContainsKey(category) == false)
                    {
                        Categories.Add(category, bitmap);
                    }
                }
                catch (Exception ex)
                {
                }
            }


            return bitmap;
        }

        public string GetCategoryUrl(EventCategory eventCategory)
        {
            return eventCategory.Image;
        }

        /// <summary>
        /// Compares the lowercased name; any unlisted name, such as "concert", falls back to the
        /// Event string.
        /// </summary>
        public static int GetTranslation(EventCategory category)
        {
            switch(category.Name.ToLower())
            {
                case "event":
                    return Resource.String.Event;
                case "eat":
                    return Resource.String.eat_out;
                case "meeting":
                    return Resource.String.Gathering;
                case "activity":
                    return Resource.String.Activity;
                case "sport":
                    return Resource.String.Training;
                case "drink":
                    return Resource.String.Drink;
                case "visit":
                    return Resource.String.Visit;
                case "party":
                    return Resource.String.Party;
                case "travel":
                    return Resource.String.Travel;
                default:
                    return Resource.String.Event;
            }
        }

        public static Drawable GetCategoryImageDrawable(Activity activity, string categoryName)
        {
            string imageName =   String.Format("@drawable/category_{0}", categoryName.ToLower());

            int resourceId = activity.Resources.GetIdentifier(imageName, null, activity.PackageName);
            if (resourceId == 0)
                return null;
            
            return activity.Resources.GetDrawable(resourceId);
        }
    }
}
