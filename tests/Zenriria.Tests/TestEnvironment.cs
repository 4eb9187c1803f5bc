using System.IO;
using Xunit;
using Zenriria.BL;
using Zenriria.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenriria.Tests
{
    /// <summary>
    /// What the app sets up at its start: the environment statics, and a home folder for the device database.
    /// </summary>
    public static class TestEnvironment
    {
        static TestEnvironment()
        {
            // One folder per process, so test runs side by side never share a database or home
            // folder.
            var home = Path.Combine(Path.GetTempPath(), "zenriria-tests-" + System.Environment.ProcessId);
            Directory.CreateDirectory(home);
            System.Environment.SetEnvironmentVariable("HOME", home);
            Directory.SetCurrentDirectory(home); // the app's database (AanUit.db) is opened in the working folder here
            BaseBL.Environment = BaseModel.Environment = new Zenriria.Environment();
        }

        /// <summary>
        /// Empty on purpose: calling it runs the static constructor once, before a test uses the
        /// environment statics.
        /// </summary>
        public static void Init()
        {
        }
    }
}
