/*
 * Small static helpers: the fragment tags shared by the tabs, drawable lookup by resource id, and
 * the translated name of an event type.
 */
using Android.App;
using Android.Graphics.Drawables;
using Zenriria.Core.Constants;

namespace Zenriria.AL
{
    // the tags of the fragments on the screens; a tab's fragments carry the tab's tag
    public static class FragmentHelper
    {
        public const string EventFragmentTag = "Event", AddressBookFragmentTag = "AddressBook", CalendarFragmentTag = "Calendar",
            SettingsFragmentTag = "Settings", EventEditFragmentTag = "EventEdit", GuestFragmentTag = "Guest";

        public static string TabTagToFragmentTag(string tabTag)
        {
            // Returns the tab tag unchanged, so a tab's fragments are found under the same string
            // as the tab.
            return tabTag;
        }
    }

    public static class ImageHelper
    {
        public static Drawable GetImage(Activity activity, int resourceId)
        {
            return activity.Resources.GetDrawable(resourceId);
        }
    }

    public static class EventHelper
    {
        public static string GetEventTypeTranslation(Activity activity, EventTypes type)
        {
            // Types other than the three listed map to 0, and that 0 is still passed to
            // GetTranslation.
            int name = type == EventTypes.Appointment ? Resource.String.Appointment
                : type == EventTypes.Registration ? Resource.String.Registration
                : type == EventTypes.Subscription ? Resource.String.Subscription : 0;
            return LanguageHelper.GetTranslation(activity, name);
        }
    }
}
