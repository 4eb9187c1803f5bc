/*
 * Drives a single text-entry screen that sends a helpdesk message, in a flavour picked by the
 * HelpdeskViewType handed to Prepare. The stored type decides the description, placeholder and
 * title set up once the view exists, and which confirmation follows a successful send. Send asks
 * the view to disable the navigation bar, then submits Message through IHelpdeskBL inside a
 * SyterelNotifyTask that routes failures to HandleExceptionAsync. Its last callback raises the bar
 * again with IsEnabled true. Prepare has to run before ViewCreated and GetTitle for the type to
 * take effect.
 */
using System;
using System.Collections.Generic;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Enum;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.UI.Menu;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;

namespace Zenriria.Core.ViewModels.Settings
{
    public class HelpdeskViewModel : BaseViewModel, IMvxViewModel<HelpdeskViewType>
    {
        /// <summary>
        /// Set only by Prepare; read by ViewCreated, GetTitle and SendCommand.
        /// </summary>
        private HelpdeskViewType _type;

        private readonly IHelpdeskBL _helpdeskBL;

        private string _descriptionLabel;

        private string _message;

        private string _placeHolder;

        public HelpdeskViewModel(IHelpdeskBL helpdeskBL)
        {
            _helpdeskBL = helpdeskBL;
        }

        public void Prepare(HelpdeskViewType parameter)
        {
            _type = parameter;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Only Feedback gets the feedback prompt; every other type, MailUs included, gets the
            // question prompt. The localized Send label is passed into the feedback text as an
            // argument.
            DescriptionLabel = _type == HelpdeskViewType.Feedback
                ? "ProvideFeedbackBelow".Localize("Send".Localize())
                : "do_you_have_a_question_describe_question_thorougly".Localize();

            PlaceHolder = _type == HelpdeskViewType.Feedback
                ? "Feedback".Localize()
                : "Message".Localize();
        }

        public override string GetTitle()
        {
            // This test differs from ViewCreated's: it singles out MailUs, not Feedback. A MailUs
            // screen is titled Message, while a Feedback screen is titled Helpdesk.
            return _type == HelpdeskViewType.MailUs
                ? "Message".Localize()
                : "Helpdesk".Localize();
        }

        public override IList<MenuItem> GetMenuItems()
        {
            // Cancel sits on the left and Send on the right on iOS. Both commands come from
            // getters that build a new command object on every read.
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    IOSPosition = IOSPosition.Left,
                    Command = CancelSelectedCommand,
                    Order = 0,
                    Enabled = true,
                    TranslationKey = "Cancel"
                },
                new MenuItem()
                {
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.None,
                    Command = SendCommand,
                    Order = 0,
                    Enabled = true,
                    TranslationKey = "Send"
                }
            };
        }

        public string DescriptionLabel
        {
            get => _descriptionLabel;
            set
            {
                _descriptionLabel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Bound to the text entry and sent unchanged by SendCommand.
        /// </summary>
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                RaisePropertyChanged();
            }
        }
        
        public string PlaceHolder
        {
            get => _placeHolder;
            set
            {
                _placeHolder = value;
                RaisePropertyChanged();
            }
        }

        public IMvxCommand CancelSelectedCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    await CloseAsync();
                });
            }
        }

        public IMvxCommand SendCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    // The current MenuItems go along with IsEnabled false so the view can disable
                    // Cancel and Send while the request runs.
                    Interaction.Raise(new InteractionNavigationBarModel()
                    {
                        IsEnabled = false,
                        MenuItems = MenuItems
                    });

                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                    {
                        // If SendRequest throws, the confirmation and CloseAsync below are skipped
                        // and the exception goes to HandleExceptionAsync, so the screen stays open
                        // with the typed text.
                        await _helpdeskBL.SendRequest(Message);

                        // Example: a screen opened with MailUs takes the else branch and shows
                        // MessageSentConfirmation.
                        if (_type == HelpdeskViewType.Feedback)
                        {
                            Interaction.Raise(new InteractionMessageModel()
                            {
                                Message = "ThanksForProvidingFeedback",
                                Type = InterActionMessageType.Info
                            });
                        }
                        else
                        {
                            Interaction.Raise(new InteractionMessageModel()
                            {
                                Message = "MessageSentConfirmation",
                                Type = InterActionMessageType.Info
                            });
                        }

                        await CloseAsync();
                    }, HandleExceptionAsync, () =>
                    {
                        // Passes the same menu items that were disabled before the send, now with
                        // IsEnabled true.
                        Interaction.Raise(new InteractionNavigationBarModel()
                        {
                            IsEnabled = true,
                            MenuItems = MenuItems
                        });
                    });
                });
            }
        }
    }
}
