// examples/AndroidDevice: starts the v1 Android app (001_Zenriria) on the console stand-in of an Android phone,
// which opens the app's launcher activity and reads commands from standard input (screen, tap, type, back, ...).
// The app's resources are 001_Zenriria/Resources unless the setting ANDROID_RESOURCES names another folder.
using System;
using System.IO;

namespace AndroidDevice
{
    public static class Program
    {
        public static void Main()
        {
            if (Android.Content.Res.Resources.Directory == null)
            {
                var folder = new DirectoryInfo(AppContext.BaseDirectory);
                while (folder != null && !Directory.Exists(Path.Combine(folder.FullName, "001_Zenriria", "Resources")))
                    folder = folder.Parent;
                Android.Content.Res.Resources.Directory = folder == null ? null : Path.Combine(folder.FullName, "001_Zenriria", "Resources");
            }
            Android.StandIn.Device.Run(typeof(Zenriria.NewLoginActivity).Assembly, Console.In, Console.Out);
        }
    }
}
