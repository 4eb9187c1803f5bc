// The maker's Shared.Core types that the core uses (the Shared library isn't in the first commit):
// exceptions with translation keys, contact interfaces, local settings, the Localize attribute, the logger
// and the brand configuration interface.
using System;
using System.Collections.Generic;

namespace Shared.Core.Exceptions
{
    /// <summary>
    /// The message and TranslationKey hold the same string. GraphQLClient passes the server's error
    /// message as that key.
    /// </summary>
    public class DTPException : Exception
    {
        public DTPException(string translationKey) : base(translationKey)
        {
            TranslationKey = translationKey;
        }

        public string TranslationKey { get; set; }
    }

    /// <summary>
    /// It derives from DTPException, not ArgumentException, so a catch for ArgumentException won't
    /// take it.
    /// </summary>
    public class DTPArgumentException : DTPException
    {
        public DTPArgumentException(string paramName, string translationKey) : base(translationKey)
        {
            ParamName = paramName;
        }

        public string ParamName { get; }
    }

    /// <summary>
    /// As a DTPException it is swallowed by AccountBL.Logout along with the others, and the
    /// identifier is still forgotten.
    /// </summary>
    public class DTPUnauthorizedException : DTPException
    {
        public DTPUnauthorizedException(string translationKey, string action = null) : base(translationKey)
        {
            Action = action;
        }

        /// <summary>What the user must do, e.g. login_confirmation.</summary>
        public string Action { get; }
    }
}

namespace Shared.Core.Interface
{
    public interface IContact
    {
        int Id { get; }
        string Name { get; }
        string EmailAddress { get; }
    }

    public interface IGroup
    {
        int Id { get; }
        string Name { get; }
        IEnumerable<IContact> Contacts { get; }
    }

    /// <summary>
    /// The sort keys hold enum names written with ToString and read back with Enum.TryParse.
    /// Renaming a sort member therefore makes stored values fall back to the default.
    /// </summary>
    public enum LocalSettingsKeys
    {
        Language,
        DeepLinkOpened,
        AnonymousEvent,
        Current_Organizer_Key,
        /// <summary>
        /// AccountBL treats a null or empty value as no session and writes null on logout.
        /// </summary>
        UserIdentifier,
        EventsSort,
        EventDatesSort,
        EventLocationsSort,
        EventParticipantsSort,
    }

    /// <summary>
    /// Callers treat a null and an empty string alike as unset, and SetString may be given null.
    /// </summary>
    public interface ILocalSettingsService
    {
        string GetString(LocalSettingsKeys key);
        void SetString(LocalSettingsKeys key, string value);
    }
}

namespace Shared.Core.Attributes
{
    /// <summary>
    /// Usable on fields only, such as enum members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizeAttribute : Attribute
    {
        public LocalizeAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}

namespace Shared.Core
{
    public interface ILoggerService
    {
        void Log(string message);
        void Log(Exception exception);
    }

    /// <summary>
    /// Both overloads write to standard error with a "[log] " prefix. The exception overload prints
    /// Exception.ToString, which includes the type, message and stack trace.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        public void Log(string message) => Console.Error.WriteLine("[log] " + message);
        public void Log(Exception exception) => Console.Error.WriteLine("[log] " + exception);
    }
}

namespace Shared.IConfiguration
{
    public interface IConfigurationService
    {
        string Name { get; }
        List<string> GetLanguages { get; }
        string FacebookLoginUrl { get; }
        string GoogleLoginUrl { get; }
        string WebsiteUrl { get; }
        string SupportMail { get; }
        string PlusPageUrl { get; }
        string FacebookPageUrl { get; }
        string TwitterPageUrl { get; }
        string AppStoreUrl { get; }
        string PlayStoreUrl { get; }
        string PrivacyStatement { get; }
        string TermsOfUse { get; }
        string HelpDeskUrlAndroid { get; }
        string HelpDeskUrliOS { get; }
        bool HasAccountType { get; }
        string DeleteAccount { get; }
        string PlannerApiUrl { get; }
        string PlannerApiPublicKey { get; }
        string ContentServiceGraphQLUrl { get; }
        /// <summary>
        /// Relative paths such as "categories?language=en" are appended directly, so the value must
        /// end with the separator they need.
        /// </summary>
        string ContentServiceUrl { get; }
        string ContentServicePublicKey { get; }
    }
}
