/*
 * Drives the app's landing screen. When the view is created it builds the localized onboarding
 * slides. Each time the view appears it asks whether the installed version is the latest store
 * version, and either offers an update or goes on to sign-in handling. Sign-in handling resumes a
 * pending social login key passed to Init, or else a stored identifier. On success it raises a
 * notification-token interaction and navigates to the main screen, while unauthorized failures
 * lead to registration or to logout with an error message. The other members expose localized
 * labels and commands for login, registration, event creation, a locally remembered anonymous
 * event and external login pages.
 */
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using Zenriria.Core.Models.Home;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Extensions;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Image;
using Shared.Core.Interface;
using Shared.Models.Event.Create;
using Shared.Models.Event.Detail;
using Color = System.Drawing.Color;
using MvvmCross;
using Zenriria.Core.ViewModels.Account;
using Zenriria.Core.ViewModels.Event.Detail;
using Zenriria.Core.ViewModels.Event.Manage;
using Zenriria.Core.ViewModels.Main;
using Xamarin.Essentials;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Login;
using Zenriria.Core.Services;
using Microsoft.AppCenter.Crashes;
using Plugin.LatestVersion;

namespace Zenriria.Core.ViewModels.Home
{
    public class HomeViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the social login key from Init. It is set to an empty string once validated, so
        /// later checks see no pending social login.
        /// </summary>
        private string _socialLoginGuid;
        private readonly IEventBL _eventBL;
        private readonly IAccountBL _accountBL;
        private readonly ILocalSettingsService _settingsService;

        private IEnumerable<HomeWizardItem> _wizardItems;

        public IEnumerable<HomeWizardItem> WizardItems
        {
            get => _wizardItems;
            set
            {
                // SetProperty already assigns the backing field. The explicit RaisePropertyChanged
                // still notifies bindings when SetProperty finds the value unchanged.
                SetProperty(ref _wizardItems, value);
                RaisePropertyChanged(nameof(WizardItems));
            }
        }

        /// <summary>
        /// A null or empty key means CheckLoginandDeeplinkingAsync ignores the social path and
        /// relies on a stored identifier.
        /// </summary>
        public void Init(string socialKey)
        {
            _socialLoginGuid = socialKey;
        }

        public HomeViewModel(IAccountBL accountBL, IEventBL eventBL, ILocalSettingsService settingsService)
        {
            _accountBL = accountBL;
            _eventBL = eventBL;
            _settingsService = settingsService;
        }

        /// <summary>
        /// The IsStarted guard keeps base.Start from running a second time when this view model is
        /// started again.
        /// </summary>
        public override void Start(){
            if (IsStarted){
                return;
            }
            base.Start();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            Analyticsservice.LogEvent("HomePage");
            // Builds four slides in a fixed order: the brand introduction, then the Plan, Respond
            // and Finalize steps. Images use iOS asset names or Android resource names depending
            // on the platform, and the first slide has an empty title.
            WizardItems = new List<HomeWizardItem>
            {
                 new HomeWizardItem
                 {
                     Image = new Image(DeviceInfo.Platform == DevicePlatform.iOS ? "BrandLogo" : "brand_logo"),
                     Title =  "",
                     Description =  GetTranslation("Finding_a_suitable_date_for_an_event_can_be_a_difficult_task_") + " " + GetTranslation("_application__makes_it_easy_"),

                 },
                 new HomeWizardItem
                 {
                     Image = new Image(DeviceInfo.Platform == DevicePlatform.iOS ? "WizardOne" : "dtp_login_wizard_1"),
                     Title = GetTranslation("Plan"),
                     Description = GetTranslation("HomeStep1")
                 },
                 new HomeWizardItem
                 {
                     Image = new Image(DeviceInfo.Platform == DevicePlatform.iOS ? "WizardTwo" : "dtp_login_wizard_2"),
                     Title = GetTranslation("Respond"),
                     Description = GetTranslation("HomeStep2")
                 },
                 new HomeWizardItem
                 {
                     Image = new Image(DeviceInfo.Platform == DevicePlatform.iOS ? "WizardThree" : "dtp_login_wizard_3"),
                     Title = GetTranslation("Finalize"),
                     Description = GetTranslation("HomeStep3")
                 }
            };

        }


        /// <summary>
        /// If the installed version is the latest, login checking starts at once. Otherwise the
        /// update dialog decides what happens. An exception from the version check is reported and
        /// login checking still runs, so a failed lookup does not block sign-in.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            try
            {
                if (await CrossLatestVersion.Current.IsUsingLatestVersion())
                {
                    CheckLoginandDeeplinkingAsync();
                    return;
                }
                Mvx.IoCProvider.Resolve<IDialogService>().Alert(
                    "AppUpdateTitle".Localize(),
                    "AppUpdateMessage".Localize(AppInfo.Name),
                    "Update".Localize(),
                    "NotNow".Localize(),
                    async b =>
                    {
                        // A false callback value continues with login checking. A true value opens
                        // the store page, and login checking is not started on that path.
                        if (!b)
                        {
                            CheckLoginandDeeplinkingAsync();
                        }
                        else
                        {
                            if (DeviceInfo.Platform == DevicePlatform.iOS)
                            {
                                await CrossLatestVersion.Current.OpenAppInStore();
                            }else{
                                // On Android the store call is posted to the main thread and its
                                // exceptions are swallowed there. On iOS it is awaited directly
                                // inside the dialog callback.
                                MainThread.BeginInvokeOnMainThread(async () =>
                                {
                                    try
                                    {
                                        await CrossLatestVersion.Current.OpenAppInStore();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                });
                            }
                           
                        }
                    });
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                CheckLoginandDeeplinkingAsync();
            }
        }

        private async void CheckLoginandDeeplinkingAsync()
        {
            // Returns early only when already loaded with neither a stored identifier nor a
            // pending social key. For example, when Loaded is false and no identifier exists, a
            // task is still created, but its body does nothing.
            if (Loaded && !_accountBL.HasIdentifier() && string.IsNullOrEmpty(_socialLoginGuid))
            {
                return;
            }
            // The first delegate is the work and the second receives any exception it throws. A
            // pending social key takes priority over a stored identifier.
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                if (!string.IsNullOrEmpty(_socialLoginGuid))
                {
                    await _accountBL.ValidateSocialLogin(_socialLoginGuid);
                    Interaction.Raise(new InteractionNotificationTokenModel());
                    // The key is cleared before navigating, so a later appearance takes the
                    // identifier branch instead of validating the same key again.
                    _socialLoginGuid = "";
                    await NavigateAsync<MainViewModel>();
                }
                else if (_accountBL.HasIdentifier())
                {
                    // The result is not used. The call is awaited so that a failure, such as an
                    // unauthorized response, reaches the error delegate below.
                    await _accountBL.IsLoggedIn();
                    Interaction.Raise(new InteractionNotificationTokenModel());
                    await NavigateAsync<MainViewModel>();
                }
            }, async exception =>
            {
                // An unauthorized exception whose action is "login_confirmation" sends the user to
                // registration. Any other unauthorized case logs out and shows the message
                // localized from its TranslationKey.
                if (exception is DTPUnauthorizedException unauthorizedException)
                {
                    if (!string.IsNullOrEmpty(unauthorizedException.Action) &&
                        unauthorizedException.Action == "login_confirmation")
                    {
                        await NavigateAsync<RegisterViewModel>();
                    }
                    else
                    {
                        await _accountBL.Logout();

                        Interaction.Raise(new Models.Message.Info.InteractionMessageModel
                        {
                            Type = Models.Message.Info.InterActionMessageType.Error,
                            Message = unauthorizedException.TranslationKey.Localize()
                        });
                    }
                }

                // Runs for every exception, including the unauthorized ones already handled above.
                HandleExceptionAsync(exception);
            });
        }


        /// <summary>
        /// Each label is localized again on every read rather than cached.
        /// </summary>
        public string LoginButtonLabel => "SignIn".Localize();
        public string SignUpLabel => "CreateAccount".Localize();
        public string GoogleButtonLabel => "LoginWithX".Localize("Google".Localize());
        public string FacebookButtonLabel => "LoginWithX".Localize("Facebook".Localize());
        public string CreateEventButtonLabel => "CreateEventNow".Localize();
        public string OrLabel => "or".Localize();

        /// <summary>
        /// Opens the organizer event modal with the organizer's key as its parameter. A new command
        /// instance is created on each property read.
        /// </summary>
        public IMvxCommand<Organizer> CancelSignUpCommand
        {
            get { return new MvxCommand<Organizer>(async (organizer) => await NavigateAsync<string>(typeof(ModalOrganizerEventViewModel), organizer.OrganizerKey)); }
        }

        public IMvxCommand ShowAnonymousEvent
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // The stored anonymous event key is passed on as read, even when it is empty.
                    var eventGuid = _settingsService.GetString(LocalSettingsKeys.AnonymousEvent);
                    await NavigateAsync<OrganizerEventViewModel, string>(eventGuid);
                });
            }
        }

        public IMvxCommand ClearAnonymousEvent
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Clearing writes an empty string rather than removing the setting.
                    _settingsService.SetString(LocalSettingsKeys.AnonymousEvent, string.Empty);
                });
            }
        }

        public Util.Navigation.ICommand LoginByEmailCommand
        {
            get
            {
                return new Util.Navigation.Command(async () => await NavigateAsync<LoginViewModel>());
            }
        }

        public IMvxCommand SignUpCommand
        {
            get { return new MvxCommand(async () => await NavigateAsync<RegisterViewModel>()); }
        }
        /// <summary>
        /// In ios communicate with web browser for external login mechanism
        /// </summary>
        public Util.Navigation.ICommand LoginByGoogleCommand
        {
            get
            {
                return new Util.Navigation.Command(() =>
                {
                    // On iOS an interaction carries the Google login URL for the view to handle.
                    // Other platforms open the URL in a web browser directly.
                    if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
                    {
                        Interaction.Raise(new InteractionGoogleLoginModel { GoogleLoginUrl = Configuration.GoogleLoginUrl });
                    }
                    else
                    {
                        WebBrowserTask.ShowWebPage(Configuration.GoogleLoginUrl);
                    }
                });
            }
        }

        public virtual Util.Navigation.ICommand LoginByFacebookCommand
        {
            get
            {
                return new Util.Navigation.Command(() =>
                {
                    // The Facebook login page opens in a web browser on every platform, unlike the
                    // Google command.
                    WebBrowserTask.ShowWebPage(Configuration.FacebookLoginUrl);
                });
            }
        }

        public IMvxCommand CreateEventCommand
        {
            get
            {
                return new MvxCommand(
                    async () =>
                    {
                        // The business layer supplies a new event template. It is passed as the
                        // navigation parameter to the category step of the event management flow.
                        var eventDetail = await _eventBL.CreateEventTemplate();
                        await NavigateAsync<ManageEventStepCategoryViewModel, EventDetail>(eventDetail);
                    });
            }
        }
    }
}
