/*
 * Builds the information settings screen as three sections of tappable rows and supplies the
 * commands behind them. Contact rows either open configured web pages or navigate to the helpdesk
 * screen. The feedback row picks the App Store or Play Store link by platform, and a final section
 * with an empty header holds a destructive delete-account link. Every external address comes from
 * IConfigurationService and is passed to WebBrowserTask.ShowWebPage. The rows are built once, from
 * Start, through InitializeSections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Enum;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.General;
using MvvmCross.Commands;
using Shared.IConfiguration;
using Xamarin.Essentials;

namespace Zenriria.Core.ViewModels.Settings
{
    public class InformationViewModel : BaseSectionsViewModel<Section>
    {
        /// <summary>
        /// Source of every URL the row commands open; each command reads its URL when it runs, not
        /// when the row is built.
        /// </summary>
        private readonly IConfigurationService _configurationService;

        public InformationViewModel(IConfigurationService configurationService)
        {
            _configurationService = configurationService;
        }

        public override void Start()
        {
            base.Start();

            // Sections is only filled here, so neither the rows nor their commands exist before
            // Start.
            InitializeSections();
        }

        public override void InitializeSections()
        {
            // Each ClickCommand getter builds a new command object, so each row keeps the instance
            // created while this collection was being built.
            Sections = new ObservableCollection<Section>()
            {
                new Section()
                {
                    Rows = new List<Row>()
                    {
                        new DefaultRow()
                        {
                            Title = "Like_us_on_Facebook".Localize(),
                            ClickCommand = FacebookCommand
                        },
                        new DefaultRow()
                        {
                            Title = "Follow_us_on_Twitter".Localize(),
                            ClickCommand = TwitterCommand
                        },
                        new DefaultRow()
                        {
                            Title = "Mail_us".Localize(),
                            ClickCommand = MailUsCommand
                        },
                        new DefaultRow()
                        {
                            Title = "VisitSite".Localize(),
                            ClickCommand = ZenririaCommand
                        },
                        new DefaultRow()
                        {
                            Title = "Privacy_policy".Localize(),
                            ClickCommand = PrivacyStatementCommand
                        },
                        new DefaultRow()
                        {
                            Title = "TermsOfUse".Localize(),
                            ClickCommand = TermsOfUseCommand
                        }
                    },
                    Header = "Contact".Localize()
                },
                new Section()
                {
                    Rows = new List<Row>()
                    {
                        new DefaultRow()
                        {
                            // The platform is checked once, when the sections are built. On iOS
                            // the row opens AppStoreUrl; on Android or any other platform it opens
                            // PlayStoreUrl.
                            Title = "Rate_app".Localize(),
                            ClickCommand = DeviceInfo.Platform.Equals(DevicePlatform.iOS) ? AppleStoreCommand : PlayStoreCommand
                        }
                    },
                    Header = "Feedback".Localize()
                },

                new Section()
                {
                    Rows = new List<Row>()
                    {
                        new LinkRow()
                        {
                            // Uses the Destructive link type. Its command only opens the
                            // configured DeleteAccount page; no account call is made from this
                            // view model.
                            Title = "DeleteAccount".Localize(),
                            Type = LinkRowType.Destructive,
                            ClickCommand = DeleteAccountCommand
                        }
                    },
                    Header = ""
                }
            };
        }

        public IMvxCommand FacebookCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Like the other link commands, this reads FacebookPageUrl at tap time, so a
                    // configuration change is picked up without rebuilding the rows.
                    WebBrowserTask.ShowWebPage(_configurationService.FacebookPageUrl);
                });
            }
        }

        public IMvxCommand TwitterCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.TwitterPageUrl);
                });
            }
        }

        public IMvxCommand ZenririaCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.WebsiteUrl);
                });
            }
        }

        public IMvxCommand AppleStoreCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.AppStoreUrl);
                });
            }
        }

        public IMvxCommand PlayStoreCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.PlayStoreUrl);
                });
            }
        }

        public IMvxCommand MailUsCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // Opens the helpdesk screen in MailUs mode, which gives it the Message title,
                    // the question prompt and the MessageSentConfirmation reply.
                    await NavigateAsync<HelpdeskViewModel, HelpdeskViewType>(HelpdeskViewType.MailUs);
                });
            }
        }

        public IMvxCommand PrivacyStatementCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.PrivacyStatement);
                });
            }
        }

        public IMvxCommand TermsOfUseCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.TermsOfUse);
                });
            }
        }

        public IMvxCommand DeleteAccountCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    WebBrowserTask.ShowWebPage(_configurationService.DeleteAccount);
                });
            }
        }
        
        public override string GetTitle()
        {
            return "Information".Localize();
        }
    }
}
