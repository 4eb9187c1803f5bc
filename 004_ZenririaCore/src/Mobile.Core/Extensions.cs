// The maker's Mobile.Core string extension that the roster screen calls (the library isn't in the first commit).
using System;
using System.Globalization;

namespace Mobile.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>The character of a hexadecimal code point, e.g. "2714" (an icon of the icon font).</summary>
        public static string ToHex(this string codePoint) =>
            char.ConvertFromUtf32(int.Parse(codePoint, NumberStyles.HexNumber));
    }
}
