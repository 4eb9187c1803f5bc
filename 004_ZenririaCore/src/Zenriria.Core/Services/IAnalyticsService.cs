/*
 * Logs an event by id, with no parameters, one name-value pair, or a dictionary of string
 * parameters.
 */
namespace Zenriria.Core.Services {
    using System.Collections.Generic;

    public interface IAnalyticsService {
        void LogEvent(string eventId);
        void LogEvent(string eventId, string paramName, string value);
        void LogEvent(string eventId, IDictionary<string, string> parameters);
    }
}
