// Stand-in for the retired Xamarin.Insights crash-reporting service, which can't be had: it writes each
// reported exception to standard error instead of sending it.
using System;

namespace Xamarin
{
    public static class Insights
    {
        public enum Severity
        {
            Warning,
            Error,
        }

        public static void Report(Exception exception, Severity severity = Severity.Error)
        {
            Console.Error.WriteLine("Insights.Report ({0}): {1}", severity, exception);
        }
    }
}
