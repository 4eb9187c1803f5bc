/*
 * Holds font names as constants.
 */
namespace Zenriria.Core.UI.Style
{
    public static class FontFamily
    {
        /// <summary>
        /// As const values, these strings are compiled into each assembly that uses them, so a
        /// change takes effect there only after that assembly is rebuilt.
        /// </summary>
        public const string Default = "CircularPro-Book";
        public const string DefaultBold = "CircularPro-Medium";
        public const string ZenririaIcon = "Zenriria25";
        public const string ZenririaOther = "ZenririaCat7";
    }
}
