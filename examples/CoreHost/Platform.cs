// Plain stand-ins of the platform services that a phone gives the core: dialogs answered from the console,
// the device calendar and contacts read from the files the settings point at, opened URLs, analytics and
// shares printed, universal links and push messages routed to the event screens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Navigation;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.ViewModels;
using Platform.ICore.Permissions;
using Platform.ICore.Services;
using Platform.ICore.Services.Calendar;
using Platform.ICore.Services.Contacts;
using Platform.ICore.Services.Locations;
using Platform.ICore.Services.OpenApp;
using Shared.Core.Interface;
using Shared.Models.Event.Date;
using Shared.Models.Locations;
using Zenriria.Core.Models;
using Zenriria.Core.Models.View.Agenda;
using Zenriria.Core.Services;
using Zenriria.Core.Services.Notifications;
using Zenriria.Core.Services.Notifications.Model;
using Zenriria.Core.Services.UniversalLinking;
using Zenriria.Core.ViewModels.Event.Detail;
using Zenriria.Core.ViewModels.Home;
using EssentialsPermission = Xamarin.Essentials.PermissionStatus;

namespace CoreHost
{
    /// <summary>A question waiting for the console: its text, its answers and what each answer does.</summary>
    public class PendingDialog
    {
        /// <summary>
        /// Text shown to the user.
        /// </summary>
        public string Text;
        /// <summary>
        /// Answers in position order; "dialog 0" runs the first entry's action.
        /// </summary>
        public List<(string Answer, Action Action)> Answers = new List<(string, Action)>();
    }

    public class ConsoleDialogService : IDialogService
    {
        public PendingDialog Pending { get; set; }

        /// <summary>
        /// Builds the console form of a dialog from an optional title, a message and the answers.
        /// </summary>
        private void Ask(string title, string message, params (string, Action)[] answers)
        {
            var text = string.IsNullOrEmpty(title) ? message : $"{title}: {message}";
            // An alert with no answers is only printed, and no dialog becomes pending.
            if (answers.Length == 0)
            {
                Console.WriteLine($"[alert] {text}");
                return;
            }
            // A new question replaces any dialog still waiting for an answer.
            Pending = new PendingDialog { Text = text, Answers = answers.ToList() };
            Console.WriteLine($"[dialog] {text} ({string.Join(" | ", answers.Select(a => a.Item1))})");
        }

        public void ReviewDialog() => Console.WriteLine("[review] the store's rating dialog");
        /// <summary>
        /// Both actions act on the day's first EventDate, which is null when the day has none.
        /// </summary>
        public void AlertCalendarAllDay(CalendarDay day, Action<EventDate> deleteAction, Action<EventDate> copyAction) =>
            Ask(null, day.DateTime.ToString("d"), ("delete", () => deleteAction(day.EventDates?.FirstOrDefault())), ("copy", () => copyAction(day.EventDates?.FirstOrDefault())));
        public void AlertCalendar(EventDate eventDate, Action deleteAction, Action copyAction) =>
            Ask(null, eventDate.Format(), ("delete", deleteAction), ("copy", copyAction));
        /// <summary>
        /// The button text is not used: a plain alert has nothing to answer.
        /// </summary>
        public void Alert(string message, string buttonText = null) => Ask(null, message);
        public void Alert(string title, string message, string buttonText = null) => Ask(title, message);
        /// <summary>
        /// One answer, labelled with the button text or "ok", which runs the action.
        /// </summary>
        public void Alert(string message, Action action, string buttonText = null) => Ask(null, message, (buttonText ?? "ok", action));
        public void Alert(string title, string message, Action action, string buttonText = null) => Ask(title, message, (buttonText ?? "ok", action));
        public void Alert(string message, string yesButton, string noButton, Action<bool> action) => Alert(null, message, yesButton, noButton, action);
        public void Alert(string title, string message, string yesButton, string noButton, Action<bool> action) =>
            Ask(title, message, (yesButton, () => action(true)), (noButton, () => action(false)));
        public void Alert(string message, string yesButton, string noButton, Action action) => Alert(null, message, yesButton, noButton, action);
        /// <summary>
        /// The no-button is offered as an answer, but choosing it does nothing.
        /// </summary>
        public void Alert(string title, string message, string yesButton, string noButton, Action action) =>
            Ask(title, message, (yesButton, action), (noButton, () => { }));
        public void AlertFromTabViewController(string title, string message, string yesButton, string noButton, Action<bool> action) =>
            Alert(title, message, yesButton, noButton, action);
    }

    /// <summary>The device calendar: ZENRIRIA_CALENDAR names a file of lines "start;end;title" (yyyy-MM-dd HH:mm); an event added is a line more.</summary>
    public class FileCalendarService : ICalendarService
    {
        /// <summary>
        /// The variable is read on every access, so its current value always applies.
        /// </summary>
        private static string File => Environment.GetEnvironmentVariable("ZENRIRIA_CALENDAR");

        public Task<PermissionStatus> RequestPermissionsAsync() => Task.FromResult(GetPermissionStatus());
        /// <summary>
        /// Access is granted only when the variable is set and its file exists, and asking for
        /// permission changes nothing.
        /// </summary>
        public PermissionStatus GetPermissionStatus() => File != null && System.IO.File.Exists(File) ? PermissionStatus.Granted : PermissionStatus.Denied;
        /// <summary>
        /// The window for one day runs from that day's midnight to the next day's midnight.
        /// </summary>
        public IEnumerable<DeviceEvent> GetEvents(DateTime day) => GetEvents(day.Date, day.Date.AddDays(1));

        /// <summary>
        /// Lines with fewer than three fields are skipped. An event is kept when it starts before
        /// the window's end and ends after its start: an event from 09:00 to 10:00 falls in a
        /// window from 09:30 to 12:00, but not in one that starts at 10:00.
        /// </summary>
        public IEnumerable<DeviceEvent> GetEvents(DateTime start, DateTime end) =>
            GetPermissionStatus() != PermissionStatus.Granted ? Enumerable.Empty<DeviceEvent>() :
            System.IO.File.ReadAllLines(File).Select(l => l.Split(';')).Where(p => p.Length >= 3)
                .Select(p => new DeviceEvent { Start = Parse(p[0]), End = Parse(p[1]), Title = p[2] })
                .Where(e => e.Start < end && e.End > start).ToList();

        /// <summary>
        /// Without access, nothing is written or printed.
        /// </summary>
        public void Add(DateTime start, DateTime end, string title)
        {
            if (GetPermissionStatus() != PermissionStatus.Granted)
                return;
            System.IO.File.AppendAllLines(File, new[] { $"{start:yyyy-MM-dd HH:mm};{end:yyyy-MM-dd HH:mm};{title}" });
            Console.WriteLine($"[calendar] added {start:yyyy-MM-dd HH:mm} - {end:yyyy-MM-dd HH:mm} {title}");
        }

        /// <summary>
        /// Only the exact format is accepted; any other format throws a FormatException.
        /// </summary>
        private static DateTime Parse(string value) => DateTime.ParseExact(value.Trim(), "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
    }

    public class DeviceContact : IContact
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
    }

    /// <summary>The device contacts: ZENRIRIA_CONTACTS names a file of lines "name;email".</summary>
    public class FileContactsService : IContactsService
    {
        /// <summary>
        /// Read on every access, like the calendar's file.
        /// </summary>
        private static string File => Environment.GetEnvironmentVariable("ZENRIRIA_CONTACTS");

        public Task<PermissionStatus> RequestPermissionsAsync() =>
            Task.FromResult(File != null && System.IO.File.Exists(File) ? PermissionStatus.Granted : PermissionStatus.Denied);

        /// <summary>
        /// Returns null, not an empty list, when there is no file. Ids are -1, -2 and so on,
        /// counted among the lines kept after filtering.
        /// </summary>
        public IEnumerable<IContact> GetContacts() =>
            File == null || !System.IO.File.Exists(File) ? null :
            System.IO.File.ReadAllLines(File).Select(l => l.Split(';')).Where(p => p.Length >= 2)
                .Select((p, i) => new DeviceContact { Id = -(i + 1), Name = p[0].Trim(), EmailAddress = p[1].Trim() }).ToList();
    }

    public class ConsoleNetworkService : INetworkService, IMvxWebBrowserTask
    {
        public void OpenAppSettings() => Console.WriteLine("[open] the app's settings");
        public void OpenUrl(string url) => Console.WriteLine($"[open] {url}");
        public void ShowWebPage(string url) => Console.WriteLine($"[browser] {url}");
    }

    public class UrlOpenAppService : IOpenAppService
    {
        /// <summary>
        /// A single sharing option: a mailto link with the title as subject and the URL as body,
        /// both escaped.
        /// </summary>
        public IEnumerable<OpenAppModel> GetSharingApps(string title, string url) => new[]
        {
            new OpenAppModel { Name = "Mail", Type = OpenAppType.URL, Url = $"mailto:?subject={Uri.EscapeDataString(title ?? "")}&body={Uri.EscapeDataString(url ?? "")}" },
        };

        /// <summary>
        /// With coordinates, the geo URI points at them and queries the name. Without them, it
        /// queries the address, or the name when there is no address.
        /// </summary>
        public IEnumerable<OpenAppModel> GetNavigationApps(string name, string address, double? latitude, double? longitude) => new[]
        {
            new OpenAppModel { Name = "Maps", Type = OpenAppType.URL, Url = latitude.HasValue && longitude.HasValue
                ? string.Format(CultureInfo.InvariantCulture, "geo:{0},{1}?q={2}", latitude, longitude, Uri.EscapeDataString(name ?? ""))
                : $"geo:0,0?q={Uri.EscapeDataString(address ?? name ?? "")}" },
        };
    }

    public class DeviceLocationsService : ILocationsService
    {
        public async Task<Location> GetLocation()
        {
            // Uses only the last known position, with no fresh fix; no position gives a null
            // location.
            var location = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
            if (location == null)
                return null;
            // The country code comes from the first placemark, and stays null when there is none.
            var placemark = (await Xamarin.Essentials.Geocoding.GetPlacemarksAsync(location)).FirstOrDefault();
            return new Location { Coordinate = new LocationCoordinate { Latitude = location.Latitude, Longitude = location.Longitude }, CountryCode = placemark?.CountryCode };
        }
    }

    public class ConsoleAnalyticsService : IAnalyticsService
    {
        public void LogEvent(string eventId) => Console.WriteLine($"[analytics] {eventId}");
        public void LogEvent(string eventId, string paramName, string value) => Console.WriteLine($"[analytics] {eventId} {paramName}={value}");
        public void LogEvent(string eventId, IDictionary<string, string> parameters) =>
            Console.WriteLine($"[analytics] {eventId} {string.Join(" ", parameters.Select(p => $"{p.Key}={p.Value}"))}");
    }

    /// <summary>Universal links and push messages open the organizer, participant or public event screen of a key; a social-login link signs in.</summary>
    public class EventLinkService : IUniversalLinkingService, IPushNotificationService
    {
        /// <summary>
        /// Takes the last path segment as the key and the segment before it as the kind.
        /// "organizer/abc" gives kind "organizer" and key "abc". A bare "abc" gives kind "", which
        /// opens the public event screen. A trailing slash is trimmed first.
        /// </summary>
        public void OpenUrl(string url)
        {
            var parts = new Uri(url, UriKind.RelativeOrAbsolute).ToString().TrimEnd('/').Split('/');
            var key = parts.Last();
            var kind = parts.Length > 1 ? parts[parts.Length - 2].ToLowerInvariant() : "";
            var navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            if (kind == "sociallogin")
            {
                // the social-login page's link back (wcl://sociallogin/KEY): a Home given the key, as MvvmCross hands a link's parameters to Init
                var shown = (MvxNavigationService)navigation;
                Action<IMvxViewModel> init = null;
                init = vm =>
                {
                    // The handler removes itself first, so only the next view model shown receives
                    // the key.
                    shown.Showing -= init;
                    ((HomeViewModel)vm).Init(key);
                };
                shown.Showing += init;
                navigation.Navigate(typeof(HomeViewModel));
                return;
            }
            var target = kind == "organizer" ? typeof(OrganizerEventViewModel)
                : kind == "participant" ? typeof(ParticipantEventViewModel)
                : typeof(PublicEventViewModel);
            // The key is passed as the navigation parameter of the chosen event screen.
            navigation.Navigate(target, key);
        }

        /// <summary>
        /// A push becomes a relative link, "organizer/KEY" or "participant/KEY", so it is routed
        /// exactly like a universal link.
        /// </summary>
        public void Open(PushNotification notification) =>
            OpenUrl((notification.Type == PushNotificationType.Organizer ? "organizer/" : "participant/") + notification.Key);
    }

    public class ConsoleNotificationPermission : INotificationPermission
    {
        /// <summary>
        /// Unknown until RequestAsync is called, and then always Granted.
        /// </summary>
        public EssentialsPermission Status { get; private set; } = EssentialsPermission.Unknown;
        public Task<EssentialsPermission> CheckStatusAsync() => Task.FromResult(Status);

        public Task<EssentialsPermission> RequestAsync()
        {
            Status = EssentialsPermission.Granted;
            Console.WriteLine("[permission] notifications granted");
            return Task.FromResult(Status);
        }
    }

    public class CurrentThreadDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            // The action runs synchronously on the caller's thread, and the returned task is
            // already complete.
            action();
            return Task.CompletedTask;
        }
    }
}
