/*
 * Tells whether a string looks like an email address: not blank, and after trimming, one @
 * followed by a part with a dot.
 */
using System.Text.RegularExpressions;

namespace Zenriria.Core
{
    public static class StringExtensions
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.IgnoreCase);

        public static bool ValidateEmail(this string emailAddress)
        {
            return !string.IsNullOrWhiteSpace(emailAddress) && EmailRegex.IsMatch(emailAddress.Trim());
        }
    }
}
