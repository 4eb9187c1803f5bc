/*
 * Converts style attributes and hex strings into System.Drawing colors and shifts colors lighter
 * or darker. The attribute overloads pass their color string to the string overload, which parses
 * it with the Xamarin.Essentials hex converter. A missing attribute, or an attribute with no color
 * value, yields the empty color.
 */
namespace Zenriria.Core.Extensions {
    using System;
    using System.Drawing;
    using UI.Style.Attributes;
    using Xamarin.Essentials;
    using Color = System.Drawing.Color;

    public static class ColorExtensions {
        public static Color ToColor(this TextColorAttribute attribute) {
            return attribute?.Color?.ToColor() ?? default;
        }

        public static Color ToColor(this BorderColorAttribute attribute) {
            return attribute?.Color?.ToColor() ?? default;
        }

        public static Color ToColor(this BackgroundColorAttribute attribute) {
            if (attribute == null) {
                return Color.Empty;
            }

            // The attribute's Alpha is applied after parsing and replaces any alpha in the hex
            // string. A null Color string gives the default color without applying alpha.
            return attribute.Color?.ToColor().WithAlpha(attribute.Alpha) ?? default;
        }

        public static Color ToColor(this string color) {
            // Null or empty input returns Color.Empty instead of reaching the hex parser.
            if (string.IsNullOrEmpty(color)) {
                return Color.Empty;
            }

            return ColorConverters.FromHex(color);
        }

        /// <summary>
        /// Adds 31.875 (0.125 × 255) to each channel, clamps at 255 and truncates, and keeps alpha
        /// unchanged; R = 100 becomes 131, and R = 240 becomes 255.
        /// </summary>
        public static Color Lighter(this Color color) {
            return Color.FromArgb(
                color.A,
                (int) Math.Min((float) (color.R + 0.125 * 255), 255),
                (int) Math.Min((float) (color.G + 0.125 * 255), 255),
                (int) Math.Min((float) (color.B + 0.125 * 255), 255));
        }

        /// <summary>
        /// Subtracts 6.375 (0.025 × 255) from each channel, clamps at 0 and keeps alpha; R = 100
        /// becomes 93, and R = 3 becomes 0.
        /// </summary>
        public static Color Darker(this Color color) {
            return Color.FromArgb(
                color.A,
                (int) Math.Max((float) (color.R - 0.025 * 255), 0),
                (int) Math.Max((float) (color.G - 0.025 * 255), 0),
                (int) Math.Max((float) (color.B - 0.025 * 255), 0));
        }
    }
}
