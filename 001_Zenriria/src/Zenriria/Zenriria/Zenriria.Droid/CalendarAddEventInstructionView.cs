/*
 * Builds one page of the calendar instruction overlay, choosing its content by the Instruction
 * number 1, 2 or 3; any other number leaves the page empty. Pictures are positioned in pixels,
 * while captions go through AddTextView, which takes its position in pixels but its width in dp.
 * The third page reads cell and column sizes from EventCalendar to line its picture up with the
 * calendar's cells. Its Next button ends the instructions: it hides the enclosing
 * CalendarAddDatesInstructionView, refreshes the calendar, and marks the stored device as having
 * seen the calendar.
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
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Model;

namespace Zenriria
{
	public class CalendarAddEventInstructionView : RelativeLayout
	{
		Android.App.Activity Activity;
		RelativeLayout CalendarParent;
		int Instruction;
		public EventCalendar EventCalendar { get; set; }
		CalendarAddDatesInstructionView CalendarAddDatesInstructionView;

		public CalendarAddEventInstructionView(Android.App.Activity context, RelativeLayout parent, int instruction, CalendarAddDatesInstructionView calendarAddDatesInstructionView, EventCalendar eventCalendar) : base (context) 
		{
			this.CalendarAddDatesInstructionView = calendarAddDatesInstructionView;
			this.EventCalendar = eventCalendar;
			this.Activity = context;
			this.CalendarParent = parent;
			this.Instruction = instruction;
			// The page is three quarters of the screen height plus 10 px: (int)((1920 + 10) *
			// 0.75) = 1447 px on a 1920 px high screen at density 3.
			this.LayoutParameters = new RelativeLayout.LayoutParams((int)(GetScreenWidth() * GetDensity() + 10f), (int)((GetScreenHeight() * GetDensity() + 10f) * 0.75));
			this.InitializeViews ();
		}

		void InitializeViews()
		{
			double fraction = 0.5;
			float screenWidth = GetScreenWidth () * GetDensity ();
			float screenHeight = GetScreenHeight () * GetDensity ();

			//SINGLE TAP INSTRUCTION INTO AVAILABILITY VIEW
			if (Instruction == 1) {
				ImageView imageView1 = new ImageView (Activity);
				imageView1.SetBackgroundResource (Resource.Drawable.SingleTap);
				imageView1.LayoutParameters = new LayoutParams ((int)(56 * fraction * GetDensity ()), (int)(76 * fraction * GetDensity ()));
				// margin1 is an eighth of the screen width in dp, using integer division. At 360
				// dp it is 45, so with density 3 the single-tap image sits at 45 * 2.2 * 3 = 297
				// px, and its caption starts at 67.5 px and is 135 dp wide.
				int margin1 = (GetScreenWidth () / 8);
				float x1 = (float)(margin1 * 2.2 * GetDensity ());
				imageView1.SetX (x1);
				imageView1.SetY (30 * GetDensity ());
				this.AddView (imageView1);

				float x1Text = (float)(margin1 * 0.5 * GetDensity ());
				float y1Text = 72 * GetDensity ();
				int widthtext = (int)(margin1 * 3);
				string textString = LanguageHelper.GetTranslation(Activity, Resource.String.singletaptextaddingcalendareventsinstruction);
				this.AddTextView (x1Text, y1Text, widthtext, textString);

				ImageView imageView2 = new ImageView (Activity);
				imageView2.SetBackgroundResource (Resource.Drawable.DoubleTap);
				imageView2.LayoutParameters = new LayoutParams ((int)(43 * fraction * GetDensity ()), (int)(85 * fraction * GetDensity ()));
				// In the same example the double-tap image goes at 945 px (seven eighths of the
				// width), and its 90 dp caption starts at 742.5 px, past the first caption's end
				// at 472.5 px.
				float x2 = (float)(margin1 * 7 * GetDensity ());
				imageView2.SetX (x2);
				imageView2.SetY (30 * GetDensity ());
				this.AddView (imageView2);

				float x2Text = (float)(margin1 * 5.5 * GetDensity ());
				float y2Text = 74 * GetDensity ();
				int widthtext2 = (int)(margin1 * 2);
				string textString2 = LanguageHelper.GetTranslation (Activity, Resource.String.doubletaptextaddingcalendareventsinstruction);
				this.AddTextView (x2Text, y2Text, widthtext2, textString2);
			}

			//FIRST ONLY INSTRUCTION
			if (Instruction == 2) {
				ImageView imageView3 = new ImageView (Activity);
				imageView3.SetBackgroundResource (Resource.Drawable.DoubleTap);
				imageView3.LayoutParameters = new LayoutParams ((int)(43 * fraction * GetDensity ()), (int)(85 * fraction * GetDensity ()));
				// The 20 subtracted here is in pixels, not dp.
				float x3 = (float)(screenWidth / 2f) - 20;
				imageView3.SetX (x3);
				imageView3.SetY (70 * GetDensity ());
				this.AddView (imageView3);

				// w / 8 is integer division before the 2.2 factor. At 360 dp this gives 45 * 2.2 =
				// 99 dp, and the caption starts at (180 − 49 − 10) * 3 = 363 px.
				int margin = (int)(GetScreenWidth () / 8 * 2.2);
				float x3Text = (GetScreenWidth () / 2 - margin / 2 - 10) * GetDensity();
				float y3Text = 115 * GetDensity ();
				String textString = LanguageHelper.GetTranslation (Activity, Resource.String.firstaddonlyinstruction);
				this.AddTextView (x3Text, y3Text, margin, textString);

				ImageView imageView4 = new ImageView (Activity);
				imageView4.SetBackgroundResource (Resource.Drawable.MoveCalendar);
				imageView4.LayoutParameters = new LayoutParams ((int)(75 * fraction * GetDensity ()), (int)(106 * fraction * GetDensity ()));
				float x4 = (float)((screenWidth / 8f) * 6.5);
				imageView4.SetX (x4);
				imageView4.SetY (screenHeight / 2f);
				this.AddView (imageView4);

				int margin2 = (int)(GetScreenWidth () / 8);
				int x4Text = (int)(margin2 * 5.9 * GetDensity ());
				// GetY returns the value just passed to SetY, so the caption starts 10 px below
				// the move picture's bottom edge, using the height from its layout params.
				float y4Text = imageView4.GetY () + imageView4.LayoutParameters.Height + 10;
				int margin3 = margin2 * 2;
				string textString2 = LanguageHelper.GetTranslation (Activity, Resource.String.moveinstruction); ;
				this.AddTextView (x4Text, y4Text, margin3, textString2);
			}

			//FIRST ONLY ADD INSTRUCTION
			if (Instruction == 3) {
				ImageView imageView5 = new ImageView (Activity);
				imageView5.SetBackgroundResource (Resource.Drawable.EditCalendar);
				// The edit picture is exactly one calendar cell in size, placed one cell width to
				// the right of the hour column.
				imageView5.LayoutParameters = new LayoutParams (EventCalendar.CellWidth, EventCalendar.CellHeight);
				int x5 = EventCalendar.HourColumnWidth + EventCalendar.CellWidth;
				imageView5.SetX (x5);
				imageView5.SetY (35 * GetDensity () + 45 * GetDensity () + EventCalendar.DatesLayoutHeight + EventCalendar.CellHeight);
				this.AddView (imageView5);

				ImageView imageView6 = new ImageView (Activity);
				imageView6.SetBackgroundResource (Resource.Drawable.DoubleTap);
				imageView6.LayoutParameters = new LayoutParams ((int)(43 * fraction * GetDensity ()), (int)(85 * fraction * GetDensity ()));
				// Subtracting half the image width centres the double-tap image horizontally; it
				// is then placed 10 px below the edit picture.
				float x6 = (float)(screenWidth / 2f - ((43 * fraction * GetDensity ()) / 2));
				imageView6.SetX (x6);
				imageView6.SetY (imageView5.GetY () + EventCalendar.CellHeight + 10);
				this.AddView (imageView6);

				int margin = GetScreenWidth () / 8;
				// The caption starts at two eighths of the screen width and is four eighths wide,
				// so it is centred.
				float x7Text = (float)(margin * 2 * GetDensity ());
				float y7Text = imageView6.GetY () + imageView6.LayoutParameters.Height + 10;
				int margin2 = margin * 4;
				string textString2 = LanguageHelper.GetTranslation (Activity, Resource.String.edittextaddingcalendareventsinstruction);
				this.AddTextView (x7Text, y7Text, margin2, textString2);

				//NEXT BUTTON
				Button button = new Button (Activity);
				button.SetBackgroundResource (Resource.Drawable.BigButton);
				float xNextButton = (float)(screenWidth / 2f - (278.4 * GetDensity ()) / 2);
				button.SetX (xNextButton);
				// At 70% of the screen height, the button lies within this page's height of 75% of
				// the screen.
				button.SetY ((float)(screenHeight * 0.7));
				button.LayoutParameters = new LayoutParams ((int)(269 * GetDensity ()), (int)(44 * GetDensity ()));
				button.Text = LanguageHelper.GetTranslation (Activity, Resource.String.nextx).ToUpper ();
				button.SetTextColor (Color.White);
				button.SetTextSize (ComplexUnitType.Sp, 14f);
				this.AddView (button);
				// Clears the instruction flag, hides the whole overlay and refreshes the dates,
				// then reads the device record, sets HasSeenCalendarOnce and passes it back to
				// SetDevice.
				button.Click += delegate {
					this.EventCalendar.IsShowingInstructions = false;
					this.CalendarAddDatesInstructionView.Hide();
					this.EventCalendar.RefreshDates(false);
					AccountBL accountBL = new AccountBL();
					Device device = accountBL.GetDevice();
					device.HasSeenCalendarOnce = true;
					accountBL.SetDevice(device);
				};
			}
		}

		/// <summary>
		/// xPos and yPos are already in pixels, but width is in dp and multiplied by the density
		/// here; the height wraps the text.
		/// </summary>
		void AddTextView(float xPos, float yPos, int width, string text)
		{
			TextView eventInstructionsText = new TextView (Activity);
			eventInstructionsText.LayoutParameters = new RelativeLayout.LayoutParams (Convert.ToInt32 (width * GetDensity ()), RelativeLayout.LayoutParams.WrapContent);

			eventInstructionsText.SetX (xPos);
			eventInstructionsText.SetY (yPos);
			eventInstructionsText.Text = text;

			FontHelper.SetFont (eventInstructionsText, Activity, FontType.Swagger);
			eventInstructionsText.SetTextColor (this.Resources.GetColor (Resource.Color.white));
			eventInstructionsText.SetTextSize (ComplexUnitType.Sp, 20f);
			eventInstructionsText.Gravity = GravityFlags.CenterHorizontal;
			this.AddView (eventInstructionsText);
		}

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
		/// Truncates toward zero, so 1080 px at density 2.625 gives 411 dp rather than 411.43.
		/// </summary>
		int ConvertPixelsToDp(float pixelValue)
		{
			var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);
			return dp;
		}

		float GetDensity()
		{
			return Resources.DisplayMetrics.Density;
		}
	}
}
