/*
 * Bootstraps an MvvmCross app by registering logging, contact caching, local settings, HTTP and
 * GraphQL types, then every creatable Service, SAL and BL class found in the shared assemblies and
 * in this one. After registration it picks a culture from the stored language, the device language
 * or the first configured language, and applies it everywhere culture is read. It then registers a
 * platform-specific start that asks the account BL whether the user is logged in and opens
 * MainViewModel or HomeViewModel. ResxTextProvider serves bound text by turning namespace, type
 * and name into a dotted resource key.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using Zenriria.Core.Manager.Contacts;
using Zenriria.Core.Services;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.ViewModels.Home;
using Zenriria.Core.ViewModels.Main;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Plugin.Multilingual;
using Shared.BL.Account;
using Shared.BL.Interfaces;
using Shared.CS.SAL;
using Shared.CS.SAL.Interface;
using Shared.Core;
using Shared.Core.Http.Handler;
using Shared.Core.Interface;
using Shared.IConfiguration;
using Shared.Infrastructure.Http.Http;
using Shared.Infrastructure.Http.Http.Handler;
using Shared.SAL.Account;
using Xamarin.Essentials;

namespace Zenriria.Core
{
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            Mvx.IoCProvider.RegisterSingleton<ILoggerService>(new LoggerService());
            Mvx.IoCProvider.RegisterSingleton<Platform.ICore.Services.Contacts.Caching.IContactsCacheService>(new Platform.ICore.Services.Contacts.Caching.ContactsCacheService());
            Mvx.IoCProvider.RegisterSingleton<ILocalSettingsService>(new Zenriria.Core.Services.LocalSettings.LocalSettingsService());

            Mvx.IoCProvider.RegisterType<IHttpHandler, HttpHandler>();
            Mvx.IoCProvider.RegisterType<IGraphQLClient, GraphQLClient>();

            // Collects the non-abstract types in HttpService's assembly whose names end in
            // "Service" and registers each under its interfaces; an instance is built only on
            // first resolve and then reused.
            typeof(HttpService).Assembly.CreatableTypes()
            .EndingWith("Service")
            .AsInterfaces()
            .RegisterAsLazySingleton();


            // Two assemblies are merged before the name filter, so SAL classes from both are
            // registered in one pass.
            typeof(AccountSAL).Assembly.CreatableTypes()
            .Concat(typeof(ILocationSAL).Assembly.CreatableTypes())
            .EndingWith("SAL")
            .AsInterfaces()
            .RegisterAsLazySingleton();

            typeof(AccountBL).Assembly.CreatableTypes()
            .EndingWith("BL")
            .AsInterfaces()
            .RegisterAsLazySingleton();

            CreatableTypes()
            .EndingWith("Service")
            .AsInterfaces()
            .RegisterAsLazySingleton();

            // RegisterType makes a new ContactsManager on every resolve, unlike the lazy
            // singletons above.
            Mvx.IoCProvider.RegisterType<IContactsManager, ContactsManager>();

            // The provider's constructor resolves ILocalSettingsService, so it needs the
            // registration made at the top of this method.
            Mvx.IoCProvider.RegisterSingleton<IMvxTextProvider>(new ResxTextProvider(Localization.Strings.ResourceManager));

            // Resolving here can construct lazy singletons, so every registration they depend on
            // must already be in place.
            var localSettingsBL = Mvx.IoCProvider.Resolve<ILocalSettingsBL>();
            var configuration = Mvx.IoCProvider.Resolve<IConfigurationService>();
            var currentLanguage = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToString().ToLower();

            var CultureString = localSettingsBL.GetLanguage();
            // With no stored language and a device culture of fr-FR, "fr" is used if the
            // configured list contains it, else the list's first entry; an empty list makes
            // ElementAt(0) throw.
            var cultureString = CultureString != null ? CultureString : configuration.GetLanguages.Contains(currentLanguage) ? Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName : configuration.GetLanguages.ElementAt(0);
            // Thread, static and plugin cultures are all set so formatting, resource lookup and
            // the multilingual plugin agree on one language.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureString);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureString);
            CultureInfo.CurrentCulture = new CultureInfo(cultureString);
            CultureInfo.CurrentUICulture = new CultureInfo(cultureString);
            CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(cultureString);

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                RegisterCustomAppStart<AppStartAndroid>();
            }
            else
            {
                RegisterCustomAppStart<AppStartiOS>();
            }
            // Runs last, after the culture and app start are in place.
            Mvx.IoCProvider.Resolve<IUsageService>().AppLaunched();
        }

        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            base.LoadPlugins(pluginManager);
            // The messenger plugin is loaded on top of whatever the base class loads.
            pluginManager.EnsurePluginLoaded<MvvmCross.Plugin.Messenger.Plugin>();
        }
    }

    public class AppStartAndroid : MvxAppStart
    {
        private readonly IAccountBL _accountBL;

        public AppStartAndroid(IMvxApplication application, MvvmCross.Navigation.IMvxNavigationService navigationService, IAccountBL accountBL)
            : base(application, navigationService)
        {
            _accountBL = accountBL;
        }

        /// <summary>
        /// Any failure in the login check or in the first navigation falls through to
        /// HomeViewModel.
        /// </summary>
        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            try
            {

                var isAuthenticateed = await _accountBL.IsLoggedIn();

                var viewModel = isAuthenticateed ? typeof(MainViewModel) : typeof(HomeViewModel);

                await NavigationService.Navigate(viewModel);
            }
            catch (Exception ex)
            {
                await NavigationService.Navigate<HomeViewModel>();
            }
        }
    }

    public class AppStartiOS : MvxAppStart
    {
        private readonly IAccountBL _accountBL;

        public AppStartiOS(IMvxApplication application, MvvmCross.Navigation.IMvxNavigationService navigationService, IAccountBL accountBL)
            : base(application, navigationService)
        {
            _accountBL = accountBL;
        }

        /// <summary>
        /// Returns synchronously, so the login check runs on a pool thread and the caller blocks on
        /// the TaskCompletionSource; the inner catch turns any failure into false, so the result is
        /// always set and the wait ends.
        /// </summary>
        protected override Task NavigateToFirstViewModel(object hint = null)
        {
            try
            {
                var tcs = new TaskCompletionSource<bool>();
                Task.Run(async () =>
                {
                    var isLoggedIn = false;
                    try
                    {
                        isLoggedIn = await _accountBL.IsLoggedIn();
                    }
                    catch (Exception e)
                    {
                    }

                    tcs.SetResult(isLoggedIn);
                });

                // Blocks until the pool-thread check has called SetResult.
                var viewModel = tcs.Task.Result ? typeof(MainViewModel) : typeof(HomeViewModel);

                return NavigationService.Navigate(viewModel);
            }
            catch (Exception ex)
            {
                return NavigationService.Navigate<HomeViewModel>();
            }
        }
    }


    /// <summary>
    /// Culture is fixed at construction, so a language saved later is not seen by an existing
    /// instance.
    /// </summary>
    public class ResxTextProvider : IMvxTextProvider
    {
        private readonly CultureInfo _currentLanguage;
        private readonly ResourceManager _resourceManager;

        public ResxTextProvider(ResourceManager resourceManager)
        {

            string currentLang = Mvx.IoCProvider.Resolve<ILocalSettingsService>().GetString(LocalSettingsKeys.Language);
            if (!string.IsNullOrEmpty(currentLang))
            {
                try
                {
                    // A name that is not a valid culture throws and falls back to the default
                    // thread culture; if that is null, ResourceManager uses the current UI
                    // culture.
                    _currentLanguage = new CultureInfo(currentLang);
                }
                catch (Exception)
                {
                    _currentLanguage = CultureInfo.DefaultThreadCurrentCulture;
                }
            }
            else
            {
                _currentLanguage = CultureInfo.DefaultThreadCurrentCulture;
            }
            _resourceManager = resourceManager;
        }


        /// <summary>
        /// With namespaceKey "App", typeKey "Home" and name "Title", the lookup key is
        /// "App.Home.Title"; empty parts are skipped rather than leaving stray dots.
        /// </summary>
        public string GetText(string namespaceKey, string typeKey, string name)
        {
            var nameValue = name;
            if (!string.IsNullOrEmpty(typeKey))
            {
                nameValue = $"{typeKey}.{nameValue}";
            }
            if (!string.IsNullOrEmpty(namespaceKey))
            {
                nameValue = $"{namespaceKey}.{nameValue}";
            }
            var textValue = _resourceManager.GetString(nameValue, _currentLanguage);
            // A missing or empty resource returns the key itself, so the UI shows the key instead
            // of blank text.
            if (!string.IsNullOrEmpty(textValue))
            {
                return textValue;
            }
            return nameValue;
        }

        public string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs)
        {
            // Because GetText returns the key on a miss, formatting is applied to the key too;
            // braces in it would make string.Format throw.
            var textValue = GetText(namespaceKey, typeKey, name);
            if (string.IsNullOrEmpty(textValue))
            {
                return textValue;
            }

            return string.Format(textValue, formatArgs);
        }

        /// <summary>
        /// Unlike GetText, a miss is reported as false with a null value instead of falling back to
        /// the key.
        /// </summary>
        public bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name)
        {
            var nameValue = name;
            if (!string.IsNullOrEmpty(typeKey))
            {
                nameValue = $"{typeKey}.{nameValue}";
            }
            if (!string.IsNullOrEmpty(namespaceKey))
            {
                nameValue = $"{namespaceKey}.{nameValue}";
            }

            try
            {
                textValue = _resourceManager.GetString(nameValue, _currentLanguage);
            }
            catch (Exception ex)
            {
                textValue = string.Empty;
                return false;
            }

            return textValue != null;
        }

        public bool TryGetText(out string textValue, string namespaceKey, string typeKey, string name, params object[] formatArgs)
        {
            // Formatting happens only when the lookup succeeded; on failure the value is reset to
            // empty.
            if (TryGetText(out textValue, namespaceKey, typeKey, name))
            {
                textValue = string.Format(textValue, formatArgs);
                return true;
            }
            textValue = string.Empty;
            return false;
        }
    }
}
