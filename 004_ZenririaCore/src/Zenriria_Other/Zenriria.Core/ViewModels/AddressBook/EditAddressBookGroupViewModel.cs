/*
 * Edits one group of an address book. Prepare stores the address book and group and builds the
 * sections at once. The first is a "group_info" section with a name row. The second is a contacts
 * section with one selectable row per address-book contact, checked when the group holds a contact
 * with the same Id. Tapping a contact adds or removes it on the group and rebuilds the sections,
 * reusing the cached name section so typed text survives. Save writes the name row text to the
 * group, persists it with EditGroup, reloads the address book, completes CloseCompletionSource and
 * closes. Failures are routed by exception type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.ViewModels.AddressBook.Parameters;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Sections.Rows;
using Zenriria.Core.Models.View.AddressBook;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.UI.Keyboard;
using Zenriria.Core.UI.Menu;
using Microsoft.AppCenter.Crashes;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Extensions;
using Shared.Models.AddressBook;

namespace Zenriria.Core.ViewModels.AddressBook
{
    public class EditAddressBookGroupViewModel : BaseSectionsViewModel<Section>,
        IMvxViewModel<EditAddressBookGroupParameter, Shared.Models.AddressBook.AddressBook>
    {
        private readonly IAddressBookBL _addressBookBL;

        private Shared.Models.AddressBook.AddressBook _addressBook;
        /// <summary>
        /// Toggles and save change this group's Contacts and Name directly.
        /// </summary>
        private AddressBookGroup _addressBookGroup;
        /// <summary>
        /// Kept after the first build so rebuilds reuse the same name row and keep its typed text.
        /// </summary>
        private Section _groupInfoSection;

        public EditAddressBookGroupViewModel(IAddressBookBL addressBookBL)
        {
            _addressBookBL = addressBookBL;
        }

        public void Prepare(EditAddressBookGroupParameter parameter)
        {
            _addressBook = parameter.AddressBook;
            _addressBookGroup = parameter.AddressBookGroup;

            // Sections are built here, so the parameter must carry a non-null address book and
            // group. InitializeSections reads _addressBook.Contacts and _addressBookGroup.Contacts
            // with no null checks.
            InitializeSections();
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Command = CloseCommand,
                    IOSPosition = IOSPosition.Left,
                    TranslationKey = "Cancel",
                },
                new MenuItem()
                {
                    Command = SaveCommand,
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    TranslationKey = "Save",
                },
            };
        }

        public override void InitializeSections()
        {
            base.InitializeSections();

            var sections = new ObservableCollection<Section>();
            if (_groupInfoSection == null)
            {
                sections.Add(_groupInfoSection = new Section()
                {
                    Identifier = "group_info",
                    Header = "GroupInfo".Localize(),
                    Rows = new List<Row>()
                    {
                        new TextFieldRow()
                        {
                            // Taken from the group's name only on the first build.
                            Identifier = "name",
                            Placeholder = "Name".Localize(),
                            Text = _addressBookGroup.Name,
                            KeyboardType = KeyboardType.Default,
                        }
                    }
                });
            }
            else
            {
                sections.Add(_groupInfoSection);
            }
            // Rebuilt on every call so checked states follow membership. For example, if the group
            // holds a contact with Id 7, that contact's row gets true.
            sections.Add(new Section()
            {
                Header = "Contacts".Localize(),
                Rows = new List<Row>(_addressBook.Contacts.Select(contact =>
                    new AddressBookContactModel(contact, _addressBookGroup.Contacts.Any(it => it.Id == contact.Id))
                    {
                        ClickCommand = ContactSelectedCommand,
                        Data = contact,
                        Selectable = true
                    }))
            });

            Sections = sections;
        }

        /// <summary>
        /// Membership is matched by Id, so RemoveAll drops every contact with that Id. Otherwise
        /// the contact is appended. Each get builds a new command.
        /// </summary>
        public IMvxCommand<AddressBookContact> ContactSelectedCommand =>
            new MvxCommand<AddressBookContact>((contact) =>
            {
                if (_addressBookGroup.Contacts.Any(member => member.Id == contact.Id))
                {
                    _addressBookGroup.Contacts.RemoveAll(member => member.Id == contact.Id);
                }
                else
                {
                    _addressBookGroup.Contacts.Add(contact);
                }
                InitializeSections();
            });

        public override string GetTitle()
        {
            return "Group".Localize();
        }

        public IMvxCommand SaveCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                    {
                        var nameSection =
                            Sections.FirstOrDefault(section => section.Identifier == "group_info");
                        // The text is stored as typed, with no trimming. A missing row sets the
                        // name to null.
                        _addressBookGroup.Name = (nameSection?.Rows.FirstOrDefault(row => row.Identifier == "name") as TextFieldRow)?.Text;

                        // Persisting first means the reloaded address book includes the edited
                        // group.
                        await _addressBookBL.EditGroup(_addressBookGroup);

                        Shared.Models.AddressBook.AddressBook addressBook = await _addressBookBL.GetAddressBook();
                        CloseCompletionSource?.TrySetResult(addressBook);
                        CloseCommand.Execute();
                    }, (exception) =>
                    {
                        // Errors other than DTPException are sent to App Center Crashes and shown
                        // as a generic localized save error. A DTPException goes to the shared
                        // handler.
                        if (!(exception is DTPException))
                        {
                            Crashes.TrackError(exception);
                            Interaction.Raise(new InteractionMessageModel()
                            {
                                Type = InterActionMessageType.Error,
                                Message = "An_error_occurred_while_saving_the_group_".Localize()
                            });
                        }
                        else
                        {
                            HandleExceptionAsync(exception);
                        }
                    });
                });
            }
        }

        /// <summary>
        /// In this class, it is completed only by a successful save, with the reloaded address
        /// book.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
