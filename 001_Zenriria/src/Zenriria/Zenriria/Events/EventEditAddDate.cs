using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.Model;
#if __ANDROID_18__
using Android.Support.V4.App;
#endif
#if __ANDROID_14__
using Xamarin.ActionbarSherlockBinding.App;
#endif

namespace Zenriria
{
	public interface EventEditAddDateDelegate
	{
		void DateAdded (EventDate eventDate);
		void DateRemoved (EventDate eventDate);
	}
}
