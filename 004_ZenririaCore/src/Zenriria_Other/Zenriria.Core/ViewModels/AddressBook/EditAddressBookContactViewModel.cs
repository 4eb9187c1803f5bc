/*
 * Edits one contact of an address book. Prepare stores the address book and contact, and
 * Initialize then builds two sections. The first is a "contact_info" section with name and email
 * text rows. The second is a groups section with one selectable row per group in the address book,
 * checked when the contact already has a group with the same Id. Tapping a group adds or removes
 * it on the contact and rebuilds the sections. Save copies the row texts back into the contact,
 * persists it with EditContact, reloads the address book, completes CloseCompletionSource with it
 * and closes.
 */
using System;
using System.Collections.Generic;
using Zenriria.Core.ViewModels.AddressBook.Parameters;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.Sections.Rows;
using Zenriria.Core.Models.View.AddressBook;
using Zenriria.Core.UI.Keyboard;
using Zenriria.Core.UI.Menu;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Models.AddressBook;

namespace Zenriria.Core.ViewModels.AddressBook
{
    public class EditAddressBookContactViewModel : BaseSectionsViewModel<Section>,
        IMvxViewModel<EditAddressBookContactParameter, Shared.Models.AddressBook.AddressBook>
    {
        /// <summary>
        /// Used only on save: first to persist the contact, then to reload the whole address book.
        /// </summary>
        private readonly IAddressBookBL _addressBookBL;

        private Shared.Models.AddressBook.AddressBook _addressBook;
        /// <summary>
        /// Group toggles and the Name and EmailAddress setters change this contact's fields
        /// directly.
        /// </summary>
        private AddressBookContact _addressBookContact;
        /// <summary>
        /// Kept after the first build so that rebuilding after a group toggle reuses the same rows
        /// and keeps any text already typed in them.
        /// </summary>
        private Section _contactInfoSection;

        public EditAddressBookContactViewModel(IAddressBookBL addressBookBL)
        {
            _addressBookBL = addressBookBL;
        }

        /// <summary>
        /// Must run before Initialize, because the sections and the Name and EmailAddress getters
        /// read through _addressBookContact.
        /// </summary>
        public void Prepare(EditAddressBookContactParameter parameter)
        {
            _addressBook = parameter.AddressBook;
            _addressBookContact = parameter.AddressBookContact;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            InitializeSections();
        }

        public override void InitializeSections()
        {
            base.InitializeSections();

            ObservableCollection<Section> sections = new ObservableCollection<Section>();
            if (_contactInfoSection == null)
            {
                // First build only: the rows start from the contact's current name and email.
                sections.Add(_contactInfoSection = new Section()
                {
                    Identifier = "contact_info",
                    Header = "ContactInfo".Localize(),
                    Rows = new List<Row>()
                    {
                        new TextFieldRow()
                        {
                            Identifier = "name",
                            Placeholder = "Name".Localize(),
                            Text = Name,
                            KeyboardType = KeyboardType.Default,
                        },
                        new TextFieldRow()
                        {
                            Identifier = "email_address",
                            Placeholder = "EmailAddress".Localize(),
                            Text = EmailAddress,
                            KeyboardType = KeyboardType.Default,
                        }
                    }
                });
            }
            else
            {
                sections.Add(_contactInfoSection);
            }

            // Rebuilt on every call so each row's checked state follows current membership. For
            // example, if the contact holds a group with Id 3, the row for group 3 gets true. A
            // null contact group list gives false through "== true", and a null address book or
            // group list gives an empty section.
            sections.Add(new Section()
            {
                Header = "Groups".Localize(),
                Rows = new List<Row>(_addressBook?.Groups?.Select(group =>
                    new AddressBookGroupModel(group, _addressBookContact?.Groups?.Any(it => it.Id == group.Id) == true)
                    {
                        ClickCommand = GroupSelectedCommand,
                        Data = group,
                        Selectable = true
                    }) ?? Enumerable.Empty<AddressBookGroupModel>())
            });

            // A new collection replaces the old one rather than the old one being edited in place.
            Sections = sections;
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

        public override string GetTitle()
        {
            return "Contact".Localize();
        }

        /// <summary>
        /// Each get builds a new command. A group counts as a member when its Id matches, so
        /// RemoveAll also drops duplicates with that Id. Otherwise the group is appended.
        /// </summary>
        public IMvxCommand<AddressBookGroup> GroupSelectedCommand =>
            new MvxCommand<AddressBookGroup>((group) =>
            {
                if (_addressBookContact.Groups.Any(memberGroup => memberGroup.Id == group.Id))
                {
                    _addressBookContact.Groups.RemoveAll(memberGroup => memberGroup.Id == group.Id);
                }
                else
                {
                    _addressBookContact.Groups.Add(group);
                }

                // Rebuilds so the toggled row shows its new checked state.
                InitializeSections();
            });

        public IMvxCommand SaveCommand
        {
            get
            {
                return new MvxCommand(async () =>
                {
                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                    {
                        // The text is read back from the rows, since the view edits the rows
                        // rather than the contact.
                        var emailAddressSection =
                            Sections.FirstOrDefault(section => section.Identifier == "contact_info");
                        // Assigning through the properties trims the text and raises change
                        // notices. A missing row sets null.
                        Name = (emailAddressSection?.Rows?.FirstOrDefault(row => row.Identifier == "name") as
                            TextFieldRow)?.Text;
                        EmailAddress =
                            (emailAddressSection?.Rows?.FirstOrDefault(row => row.Identifier == "email_address") as
                                TextFieldRow)?.Text;

                        // Persisting before reloading means the reloaded address book includes
                        // this edit.
                        await _addressBookBL.EditContact(_addressBookContact);

                        Shared.Models.AddressBook.AddressBook addressBook = await _addressBookBL.GetAddressBook();
                        // TrySetResult does nothing if the source is already completed. A null
                        // source is skipped.
                        CloseCompletionSource?.TrySetResult(addressBook);
                        CloseCommand.Execute();
                    }, HandleExceptionAsync);
                });
            }
        }

        /// <summary>
        /// In this class, only the save path completes it.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public string Name
        {
            get => _addressBookContact.Name;
            set
            {
                // Trims only; null stays null, and "  Ann " becomes "Ann".
                _addressBookContact.Name = value?.Trim();
                RaisePropertyChanged(nameof(Name));
            }
        }

        public string EmailAddress
        {
            get => _addressBookContact.EmailAddress;
            set
            {
                _addressBookContact.EmailAddress = value?.Trim();
                RaisePropertyChanged(nameof(EmailAddress));
            }
        }
    }
}
