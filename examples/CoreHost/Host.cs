// The console host of the v2 core: registers the platform stand-ins, starts App and its app start on one
// UI thread, and lets a user drive the current view model by typed commands.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.ViewModels;
using Platform.ICore.Services;
using Platform.ICore.Services.Calendar;
using Platform.ICore.Services.Contacts;
using Platform.ICore.Services.Locations;
using Platform.ICore.Services.OpenApp;
using Shared.IConfiguration;
using Shared.Models.Event.Date;
using Zenriria.Core;
using Zenriria.Core.BrandSettings;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.AddToAgenda;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Share;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.Agenda;
using Zenriria.Core.Services;
using Zenriria.Core.Services.Notifications;
using Zenriria.Core.Services.Notifications.Model;
using Zenriria.Core.Services.UniversalLinking;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.ViewModels;
using Zenriria.Core.ViewModels.Base;
using Zenriria.Core.ViewModels.Main;

namespace CoreHost
{
    /// <summary>The UI thread: a queue of posted work, run by whoever pumps it.</summary>
    public class UiThread : SynchronizationContext
    {
        /// <summary>
        /// Pairs of callback and state posted by awaited continuations and by the host itself, in
        /// arrival order; the collection accepts adds from any thread, and only RunUntilIdle takes
        /// them out.
        /// </summary>
        private readonly BlockingCollection<(SendOrPostCallback, object)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();

        /// <summary>
        /// Posting never runs the work: it waits until someone pumps the queue, so a continuation
        /// captured on this context resumes on whichever thread calls RunUntilIdle.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));
        /// <summary>
        /// Send skips the queue and runs the callback at once on the caller's thread.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state) => d(state);

        /// <summary>Runs posted work until none has come for a while (awaited calls and background work settle).</summary>
        public void RunUntilIdle(int quietMilliseconds = 150)
        {
            // TryTake waits up to quietMilliseconds for the next item, and the loop ends once the
            // queue has stayed empty that long. With the default 150, work posted 100 ms after the
            // last item keeps the loop going, while work posted 200 ms later waits for the next
            // pump.
            while (_queue.TryTake(out var work, quietMilliseconds))
            {
                try
                {
                    // Each item runs inside its own try, so a failing continuation prints its base
                    // exception's message and the items behind it still run.
                    work.Item1(work.Item2);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"[error] {e.GetBaseException().Message}");
                }
            }
        }
    }

    /// <summary>
    /// Holds the session state that commands share: the UI queue, the navigation stack, the dialog
    /// waiting for an answer and the last interaction a view model raised.
    /// </summary>
    public class Host
    {
        public UiThread Ui { get; } = new UiThread();
        public MvxNavigationService Navigation { get; } = new MvxNavigationService();
        public ConsoleDialogService Dialogs { get; } = new ConsoleDialogService();
        /// <summary>
        /// Set by OnInteraction and cleared when one of an alert's buttons is answered; Set uses it
        /// for "field", Answer for button numbers, and Screen prints it.
        /// </summary>
        public InteractionModel LastInteraction { get; private set; }
        public FileCalendarService Calendar { get; } = new FileCalendarService();

        /// <summary>
        /// Null until the app start has shown a first view model; Screen and Settle check for that.
        /// </summary>
        public IMvxViewModel Current => Navigation.Current;

        /// <summary>Registers the platform, runs App.Initialize and the app start, and waits until the first screen settles.</summary>
        public void Start()
        {
            // Installed before the app starts, so continuations of awaits made on this thread come
            // back to the Ui queue and run only while Settle pumps it.
            SynchronizationContext.SetSynchronizationContext(Ui);
            var ioc = Mvx.IoCProvider;
            ioc.RegisterSingleton<IMvxNavigationService>(Navigation);
            ioc.RegisterSingleton<IConfigurationService>(new BaseSettings());
            ioc.RegisterSingleton<IDialogService>(Dialogs);
            // The same instance serves as the network service and the web browser task, so opened
            // URLs and web pages are both printed.
            var network = new ConsoleNetworkService();
            ioc.RegisterSingleton<INetworkService>(network);
            ioc.RegisterSingleton<IMvxWebBrowserTask>(network);
            ioc.RegisterSingleton<ICalendarService>(Calendar);
            ioc.RegisterSingleton<IContactsService>(new FileContactsService());
            ioc.RegisterSingleton<IOpenAppService>(new UrlOpenAppService());
            ioc.RegisterSingleton<ILocationsService>(new DeviceLocationsService());
            ioc.RegisterSingleton<IAnalyticsService>(new ConsoleAnalyticsService());
            // One instance answers both universal links and push notifications, and routes both
            // through OpenUrl.
            var links = new EventLinkService();
            ioc.RegisterSingleton<IUniversalLinkingService>(links);
            ioc.RegisterSingleton<IPushNotificationService>(links);
            ioc.RegisterSingleton<INotificationPermission>(new ConsoleNotificationPermission());
            // The main-thread dispatcher runs the action at once on the calling thread, which is
            // already the thread that pumps Ui.
            ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new CurrentThreadDispatcher());
            Navigation.Showing += vm =>
            {
                if (vm is BaseViewModel viewModel)
                    viewModel.Interaction.Requested += (_, e) => OnInteraction(e.Value);
                // Main's view opens its tabs (stacked here: Events, AddressBook, then Settings on top)
                if (vm is MainViewModel main)
                    Ui.Post(_ => main.ShowInitialViewModelsCommand.ExecuteAsync(), null);
                // the location step's view asks for the venue suggestions once it shows
                if (vm is Zenriria.Core.ViewModels.Event.Manage.ManageEventStepLocationViewModel location)
                    Ui.Post(_ => location.LoadSuggestionsActionAsync(), null);
            };
            // the platform presents Home and Main as roots: showing either replaces the stack
            Navigation.IsRoot = vm => vm is Zenriria.Core.ViewModels.Home.HomeViewModel || vm is MainViewModel;
            // A view model whose Initialize fails is reported by its type name, and the session
            // goes on.
            Navigation.InitializeFailed += (vm, e) => Console.WriteLine($"[error] {vm.GetType().Name}.Initialize: {e.Message}");
            // The close-stack hint runs CloseWizard; the Android close-fragment hint on the next
            // line simply closes the current view model.
            Navigation.AddPresentationHintHandler<CloseStackPresentationHint>(_ => CloseWizard());
            Navigation.AddPresentationHintHandler<AndroidCloseFragmentPresentationHint>(_ => Navigation.Close(Current));

            // The app is registered before its plugins load and Initialize runs. The app start is
            // posted rather than called, so its awaits resume on Ui, and Settle then pumps until
            // the first screen is up.
            var app = new App();
            ioc.RegisterSingleton<IMvxApplication>(app);
            app.LoadPlugins(new MvxPluginManager());
            app.Initialize();
            Ui.Post(_ => ioc.Resolve<IMvxAppStart>().StartAsync(), null);
            Settle();
        }

        // the wizard (its step view models) and the action screens opened over an event, which the platform dismisses
        // once the call that asked for it has gone on (so that their results reach the screens that wait for them)
        private Task<bool> CloseWizard()
        {
            // the event editor's steps wait for no result: they go at once, so that a screen opened next lands above the screen below them
            foreach (var step in Navigation.Stack.OfType<Zenriria.Core.ViewModels.Event.Manage.BaseManageEventStepViewModel>().Reverse().ToList())
                Navigation.Close(step);
            // This second pass is posted, so it runs only after the call that sent the hint has
            // returned. The view models are awaited one at a time, in reverse of the stack's
            // order.
            Ui.Post(async _ =>
            {
                // Besides the step view models, any view model whose type lives in the
                // Event.Actions namespace is closed.
                foreach (var vm in Navigation.Stack.Where(vm => vm is BaseStepViewModel || vm.GetType().Namespace.StartsWith("Zenriria.Core.ViewModels.Event.Actions")).Reverse().ToList())
                    await Navigation.Close(vm);
            }, null);
            // The hint reports success at once, before the posted closes have run.
            return Task.FromResult(true);
        }

        // and while there is no screen yet or the current screen's task runs (its busy indicator), up to about ten seconds
        public void Settle()
        {
            // Pumps at least once, because i == 0 always passes. After that it keeps pumping while
            // there is no screen, or while the current view model's TaskNotifier reports
            // IsCompleted false; a null notifier stops the loop. At most 70 pumps, each lasting at
            // least 150 ms, give the bound of about ten seconds.
            for (var i = 0; i < 70 && (i == 0 || Current == null || (Current as BaseViewModel)?.TaskNotifier?.IsCompleted == false); i++)
                Ui.RunUntilIdle();
        }

        private void OnInteraction(InteractionModel interaction)
        {
            // Kept, so that later "set field" and "dialog N" commands can act on this interaction.
            LastInteraction = interaction;
            Console.WriteLine($"[interaction] {Describe(interaction)}");
            if (interaction is InteractionShareModel share)
                Console.WriteLine($"[share] {share.Model?.Url}");
            // the platform's "add to calendar" sheet, confirmed
            if (interaction is InteractionAddToAgendaModel agenda)
                Calendar.Add(agenda.Start, agenda.End ?? agenda.Start.AddHours(1), agenda.Title);
        }

        /// <summary>Runs one typed command; false on quit.</summary>
        public bool Execute(string line)
        {
            // Split into at most three parts: the command, the first argument, and the rest kept
            // whole. "set Title my event" gives ["set", "Title", "my event"].
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return true;
            // Everything after the command word, spaces included, for commands that take one
            // free-form argument: "open organizer/abc" gives "organizer/abc".
            var arg = parts.Length > 1 ? line.Trim().Substring(parts[0].Length).Trim() : null;
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "screen":
                    Settle();
                    Console.Write(Screen());
                    return true;
                case "run":
                    // Like the commands below it, run only posts its work to Ui; the Settle after
                    // the switch is what runs it.
                    Ui.Post(_ => Run(parts[1], parts.Length > 2 ? parts[2] : null), null);
                    break;
                case "set":
                    Ui.Post(_ => Set(parts[1], parts.Length > 2 ? parts[2] : ""), null);
                    break;
                case "dialog":
                    Ui.Post(_ => Answer(arg), null);
                    break;
                case "back":
                    Ui.Post(_ => Navigation.Close(Current), null);
                    break;
                case "open":
                    Ui.Post(_ => Mvx.IoCProvider.Resolve<IUniversalLinkingService>().OpenUrl(arg), null);
                    break;
                case "push":
                    // Any type word other than "organizer" opens a participant notification; the
                    // third part, if present, is the event key.
                    Ui.Post(_ => Mvx.IoCProvider.Resolve<IPushNotificationService>().Open(new PushNotification
                    {
                        Type = parts[1] == "organizer" ? PushNotificationType.Organizer : PushNotificationType.Participant,
                        Key = parts.Length > 2 ? parts[2] : null,
                    }), null);
                    break;
                default:
                    // An unknown command returns before Settle, so nothing is pumped.
                    Console.WriteLine($"unknown command: {parts[0]}");
                    return true;
            }
            // Pumping here lets the posted command and everything it awaits run before the next
            // line is read.
            Settle();
            return true;
        }

        /// <summary>
        /// Resolves the command on the view model, or on a row, then picks and converts its
        /// parameter. For "run #2" with no argument, Target makes the name "#2.Command" and the
        /// argument becomes "#2", so row 2's Command runs with row 2 (or its Data) as the
        /// parameter.
        /// </summary>
        private void Run(string name, string arg)
        {
            var target = Target(ref name, "Command");
            if (name.StartsWith("#") && arg == null)
                arg = name.Split('.')[0];
            var property = target?.GetType().GetProperty(name.Split('.').Last());
            if (!(property?.GetValue(target) is ICommand command))
            {
                Console.WriteLine($"no command {name}");
                return;
            }
            // The T of IMvxCommand<T> when the command implements it, otherwise null; it decides
            // how the text argument is converted.
            var parameterType = command.GetType().GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IMvxCommand<>))?.GetGenericArguments()[0];
            // a text may name a property of the view model that holds a parameter (e.g. the general step's RadioItem Roster)
            var named = arg == null || parameterType == null ? null : Current?.GetType().GetProperty(arg)?.GetValue(Current);
            // Candidates are tried in order. "#N" picks the N-th row on screen. Next, for a
            // parameter type that cannot take a string, a view-model property with the argument's
            // name is used when it holds an instance of that type. Next, an EventDate is built by
            // Slot. Last, the text is converted to the parameter type, or kept as a string.
            var parameter = arg == null ? null : arg.StartsWith("#") ? Item(int.Parse(arg.Substring(1)), parameterType)
                : !parameterType.IsAssignableFrom(typeof(string)) && parameterType.IsInstanceOfType(named) ? named
                : parameterType == typeof(EventDate) ? Slot(arg) : Convert(arg, parameterType ?? typeof(string));
            // Async commands are started but not awaited; their continuations land on Ui and
            // finish during the following Settle.
            if (command is IMvxAsyncCommand asyncCommand)
                asyncCommand.ExecuteAsync(parameter);
            else
                command.Execute(parameter);
        }

        // the view model, or for #N[.PROPERTY] the N-th row on screen (PROPERTY defaulting to the given one)
        private object Target(ref string name, string property)
        {
            // A name without '#' targets the current view model, and the name is left as it is.
            if (!name.StartsWith("#"))
                return Current;
            var parts = name.Substring(1).Split('.');
            // The name is rewritten so callers read the property after the dot: "#3" with default
            // "Command" becomes "#3.Command", while "#3.Selected" stays "#3.Selected".
            name = "#" + parts[0] + "." + (parts.Length > 1 ? parts[1] : property);
            // Rows are counted the way Screen numbers them, and an index past the end yields null.
            return Items(Current).ElementAtOrDefault(int.Parse(parts[0]));
        }

        // the time picker: "yyyy-MM-dd HH:mm[-HH:mm]" is a time slot of that day; the slot on screen with those times if there is one
        private EventDate Slot(string text)
        {
            // Splitting on '-' into at most four parts rejoins the first three as the day and
            // start time; a fourth part, if present, is the end time on that same day, so
            // "...10:00-11:00" ends at 11:00.
            var parts = text.Split('-', 4);
            var start = DateTime.Parse(string.Join("-", parts.Take(3)), CultureInfo.InvariantCulture);
            DateTime? end = parts.Length > 3 ? start.Date + TimeSpan.Parse(parts[3], CultureInfo.InvariantCulture) : null;
            // The EventDate instance already shown among the CalendarDay rows is preferred, so the
            // command receives the same object the screen holds; the end must match only when one
            // was typed.
            var shown = Items(Current).OfType<CalendarDay>().SelectMany(d => d.EventDates).FirstOrDefault(d => d.StartDateTime == start && (end == null || d.EndDateTime == end));
            // With no match, a new slot is built, and its end stays null when no end was typed.
            return shown ?? new EventDate { StartDateTime = start, EndDateTime = end };
        }

        // PROPERTY of the view model, or #N: the text of the N-th row on screen (a text field typed into), #N.PROPERTY another of its properties
        private void Set(string name, string value)
        {
            // field: the text field of the open alert
            if (name == "field" && LastInteraction is InteractionAlertModel alert && alert.TextFields?.Count > 0)
            {
                // Only the alert's first text field can be typed into.
                alert.TextFields[0].Text = value;
                return;
            }
            // For rows, the property defaults to Text, so "set #2 hello" types into row 2.
            var target = Target(ref name, "Text");
            var property = target?.GetType().GetProperty(name.Split('.').Last());
            if (property == null || !property.CanWrite)
                Console.WriteLine($"no settable property {name}");
            else
                property.SetValue(target, Convert(value, property.PropertyType));
        }

        private void Answer(string answer)
        {
            var dialog = Dialogs.Pending;
            if (dialog != null)
            {
                // A number picks the answer by position. Otherwise the answer is matched by text,
                // ignoring case, with "yes" meaning the first answer and "no" the second. When
                // nothing matches, FirstOrDefault gives a default tuple whose Action is null.
                var chosen = int.TryParse(answer, out var index) && index < dialog.Answers.Count ? dialog.Answers[index]
                    : dialog.Answers.FirstOrDefault(a => string.Equals(a.Answer, answer, StringComparison.OrdinalIgnoreCase)
                        || (answer == "yes" && a == dialog.Answers[0]) || (answer == "no" && dialog.Answers.Count > 1 && a == dialog.Answers[1]));
                if (chosen.Action == null)
                {
                    Console.WriteLine($"no answer {answer}");
                    return;
                }
                // Pending is cleared before the action runs, so an action that asks a new question
                // leaves that new dialog pending.
                Dialogs.Pending = null;
                chosen.Action();
            }
            else if (LastInteraction is InteractionAlertModel alert && int.TryParse(answer, out var button) && button < alert.Buttons.Count)
            {
                // The interaction is cleared before the button's command runs, so an alert raised
                // by that command is not wiped.
                LastInteraction = null;
                var chosen = alert.Buttons[button];
                if (chosen.Command?.CanExecute(chosen.Data) == true)
                    chosen.Command.Execute(chosen.Data);
            }
            else
            {
                Console.WriteLine("no open dialog");
            }
        }

        /// <summary>The N-th item of the collections on screen (rows of sections counted one by one).</summary>
        private object Item(int index, Type wanted)
        {
            // When the command wants the type of the row's Data rather than the row itself, the
            // Data is passed instead.
            var item = Items(Current).ElementAtOrDefault(index);
            if (item is Row row && wanted != null && !wanted.IsInstanceOfType(row) && wanted.IsInstanceOfType(row.Data))
                return row.Data;
            return item;
        }

        /// <summary>
        /// Flattens every collection property of the view model, taking a section's rows in place
        /// of the section itself. This is the numbering that "#N" refers to.
        /// </summary>
        public static IEnumerable<object> Items(object viewModel) =>
            Collections(viewModel).SelectMany(c => c.Value.Cast<object>().SelectMany(i => i is ISection s ? s.Rows.Cast<object>() : new[] { i }));

        private static IEnumerable<KeyValuePair<string, IEnumerable>> Collections(object viewModel) =>
            Properties(viewModel).Where(p => p.Value is IEnumerable && !(p.Value is string))
                .Select(p => new KeyValuePair<string, IEnumerable>(p.Key, (IEnumerable)p.Value));

        private static IEnumerable<KeyValuePair<string, object>> Properties(object target)
        {
            // Sorting by name gives Screen, Items and Target the same property order on every
            // call.
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(p => p.Name))
            {
                // Indexers are skipped because reading them needs an index, and the Interaction
                // property is skipped because it is not data to show.
                if (property.GetIndexParameters().Length > 0 || property.PropertyType == typeof(MvxInteraction<InteractionModel>))
                    continue;
                object value;
                // A getter that throws drops only that property from the listing.
                try
                {
                    value = property.GetValue(target);
                }
                catch (Exception)
                {
                    continue;
                }
                yield return new KeyValuePair<string, object>(property.Name, value);
            }
        }

        private static object Convert(string text, Type type)
        {
            // Nullable types are converted to their underlying type, so "5" for an int? becomes
            // the int 5.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object))
                return text;
            // Enum names match regardless of case.
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            // Anything else goes through ChangeType with the invariant culture, so "1.5" parses
            // the same on every machine.
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        // a view shows a message through the app's translations: a message that is a translation key shows as its text
        private static string Describe(InteractionModel interaction) => interaction is InteractionMessageModel message && message.Message?.Localize() != message.Message
            ? $"{Describe((object)interaction)}: \"{message.Message.Localize()}\"" : Describe((object)interaction);

        private static string Describe(object value)
        {
            if (value == null)
                return "null";
            // Strings, primitives, enums and DateTime print as their plain text.
            if (value is string || value.GetType().IsPrimitive || value is Enum || value is DateTime)
                return value.ToString();
            // Objects print as their type name followed by their non-null simple properties, such
            // as Row {Index=2, Title=Lunch}; commands and nested objects are left out.
            var shown = Properties(value)
                .Where(p => p.Value != null && !(p.Value is ICommand) && (p.Value is string || p.Value.GetType().IsPrimitive || p.Value is Enum || p.Value is DateTime))
                .Select(p => $"{p.Key}={p.Value}");
            return $"{value.GetType().Name} {{{string.Join(", ", shown)}}}";
        }

        /// <summary>The current view model: its type, properties, collections by index, commands, and open dialog or interaction.</summary>
        public string Screen()
        {
            var vm = Current;
            if (vm == null)
                return "(no view model)\n";
            var text = new System.Text.StringBuilder();
            // The stack is listed left to right in the order the navigation service returns it.
            text.AppendLine($"== {vm.GetType().Name}  (stack: {string.Join(" > ", Navigation.Stack.Select(v => v.GetType().Name))})");
            var commands = new List<string>();
            var index = 0;
            foreach (var property in Properties(vm))
            {
                // A command is also recognised by its declared property type, so a command
                // property that is still null appears in the list.
                if (property.Value is ICommand || typeof(ICommand).IsAssignableFrom(vm.GetType().GetProperty(property.Key)?.PropertyType))
                {
                    commands.Add(property.Key);
                }
                else if (property.Value is IEnumerable collection && !(property.Value is string))
                {
                    // Row numbers run across all collections, and section headers take no number,
                    // which matches what Items counts.
                    text.AppendLine($"  {property.Key}:");
                    foreach (var item in collection)
                    {
                        if (item is ISection section)
                        {
                            text.AppendLine($"    [{section.Header}]");
                            foreach (var row in section.Rows)
                                text.AppendLine($"      #{index++} {Describe(row)}");
                        }
                        else
                        {
                            text.AppendLine($"    #{index++} {Describe(item)}");
                        }
                    }
                }
                else
                {
                    text.AppendLine($"  {property.Key} = {Describe(property.Value)}");
                }
            }
            text.AppendLine($"  commands: {string.Join(" ", commands)}");
            if (Dialogs.Pending != null)
                text.AppendLine($"  dialog: {Dialogs.Pending.Text} ({string.Join(" | ", Dialogs.Pending.Answers.Select(a => a.Answer))})");
            if (LastInteraction != null)
                text.AppendLine($"  interaction: {Describe(LastInteraction)}");
            return text.ToString();
        }
    }
}
