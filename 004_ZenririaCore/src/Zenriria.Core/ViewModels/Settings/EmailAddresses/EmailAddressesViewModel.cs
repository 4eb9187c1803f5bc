/*
 * Shows the signed-in user's email addresses as a single list section and lets the user add, edit,
 * unlink or make primary an address. The data flow is a loop: `RefreshAsync` fetches the user,
 * assigning `User` rebuilds `Sections`, and each row's click raises an options alert whose buttons
 * carry the selected `Email` to the matching command. Changing commands run inside `TaskNotifier`
 * with errors sent to `HandleExceptionAsync`, then call `RefreshAsync` so the list reflects the
 * change. `Initialize` does the first load, and `ViewAppeared` reloads after returning from the
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.General;
using Zenriria.Core.UI.Menu;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Models.User;

namespace Zenriria.Core.ViewModels.Settings.EmailAddresses
{
    public class EmailAddressesViewModel : BaseSectionsViewModel<Section>
    {
        private readonly IEmailBL _emailBL;
        private readonly IAccountBL _accountBL;

        private User _user;

        public EmailAddressesViewModel(IAccountBL accountBL, IEmailBL emailBL)
        {
            _emailBL = emailBL;
            _accountBL = accountBL;
        }
        
        /// <summary>
        /// Returns one always-enabled Add item, placed on the right on iOS, that opens the editor
        /// for a new address.
        /// </summary>
        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new()
                {
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    Command = NewEmailCommand,
                    Order = 0,
                    Enabled = true,
                    Icon = MenuItemIcon.Add
                }
            };
        }

        public override string GetTitle()
        {
            return "Emailaddresses".Localize();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Starts the first load of the user; when it finishes, the `User` setter builds the
            // list.
            TaskNotifier = SyterelNotifyTask.Create(async () => { await RefreshAsync(); }, HandleExceptionAsync);
        }

        // back from the editor: the list shows the change
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // A null `User` means no load has completed yet, so no refresh is started on
            // appearance until one has.
            if (User != null)
                TaskNotifier = SyterelNotifyTask.Create(RefreshAsync, HandleExceptionAsync);
        }

        public User User
        {
            get => _user;
            // There is no equality check here, so every assignment, even of the same instance,
            // raises a change and rebuilds every row.
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
                InitializeSections();
            }
        }

        /// <summary>
        /// Builds exactly one section. With no addresses the section is empty rather than absent.
        /// `User` must already be set, because its address list is read directly.
        /// </summary>
        public override void InitializeSections()
        {
            base.InitializeSections();
            var sections = new ObservableCollection<Section>();
            var section = new Section();
            foreach (var email in User.EmailAddresses)
            {
                // Only the primary address gets a localized "Primary" value; all others show none.
                // `Data` keeps the `Email` with its row.
                section.Rows.Add(new ValueRow { Title = email.EmailAddress, Value = email.IsPrimary ? "Primary".Localize() : null, ClickCommand = EmailSelectedCommand, Data = email});
            }
            sections.Add(section);
            Sections = sections;
        }

        public IMvxCommand<Email> EmailSelectedCommand => new MvxCommand<Email>((email) =>
        {
            var i = new InteractionAlertModel {Type = InteractionAlertType.Options};
            i.Buttons.Add(new InteractionButtonModel{Type = InteractionButtonType.Cancel, Label = "Cancel".Localize(), Data = email});
            // A primary address gets only Cancel and Edit; any other address also gets Set primary
            // and Unlink, giving four buttons.
            if(!email.IsPrimary)
                i.Buttons.Add(new InteractionButtonModel { Type = InteractionButtonType.Default, Label = "Setprimaryemail".Localize(), Data = email, Command = SetPrimaryEmailAddressCommand});
            if (!email.IsPrimary)
                i.Buttons.Add(new InteractionButtonModel { Type = InteractionButtonType.Default, Label = "Unlink_email_address".Localize(), Data = email, Command = UnlinkEmailAddressCommand});
            i.Buttons.Add(new InteractionButtonModel { Type = InteractionButtonType.Default, Label = "Edit".Localize(), Data = email, Command = EditEmailAddressCommand});
            
            Interaction.Raise(i);
        });

        public IMvxAsyncCommand NewEmailCommand => new MvxAsyncCommand(async (s) =>
        {
            await NavigateAsync<EditEmailAddressViewModel, Email>(new Email());
        });

        public IMvxAsyncCommand<Email> SetPrimaryEmailAddressCommand => new MvxAsyncCommand<Email>(async (email) =>
        {
            // The order is: update the address, show an info message naming it, then reload so the
            // Primary label moves to the new address.
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                await _emailBL.SetPrimaryEmailAddress(email);
                Interaction.Raise(new InteractionMessageModel {Type = InterActionMessageType.Info, Message = "PrimaryEmailSet".Localize(email.EmailAddress)});
                await RefreshAsync();
            }, HandleExceptionAsync);
        });

        /// <summary>
        /// Only asks for confirmation; the Yes button carries the address to
        /// `UnlinkEmailAddressConfirmedCommand`, which does the removal.
        /// </summary>
        public IMvxCommand<Email> UnlinkEmailAddressCommand => new MvxCommand<Email>((email) =>
        {
            Interaction.Raise(new InteractionAlertModel
            {
                Title = "Are_you_sure_you_want_to_unlink__".Localize(email.EmailAddress),
                Type = InteractionAlertType.Popup,
                Buttons = new List<InteractionButtonModel>
                {
                    new() { Label = "Cancel".Localize(), Type = InteractionButtonType.Cancel},
                    new() { Command = UnlinkEmailAddressConfirmedCommand, Data = email, Label = "Yes".Localize(), Type = InteractionButtonType.Default }
                }
            });
        });

        public IMvxAsyncCommand<Email> UnlinkEmailAddressConfirmedCommand => new MvxAsyncCommand<Email>(async (email) =>
        {
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                await _emailBL.RemoveEmailAddress(email);
                Interaction.Raise(new InteractionMessageModel {Type = InterActionMessageType.Info, Message = "_is_unlinked_from_your_account".Localize(email.EmailAddress)});
                await RefreshAsync();
            }, HandleExceptionAsync);
        });

        /// <summary>
        /// Opens the same editor as `NewEmailCommand`, but passes the existing address instead of a
        /// new empty `Email`.
        /// </summary>
        public IMvxCommand<Email> EditEmailAddressCommand => new MvxCommand<Email>(async (email) =>
        {
            await NavigateAsync<EditEmailAddressViewModel, Email>(email);
        });

        /// <summary>
        /// The base refresh runs first; assigning `User` afterwards rebuilds the sections through
        /// its setter.
        /// </summary>
        protected override async Task RefreshAsync()
        {
            await base.RefreshAsync();
            User = await _accountBL.GetUser();
            
        }
    }
}
