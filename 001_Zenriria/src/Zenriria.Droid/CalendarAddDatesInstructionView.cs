/*
 * Builds a full-screen instruction overlay: a translucent black shade holding three page-indicator
 * images, with a ViewPager of three instruction pages stacked above it. TestFragmentAdapter2
 * supplies the pages, creating a CalendarAddEventInstructionView for each position with
 * instruction number position + 1, so pages 0 to 2 show instructions 1 to 3. On each page change
 * the Seen drawable moves to the indicator of the selected page and the others get Unseen. Show
 * attaches the overlay to ParentLayout; Hide detaches it and re-enables the parent's children, and
 * the third instruction page calls Hide from its button.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using Android.Support.V4.View;
using Android.Support.V4.App;

namespace Zenriria
{
	public class CalendarAddDatesInstructionView : RelativeLayout
	{
		public ViewPager ViewPager { get; set; }
		public RelativeLayout ParentLayout { get; set; }

		public Android.App.Activity Activity { get; set; }
		public EventCalendar EventCalendar { get; set; }
		public ImageView Image1 { get; set; }
		public ImageView Image2 { get; set; }
		public ImageView Image3 { get; set; }

		public CalendarAddDatesInstructionView(Android.Support.V4.App.FragmentActivity context, RelativeLayout parentLayout, EventCalendar eventcalendar) : base (context) 
		{
			this.ParentLayout = parentLayout;
			this.EventCalendar = eventcalendar;
			this.Activity = context;

			//OUTER LAYOUT
			var outerLayout = new RelativeLayout (context);
			// Sizes are the screen in dp converted back to pixels, plus 10 px: for a 1080 px wide
			// screen at density 3 the width is (int)(360 * 3 + 10) = 1090 px.
			outerLayout.LayoutParameters = new RelativeLayout.LayoutParams((int)(GetScreenWidth() * GetDensity() + 10f), (int)((GetScreenHeight() * GetDensity() + 10f) * 1f));

			//SHADE LAYOUT
			var shadeLayout = new RelativeLayout (context);
			shadeLayout.LayoutParameters = new RelativeLayout.LayoutParams((int)(GetScreenWidth() * GetDensity() + 10f), (int)(GetScreenHeight() * GetDensity() + 10f));
			shadeLayout.SetBackgroundColor (Color.Argb (127, 0, 0, 0));

			//VIEWPAGER
			this.ViewPager = new ViewPager (context);
			TestFragmentAdapter2 testFragmentAdapter2 = new TestFragmentAdapter2 (context, this, eventcalendar);
			testFragmentAdapter2.EventCalendar = this.EventCalendar;
			outerLayout.AddView(this.ViewPager);
			ViewPager.Adapter = testFragmentAdapter2;

			// Positions outside 0 to 2 leave the indicators unchanged, and the adapter's Count of
			// 3 keeps positions in that range. The handler reads Image1 to Image3, which
			// AddButtons creates further down in the constructor.
			this.ViewPager.PageSelected += delegate(object sender, ViewPager.PageSelectedEventArgs e) {

				if (e.Position == 0){
					this.Image1.SetBackgroundResource (Resource.Drawable.Seen);
					this.Image2.SetBackgroundResource (Resource.Drawable.Unseen);
					this.Image3.SetBackgroundResource (Resource.Drawable.Unseen);

				}
				else if (e.Position == 1){
					this.Image1.SetBackgroundResource (Resource.Drawable.Unseen);
					this.Image2.SetBackgroundResource (Resource.Drawable.Seen);
					this.Image3.SetBackgroundResource (Resource.Drawable.Unseen);

				}
				else if (e.Position == 2){
					this.Image1.SetBackgroundResource (Resource.Drawable.Unseen);
					this.Image2.SetBackgroundResource (Resource.Drawable.Unseen);
					this.Image3.SetBackgroundResource (Resource.Drawable.Seen);
				}
			};

			//INSTRUCTION BUTTONS
			AddButtons(shadeLayout);

			//ADD VIEWS
			this.AddView (shadeLayout);
			this.AddView (outerLayout);
		}

		public void Show()
		{
			this.ParentLayout.AddView (this);
			this.ParentLayout.Clickable = false;
		}

		/// <summary>
		/// Besides detaching the overlay, this sets Enabled to true on every remaining child of the
		/// parent, whatever its state was before.
		/// </summary>
		public void Hide()
		{
			this.ParentLayout.RemoveView (this);
			for (int i = 0; i < ParentLayout.ChildCount; i++)
			{
				ParentLayout.GetChildAt(i).Enabled = true;
			}
			this.ParentLayout.Clickable = true;
		}

		/// <summary>
		/// Places three square indicators in a row, centred horizontally at 80% of the screen
		/// height. With density 3 on a 1080 x 1920 px screen: width = (int)(25 * 3 * 0.5) = 37 and
		/// margin = 24. Because width / 2 is the integer 18, x is 461, 522 and 582 and y is 1536.
		/// The first indicator starts as Seen to match page 0.
		/// </summary>
		public void AddButtons(RelativeLayout relativeLayout)
		{
			double fraction = 0.5;
			float screenWidth = GetScreenWidth () * GetDensity ();
			float screenHeight = GetScreenHeight () * GetDensity ();
			float margin = GetDensity () * 8;
			float y = (float)(screenHeight * 0.8);

			//LEFT BUTTON

			int width = (int)(25 * GetDensity () * fraction);
			Image1 = new ImageView (Activity);
			Image1.LayoutParameters = new LayoutParams (width, width);
			float x = screenWidth / 2 - width / 2 - width - margin ;
			Image1.SetX (x);
			Image1.SetY (y);
			Image1.SetBackgroundResource (Resource.Drawable.Seen);
			relativeLayout.AddView (Image1);

			//CENTER BUTTON
			Image2 = new ImageView (Activity);
			Image2.LayoutParameters = new LayoutParams (width, width);
			float x2 = screenWidth / 2 - width / 2;
			Image2.SetX (x2);
			Image2.SetY (y);
			Image2.SetBackgroundResource (Resource.Drawable.Unseen);
			relativeLayout.AddView (Image2);

			//RIGHT BUTTON
			Image3 = new ImageView (Activity);
			Image3.LayoutParameters = new LayoutParams (width, width);
			float x3 = screenWidth / 2 + width / 2 + margin;
			Image3.SetX (x3);
			Image3.SetY (y);
			Image3.SetBackgroundResource (Resource.Drawable.Unseen);
			relativeLayout.AddView (Image3);
		}

		/// <summary>
		/// Returns the display width in whole dp; callers multiply it by GetDensity to get pixels
		/// again.
		/// </summary>
		public int GetScreenWidth()
		{
			Android.Views.Display display = Activity.WindowManager.DefaultDisplay;
			DisplayMetrics outMetrics = new DisplayMetrics ();
			display.GetMetrics (outMetrics);

			var densityDpi = outMetrics.DensityDpi;

			return Convert.ToInt32 (ConvertPixelsToDp (outMetrics.WidthPixels));
		}

		public int GetScreenHeight()
		{
			Android.Views.Display display = Activity.WindowManager.DefaultDisplay;
			DisplayMetrics outMetrics = new DisplayMetrics ();
			display.GetMetrics (outMetrics);

			var densityDpi = outMetrics.DensityDpi;
			return Convert.ToInt32 (ConvertPixelsToDp (outMetrics.HeightPixels));
		}

		/// <summary>
		/// The cast truncates, so 1080 px at density 2.625 gives 411 dp instead of 411.43, and
		/// scaling back gives slightly fewer pixels than the screen has.
		/// </summary>
		int ConvertPixelsToDp(float pixelValue)
		{
			var dp = (int)((pixelValue) / Activity.Resources.DisplayMetrics.Density);
			return dp;
		}

		float GetDensity()
		{
			return Activity.Resources.DisplayMetrics.Density;
		}
	}

	/// <summary>
	/// Pager adapter with a fixed three pages. Each page view is also its own key object, so
	/// IsViewFromObject is a reference comparison and DestroyItem removes exactly the view it was
	/// handed.
	/// </summary>
	public class TestFragmentAdapter2 : PagerAdapter
	{
		public Android.App.Activity Activity { get; set; }

		public CalendarAddDatesInstructionView CalendarAddDatesInstructionView { get; set; }

		public EventCalendar EventCalendar { get; set; }

		public TestFragmentAdapter2 (Android.App.Activity context, CalendarAddDatesInstructionView calendarAddDatesInstructionView, EventCalendar eventCalendar)
		{
			this.Activity = context;
			this.EventCalendar = eventCalendar;
			this.CalendarAddDatesInstructionView = calendarAddDatesInstructionView;
		}

		public override Java.Lang.Object InstantiateItem (View container, int position)
		{
			// The page receives null as its parent layout and the overlay itself, which its button
			// uses to hide the whole overlay.
			CalendarAddEventInstructionView calendarInstructinView = new CalendarAddEventInstructionView (Activity, null, position + 1, this.CalendarAddDatesInstructionView, this.EventCalendar);
			((ViewPager) container).AddView (calendarInstructinView);
			return calendarInstructinView;
		}

		public override void DestroyItem (View container, int position, Java.Lang.Object @object)
		{

			((ViewPager) container).RemoveView ((View)@object);
		}

		public override bool IsViewFromObject (View view, Java.Lang.Object @object)
		{
			return view == @object;
		}

		/// <summary>
		/// Matches the three indicator images and the three instruction numbers the page view
		/// handles.
		/// </summary>
		public override int Count
		{
			get { return 3; }
		}
	}
}
