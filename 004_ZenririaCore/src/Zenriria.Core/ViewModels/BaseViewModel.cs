/*
 * Base for the app's view models: it resolves services from the MvvmCross container, wraps
 * navigation calls, and turns exceptions into interaction messages that the view shows. On view
 * creation it asks subclasses for the title, the menu items and whether refresh is on, through
 * virtual hooks. When the view appears, it marks itself loaded and opens any deep link saved in
 * local settings. Refresh runs RefreshAsync through a notify task, and that task's failures go to
 * HandleExceptionAsync, the same handler the initial TaskNotifier uses.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.WebBrowser;
using Platform.ICore.Services;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Services;
using Zenriria.Core.Services.UniversalLinking;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.ViewModels.Home;
using Shared.IConfiguration;
using System.Net.Http;

namespace Zenriria.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        #region Properties
        /// <summary>
        /// The view subscribes to this channel, and HandleExceptionAsync raises its messages on it.
        /// </summary>
        private MvxInteraction<InteractionModel> _interaction = new MvxInteraction<InteractionModel>();
        private string _viewTitle;
        #endregion
        /// <summary>
        /// Resolved once per instance when the object is built, unlike the properties below, which
        /// resolve on every access.
        /// </summary>
        protected readonly IMvxMessenger MvxMessenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

        #region Constructors
        protected BaseViewModel()
        {
            // Starts from an already completed task, so TaskNotifier is not null before a subclass
            // assigns real work.
            TaskNotifier = SyterelNotifyTask.Create(Task.CompletedTask, HandleExceptionAsync);

        }
        #endregion

        #region Utils
        /// <summary>
        /// Resolved anew on each access rather than cached.
        /// </summary>
        private IMvxNavigationService _mvxNavigationService
        {
            get => Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }
        protected ILocalSettingsBL LocalSettingsBL => Mvx.IoCProvider.Resolve<ILocalSettingsBL>();
        protected IConfigurationService Configuration => Mvx.IoCProvider.Resolve<IConfigurationService>();
        protected INetworkService NetworkService => Mvx.IoCProvider.Resolve<INetworkService>();
        protected IMvxWebBrowserTask WebBrowserTask => Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>();
        protected IAnalyticsService Analyticsservice => Mvx.IoCProvider.Resolve<IAnalyticsService>();

        protected string GetTranslation(string key)
        {
            return key.Localize();
        }
        /// <summary>
        /// Both overloads delegate to the Localize extension; this one also passes format
        /// arguments.
        /// </summary>
        protected string GetTranslation(string key, params object[] args)
        {
            return key.Localize(args);
        }
        #endregion


        #region MvxInteraction

        public MvxInteraction<InteractionModel> Interaction
        {
            get { return _interaction; }
        }
        #endregion

        #region ViewTitle

        public string ViewTitle
        {
            get
            {
                return _viewTitle;
            }
            // Set only from ViewCreated through GetTitle.
            private set
            {
                _viewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }
        #endregion
        /// <summary>
        /// Becomes true once Start has run and is never reset here.
        /// </summary>
        protected bool IsStarted { get; private set; }

        public override void Start()
        {
            base.Start();
            IsStarted = true;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // ViewTitle and RefreshEnabled have private setters, so subclasses change them only
            // through these hooks, read once per view creation; MenuItems can also be set
            // directly.
            ViewTitle = GetTitle();
            MenuItems = GetMenuItems();
            RefreshEnabled = IsRefreshEnabled();
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Set without a change notification.
            Loaded = true;



            var localSettingsBL = Mvx.IoCProvider.Resolve<Shared.Core.Interface.ILocalSettingsService>();
            var deepLink = localSettingsBL.GetString(Shared.Core.Interface.LocalSettingsKeys.DeepLinkOpened);

            if (!string.IsNullOrEmpty(deepLink))
            {
                // The stored link is cleared before it is opened, so the next view to appear does
                // not open it again.
                localSettingsBL.SetString(Shared.Core.Interface.LocalSettingsKeys.DeepLinkOpened, null);
                Mvx.IoCProvider.Resolve<IUniversalLinkingService>().OpenUrl(deepLink);
            }

        }

        public virtual string GetTitle()
        {
            return null;
        }

        public virtual bool IsRefreshEnabled()
        {
            return false;
        }


        /// <summary>
        /// Because it is async void, callers cannot await it, and the navigation below completes
        /// after the caller has returned.
        /// </summary>
        public virtual async void HandleExceptionAsync(Exception e)
        {
            // Every exception is reported and printed, but only the four kinds below reach the
            // user; the checks run in order, so an exception matching several branches takes the
            // first.
            Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            Console.WriteLine(e);

            if (e is DTPUnauthorizedException unauthorizedException)
            {
                // These two keys are shown as an error carrying the raw key, not localized; any
                // other unauthorized key sends the user to HomeViewModel instead.
                if (unauthorizedException.TranslationKey == "Your_credentials_are_invalid" || unauthorizedException.TranslationKey == "DeviceNotActivated")
                {
                    Interaction.Raise(new InteractionMessageModel()
                    {
                        Type = InterActionMessageType.Error,
                        Message = unauthorizedException.TranslationKey.ToString()
                    });
                }
                else
                {
                    await NavigateAsync<HomeViewModel>(null);
                }
            }
            else if (e is DTPArgumentException _e)
            {
                // Argument errors put the parameter name in Field so the view can mark that input;
                // Type keeps its default and the key is not localized here.
                Interaction.Raise(new InteractionMessageModel()
                {
                    Field = _e.ParamName,
                    Message = _e.TranslationKey
                });
            }
            else if (e is DTPException ex)
            {
                Interaction.Raise(new InteractionMessageModel()
                {
                    Type = InterActionMessageType.Error,
                    Message = ex.TranslationKey.Localize()
                });
            }
            else if (e is HttpRequestException)
            {
                // Connection failures show one fixed, localized message whatever the request was.
                Interaction.Raise(new InteractionMessageModel()
                {
                    Type = InterActionMessageType.Error,
                    Message = "ServerConnectionError".Localize()
                });
            }
        }
        /// <summary>
        /// Has no change notification, so bindings do not see updates to it.
        /// </summary>
        public bool Loaded { get; set; }

        SyterelNotifyTask _taskNotifier;
        public SyterelNotifyTask TaskNotifier
        {
            get => _taskNotifier;
            set
            {
                _taskNotifier = value;
                // Replacing the task notifies bindings, which then follow the new task.
                this.RaisePropertyChanged(nameof(TaskNotifier));
            }
        }

        /// <summary>
        /// Each NavigateAsync overload forwards its arguments unchanged to the navigation service,
        /// which is resolved on every call.
        /// </summary>
        public virtual async Task NavigateAsync<TParameter>(Type viewModelType, TParameter param)
        {
            await _mvxNavigationService.Navigate<TParameter>(viewModelType, param);
        }

        public virtual async Task<TResult> NavigateAsync<TParameter, TResult>(Type viewModelType, TParameter param) where TResult : class
        {
            return await _mvxNavigationService.Navigate<TParameter, TResult>(viewModelType, param);
        }


        public virtual async Task NavigateAsync(Type viewModelType)
        {
            await _mvxNavigationService.Navigate(viewModelType);
        }


        /// <summary>
        /// The presentation bundle is optional and passes through as null when omitted.
        /// </summary>
        public virtual async Task NavigateAsync<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
        {
            await _mvxNavigationService.Navigate<TViewModel>(presentationBundle);
        }

        public virtual async Task NavigateAsync<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel<TParameter>
        {
            await _mvxNavigationService.Navigate<TViewModel, TParameter>(param, presentationBundle);
        }

        public virtual async Task<TResult> NavigateAsync<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel<TParameter, TResult>
            where TResult : class
        {
            return await _mvxNavigationService.Navigate<TViewModel, TParameter, TResult>(param, presentationBundle);
        }

        public virtual async Task<bool> ChangePresentationAsync(MvxPresentationHint hint)
        {
            return await _mvxNavigationService.ChangePresentation(hint);
        }

        public virtual IMvxCommand CloseCommand
        {
            get
            {
                // A new command is built on every get; it closes this view model and discards the
                // bool result.
                return new MvxCommand(async () => await CloseAsync());
            }
        }

        public virtual async Task<bool> CloseAsync()
        {
            // Returns whatever the navigation service reports for closing this instance.
            return await _mvxNavigationService.Close(this);
        }

        public virtual IList<MenuItem> GetMenuItems()
        {
            return null;
        }

        /// <summary>
        /// Stays null unless GetMenuItems returns items or a subclass sets it.
        /// </summary>
        private IEnumerable<MenuItem> _menuItems = null;
        public IEnumerable<MenuItem> MenuItems
        {
            get
            {
                return _menuItems;
            }
            protected set
            {
                _menuItems = value;
                RaisePropertyChanged("MenuItems");
            }
        }

        /// <summary>
        /// The setter does not notify, so RefreshCommand raises the change itself.
        /// </summary>
        public SyterelNotifyTask RefreshTask { get; protected set; }

        private bool _refreshEnabled = false;
        public bool RefreshEnabled
        {
            get
            {
                return _refreshEnabled;
            }
            private set
            {
                _refreshEnabled = value;
                RaisePropertyChanged("RefreshEnabled");
            }
        }

        public virtual IMvxCommand RefreshCommand
        {
            get
            {
                // Each run replaces RefreshTask with a new task over RefreshAsync; an earlier
                // refresh still running is not cancelled, and RefreshEnabled is not checked here.
                return new MvxCommand(() =>
                {
                    RefreshTask = SyterelNotifyTask.Create(RefreshAsync, HandleExceptionAsync);
                    RaisePropertyChanged(() => RefreshTask);
                });
            }
        }

        /// <summary>
        /// The default does nothing and completes at once; exceptions from an override reach
        /// HandleExceptionAsync through RefreshTask.
        /// </summary>
        protected virtual async Task RefreshAsync()
        {
        }
    }
}
