/*
 * Turns language keys into display text. MvxLanguageBinder looks up the text, ReplaceStringValue
 * swaps brand placeholders for configuration values, and Regex.Unescape turns escape sequences
 * into real characters. If that chain throws, a fallback repeats it without unescaping.
 */
namespace Zenriria.Core.Extensions {
    using System;
    using System.Text.RegularExpressions;
    using MvvmCross;
    using MvvmCross.Localization;
    using Shared.IConfiguration;

    public static class StringExtensions {
        public static string ReplaceStringValue(string value) {
            // Resolved on every call, so whichever IConfigurationService is registered at that
            // moment decides the result; value must not be null, or Replace throws.
            var configuration = Mvx.IoCProvider.Resolve<IConfigurationService>();

            // For a Name of N, "Open [application]" becomes "Open N".
            value = value.Replace("[application]", configuration.Name);
            value = value.Replace("[website]", configuration.WebsiteUrl);
            value = value.Replace("[CFBundleDisplayName]", configuration.Name);
            value = value.Replace("[supportmail]", configuration.SupportMail);

            return value;
        }
        
        public static string Localize(this string key) {
            // A null or empty key returns null before any lookup.
            if (string.IsNullOrEmpty(key)) {
                return null;
            }

            var languageBinder = new MvxLanguageBinder(null, null);

            try {
                // Unescaping runs after the placeholders are replaced, so backslashes in
                // configuration values are unescaped too; a \n in the text becomes a real line
                // break.
                return Regex.Unescape(ReplaceStringValue(languageBinder.GetText(key)));
            }
            catch (Exception) {
                // Regex.Unescape throws on an unrecognized escape such as \q; this branch calls
                // GetText again and returns the replaced text with its backslashes unchanged.
                return ReplaceStringValue(languageBinder.GetText(key));
            }
        }

        public static string Localize(this string key, params object[] args) {
            var languageBinder = new MvxLanguageBinder(null, null);

            try {
                return Regex.Unescape(ReplaceStringValue(languageBinder.GetText(key, args)));
            }
            catch (Exception) {
                return ReplaceStringValue(languageBinder.GetText(key, args));
            }
        }
    }
}
