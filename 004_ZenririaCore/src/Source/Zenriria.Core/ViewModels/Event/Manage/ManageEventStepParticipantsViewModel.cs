/*
 * Runs the participants step of the event-management wizard. It edits the shared EventDetail held
 * by the base step view model. Three toggles write straight through to EventDetail. Participants
 * can be added from a name-driven contact search, from the address-book picker, or from a typed
 * name and email. The registration link can be copied or shared. Participants is rebuilt from
 * EventDetail on every read, so each change to the participant list is followed by a
 * property-change notification. SaveCommand first commits any half-typed participant and reaches
 * the base save only if that entry is accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.Manager.Contacts;
using Zenriria.Core.Messages;
using Zenriria.Core.Models.Message.Copy;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Models.Message.Share;
using Zenriria.Core.Models.View.Event;
using Zenriria.Core.Services.Usage;
using Zenriria.Core.UI.Keyboard;
using Zenriria.Core.UI.Style.Button;
using MvvmCross.Commands;
using Platform.ICore.Services.Contacts;
using Platform.ICore.Services.OpenApp;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepParticipantsViewModel : BaseManageEventStepViewModel
    {
        private readonly IContactsManager _contactsManager;
        private readonly IOpenAppService _openAppService;
        private readonly IContactsService _contactService;

        public ManageEventStepParticipantsViewModel(IEventBL eventBL, IUsageService usageService, IAccountBL accountBL, IContactsManager contactsManager, IOpenAppService openAppService, IContactsService contactService, Shared.Core.Interface.ILocalSettingsService settingsService) :
            base(eventBL, usageService, accountBL, settingsService)
        {
            _contactsManager = contactsManager;
            _openAppService = openAppService;
            _contactService = contactService;
        }

        /// <summary>
        /// The three assignments go through the property setters, so each flag is also written back
        /// into EventDetail. AddToAddressBook is forced to true every time the view is created,
        /// whatever EventDetail held before. Analytics is logged before the permission prompt is
        /// awaited.
        /// </summary>
        public override async void ViewCreated()
        {
            base.ViewCreated();

            HideParticipants = EventDetail.HideParticipants;
            ReceiveMessages = EventDetail.SendNotifications;
            AddToAddressBook = true;

            Analyticsservice.LogEvent("create_event_participants", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
            await RequestPermissionsAsync();
        }

        /// <summary>
        /// Any exception from the contacts permission request is reported to App Center Crashes and
        /// swallowed, so view creation carries on without contacts access.
        /// </summary>
        public async Task RequestPermissionsAsync()
        {
            try
            {
                await _contactService.RequestPermissionsAsync();


            }
            catch (Exception exception) 
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
            }
        }
        public string Add => GetTranslation("Add");
        public string ShareWithFriendsLabel => GetTranslation("ShareWithFriends");
        public string ShareAsLinkLabel => GetTranslation("ShareAsALink");
        public string NamePlaceHolder => GetTranslation("Name");
        public string EmailPlaceHolder => GetTranslation("Email_address");
        public string SelectImportAddressBook => GetTranslation("SelectImportAddressBook");
        public string CopyLinkLabel => GetTranslation("Copy");
        /// <summary>
        /// Read live from EventDetail; the EventDetail setter raises a change for this property so
        /// the displayed link follows a newly assigned event.
        /// </summary>
        public string CopyLinkURLText => EventDetail.OpenRegistrationLink;
        public string HideParticipantLabel => GetTranslation("HideParticipants");
        public string ReceiveMessageLabel => GetTranslation("Send_me_a_message_after_a_response");
        public string AddToAddressBookLabel => GetTranslation("Add_participants_to_address_book");

        private bool _hideParticipants;
        /// <summary>
        /// Each toggle keeps its own backing field and mirrors it into EventDetail. The getter
        /// returns only the field, so a later direct change to EventDetail is not seen here until
        /// the property is set again.
        /// </summary>
        public bool HideParticipants 
        {
            get => _hideParticipants;
            set
            {
                _hideParticipants = value;
                EventDetail.HideParticipants = value;
                RaisePropertyChanged(nameof(HideParticipants));
            }
        }


        private bool _receiveMessages;
        public bool ReceiveMessages
        {
            get => _receiveMessages;
            set
            {
                _receiveMessages = value;
                EventDetail.SendNotifications = value;
                RaisePropertyChanged(nameof(ReceiveMessages));
            }
        }

        private bool _addToAddressBook;
        public bool AddToAddressBook
        {
            get => _addToAddressBook;
            set
            {
                _addToAddressBook = value;
                EventDetail.AddToAddressbook = value;
                RaisePropertyChanged(nameof(AddToAddressBook));
            }
        }

        public KeyboardType KeyboardTypeEmail => KeyboardType.EmailAddress;

        /// <summary>
        /// After the base stores the new event, the properties derived from it are refreshed. The
        /// list of sharing apps is rebuilt with the localized title and the event's registration
        /// link, so the share targets always point at the current event.
        /// </summary>
        public override Shared.Models.Event.Detail.EventDetail EventDetail
        {
            get => base.EventDetail;
            set
            {
                base.EventDetail = value;
                RaisePropertyChanged(() => Participants);
                RaisePropertyChanged(() => CopyLinkURLText);
                ShareLinkApplications = _openAppService.GetSharingApps("EnrollTitle".Localize(EventDetail.Title), EventDetail.OpenRegistrationLink);
            }
        }

        /// <summary>
        /// New wrapper models are created on every read, in the reverse of EventDetail.Participants
        /// order. Each wrapper is given this view model's remove and restore commands. The result
        /// is null when EventDetail.Participants is null.
        /// </summary>
        public IEnumerable<EventParticipantModel> Participants =>
            EventDetail.Participants?.Select(x =>
                    new EventParticipantModel(x, EventDetail)
                    {
                        RemoveCommand = RemoveParticipantCommand,
                        AddCommand = AddParticipantCommand
                    })
                .Reverse();

        private IEnumerable<OpenAppModel> _shareLinkApplications;
        public IEnumerable<OpenAppModel> ShareLinkApplications
        {
            get => _shareLinkApplications;
            set
            {
                _shareLinkApplications = value;
                RaisePropertyChanged(nameof(ShareLinkApplications));
            }
        }


        private bool _searchVisible;
        public bool SearchVisible
        {
            get => _searchVisible;
            set
            {
                _searchVisible = value;
                RaisePropertyChanged(nameof(SearchVisible));
            }
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                _emailAddress = value;
                RaisePropertyChanged(nameof(EmailAddress));
            }
        }

        private string _name;

        /// <summary>
        /// The contact search runs only while a name is typed and the email is still empty. For
        /// example, typing "An" with no email shows matches for "An"; once an email is entered, the
        /// next name change hides the search. Setting Name to "" also hides the search, and the add
        /// commands rely on that.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged(nameof(Name));

                if (!string.IsNullOrEmpty(value) && string.IsNullOrEmpty(EmailAddress))
                {
                    SearchVisible = true;
                    SearchContacts = _contactsManager.SearchContact(Name);
                }
                else
                {
                    SearchVisible = false;
                    SearchContacts = null;
                }
            }
        }

        private IEnumerable<IContact> _searchContacts;
        /// <summary>
        /// Private source for the search results; every assignment notifies SearchContactModels,
        /// which is the list the view binds to.
        /// </summary>
        private IEnumerable<IContact> SearchContacts
        {
            get => _searchContacts;
            set
            {
                _searchContacts = value;
                RaisePropertyChanged(() => SearchContactModels);
            }
        }

        /// <summary>
        /// A new list is built on each read. The first row is always a CUSTOM entry carrying the
        /// typed name. Each search hit follows, with AddEnabled taken from
        /// EventDetail.CanAddParticipant. When there are no search results the list holds only the
        /// custom row.
        /// </summary>
        public IEnumerable<AddGenericContactModel> SearchContactModels
        {
            get
            {
                var contacts = new List<AddGenericContactModel>()
                {
                    new AddGenericContactModel(null, false)
                    {
                        CustomName = Name,
                        Type = AddGenericContactModel.GenericType.CUSTOM,
                        ClickCommand = AddContactCommand
                    }
                };

                contacts.AddRange(SearchContacts?.Select(contact => new AddGenericContactModel(contact, false)
                {
                    ClickCommand = AddContactCommand,
                    Data = contact,
                    Selectable = true,
                    AddEnabled = EventDetail.CanAddParticipant(contact.Name, contact.EmailAddress),
                    AddCommand = AddContactCommand
                }) ?? Enumerable.Empty<AddGenericContactModel>());

                return contacts;
            }
        }

        /// <summary>
        /// A CONTACT row adds that contact to the event, then clears both fields; clearing Name
        /// also hides the search. Any other row, such as the custom entry, only hides the search
        /// and publishes a focus-change message so the view can move input focus.
        /// </summary>
        public IMvxCommand<AddGenericContactModel> AddContactCommand => new MvxCommand<AddGenericContactModel>((contact) =>
        {
            if (contact.Type == AddGenericContactModel.GenericType.CONTACT)
            {
                EventDetail.AddParticipant(contact.Contact);
                Name = "";
                EmailAddress = "";

                RaisePropertyChanged(() => Participants);
                RaisePropertyChanged(() => StepSubTitleLabel);
                return;
            }

            SearchVisible = false;
            SearchContacts = null;
            MvxMessenger.Publish(new ChangeFocusMessageModel(this));
        });

        /// <summary>
        /// This is step 8 of the wizard, and the step never blocks navigation because it always
        /// reports itself valid.
        /// </summary>
        protected override int GetCurrentStepNumber() => 8;
        protected override bool IsStepValid() => true;

        protected override string GetStepTitleLabel() => GetTranslation("EventWhoTitle");

        /// <summary>
        /// Only participants not flagged Delete are counted. For example, a count of 1 gives
        /// "OneParticipantSelected", and a count of 3 gives "ParticipantsSelected" with 3 as the
        /// argument. A count of 0, or a null list (the comparison with null is false), falls back
        /// to "ViaEmailOrLink".
        /// </summary>
        protected override string GetStepSubTitleLabel()
        {
            if (Participants?.Count(x => !x.Delete) > 0)
            {
                return GetTranslation(Participants?.Count(x => !x.Delete) == 1 ? "OneParticipantSelected" : "ParticipantsSelected", Participants?.Count(x => !x.Delete));
            }

            return GetTranslation("ViaEmailOrLink");
        }

        /// <summary>
        /// The button shows Invite until EventDetail reports that invitations were sent; after that
        /// it shows Save.
        /// </summary>
        public override WizardButtonType GetRightButtonType()
        {
            if (EventDetail == null || !EventDetail.InvitationsSent) return WizardButtonType.Invite;

            return WizardButtonType.Save;
        }

        /// <summary>
        /// Two interactions are raised in order: first the view is asked to copy the link, then an
        /// info toast confirms the copy.
        /// </summary>
        public IMvxCommand CopyLinkCommand => new MvxCommand(() =>
        {
            Analyticsservice.LogEvent("action_click_participants_copy_link", "IsLoggedIn", _accountBL.HasIdentifier().ToString());

            Interaction.Raise(new InteractionCopyModel() {CopyLink = CopyLinkURLText});
            Interaction.Raise(new InteractionMessageModel()
            {
                Type = InterActionMessageType.Info,
                Message = "Link_copied".Localize()
            });
        });

        /// <summary>
        /// Navigates to the address-book picker with the contacts manager and awaits the selected
        /// contacts. A null or empty result leaves the event untouched.
        /// </summary>
        public IMvxCommand ShowSelectContactFromAddresBookView => new MvxCommand(async () =>
        {
            Analyticsservice.LogEvent("action_click_participants_address_book", "IsLoggedIn", _accountBL.HasIdentifier().ToString());

            var contacts = await NavigateAsync<AddFromAddressBookViewModel, IContactsManager, IEnumerable<IContact>>(_contactsManager);

            if (contacts != null && contacts.Any())
            {
                AddParticipants(contacts);
                await RaisePropertyChanged(()=> Participants);
            }
        });

        /// <summary>
        /// Each toggle command flips its flag through the setter, so EventDetail is updated as
        /// well.
        /// </summary>
        public IMvxCommand ReceiveMessageCommand => new MvxCommand(() => ReceiveMessages = !ReceiveMessages);
        public IMvxCommand HideParticipantsCommand => new MvxCommand(() => HideParticipants = !HideParticipants);
        public IMvxCommand AddToAddressBookCommand => new MvxCommand(() => AddToAddressBook = !AddToAddressBook);

        /// <summary>
        /// Null arguments are ignored. Removal is delegated to EventDetail, and the list is then
        /// re-raised so the view rebuilds its wrappers.
        /// </summary>
        public IMvxCommand<EventParticipantModel> RemoveParticipantCommand => new MvxCommand<EventParticipantModel>((participantModel) =>
        {
            if (participantModel == null)
            {
                return;
            }

            EventDetail.RemoveParticipant(participantModel.Participant);
            RaisePropertyChanged(() => Participants);
        });

        /// <summary>
        /// Restores a participant by clearing its Delete flag; the participant object stays in
        /// EventDetail, and the refreshed list shows it as active again.
        /// </summary>
        public IMvxCommand<EventParticipantModel> AddParticipantCommand => new MvxCommand<EventParticipantModel>((participantModel) =>
        {
            if (participantModel == null)
            {
                return;
            }

            participantModel.Participant.Delete = false;
            RaisePropertyChanged(() => Participants);
        });

        /// <summary>
        /// On success the typed fields are cleared and the search is hidden. On a validation
        /// failure the fields are kept so the user can correct them.
        /// </summary>
        public IMvxCommand AddCustomParticipantCommand => new MvxCommand(() =>
        {
            if (AddParticipant(Name, EmailAddress))
            {
                Name = "";
                EmailAddress = "";
                SearchVisible = false;

                RaisePropertyChanged(() => Participants);
            }
        });

        /// <summary>
        /// The analytics event name is built from the lowercased app name. Any exception is
        /// swallowed, so a failed share does not surface to the user.
        /// </summary>
        public IMvxCommand<OpenAppModel> ShareSelectedCommand => new MvxCommand<OpenAppModel>((s) =>
        {
            try
            {
                Analyticsservice.LogEvent("action_click_participants_" + s.Name.ToLower(), "IsLoggedIn", _accountBL.HasIdentifier().ToString());

                Interaction.Raise(new InteractionShareModel()
                {
                    Model = s
                });
            }
            catch (Exception)
            {
                Console.WriteLine();
            }

        });

        /// <summary>
        /// The pending check uses IsNullOrWhiteSpace, while AddParticipant uses IsNullOrEmpty. For
        /// example, Name "Ann" with an empty email makes AddParticipant raise "email required" and
        /// return false, and the save is abandoned. When both fields are blank, the save goes
        /// straight to the base command.
        /// </summary>
        public override IMvxAsyncCommand SaveCommand => new MvxAsyncCommand(async () =>
        {
            if (!string.IsNullOrWhiteSpace(Name) || !string.IsNullOrWhiteSpace(EmailAddress))
            {
                //Still has a pending participant, add it before saving
                if (!AddParticipant(Name, EmailAddress))
                {
                    return;
                }
            }

            await base.SaveCommand.ExecuteAsync();
        });

        /// <summary>
        /// Checks run in a fixed order: name present, email present, email format, then duplicate.
        /// The first failure raises a message and returns false. The first three messages carry a
        /// Field ("name" or "email") so the view can mark that input; the duplicate message has no
        /// Field. On success the participant is added and focus is sent back to the name field.
        /// </summary>
        private bool AddParticipant(string name, string emailAddress)
        {
            
            if (string.IsNullOrEmpty(name))
            {
                Interaction.Raise(new InteractionMessageModel()
                {
                    Message = "Name_required".Localize(),
                    Field = "name"
                });
                return false;
            }

            if (string.IsNullOrEmpty(emailAddress))
            {
                Interaction.Raise(new InteractionMessageModel()
                {
                    Message = "Email_address_required".Localize(),
                    Field = "email"
                });
                return false;
            }

            if (!emailAddress.IsValidEmailAddress())
            {
                Interaction.Raise(new InteractionMessageModel()
                {
                    Message = "EmailAddressInvalid".Localize(),
                    Field = "email"
                });
                return false;
            }

            var participant = new EventParticipant()
            {
                Name = name,
                Emailaddress = emailAddress,
            };

            if (!EventDetail.CanAddParticipant(participant))
            {
                Interaction.Raise(new InteractionMessageModel()
                {
                    Message = "This_contact_has_already_been_added".Localize()
                });
                return false;
            }

            EventDetail.AddParticipant(participant);
            MvxMessenger.Publish(new ChangeFocusMessageModel(this) { FocusOnName = true });

            return true;
        }


        /// <summary>
        /// Contacts that EventDetail rejects are skipped silently, and only accepted ones are
        /// counted. For example, picking 3 contacts when 1 is already present adds 2 and shows the
        /// plural message with 2. If none are added, no message is shown.
        /// </summary>
        private void AddParticipants(IEnumerable<IContact> contacts)
        {
            var count = 0;

            foreach (var contact in contacts)
            {
                if (EventDetail.CanAddParticipant(contact))
                {
                    EventDetail.AddParticipant(contact);
                    count++;
                }
            }

            if (count > 0)
            {
                Interaction.Raise(new InteractionMessageModel()
                {
                    Type = InterActionMessageType.Info,
                    Message = count == 1 ? "One_participant_has_been_added".Localize() : "_participants_have_been_added".Localize(count)
                });
            }
        }
    }
}
