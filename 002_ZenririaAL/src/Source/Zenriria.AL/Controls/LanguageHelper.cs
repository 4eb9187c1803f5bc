/*
 * Turns error messages into localized Android string resources and gives the current region code.
 * An error's text, or its code's enum description when the text is empty, is reduced by
 * ConvertToAscii to a resource key. That key is looked up as it is and then lowercased, and a
 * resolved string passes through the static Environment filter. Environment must be assigned
 * before any lookup can return text.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Zenriria.Core;
using System.Globalization;
using Xamarin;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class LanguageHelper
    {
        public static IEnvironment Environment { get; set; }

        /// <summary>
        /// Returns the lowercased two-letter ISO code of the current region, so "DE" becomes "de".
        /// </summary>
        public static string GetCurrentLanguage()
        {
            return RegionInfo.CurrentRegion.TwoLetterISORegionName.ToLower();
        }
        
        internal static string GetTranslation(Context context, ZenririaException zenririaException)
        {
            string errorMessage = zenririaException.ErrorMessage;
            if (string.IsNullOrEmpty(errorMessage))
                errorMessage = EnumHelper.GetEnumDescription(zenririaException.Code);
            if(context == null)
                return errorMessage;

            // The unconverted text is kept so it can be returned when neither key matches a
            // resource.
            string originalMessage = errorMessage;
            errorMessage = ConvertToAscii(errorMessage);
            try
            {
                // GetIdentifier yields 0 for an unknown name, and an exception is reported to
                // Insights while the next attempt still runs. For example, "Event not found!"
                // becomes the key "Event_not_found", and then "event_not_found".
                var idenitifer = context.Resources.GetIdentifier(errorMessage, "string",
                                             context.PackageName);

                if (idenitifer != 0)
                {
                    return GetTranslation(context, idenitifer);
                }
            }
            catch (Exception exception)
            {
                Insights.Report(exception);
            }
            try
            {
                var idenitifer = context.Resources.GetIdentifier(errorMessage.ToLower(), "string",
                                             context.PackageName);

                if (idenitifer != 0)
                {
                    return GetTranslation(context, idenitifer);
                }
            }
            catch (Exception exception)
            {
                Insights.Report(exception);
            }
            return originalMessage;
        }

        public static string GetTranslation(Context context, int identifier)
        {
            try
            {
                // Identifier 0 skips the lookup and filters an empty string. Any exception,
                // including one from an unset Environment, yields an empty string.
                string message = string.Empty;
                if (identifier != 0)
                    message = context.Resources.GetString(identifier);

                message = Environment.Filter(message);
                return message;
            }
            catch (Exception)
            {
            }
            return string.Empty;

        }

        /// <summary>
        /// Spaces become underscores and each listed symbol is removed, while letters, digits,
        /// underscores and other characters stay. No replacement produces a listed key, so the
        /// order of the pairs does not matter. For example, "Date: 1/2" gives "Date_12". A null key
        /// throws at Replace.
        /// </summary>
        public static string ConvertToAscii(string key)
        {
            string result = key;

            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add(" ", "_");
            list.Add("[", "");
            list.Add("]", "");
            list.Add("/", "");
            list.Add(",", "");
            list.Add("\\", "");
            list.Add("@", "");
            list.Add("%", "");
            list.Add("!", "");
            list.Add("#", "");
            list.Add("$", "");
            list.Add("'", "");
            list.Add("?", "");
            list.Add(":", "");
            list.Add(";", "");
            list.Add("`", "");
            list.Add("~", "");
            list.Add("}", "");
            list.Add("|", "");
            list.Add("{", "");
            list.Add("^", "");
            list.Add(">", "");
            list.Add("=", "");
            list.Add("<", "");
            list.Add(".", "");
            list.Add("-", "");
            list.Add("+", "");
            list.Add("*", "");
            list.Add(")", "");
            list.Add("(", "");
            list.Add("\"", "");

            foreach (KeyValuePair<string, string> pair in list)
            {
                result = result.Replace(pair.Key, pair.Value);
            }
            return result;
        }
    }
}
