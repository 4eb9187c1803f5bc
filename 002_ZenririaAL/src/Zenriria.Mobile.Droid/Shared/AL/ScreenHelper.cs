using Android.Views;
using Android.Util;
using Zenriria.Core.Enumeration;
using Android.App;

namespace Zenriria.AL
{
    public class ScreenHelper
    {
        /// <summary>
        /// Gets the device density.
        /// </summary>
        /// <returns>The density.</returns>
        /// <param name="activity">Activity.</param>
        public static float GetDensity(Activity activity)
        {
            return activity.Resources.DisplayMetrics.Density;
        }

        public static float GetDensity(Application application)
        {
            return application.Resources.DisplayMetrics.Density;
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <returns>The width.</returns>
        /// <param name="activity">Activity.</param>
        public static int GetWidth (Activity activity)
        {
            return activity.Resources.DisplayMetrics.WidthPixels;
        }

        /// <summary>
        /// Gets the width of the device in DP
        /// </summary>
        /// <returns>The width in DP.</returns>
        /// <param name="activity">Activity.</param>
        public static int GetWidthInDP(Activity activity)
        {
            // 720 px at density 2 gives 360.
            return ConvertPixelsToDp(activity, activity.Resources.DisplayMetrics.WidthPixels);
        }

        public static ScreenType GetScreenType(float density)
        {
            // Exact comparison. These densities are exactly representable as float, so they match;
            // any other value, such as 2.625 or 4, gives Unknown.
            if (density == 0.75)
                return ScreenType.LDPI;
            if (density == 1d)
                return ScreenType.MDPI;
            if (density == 1.5)
                return ScreenType.HDPI;
            if (density == 2d)
                return ScreenType.XHDPI;
            if (density == 3d)
                return ScreenType.XXHDPI;

            return ScreenType.Unknown;
        }

        /// <summary>
        /// Gets the screen height.
        /// </summary>
        /// <returns>The screen height.</returns>
        /// <param name="activity">Activity.</param>
        public static int GetScreenHeight (Activity activity)
        {
            var display = activity.WindowManager.DefaultDisplay;
            var displayMetrics = new DisplayMetrics();
            display.GetMetrics(displayMetrics);

            // The result is in dp, not pixels: 1920 px at density 3 gives 640.
            var height = ConvertPixelsToDp(activity, displayMetrics.HeightPixels);

            return height;
        }

        /// <summary>
        /// Converts the pixels to dp.
        /// </summary>
        /// <returns>The pixels to dp.</returns>
        /// <param name="activity">Activity.</param>
        /// <param name="pixelValue">Pixel value.</param>
        public static int ConvertPixelsToDp(Activity activity, float pixelValue)
        {
            // Truncates toward zero: 1080 px at density 2.625 gives 411, not 411.43.
            return (int) ((pixelValue) / activity.Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// Converts to device dp.
        /// </summary>
        /// <returns>The to device dp.</returns>
        /// <param name="activity">Activity.</param>
        /// <param name="value">Value.</param>
        public static int ConvertToDeviceDP(Activity activity, int value)
        {
            // Scales value up by density, the dp-to-pixel direction: 16 at density 1.5 gives 24.
            // Fractions are truncated.
            return (int) (activity.Resources.DisplayMetrics.Density * value);
        }
    }
}
