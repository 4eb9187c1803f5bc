namespace Zenriria.Core.PerformanceHelper
{
    /// <summary>
    /// One stopwatch for the whole app, started with it, to trace how long steps take.
    /// </summary>
    public static class Stopwatch
    {
        private static readonly System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

        public static long ElapsedMilliseconds
        {
            get { return watch.ElapsedMilliseconds; }
        }
    }
}
