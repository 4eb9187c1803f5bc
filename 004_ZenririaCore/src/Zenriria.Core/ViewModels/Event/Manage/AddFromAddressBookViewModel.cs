/*
 * Lets the user pick contacts and whole groups from an address book, then hands the picked
 * contacts back to whoever opened the screen. Prepare supplies the contacts manager. ViewCreated
 * then sets Query, and every Query assignment runs Search, which reloads Contacts and Groups from
 * that manager. ContactModels and GroupModels are rebuilt on each read, and each row is marked
 * selected by matching its Id against the two selection lists. The selection commands toggle those
 * lists and raise the matching property so the view rebinds. AddCommand flattens the selected
 * groups and contacts into one list, completes CloseCompletionSource with it and closes.
 */
using Zenriria.Core.Extensions;
using Zenriria.Core.Manager.Contacts;
using Zenriria.Core.Models.View.AddressBook;
using Zenriria.Core.UI.Menu;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Shared.Core.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Models.Home;
using Shared.BL.Interfaces;
using Shared.Core.Exceptions;
using Shared.Core.Extensions;
using Zenriria.Core.Models.Image;
using Shared.Models.Event.Create;
using Shared.Models.Event.Detail;
using Color = System.Drawing.Color;
using MvvmCross;
using Zenriria.Core.ViewModels.Account;
using Zenriria.Core.ViewModels.Event.Detail;
using Zenriria.Core.ViewModels.Event.Manage;
using Zenriria.Core.ViewModels.Main;
using Xamarin.Essentials;
using Zenriria.Core.Models.Message.Login;
using Zenriria.Core.Services;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class AddFromAddressBookViewModel : BaseViewModel, IMvxViewModel<IContactsManager, IEnumerable<IContact>>
    {
        /// <summary>
        /// Set only by Prepare. Search dereferences it, so Prepare must run before Query is first
        /// assigned.
        /// </summary>
        private IContactsManager _contactsManager;
        private IEnumerable<IContact> _contacts;
        private IEnumerable<IGroup> _groups;
        private bool _segmentIsHidden;
        private string _query;
        /// <summary>
        /// Selection state is kept here rather than on the row models, because ContactModels builds
        /// fresh models on every read. It survives new searches, so a contact hidden by the current
        /// query stays selected and is still returned by AddCommand.
        /// </summary>
        private readonly IList<IContact> _selectedContacts = new List<IContact>();
        private readonly IList<IGroup> _selectedGroups = new List<IGroup>();

        public void Prepare(IContactsManager contactsManager)
        {
            _contactsManager = contactsManager;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Assigning Query runs the first search, which fills Contacts and Groups before the
            // view shows the lists.
            Query = "";
        }

        public override string GetTitle()
        {
            return "Address_book".Localize();
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    IOSPosition = IOSPosition.Left,
                    TranslationKey = "Cancel",
                    Command = CloseCommand
                },
                new MenuItem
                {
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition  = AndroidPosition.Default ,
                    TranslationKey = "Add",
                    Command = AddCommand,
                    Icon = MenuItemIcon.Save
                }
            };
        }

        /// <summary>
        /// The caller sets this and awaits it. AddCommand completes it with the picked contacts,
        /// and the null-conditional call means nothing is delivered when it is left unset.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IEnumerable<IContact> Contacts
        {
            get => _contacts;
            set
            {
                _contacts = value;
                // Raises ContactModels rather than Contacts, because the view binds the projected
                // row models.
                RaisePropertyChanged(() => ContactModels);
            }
        }

        public IEnumerable<IGroup> Groups
        {
            get => _groups;
            set
            {
                _groups = value;
                if (value != null)
                {
                    // Hides the contacts/groups segment when the search finds no groups. For
                    // example, a query matching three contacts and zero groups hides it.
                    SegmentIsHidden = !value.Any();
                }
                else
                {
                    SegmentIsHidden = true;
                }

                RaisePropertyChanged(() => GroupModels);
            }
        }

        public bool SegmentIsHidden
        {
            get => _segmentIsHidden;
            set
            {
                _segmentIsHidden = value;
                RaisePropertyChanged(nameof(SegmentIsHidden));
            }
        }

        public string SearchPlaceHolder => "Search".Localize();
        public string ContactsLabel => "Contacts".Localize();
        public string GroupsLabel => "Groups".Localize();

        /// <summary>
        /// Lazy projection: each enumeration creates new GenericContactModel instances and
        /// recomputes the selected flag by Id lookup in _selectedContacts. The flag therefore
        /// reflects the selection at the moment the view reads it. The result is null when Contacts
        /// is null.
        /// </summary>
        public IEnumerable<GenericContactModel> ContactModels =>
            Contacts?.Select(contact => new GenericContactModel(contact,
                    _selectedContacts.Any(it => it.Id == contact.Id))
            { Data = contact, ClickCommand = ContactSelectionChanged, Selectable = true });

        public IEnumerable<GenericGroupModel> GroupModels =>
            Groups?.Select(group => new GenericGroupModel(group,
                    _selectedGroups.Any(it => it.Id == group.Id))
            { Data = group, ClickCommand = GroupSelectionChanged, Selectable = true });

        public string Query
        {
            get => _query;
            set
            {
                _query = value;
                Search();
            }
        }

        /// <summary>
        /// A new command is created on every get. Each row keeps the instance that existed when
        /// GroupModels was projected.
        /// </summary>
        public IMvxCommand<IGroup> GroupSelectionChanged
        {
            get
            {
                return new MvxCommand<IGroup>(model =>
                {
                    // Toggle by the group's own equality: clicking a selected group removes it,
                    // and clicking any other group adds it. Raising GroupModels then redraws the
                    // rows with the new flags.
                    if (_selectedGroups.Contains(model))
                    {
                        _selectedGroups.Remove(model);
                    }
                    else
                    {
                        _selectedGroups.Add(model);
                    }

                    RaisePropertyChanged(() => GroupModels);
                });
            }
        }

        public IMvxCommand<IContact> ContactSelectionChanged
        {
            get
            {
                return new MvxCommand<IContact>(model =>
                {
                    // Same toggle as for groups. Raising ContactModels rebuilds every contact row
                    // so its selected flag is read again.
                    if (_selectedContacts.Contains(model))
                    {
                        _selectedContacts.Remove(model);
                    }
                    else
                    {
                        _selectedContacts.Add(model);
                    }

                    RaisePropertyChanged(() => ContactModels);
                });
            }
        }

        public virtual IMvxCommand<Models.Sections.Row> RowSelectedCommand
        {
            get
            {
                return new MvxCommand<Models.Sections.Row>(s =>
                {
                    // Any exception from the row command is swallowed, so a failed tap leaves the
                    // screen unchanged.
                    try
                    {
                        // Runs the row's own ClickCommand with its Data; for contact and group
                        // rows, these are the toggle commands above. Rows that are not clickable,
                        // or whose command refuses the data, are ignored.
                        if (s.Clickable && s.ClickCommand.CanExecute(s.Data))
                        {
                            s.ClickCommand.Execute(s.Data);
                        }
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                });
            }
        }

        private void Search()
        {
            // Both lists are replaced on every query change. Their setters raise the row-model
            // properties and recompute SegmentIsHidden.
            Contacts = _contactsManager.SearchContact(Query);
            Groups = _contactsManager.SearchGroup(Query);
        }

        public IMvxCommand AddCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    try
                    {
                        var list = new List<IContact>();
                        // Group members come first, then individually picked contacts. Nothing is
                        // de-duplicated, so a contact picked directly and also belonging to a
                        // picked group appears twice.
                        foreach (var group in _selectedGroups)
                        {
                            list.AddRange(group.Contacts);
                        }

                        list.AddRange(_selectedContacts);

                        // TrySetResult does nothing if the source is already completed, so a
                        // repeated tap does not throw here.
                        CloseCompletionSource?.TrySetResult((list));
                        CloseCommand.Execute();
                    }
                    catch (Exception e)
                    {
                        // The error is reported to App Center crash tracking and shown to the user
                        // as an error message, and the screen stays open.
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                        Interaction.Raise(new Models.Message.Info.InteractionMessageModel
                        {
                            Type = Models.Message.Info.InterActionMessageType.Error,
                            Message = "An_error_occurred_while_adding_contacts".Localize()
                        });
                    }
                });
            }
        }
    }
}
