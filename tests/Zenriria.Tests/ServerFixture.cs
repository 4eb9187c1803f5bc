/*
 * Starts an in-process server app on a port the operating system picks. It then exposes the app's
 * shared ServerState and its real URL, and sets the ZENRIRIA_SERVER environment variable to that
 * URL, which the BL objects created in the tests then reach. Tests read the state while holding a
 * lock on the state object. The helpers register or log in users through AccountBL and confirm
 * each registration by opening the link from that address's latest mail. InitializeAsync must run
 * first, since App, State and Url stay null until it completes.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zenriria.BL;
using Zenriria.Core.Enumeration;
using Zenriria.Model;
using Zenriria.Server;

namespace Zenriria.Tests
{
    /// <summary>
    /// The back-end stand-in, started in-process on a free port, with the app pointed at it.
    /// </summary>
    public class ServerFixture : IAsyncLifetime
    {
        public WebApplication App { get; private set; }
        public ServerState State { get; private set; }
        public string Url { get; private set; }
        /// <summary>
        /// Redirects are not followed, so a test can read the status and Location header of a
        /// redirect response itself.
        /// </summary>
        public HttpClient Browser { get; } = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        public static async Task<WebApplication> Start()
        {
            // Port 0 asks the operating system for a free port, so the real address is only known
            // from App.Urls once StartAsync has bound it.
            var app = ServerApp.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await app.StartAsync();
            return app;
        }

        public async Task InitializeAsync()
        {
            TestEnvironment.Init();
            App = await Start();
            Url = App.Urls.First();
            State = App.Services.GetRequiredService<ServerState>();
            // This is a process-wide setting: the token test points it at a second server and sets
            // it back to Url in its finally block.
            System.Environment.SetEnvironmentVariable("ZENRIRIA_SERVER", Url);
        }

        public async Task DisposeAsync()
        {
            await App.StopAsync();
        }

        public static string NewEmailAddress(string name)
        {
            // For example, "ann" gives "ann." plus the first 8 hex digits of a new GUID plus
            // "@mail.example". Tests share one server for the whole class, so unique addresses
            // keep repeated registrations from colliding.
            return name + "." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@mail.example";
        }

        public T Read<T>(Func<ServerState, T> read)
        {
            // Locks the state object itself, so the delegate runs serialized with any other code
            // that locks the same object.
            lock (State)
            {
                return read(State);
            }
        }

        public MailRecord LastMail(string to)
        {
            lock (State)
            {
                // Last throws when no mail has been sent to that address, so a missing mail fails
                // the test here.
                return State.Outbox.Last(mail => mail.To == to);
            }
        }

        /// <summary>
        /// Registers on this device, and opens the link of the confirmation mail, setting the password.
        /// </summary>
        public async Task<Device> Register(string name, string emailAddress)
        {
            var device = await new AccountBL().CreateDeviceUser(new RegisterDevice { Name = name, EmailAddress = emailAddress, DeviceType = DeviceType.Android, Version = "1.0" });
            (await Browser.GetAsync(LastMail(emailAddress).Body + "?password=secret")).EnsureSuccessStatusCode();
            return device;
        }

        /// <summary>
        /// Registers and logs in: the BLs made after this act as that user.
        /// </summary>
        public async Task<Device> User(string name, string emailAddress)
        {
            await Register(name, emailAddress);
            return await new AccountBL().LoginUser(new LoginUser { EmailAddress = emailAddress, Password = "secret", DeviceType = DeviceType.Android });
        }
    }
}
