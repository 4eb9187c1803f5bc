using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Zenriria.Tests
{
    /// <summary>
    /// Drives the v1 Android app on the device stand-in: starts it at its launcher, types a script and returns what the device printed.
    /// </summary>
    public static class DeviceScript
    {
        // the app's resources, found from the test's build folder
        public static void UseAppResources()
        {
            // Precondition: some folder at or above the test's build folder holds
            // 001_Zenriria/Resources; the walk stops at the nearest one.
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "001_Zenriria", "Resources")))
                folder = folder.Parent;
            Android.Content.Res.Resources.Directory = Path.Combine(folder.FullName, "001_Zenriria", "Resources");
        }

        // the lines typed on the device; an action runs where it stands (e.g. opening a mail's link),
        // a function makes its line from what the device has printed so far
        private sealed class Script : TextReader
        {
            private readonly Queue<object> steps = new Queue<object>();
            private readonly StringWriter output;

            public Script(StringWriter output, object[] steps)
            {
                this.output = output;
                // A string step becomes one queued line per '\n', so "wait\npick ListView 3" is
                // read as two lines. Actions and functions are queued whole.
                foreach (var step in steps)
                    foreach (var line in step is string text ? text.Split('\n') : new[] { step })
                        this.steps.Enqueue(line);
            }

            public override string ReadLine()
            {
                // Actions run just before the next line is handed out. An action placed between
                // two strings therefore runs after the device has taken the first line and before
                // it reads the second.
                while (steps.Count > 0 && steps.Peek() is Action)
                    ((Action)steps.Dequeue())();
                // Returns null once every step is used, as TextReader.ReadLine does at the end of
                // its input.
                if (steps.Count == 0)
                    return null;
                var step = steps.Dequeue();
                // A function gets the whole output printed so far, not only the last screen.
                return step as string ?? ((Func<string, string>)step)(output.ToString());
            }
        }

        // starts the app on the device (the stored login stays) and types the script; what the device printed.
        // The app's calls still under way end before it returns
        public static string Run(params object[] steps)
        {
            Android.OS.Looper.MainLooper.Prepare();
            // Each Run starts at the launcher. The loop goes over a copy of Stack, so it does not
            // matter whether Finish removes the activity from it.
            foreach (var activity in Android.App.Activity.Stack.ToList())
                activity.Finish();
            var output = new StringWriter();
            try
            {
                Android.StandIn.Device.Run(typeof(NewLoginActivity).Assembly, new Script(output, steps), output);
                // Drains the main looper for at most 10 seconds. It stops earlier once a 300 ms
                // wait brings no message and the looper is not busy.
                var end = DateTime.UtcNow.AddSeconds(10);
                while (DateTime.UtcNow < end && (Android.OS.Looper.MainLooper.RunNext(TimeSpan.FromMilliseconds(300)) || Android.OS.Looper.MainLooper.Busy))
                {
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(null); // the device leaves its UI thread's context on the calling thread
            }
            // Without "\r", assertions can match "\n" on any platform.
            return output.ToString().Replace("\r", "");
        }

        // the screen printed after the n-th time (from 1) that the command was typed
        public static string After(string output, string command, int n = 1)
        {
            // Screens are split at the "\n> " prompt, and each one starts with its command line. n
            // = 2 gives the second match. ElementAt throws if the command was typed fewer than n
            // times.
            return output.Split("\n> ").Where(screen => screen.StartsWith(command + "\n")).ElementAt(n - 1);
        }

        public static string Last(string output)
        {
            // Adding 3 skips "\n> ", so the result is the last command followed by its screen.
            return output.Substring(output.LastIndexOf("\n> ") + 3);
        }
    }
}
