/*
 * Scrolls a ScrollView repeatedly while enabled: a timer ticking every 5 ms posts SmoothScrollBy
 * with the current distance. StartScroll sets the distance, negative scrolling up, and enables it;
 * StopScroll disables it.
 */
using System.Timers;
using Android.Widget;

namespace Zenriria
{
	public class ScrollCalendar
	{
		// #############################
		// ### Attributes
		// #############################
		
		private ScrollView Calendar;
		private Timer Timer;
		private int ScrollDistance;
		
		// #############################
		// ### Constructors
		// #############################
		
		public ScrollCalendar(ScrollView calendar)
		{
			this.Calendar = calendar;
			this.Timer = new Timer();
			this.Timer.Elapsed += new ElapsedEventHandler(this.Scroll);
			this.Timer.Interval = 5;
		}
		
		// #############################
		// ### Methods
		// #############################

		public void StartScroll(int scrollDistance)
		{
			this.ScrollDistance = scrollDistance;
			this.Timer.Enabled = true;
		}
		
		public void StopScroll()
		{
			this.Timer.Enabled = false;
		}
		
		private void Scroll(object source, ElapsedEventArgs e)
		{
			// Elapsed fires off the UI thread, so the scroll is posted to the view's thread.
			this.Calendar.Post(() => this.Calendar.SmoothScrollBy(0, this.ScrollDistance));
		}
	}
}
