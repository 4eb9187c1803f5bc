/*
 * Builds the settings screen from the signed-in user and handles its actions. Start loads the user
 * through the account business layer, and later appearances reload it once a user is present.
 * Assigning User copies the name and rebuilds every section, so a save or calendar feed activation
 * that returns a new user refreshes the screen. The rows carry commands for these actions: editing
 * the name in a popup, logging out after confirmation, moving to the email, password, language and
 * information screens, and opening web pages or the calendar feed.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Message.Input;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Sections.Rows;
using Zenriria.Core.Models.View.Account;
using Zenriria.Core.Models.View.General;
using Zenriria.Core.ViewModels.Home;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.IConfiguration;
using Shared.Models.User;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Zenriria.Core.ViewModels.Settings
{
    public class SettingsViewModel : BaseSectionsViewModel<Section>
    {
        private readonly IAccountBL _accountBL;
        private readonly IConfigurationService _configurationService;

        private User _user;

        /// <summary>
        /// Only a non-null user updates Name and the sections. Assigning null still raises the
        /// change notification but leaves the old rows in place.
        /// </summary>
        public User User
        {
            get => _user;
            set
            {
                _user = value;

                if (_user != null)
                {
                    Name = User.Name;
                    InitializeSections();
                }

                RaisePropertyChanged(() => User);
            }
        }

        public SettingsViewModel(IAccountBL accountBL, IConfigurationService configurationService)
        {
            _accountBL = accountBL;
            _configurationService = configurationService;
        }

        /// <summary>
        /// The load is not awaited here; its progress and errors go through TaskNotifier, with
        /// HandleExceptionAsync as the error handler.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            TaskNotifier = SyterelNotifyTask.Create(GetData, HandleExceptionAsync);
        }

        // back from another screen (Email addresses): the user as it is now
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The null check skips the reload until the first load from Start has set User, so the
            // first appearance does not start a second request.
            if (User != null)
                TaskNotifier = SyterelNotifyTask.Create(GetData, HandleExceptionAsync);
        }

        async Task GetData()
        {
            // Assigning the property rather than the field is what copies the name and rebuilds
            // the sections.
            User = await _accountBL.GetUser();
        }

        /// <summary>
        /// Reads User throughout, so it must only run with a non-null User. The sections are
        /// collected in a local list and assigned once at the end.
        /// </summary>
        public override void InitializeSections()
        {
            base.InitializeSections();

            // Built ahead of the list and appended as the last row of the account section.
            var changePasswordRow = new DefaultRow()
            {
                Title = "ChangePassword".Localize(),
                ClickCommand = ChangePasswordCommand
            };

            var sections = new ObservableCollection<Section>
            {
                new Section
                {
                    Rows = new List<Row>
                    {
                        new AccountPictureModel(User)
                        {
                            Command = ProfilePictureCommand
                        },
                    },
                },
                new Section
                {
                    Rows = new List<Row>
                    {
                        new ValueRow
                        {
                            Title = "Name".Localize(),
                            Value = User.Name,
                            ClickCommand = EditNameCommand
                        },
                        new DefaultRow
                        {
                            Title = "Emailaddresses".Localize(),
                            ClickCommand = OpenEmailAddressesCommand
                        },
                        changePasswordRow
                    },
                    Header = "Account".Localize()
                }
            };

            // The subscription section appears only when the configuration has account types. For
            // a Premium user it gets an extra description row, and both rows open the plus page.
            if (_configurationService.HasAccountType)
            {
                var subscriptionSection = new Section
                {
                    Rows = new List<Row>
                    {
                        new ValueRow
                        {
                            Title = "AccountType".Localize(),
                            Value = User.AccountType.Localize(),
                            ClickCommand = OpenPlusWebCommand
                        }
                    },
                    Header = ""
                };
                if (User.AccountType == Shared.Models.Enums.AccountType.Premium)
                {
                    subscriptionSection.Rows.Add(new AccountTypeDescriptionRow
                    {
                        ClickCommand = OpenPlusWebCommand
                    });
                }
                sections.Add(subscriptionSection);
            }

            // The calendar feed section is built on iOS only. With a feed, the header uses the
            // subscribe key and the row shows the feed URL. Without a feed, the header uses the
            // calendar feed key and the row uses the subscribe key. Both rows run the same
            // subscribe command.
            if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
            {
                var calendarFeedsSection = new Section
                {
                    Footer = "WantToSeeEventsThenSubscribe".Localize() + " " + "DeviceResponsibleForSync".Localize()
                };

                if (User.HasCalendarFeed)
                {
                    calendarFeedsSection.Header = "Subscribe_to_calendar_feed".Localize();
                    calendarFeedsSection.Rows.Add(new LinkRow
                    {
                        Title = User.CalendarFeedURL,
                        ClickCommand = SubscribeToCalendarFeedCommand
                    });
                }
                else
                {
                    calendarFeedsSection.Header = "Calendar_feed".Localize();
                    calendarFeedsSection.Rows.Add(new LinkRow
                    {
                        Title = "Subscribe_to_calendar_feed".Localize(),
                        ClickCommand = SubscribeToCalendarFeedCommand
                    });
                }
                sections.Add(calendarFeedsSection);
            }
            // In the general section the version row has no click command. It shows version and
            // build together; for example, CurrentVersion 1.4.0 and CurrentBuild 27 give "1.4.0
            // (27)".
            sections.Add(new Section
            {
                Rows = new List<Row>
                {
                    new DefaultRow
                    {
                        Title = "Language".Localize(),
                        ClickCommand = OpenLanguagesCommand
                    },
                    new DefaultRow
                    {
                        Title = "Information".Localize(),
                        ClickCommand = OpenInformationCommand
                    },
                    new DefaultRow
                    {
                        Title = "Helpdesk".Localize(),
                        ClickCommand = OpenHelpdeskCommand
                    },
                    new ValueRow
                    {
                        Title = "Version".Localize(),
                        Value = $"{VersionTracking.CurrentVersion} ({VersionTracking.CurrentBuild})"
                    }
                },
                Header = "General".Localize()
            });

            sections.Add(new Section
            {
                Rows = new List<Row>
                {
                    new LinkRow
                    {
                        // The logout row does not log out by itself; it runs LogoutConfirmation,
                        // which opens a confirmation popup first.
                        Title = "Logout".Localize(),
                        Type = LinkRowType.Destructive,
                        ClickCommand = LogoutConfirmation,
                        Identifier = "SettingsLogout"
                    }
                },
                Header = ""
            });

            // Assigned only after all optional sections are added, so Sections never holds a
            // partly built list.
            Sections = sections;
        }

        /// <summary>
        /// Editable copy of the name, kept apart from User.Name until saved. The popup writes into
        /// it, cancel restores it from User, and save copies it back.
        /// </summary>
        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public override string GetTitle()
        {
            return "Settings".Localize();
        }

        /// <summary>
        /// Like every command here, the getter returns a new MvxCommand on each access. This one
        /// raises a popup with a single text field prefilled with Name, plus Cancel and Save
        /// buttons bound to the commands below.
        /// </summary>
        public IMvxCommand EditNameCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    var nameModel = new InteractionTextFieldModel
                    {
                        Placeholder = "Name".Localize(),
                        Text = Name
                    };

                    // Each edit in the popup field is mirrored into Name, so SaveNameCommand sees
                    // the typed value without reading the field.
                    nameModel.ValueChanged += (sender, e) =>
                    {
                        Name = nameModel.Text;
                    };

                    Interaction.Raise(new InteractionAlertModel()
                    {
                        Title = "FillYourName".Localize(),
                        Type = InteractionAlertType.Popup,
                        Buttons = new List<InteractionButtonModel>
                        {
                            new InteractionButtonModel
                            {
                                Label = "Cancel".Localize(),
                                Type = InteractionButtonType.Cancel,
                                Command = CancelNameCommand
                            },
                            new InteractionButtonModel
                            {
                                Label = "Save".Localize(),
                                Type = InteractionButtonType.Default,
                                Command = SaveNameCommand
                            }
                        },
                        TextFields = new List<InteractionTextFieldModel>
                        {
                            nameModel
                        }
                    });
                });
            }
        }

        public IMvxCommand CancelNameCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Discards the typed text by restoring Name from the user, because the field
                    // handler has already been overwriting Name while typing.
                    Name = User.Name;
                });
            }
        }

        public IMvxCommand SaveNameCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    try
                    {
                        // The name is copied into the user before the save. The user returned by
                        // SaveUser then replaces User, which rebuilds the rows with the stored
                        // name. Errors are caught here and passed to HandleExceptionAsync.
                        User.Name = Name;
                        User = await _accountBL.SaveUser(User);
                    }
                    catch (Exception e)
                    {
                        HandleExceptionAsync(e);
                    }
                });
            }
        }

        public IMvxCommand LogoutConfirmation
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // The cancel button has no command; only the destructive button runs
                    // LogoutCommand.
                    Interaction.Raise(new InteractionAlertModel()
                    {
                        Type = InteractionAlertType.Popup,
                        Description = "Are_you_sure_you_want_to_sign_out_".Localize(),
                        Buttons = new List<InteractionButtonModel>
                        {
                            new InteractionButtonModel
                            {
                                Label = "Cancel".Localize(),
                                Type = InteractionButtonType.Cancel
                            },
                            new InteractionButtonModel
                            {
                                Label = "Logout".Localize(),
                                Command = LogoutCommand,
                                Type = InteractionButtonType.Destructive
                            }
                        }
                    });
                });
            }
        }

        public IMvxCommand LogoutCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Logs the analytics event, waits for the logout to finish, then navigates to
                    // the home screen.
                    Analyticsservice.LogEvent($"settings_logout");
                    await _accountBL.Logout();
                    await NavigateAsync<HomeViewModel>(null);
                });
            }
        }

        public IMvxCommand OpenEmailAddressesCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    Analyticsservice.LogEvent($"settings_account_email_addresses");
                    await NavigateAsync<EmailAddresses.EmailAddressesViewModel>(null);
                });
            }
        }

        public IMvxCommand ChangePasswordCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // The current User is passed as the navigation parameter to the password
                    // screen.
                    await NavigateAsync<SettingsPasswordViewModel, User>(User, null);
                });
            }
        }

        private async Task InternalSetPassword()
        {
            // Requests the reset mail for the user's main address and only afterwards shows an
            // info message naming that address. If the request throws, no message is shown.
            await _accountBL.ForgotPassword(User.MainEmailAddress);
            Interaction.Raise(new InteractionMessageModel
            {
                Type = InterActionMessageType.Info,
                Message = "An_email_has_been_sent_to__".Localize(User.MainEmailAddress) + " " + "Please_follow_the_link_in_the_email_to_set_up_a_new_password_".Localize()
            });
        }

        public IMvxAsyncCommand SetPasswordCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // Runs InternalSetPassword through TaskNotifier so that failures reach
                    // HandleExceptionAsync. The command's own task finishes as soon as the
                    // notifier is assigned, not when the mail request is done.
                    TaskNotifier = SyterelNotifyTask.Create(InternalSetPassword, HandleExceptionAsync);
                });
            }
        }

        public IMvxCommand OpenLanguagesCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    await NavigateAsync<SelectLanguageViewModel>(null);
                });
            }
        }

        public IMvxCommand OpenInformationCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    await NavigateAsync<InformationViewModel>(null);
                });
            }
        }

        public IMvxCommand OpenHelpdeskCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // The helpdesk URL depends on the platform: the iOS URL on iOS, and the
                    // Android URL on every other platform.
                    var url = DeviceInfo.Platform.Equals(DevicePlatform.iOS)
                        ? _configurationService.HelpDeskUrliOS
                        : _configurationService.HelpDeskUrlAndroid;
                    WebBrowserTask.ShowWebPage(url);
                });
            }
        }

        public IMvxCommand SubscribeToCalendarFeedCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    TaskNotifier = SyterelNotifyTask.Create(InternalSubscribeToCalendarFeed, HandleExceptionAsync);
                });
            }
        }

        private async Task InternalSubscribeToCalendarFeed()
        {
            // ActivateCalendarFeed returns the updated user, and assigning it rebuilds the rows,
            // so the feed section switches to showing the URL. The URL is opened only when the
            // returned user has a feed and the device is iOS.
            User = await _accountBL.ActivateCalendarFeed(User);
            if (User.HasCalendarFeed)
            {
                if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
                {
                    NetworkService.OpenUrl(User.CalendarFeedURL);
                }
            }
        }

        public IMvxCommand OpenPlusWebCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Shared by the account type row and the Premium description row, so both open
                    // the same configured page.
                    WebBrowserTask.ShowWebPage(_configurationService.PlusPageUrl);
                });
            }
        }

        public IMvxCommand ProfilePictureCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {

                });
            }
        }

        public IMvxCommand TakePhotoCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {

                });
            }
        }

        public IMvxCommand ChoosePicture
        {
            get
            {
                return new MvxCommand(async () =>
                {

                });
            }
        }
    }
}
