/*
 * Lets the user type one email address and either add it as a new address or replace an existing
 * one, depending on the status of the Email passed in at navigation. Prepare stores that Email,
 * and the Email setter rebuilds the one-field form with the field prefilled. The save command
 * reads the field back by its identifier and calls the email business layer. On success it shows a
 * confirmation message and closes the screen.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Sections.Rows;
using Zenriria.Core.UI.Keyboard;
using Zenriria.Core.UI.Menu;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Models.Enums;
using Shared.Models.User;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Zenriria.Core.ViewModels.Settings.EmailAddresses
{
    public class EditEmailAddressViewModel : BaseSectionsViewModel<Section>, IMvxViewModel<Email>
    {
        private readonly IEmailBL _emailBL;

        public EditEmailAddressViewModel(IEmailBL emailBL)
        {
            _emailBL = emailBL;
        }

        private Email _email;
        public Email Email
        {
            get => _email;
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);

                // Rebuilding on every assignment means the field is refilled whenever a new Email
                // arrives, including the one handed to Prepare.
                InitializeSections();
            }
        }
        public void Prepare(Email parameter)
        {
            this.Email = parameter;
           
        }

        public override void InitializeSections()
        {
            base.InitializeSections();
            
            Sections = new ObservableCollection<Section?>
            {
                new Section
                {
                    Rows = new List<Row?>()
                    {
                        new TextFieldRow
                        {
                            // The save command finds this row by the same identifier string, so
                            // both must stay equal or the saved address becomes null. Email?.
                            // leaves the field empty when no Email has been set.
                            Identifier = "email_address",
                            Placeholder = "EmailAddress".Localize(),
                            Text = Email?.EmailAddress,
                            KeyboardType = KeyboardType.EmailAddress
                        },
                    }
                }
            };
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Cancel is positioned for iOS only; Save sits on the right on iOS and in the
                    // default slot on Android.
                    Command = CloseCommand,
                    IOSPosition = IOSPosition.Left,
                    TranslationKey = "Cancel"
                },
                new MenuItem
                {
                    Command = SaveCommand,
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    TranslationKey = "Save"
                }
            };
        }

        public override string GetTitle()
        {
            return "EmailAddress".Localize();
        }

        public IMvxCommand SaveCommand
        {
            get
            {
                // The getter builds a new command on every access, so no state is kept between
                // saves.
                return new MvxCommand(async () =>
                {
                    // The typed value comes from the first section's row, not from Email, whose
                    // address is never updated by the field.
                    var emailAddress = (Sections.ElementAt(0).Rows.FirstOrDefault(it => it.Identifier == "email_address") as TextFieldRow)?.Text;

                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                    {
                        // Email must be non-null here, which Prepare provides. A NotAdded status
                        // means the address is added as new; any other status edits the existing
                        // Email to the typed address.
                        if(Email.Status == EmailStatus.NotAdded)
                        {
                            await _emailBL.AddEmailAddress(emailAddress);
                        }
                        else
                        {
                            await _emailBL.EditEmailAdress(Email, emailAddress);
                        }
                        // Reached only after the add or edit call completes without throwing; the
                        // screen closes after the message is raised.
                        ShowAlertEmailSend(emailAddress);

                        await CloseAsync();
                    }, exception =>
                    {
                        // The exception's translation key is overwritten with its localized text,
                        // with the typed address passed to Localize, before the shared handler
                        // runs.
                        if (exception is DTPException dTPException)
                        {
                            dTPException.TranslationKey = dTPException.TranslationKey.Localize(emailAddress);
                        }
                        HandleExceptionAsync(exception);
                    });
                });
            }
        }

        private void ShowAlertEmailSend(string emailAddress)
        {
            // The first localized part gets the address as its argument, and the two parts are
            // joined with one space into a single info message.
            var communicationPartOne = "An_email_has_been_sent_to__".Localize(emailAddress);
            var communicationPartTwo = "Please_follow_the_link_in_the_email_to_confirm_the_email_address_".Localize();

            Interaction.Raise(new InteractionMessageModel()
            {
                Type = InterActionMessageType.Info,
                Message = string.Format(communicationPartOne + " " + communicationPartTwo)
            });
        }
    }
}
