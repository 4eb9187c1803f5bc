/*
 * Turns drag events over the calendar into edge auto-scrolling and a final date move. Each
 * Location event picks a scroll speed from the pointer's distance to the top or bottom of the
 * calendar's scroll view and records the position. Ended stops scrolling, passes that position to
 * EventCalendar.MoveDate and detaches the listener.
 */
using Android.Views;
using Zenriria.AL;

namespace Zenriria
{
	public class DragListener : Java.Lang.Object, View.IOnDragListener
	{
		// #############################
		// ### Attributes
		// #############################
		
		private ScrollCalendar ScrollCalendar;
		
		private EventCalendar EventCalendar {
			get;
			set;
		}
		
		/// <summary>
		/// Last position seen in a Location event; stays 0 if none arrived before Ended.
		/// </summary>
		private float lastDragX {
			get;
			set;
		}
		
		private float lastDragY {
			get;
			set;
		}
		
		// #############################
		// ### Constructors
		// #############################
		
		public DragListener(EventCalendar eventCalendar)
		{
			this.EventCalendar = eventCalendar;
			this.ScrollCalendar = new ScrollCalendar(eventCalendar.CalendarScrollView);
		}
		
		// #############################
		// ### Events
		// #############################
		
		public bool OnDrag(View v, DragEvent e)
		{
			int outerScrollArea = ScreenHelper.ConvertToDeviceDP(this.EventCalendar.Activity, 30);
			int innerScrollArea = ScreenHelper.ConvertToDeviceDP(this.EventCalendar.Activity, 60);
			int fastScrollDistance = ScreenHelper.ConvertToDeviceDP(this.EventCalendar.Activity, 2);
			int slowScrollDistance = ScreenHelper.ConvertToDeviceDP(this.EventCalendar.Activity, 1);
			
			new EventDateDragShadow(v);
			
			switch (e.Action) {
				case DragAction.Started:
					// Returning true for Started keeps the rest of this drag's events coming to
					// this listener.
					return true;
				case DragAction.Location:
					// Bands are device pixels for 30 and 60 dp: within 30 dp of the top scrolls up
					// 2 dp per tick, 30 to 60 dp scrolls up 1 dp, and the bottom mirrors this
					// downward; top checks run first, so they win when both match.
					int y = (int)e.GetY();
					
					// Scroll the calendar when dragging near its edges
					if (y < outerScrollArea) {
						this.ScrollCalendar.StartScroll(-fastScrollDistance);
					} else if (y < innerScrollArea) {
						this.ScrollCalendar.StartScroll(-slowScrollDistance);
					} else if (y > this.EventCalendar.CalendarScrollView.Height - outerScrollArea) {
						this.ScrollCalendar.StartScroll(fastScrollDistance);
					} else if (y > this.EventCalendar.CalendarScrollView.Height - innerScrollArea) {
						this.ScrollCalendar.StartScroll(slowScrollDistance);
					} else {
						this.ScrollCalendar.StopScroll();
					}
					
					this.lastDragX = e.GetX();
					this.lastDragY = e.GetY();
					return true;
				case DragAction.Exited:
					return true;
				case DragAction.Drop:
					return true;
				case DragAction.Ended:
					this.ScrollCalendar.StopScroll();
					// Uses the last Location position rather than the Ended event's own
					// coordinates.
					this.EventCalendar.MoveDate(this.lastDragX, this.lastDragY);
					v.SetOnDragListener(null);
					return true;
				default:
					return true;
			}
		}
	}
}
