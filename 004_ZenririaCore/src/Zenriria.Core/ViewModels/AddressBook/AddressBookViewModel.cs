/*
 * A view model for an address book screen that lists contacts or groups sorted by name and lets
 * the user add, edit or delete them. Data is loaded from IAddressBookBL each time the view appears
 * and again after a removal. Adding or editing opens an edit view model, and the address book it
 * returns replaces the one held here. Assigning AddressBook raises change notifications for
 * Contacts and Groups, which build fresh row models on every read. A row tap goes through
 * RowSelectedCommand to the row's own ClickCommand, which shows an options alert, and a
 * destructive choice needs a second confirmation before the business layer is called.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Navigation;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.AddressBook;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.Utilities;
using Zenriria.Core.ViewModels.AddressBook.Parameters;
using Localization;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.BL.Interfaces;
using Shared.Models.AddressBook;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Microsoft.AppCenter.Crashes;

namespace Zenriria.Core.ViewModels.AddressBook
{
    public class AddressBookViewModel : BaseViewModel
    {
        /// <summary>
        /// Business layer used both to load the whole address book and to remove single contacts or
        /// groups.
        /// </summary>
        private readonly IAddressBookBL _addressBookBL;

        /// <summary>
        /// Stays null until the first load finishes, so until then Contacts and Groups both return
        /// null instead of empty sequences.
        /// </summary>
        private Shared.Models.AddressBook.AddressBook _addressBook;

        private string _contactsLabel;

        private string _groupsLabel;

        public AddressBookViewModel(IAddressBookBL addressBookBL)
        {
            _addressBookBL = addressBookBL;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // ViewMode has no change notification, so setting it here does not update any binding.
            // It only picks which edit screen AddCommand opens.
            ViewMode = AddressBookViewMode.Contacts;
            ContactsLabel = "Contacts".Localize();
            GroupsLabel = "Groups".Localize();
        }

        public override bool IsRefreshEnabled()
        {
            return true;
        }

        public override string GetTitle()
        {
            return "Address_book".Localize();
        }

        /// <summary>
        /// One menu item running AddCommand, shown on the right on iOS and as the floating action
        /// button on Android.
        /// </summary>
        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Command = AddCommand,
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.FAB,
                    TranslationKey = "Add",
                    Icon = MenuItemIcon.Add
                }
            };
        }

        public IMvxCommand AddCommand
        {
            get
            {
                // Each read of the property builds a new command. The address book returned by
                // navigation is assigned as is, with no reload from the business layer, so the
                // edit screen's result becomes the displayed data.
                return new MvxCommand(async () =>
                {
                    // A ViewMode other than Contacts or Groups matches neither case, so the
                    // command does nothing.
                    switch (ViewMode)
                    {
                        case AddressBookViewMode.Contacts:
                            // Passes the current book together with a new, empty contact, so the
                            // edit screen works in create mode on the same data that is shown
                            // here.
                            AddressBook = await this.NavigateAsync<EditAddressBookContactParameter, Shared.Models.AddressBook.AddressBook>(typeof(EditAddressBookContactViewModel), new EditAddressBookContactParameter() { AddressBook = AddressBook, AddressBookContact = new AddressBookContact() });
                            break;

                        case AddressBookViewMode.Groups:
                            AddressBook = await this.NavigateAsync<EditAddressBookGroupParameter, Shared.Models.AddressBook.AddressBook>(typeof(EditAddressBookGroupViewModel), new EditAddressBookGroupParameter() { AddressBook = AddressBook, AddressBookGroup = new AddressBookGroup() });
                            break;
                    }
                }
                );
            }
        }

        /// <summary>
        /// An async void override, so exceptions cannot reach the caller. Synchronous failures from
        /// the base call or from creating the task go to the catch block. Failures inside the
        /// refresh go to HandleExceptionAsync, which is passed as the task's error handler.
        /// </summary>
        public override async void ViewAppeared()
        {
            try
            {
                base.ViewAppeared();
                TaskNotifier = SyterelNotifyTask.Create(async () =>
                {
                    await RefreshAsync();
                }, HandleExceptionAsync);
            }
            catch (Exception e)
            {
                HandleExceptionAsync(e);
            }
        }

        protected override async Task RefreshAsync()
        {
            // The base refresh runs before the load. Assigning the result through the property,
            // not the field, is what makes the two lists re-render.
            await base.RefreshAsync();
            AddressBook = await _addressBookBL.GetAddressBook();
        }

        public Shared.Models.AddressBook.AddressBook AddressBook
        {
            get => _addressBook;
            // The setter has no equality check and always notifies Contacts and Groups, even when
            // given the same instance. It never notifies AddressBook itself.
            set
            {
                _addressBook = value;
                RaisePropertyChanged(() => Contacts);
                RaisePropertyChanged(() => Groups);
            }
        }

        /// <summary>
        /// Virtual, so subclasses can change row handling. A tap is ignored when the row is not
        /// clickable or its command rejects the row's data. Any exception, including the one from a
        /// null row, is reported through App Center Crashes and not rethrown.
        /// </summary>
        public virtual IMvxCommand<Row> RowSelectedCommand
        {
            get => new MvxCommand<Row>((s) =>
            {
                try
                {
                    if (!s.Clickable || !s.ClickCommand.CanExecute(s.Data))
                        return;

                    s.ClickCommand.Execute(s.Data);
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                }
            });
        }

        public IEnumerable<AddressBookContactModel> Contacts
        {
            get
            {
                // The null-conditional chain returns null when the book or its contact list is
                // null. The query is lazy, so each enumeration builds new models. For example,
                // contacts named Bob and Ann come out as Ann, then Bob. Each row carries the
                // contact as Data and ContactSelectedCommand as its click command.
                return this.AddressBook?.Contacts?.OrderBy(x => x.Name)?.Select(contact => new AddressBookContactModel(contact) { ClickCommand = ContactSelectedCommand, Data = contact });
            }
            
        }

        public IMvxCommand<AddressBookContact> ContactSelectedCommand
        {
            // Shows an options alert with Edit, Remove and Cancel. Cancel has no command, so
            // picking it only closes the alert. The contact is passed as button Data, so the
            // chosen command gets the same object.
            get => new MvxCommand<AddressBookContact>((obj) =>
            {
                Interaction.Raise(new InteractionAlertModel()
                {
                    Type = InteractionAlertType.Options,
                    Buttons = new List<InteractionButtonModel>()
                    {
                        new InteractionButtonModel()
                        {
                            Label = "Edit".Localize(),
                            Command = EditContactCommand,
                            Data = obj
                        },
                        new InteractionButtonModel()
                        {
                            Label = "Remove".Localize(),
                            Command = RemoveContactCommand,
                            Data = obj,
                            Type = InteractionButtonType.Destructive
                        },
                        new InteractionButtonModel()
                        {
                            Label = "Cancel".Localize(),
                            Type = InteractionButtonType.Cancel
                        }
                    }
                });
            });
        }

        public IMvxCommand<AddressBookContact> EditContactCommand
        {
            get => new MvxCommand<AddressBookContact>(async (obj) =>
            {
                // Passes the existing contact object, not a copy made here, together with the
                // current book.
                AddressBook = await this.NavigateAsync<EditAddressBookContactParameter, Shared.Models.AddressBook.AddressBook>(typeof(EditAddressBookContactViewModel), new EditAddressBookContactParameter() { AddressBook = AddressBook, AddressBookContact = obj });
            });
        }

        public IMvxCommand<AddressBookContact> RemoveContactCommand
        {
            // The second step of deletion. Only the destructive Yes button goes on to
            // RemoveContactConfirmedCommand.
            get => new MvxCommand<AddressBookContact>((obj) =>
            {
                Interaction.Raise(new InteractionAlertModel()
                {
                    Title = "Are_you_sure_you_want_to_delete_this_contact_".Localize(),
                    Type = InteractionAlertType.Popup,
                    Buttons = new List<InteractionButtonModel>()
                    {
                        new InteractionButtonModel()
                        {
                            Label = "Yes".Localize(),
                            Command = RemoveContactConfirmedCommand,
                            Data = obj,
                            Type = InteractionButtonType.Destructive
                        },
                        new InteractionButtonModel()
                        {
                            Label = "Cancel".Localize(),
                            Type = InteractionButtonType.Cancel
                        }
                    }
                });
            });
        }

        public IMvxCommand<AddressBookContact> RemoveContactConfirmedCommand
        {
            get => new MvxCommand<AddressBookContact>((obj) =>
            {
                // Removal runs before a full RefreshAsync, including the base refresh. An error in
                // either step is passed to HandleExceptionAsync, and the list is then not
                // reloaded.
                TaskNotifier = SyterelNotifyTask.Create(async () =>
                {
                    await _addressBookBL.RemoveContact(obj);
                    await RefreshAsync();
                }, HandleExceptionAsync);
            });
        }

        public IEnumerable<AddressBookGroupModel> Groups
        {
            get
            {
                // Follows the same rules as Contacts: null when the book or its Groups list is
                // null, sorted by Name, with new row models on each read and GroupSelectedCommand
                // as the click command.
                return this.AddressBook?.Groups?.OrderBy(x => x.Name)?.Select(group => new AddressBookGroupModel(group) { ClickCommand = GroupSelectedCommand, Data = group });
            }
            
        }

        public IMvxCommand<AddressBookGroup> GroupSelectedCommand
        {
            // Shows the same Edit, Remove and Cancel options as for contacts, but bound to the
            // group commands.
            get => new MvxCommand<AddressBookGroup>((obj) =>
            {
                Interaction.Raise(new InteractionAlertModel()
                {
                    Type = InteractionAlertType.Options,
                    Buttons = new List<InteractionButtonModel>()
                    {
                        new InteractionButtonModel()
                        {
                            Label = "Edit".Localize(),
                            Command = EditGroupCommand,
                            Data = obj
                        },
                        new InteractionButtonModel()
                        {
                            Label = "Remove".Localize(),
                            Command = RemoveGroupCommand,
                            Data = obj,
                            Type = InteractionButtonType.Destructive
                        },
                        new InteractionButtonModel()
                        {
                            Label = "Cancel".Localize(),
                            Type = InteractionButtonType.Cancel
                        }
                    }
                });
            });
        }

        public IMvxCommand<AddressBookGroup> EditGroupCommand
        {
            get => new MvxCommand<AddressBookGroup>(async (obj) =>
            {
                // Opens the group editor with the existing group, and its returned address book
                // replaces the current one.
                AddressBook = await this.NavigateAsync<EditAddressBookGroupParameter, Shared.Models.AddressBook.AddressBook>(typeof(EditAddressBookGroupViewModel), new EditAddressBookGroupParameter() { AddressBook = AddressBook, AddressBookGroup = obj });
            });
        }

        public IMvxCommand<AddressBookGroup> RemoveGroupCommand
        {
            // Asks for confirmation before deletion. Only Yes runs RemoveGroupConfirmedCommand
            // with the group.
            get => new MvxCommand<AddressBookGroup>((obj) =>
            {
                Interaction.Raise(new InteractionAlertModel()
                {
                    Title = "Are_you_sure_you_want_to_delete_this_group_".Localize(),
                    Type = InteractionAlertType.Popup,
                    Buttons = new List<InteractionButtonModel>()
                    {
                        new InteractionButtonModel()
                        {
                            Label = "Yes".Localize(),
                            Command = RemoveGroupConfirmedCommand,
                            Data = obj,
                            Type = InteractionButtonType.Destructive
                        },
                        new InteractionButtonModel()
                        {
                            Label = "Cancel".Localize(),
                            Type = InteractionButtonType.Cancel
                        }
                    }
                });
            });
        }

        public IMvxCommand<AddressBookGroup> RemoveGroupConfirmedCommand
        {
            get => new MvxCommand<AddressBookGroup>(async (obj) =>
            {
                // Unlike contact removal, this reloads by calling GetAddressBook directly, so
                // base.RefreshAsync is not run after a group is deleted. Failures go to
                // HandleExceptionAsync.
                TaskNotifier = SyterelNotifyTask.Create(async () =>
                {
                    await _addressBookBL.RemoveGroup(obj);
                    AddressBook = await _addressBookBL.GetAddressBook();
                }, HandleExceptionAsync);
            });
        }

        /// <summary>
        /// A plain auto-property, so changing it raises no notification and does not refresh the
        /// lists by itself.
        /// </summary>
        public AddressBookViewMode ViewMode { get; set; }

        /// <summary>
        /// Set once in ViewCreated from a localized key, and notifies so a bound tab title updates.
        /// </summary>
        public string ContactsLabel
        {
            get => _contactsLabel;
            set
            {
                _contactsLabel = value;
                RaisePropertyChanged(() => ContactsLabel);
            }
        }

        public string GroupsLabel
        {
            get => _groupsLabel;
            set
            {
                _groupsLabel = value;
                RaisePropertyChanged(() => GroupsLabel);
            }
        }
    }

}
