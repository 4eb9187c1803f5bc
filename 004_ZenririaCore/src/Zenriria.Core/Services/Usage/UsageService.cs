// The core's usage tracking (missing from the first commit): launches, significant actions, first use and the
// rated version, kept in Preferences, decide when to ask for a store rating.
using System;
using System.Globalization;
using Xamarin.Essentials;

namespace Zenriria.Core.Services.Usage
{
    /// <summary>
    /// AppLaunched and AppResumed count uses, and IncreaseSignificantEventCount counts actions.
    /// ShouldShowRatingPrompt combines these counts with the first-use date and the rated flag, all
    /// kept as strings in a preference file named after this class.
    /// </summary>
    public class UsageService : IUsageService
    {
        public enum EventActionType
        {
            ChangeEvent,
            CompleteEvent,
            SetAvailability,
            CreateEvent,
        }

        private const string SharedName = nameof(UsageService);
        private const int UsesUntilPrompt = 5;
        private const int SignificantEventsUntilPrompt = 3;
        private const int DaysUntilPrompt = 3;

        /// <summary>
        /// A missing or unparseable value reads as 0, so a counter starts from zero without being
        /// written first.
        /// </summary>
        private static int GetInt(string key) => int.TryParse(Preferences.Get(key, null, SharedName), out var value) ? value : 0;
        private static void SetInt(string key, int value) => Preferences.Set(key, value.ToString(CultureInfo.InvariantCulture), SharedName);

        public void AppLaunched()
        {
            // A stored version that differs from the running one, including no stored version on
            // first launch, resets the counts, the first-use date and the rated flag, so each new
            // version starts over.
            if (GetTrackedVersion() != VersionTracking.CurrentVersion)
            {
                Reset();
                SetTrackedVersion();
            }
            // Reset already writes the date, so this only fills it when the stored value is
            // missing or unreadable and the version has not changed.
            if (GetFirstUseDate() == DateTime.MinValue)
                SetFirstUseDate();
            IncreaseUseCount();
        }

        public void AppResumed() => IncreaseUseCount();

        /// <summary>
        /// The action type is not used, so every action adds exactly one.
        /// </summary>
        public void IncreaseSignificantEventCount(EventActionType action) => IncreaseSignificantEventCount(1);

        /// <summary>
        /// All four conditions must hold. For example, 5 uses, 3 actions, first use 3 days ago and
        /// not rated give true, while 4 uses give false. An unreadable date reads as MinValue,
        /// which passes the day test.
        /// </summary>
        public bool ShouldShowRatingPrompt() =>
            !HasRatedCurrentVersion()
            && GetUseCount() >= UsesUntilPrompt
            && GetSignificantEventCount() >= SignificantEventsUntilPrompt
            && (DateTime.UtcNow - GetFirstUseDate()).TotalDays >= DaysUntilPrompt;

        public void Reset()
        {
            ResetUseCount();
            ResetSignificantEventCount();
            SetFirstUseDate();
            SetRatedCurrentVersion(false);
        }

        public int GetUseCount() => GetInt("UseCount");
        public void IncreaseUseCount() => SetInt("UseCount", GetUseCount() + 1);
        public void ResetUseCount() => SetInt("UseCount", 0);
        public int GetSignificantEventCount() => GetInt("SignificantEventCount");
        public void IncreaseSignificantEventCount(int count) => SetInt("SignificantEventCount", GetSignificantEventCount() + count);
        public void ResetSignificantEventCount() => SetInt("SignificantEventCount", 0);
        public void SetFirstUseDate() => Preferences.Set("FirstUseDate", DateTime.UtcNow.ToString("o"), SharedName);

        /// <summary>
        /// RoundtripKind keeps the UTC kind that the "o" format writes, so subtracting from UtcNow
        /// compares like with like.
        /// </summary>
        public DateTime GetFirstUseDate() =>
            DateTime.TryParse(Preferences.Get("FirstUseDate", null, SharedName), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var value) ? value : DateTime.MinValue;

        /// <summary>
        /// Compares with "True", the text that bool.ToString writes in SetRatedCurrentVersion, so
        /// no stored value means not rated.
        /// </summary>
        public bool HasRatedCurrentVersion() => Preferences.Get("RatedCurrentVersion", null, SharedName) == bool.TrueString;
        public void SetRatedCurrentVersion(bool val) => Preferences.Set("RatedCurrentVersion", val.ToString(), SharedName);
        public void SetTrackedVersion() => Preferences.Set("TrackedVersion", VersionTracking.CurrentVersion, SharedName);
        public string GetTrackedVersion() => Preferences.Get("TrackedVersion", null, SharedName);
    }
}
