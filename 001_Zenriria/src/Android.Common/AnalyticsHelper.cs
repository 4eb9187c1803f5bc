/*
 * Wraps EasyTracker calls for screen views, activity start and stop, and events. Every method
 * catches and discards any exception, so the caller never sees a tracking failure.
 */
using System;
using Xamarin.ActionbarSherlockBinding.App;
using Google.Analytics.Tracking;
using Android.App;
using Android.Content;

namespace Zenriria.AL
{
	public class AnalyticsHelper
	{
		public static void TrackScreen(SherlockFragmentActivity activity, string name)
		{
			try {
				EasyTracker tracker = EasyTracker.GetInstance (activity.BaseContext);
				// "&cd" is the screen name parameter. It is set on the tracker so that the app
				// view sent next carries this name.
				tracker.Set ("&cd", name);
				tracker.Send(MapBuilder.CreateAppView ().Build());
			}
			catch (Exception) {
				
			}
		}

		public static void TrackActivity(SherlockFragmentActivity activity)
		{
			try {
				EasyTracker.GetInstance (activity).ActivityStart (activity);
			}
			catch (Exception) {
				
			}
		}

		public static void EndActivity(SherlockFragmentActivity activity)
		{
			try
			{
				EasyTracker.GetInstance(activity).ActivityStop(activity);
			}
			catch (Exception)
			{
				
			}
		}

		public static void TrackEvent(SherlockFragmentActivity activity, string category, string action, string label)
		{
			try
			{
				EasyTracker tracker = EasyTracker.GetInstance(activity.BaseContext);
				// Passing a null Long sends the event with no numeric value.
				tracker.Send(MapBuilder.CreateEvent(category,action,label,(Java.Lang.Long)null).Build());
			}
			catch(Exception)
			{
				
			}
		}
	}
}
