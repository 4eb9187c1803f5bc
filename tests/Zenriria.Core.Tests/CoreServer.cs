/*
 * Runs the server app in-process for the test classes and lets them inspect its state and open its
 * links like a browser; Phone plays one device by pairing a console Host with its own preferences
 * folder. InitializeAsync asks for port 0 so that a free port is used, and publishes the app's
 * first URL in ZENRIRIA_SERVER. Phone.Start sets ZENRIRIA_PREFERENCES before creating its Host.
 * Both settings are process-wide environment variables, which is why parallel test runs are
 * switched off for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CoreHost;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Server;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zenriria.Core.Tests
{
    /// <summary>The back-end stand-in in-process on a free port, with ZENRIRIA_SERVER pointing at it.</summary>
    public class CoreServer : IAsyncLifetime
    {
        public WebApplication App { get; private set; }
        public ServerState State { get; private set; }
        public PlannerState Planner { get; private set; }
        public HttpClient Browser { get; } = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        public async Task InitializeAsync()
        {
            App = ServerApp.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await App.StartAsync();
            State = App.Services.GetRequiredService<ServerState>();
            // The planner state is kept in the application builder's Properties under its type
            // name rather than in the service container.
            Planner = (PlannerState)((IApplicationBuilder)App).Properties[nameof(PlannerState)];
            Environment.SetEnvironmentVariable("ZENRIRIA_SERVER", App.Urls.First());
        }

        public Task DisposeAsync() => App.StopAsync();

        public T Read<T>(Func<ServerState, T> read)
        {
            // Every read goes through a lock on the State object itself.
            lock (State)
                return read(State);
        }

        /// <summary>
        /// Last throws when no mail to that address exists yet, which is why callers first wait on
        /// a mail count.
        /// </summary>
        public string LastMail(string to) => Read(s => s.Outbox.Last(m => m.To == to).Body);

        /// <summary>
        /// Blocks on the request and throws unless the response has a success status.
        /// </summary>
        public void Open(string link) => Browser.GetAsync(link).Result.EnsureSuccessStatusCode();
    }

    /// <summary>The core started through App on the console host, with its own preferences (kept across restarts).</summary>
    public class Phone
    {
        private readonly string _preferences = Path.Combine(Path.GetTempPath(), "zenriria-core-tests-" + Guid.NewGuid().ToString("N"));

        public Host Host { get; private set; }

        public Phone Start()
        {
            Environment.SetEnvironmentVariable("ZENRIRIA_PREFERENCES", _preferences);
            Host = new Host();
            Host.Start();
            return this;
        }

        public T Current<T>() => Assert.IsType<T>(Host.Current);

        /// <summary>Runs the typed commands, then waits until the condition holds (answers of the server may come late).</summary>
        public void Do(Func<bool> until, params string[] lines)
        {
            foreach (var line in lines)
                Host.Execute(line);
            // Calls Settle at most 60 times and stops as soon as the condition holds; with a null
            // condition there is no waiting at all.
            for (var i = 0; i < 60 && until != null && !until(); i++)
                Host.Settle();
            Assert.True(until == null || until(), "waited in vain after: " + string.Join(" / ", lines));
        }

        public void Do(params string[] lines) => Do(null, lines);

        public InteractionMessageModel Message => Host.LastInteraction as InteractionMessageModel;

        public static string NewEmailAddress(string name) => name + "." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@mail.example";
    }
}
