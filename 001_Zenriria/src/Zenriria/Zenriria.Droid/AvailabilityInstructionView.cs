/*
 * Draws a translucent full-screen overlay that explains the availability screen. It shows a swipe
 * icon with a caption near the top right, a white outlined box with a caption centred inside it,
 * and a continue button near the bottom. The constructor sizes the overlay and adds a full-screen
 * translucent button first, then the three Initialize methods add their views on top in that
 * order. Positions are worked out in dp from the screen size and multiplied by the density to get
 * pixels. Show attaches the overlay to the given parent; the continue button calls Hide, which
 * detaches it and re-enables the parent's children.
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

namespace Zenriria
{
	public class AvailabilityInstructionView : RelativeLayout
	{
		Android.App.Activity Activity;
		RelativeLayout Parent;

		public AvailabilityInstructionView(Android.App.Activity context, RelativeLayout parent) : base (context) {
			this.Activity = context;
			this.Parent = parent;
			this.LayoutParameters = new RelativeLayout.LayoutParams((int)(GetScreenWidth() * GetDensity() + 10f), (int)(GetScreenHeight() * GetDensity() + 10f));
			this.SetBackgroundColor(Color.Argb (127, 0, 0, 0));

			// Added first, so it lies beneath every later child. Being clickable, a Button takes
			// touches on the overlay's empty area, and its own translucent colour darkens the
			// shade further.
			Button button = new Button (context);
			button.SetHeight((int)(GetScreenHeight() * GetDensity()));
			button.SetWidth((int)(GetScreenWidth() * GetDensity()));
			button.SetBackgroundColor(Color.Argb (127, 0, 0, 0));
			this.AddView(button);

			InitializeSwipeViews();
			InitializeCalendarView();
			InitializeContinueButton();
		}

		public void InitializeSwipeViews()
		{
			ImageView sideSwipeLeftToRight = new ImageView (Activity);
			sideSwipeLeftToRight.SetBackgroundResource (Resource.Drawable.SideSwipeLeftToRight);
			sideSwipeLeftToRight.LayoutParameters = new LayoutParams((int)(60 * GetDensity()), (int)(60 * GetDensity()));
			// The icon is 60 dp square, with its right edge 20 dp in from the screen's right edge.
			sideSwipeLeftToRight.SetX((GetScreenWidth() - 80) * GetDensity());
			sideSwipeLeftToRight.SetY(70 * GetDensity());
			this.AddView(sideSwipeLeftToRight);

			TextView textViewSideSwipe = new TextView (Activity);
			textViewSideSwipe.Text = LanguageHelper.GetTranslation (Activity, Resource.String.potentialtimes);
			textViewSideSwipe.SetTextColor (Color.White);
			FontHelper.SetFont (textViewSideSwipe, this.Activity, FontType.Swagger);
			textViewSideSwipe.SetTextSize (ComplexUnitType.Sp, 20f);
			textViewSideSwipe.LayoutParameters = new LayoutParams((int)(200 * GetDensity()), (int)(50 * GetDensity()));
			// The caption is 200 dp wide and ends 92 dp from the right edge, 12 dp left of the
			// icon; right gravity pushes the text up against that gap.
			textViewSideSwipe.SetX((GetScreenWidth() - 92 - 200) * GetDensity());
			textViewSideSwipe.SetY(70 * GetDensity());
			textViewSideSwipe.Gravity = GravityFlags.Right;
			this.AddView(textViewSideSwipe);
		}

		public void InitializeCalendarView()
		{
			int l = (int)(10 * GetDensity());
			int t = (int)((GetScreenHeight() - 180) * GetDensity());
			int t2 = (int)(170 * GetDensity());
			int r = (int)((GetScreenWidth() - 10) * GetDensity());

			TextView textViewSideSwipe = new TextView(Activity);
			textViewSideSwipe.Text = LanguageHelper.GetTranslation(Activity, Resource.String.choosefavorite);
			textViewSideSwipe.SetTextColor(Color.White);
			FontHelper.SetFont(textViewSideSwipe, this.Activity, FontType.Swagger);
			textViewSideSwipe.SetTextSize(ComplexUnitType.Sp, 20f);
			textViewSideSwipe.LayoutParameters = new LayoutParams((int)(200 * GetDensity()), (int)(50 * GetDensity()));
			textViewSideSwipe.SetX(((GetScreenWidth() - 200) / 2) * GetDensity());
			// Centres the 50 dp high caption vertically in the box. With density 3 and a 640 dp
			// high screen, t = 1380 and t2 = 510, so y = 510 + 435 − 75 = 870 px.
			textViewSideSwipe.SetY(t2 + (t - t2) / 2 - 25 * GetDensity());
			textViewSideSwipe.Gravity = GravityFlags.Center;
			this.AddView(textViewSideSwipe);

			//TOP LINE
			View topLine = new View (Activity);
			RelativeLayout.LayoutParams topParams = new RelativeLayout.LayoutParams((int)((GetScreenWidth() - 20) * GetDensity()), 3);
			topLine.LayoutParameters = topParams;
			topLine.SetBackgroundColor (Color.ParseColor ("#ffffff"));
			// The margins are set on the params object already assigned to the line, so they still
			// take effect when the line is added.
			topParams.SetMargins(l, t2, 0, 0);
			this.AddView(topLine);

			//BOTTOM LINE
			View bottomLine = new View (Activity);
			RelativeLayout.LayoutParams bottomParams = new RelativeLayout.LayoutParams((int)((GetScreenWidth() - 20) * GetDensity()), 3);
			bottomLine.LayoutParameters = bottomParams;
			bottomLine.SetBackgroundColor (Color.ParseColor ("#ffffff"));
			bottomParams.SetMargins((int)(10 * GetDensity()), t, 0, 0);
			this.AddView (bottomLine);

			//LEFT LINE
			View leftLine = new View (Activity);
			// The side lines are exactly t − t2 px long, so they join the top and bottom lines.
			RelativeLayout.LayoutParams leftParams = new RelativeLayout.LayoutParams(3, t - t2);
			leftLine.LayoutParameters = leftParams;
			leftLine.SetBackgroundColor (Color.ParseColor ("#ffffff"));
			leftParams.SetMargins(l, t2, 0, 0);
			this.AddView(leftLine);

			//RIGHT LINE
			View rightLine = new View (Activity);
			RelativeLayout.LayoutParams rightParams = new RelativeLayout.LayoutParams(3, t - t2);
			rightLine.LayoutParameters = rightParams;
			rightLine.SetBackgroundColor (Color.ParseColor ("#ffffff"));
			rightParams.SetMargins(r, t2, 0, 0);
			this.AddView(rightLine);
		}

		public void InitializeContinueButton()
		{
			int ScreenWidth = GetScreenWidth ();
			int screenHeight = GetScreenHeight ();

			Button button = new Button (Activity);

			button.SetBackgroundResource (Resource.Drawable.BigButton);
			// (ScreenWidth − 269) / 2 is integer division in dp before scaling, so an odd
			// difference loses half a dp. The button's top sits 150 dp above the bottom edge, 30
			// dp below the box's bottom line.
			button.SetX ((ScreenWidth - 269) / 2 * GetDensity ());
			button.SetY ((screenHeight - 150) * GetDensity ());
			button.LayoutParameters = new LayoutParams ((int)(269 * GetDensity ()), (int)(44 * GetDensity ()));
			button.Text = LanguageHelper.GetTranslation (Activity, Resource.String.nextx).ToUpper ();
			button.SetTextColor (Color.White);
			button.SetTextSize (ComplexUnitType.Sp, 14f);
			button.Click += delegate {
				Hide();
			};
			this.AddView (button);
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
		/// Truncates, so GetScreenWidth() * GetDensity() can fall slightly short of the real pixel
		/// width.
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

		public void Show()
		{
			this.Parent.AddView (this);
			this.Parent.Clickable = false;
		}

		/// <summary>
		/// Every child of the parent is set Enabled, not only the ones that were enabled before
		/// Show.
		/// </summary>
		public void Hide()
		{
			this.Parent.RemoveView (this);
			for (int i = 0; i < Parent.ChildCount; i++)
			{
				Parent.GetChildAt(i).Enabled = true;
			}
			this.Parent.Clickable = true;
		}
	}
}
