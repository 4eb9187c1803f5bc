/*
 * Contract for usage tracking: launch and resume hooks, use and significant-event counters with
 * increase and reset, a first-use date, a tracked version, a rated flag and
 * ShouldShowRatingPrompt. Significant events can be counted by UsageService.EventActionType or by
 * a raw count.
 */
namespace Zenriria.Core.Services.Usage {
    using System;

    public interface IUsageService {
        void AppLaunched();
        void AppResumed();
        void IncreaseSignificantEventCount(UsageService.EventActionType action);
        bool ShouldShowRatingPrompt();
        void Reset();
        int GetUseCount();
        void IncreaseUseCount();
        void ResetUseCount();
        int GetSignificantEventCount();
        void IncreaseSignificantEventCount(int count);
        void ResetSignificantEventCount();
        void SetFirstUseDate();
        DateTime GetFirstUseDate();
        bool HasRatedCurrentVersion();
        void SetRatedCurrentVersion(bool val);
        void SetTrackedVersion();
        string GetTrackedVersion();
    }
}
