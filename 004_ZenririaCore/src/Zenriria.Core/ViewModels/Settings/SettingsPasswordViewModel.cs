/*
 * Runs the change-password form for the user passed to Prepare. One section holds the current
 * password, with a footer link that requests a reset email; the next holds the new password twice.
 * Save pulls the three texts back out of the row objects by section position and identifier and
 * sends them in one SetPassword call. It then shows a confirmation and closes the screen. Both
 * actions run inside SyterelNotifyTask with failures routed to HandleExceptionAsync. Prepare has
 * to run before the reset link is used, since it supplies the email address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Sections.Rows;
using Zenriria.Core.UI.Keyboard;
using Zenriria.Core.UI.Menu;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Models.User.Actions.Password;
using User = Shared.Models.User.User;

namespace Zenriria.Core.ViewModels.Settings
{
    public class SettingsPasswordViewModel : BaseSectionsViewModel<Section>, IMvxViewModel<User>
    {
        private readonly IAccountBL _accountBL;

        /// <summary>
        /// Only MainEmailAddress is read, and only by RequestResetLinkCommand.
        /// </summary>
        private User _user;

        public SettingsPasswordViewModel(IAccountBL accountBL)
        {
            _accountBL = accountBL;
        }

        public void Prepare(User user)
        {
            _user = user;
        }

        public override void Start()
        {
            base.Start();
            // The sections built here are the only store of the typed passwords; SaveCommand reads
            // them back from these same row objects.
            InitializeSections();
        }

        public override string GetTitle()
        {
            return "Password".Localize();
        }

        public override IList<MenuItem> GetMenuItems()
        {
            // Cancel uses the inherited CloseCommand on the left. Save sits on the right on iOS
            // and in the default Android position.
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    IOSPosition = IOSPosition.Left,
                    Command = CloseCommand,
                    Order = 0,
                    TranslationKey = "Cancel"
                },
                new MenuItem()
                {
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    Command = SaveCommand,
                    Order = 0,
                    TranslationKey = "Save"
                },
            };
        }

        public override void InitializeSections()
        {
            Sections = new ObservableCollection<Section>()
            {
                new Section()
                {
                    // Section 0 holds the row identified "password", and section 1 holds
                    // "newPassword" and "newRepeatPassword". SaveCommand looks them up by exactly
                    // this layout, so moving a row to another section or renaming an identifier
                    // has to be matched there.
                    Rows = new List<Row>() {
                        new TextFieldRow()
                        {
                            Identifier = "password",
                            Placeholder = "CurrentPassword".Localize(),
                            KeyboardType = KeyboardType.Password,
                            Index = 1
                        }
                    },
                    Footer = "LostPasswordQuestion".Localize(),
                    FooterCommand = RequestResetLinkCommand
                },
                new Section()
                {
                    Rows = new List<Row>()
                    {
                        new TextFieldRow()
                        {
                            Identifier = "newPassword",
                            Placeholder = "NewPassword".Localize(),
                            KeyboardType = KeyboardType.Password,
                            Index = 2
                        },
                        new TextFieldRow()
                        {
                            Identifier = "newRepeatPassword",
                            Placeholder = "RepeatPassword".Localize(),
                            KeyboardType = KeyboardType.Password,
                            Index = 3
                        }
                    }
                },
            };
        }

        public IMvxCommand RequestResetLinkCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                    {
                        // The reset email goes to the address of the user given to Prepare, not to
                        // anything typed in the form.
                        await _accountBL.ForgotPassword(_user.MainEmailAddress);

                        // The message is the email-sent text with the address passed into it, then
                        // a space, then the follow-the-link instruction.
                        Interaction.Raise(new Models.Message.Info.InteractionMessageModel()
                        {
                            Type = Models.Message.Info.InterActionMessageType.Info,
                            Message = "An_email_has_been_sent_to__".Localize(_user.MainEmailAddress) + " " +
                                      "Please_follow_the_link_in_the_email_to_set_up_a_new_password_".Localize()
                        });
                    }, HandleExceptionAsync);
                });
            }
        }

        public IMvxAsyncCommand SaveCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                    {
                        // ElementAt(0) and the cast to TextFieldRow depend on the row types and
                        // order set in InitializeSections.
                        var currentPassword =
                            ((TextFieldRow) Sections.ElementAt(0).Rows.FirstOrDefault(it => it.Identifier == "password"))
                            .Text;

                        var newPassword =
                            ((TextFieldRow) Sections.ElementAt(1).Rows.FirstOrDefault(it => it.Identifier == "newPassword"))
                            .Text;

                        var repeatNewPassword =
                            ((TextFieldRow) Sections.ElementAt(1).Rows.FirstOrDefault(it => it.Identifier == "newRepeatPassword"))
                            .Text;

                        // The new password and its repeat are not compared here; both go to
                        // SetPassword unchanged.
                        await _accountBL.SetPassword(new SetPassword()
                        {
                            CurrentPassword = currentPassword,
                            NewPassword = newPassword,
                            RepeatNewPassword = repeatNewPassword
                        });

                        Interaction.Raise(new Models.Message.Info.InteractionMessageModel()
                        {
                            Message = "PasswordChanged".Localize(),
                            Type = Models.Message.Info.InterActionMessageType.Info
                        });
                        
                        // Reached only if SetPassword completes without throwing; otherwise the
                        // form stays open with its fields filled.
                        await CloseAsync();
                    }, HandleExceptionAsync);
                });
            }
        }
    }
}
