/*
 * Backs the organizer step of a multi-step event wizard, where the user gives the organizer's name
 * and email address before moving on to the preview step. Initialize loads the signed-in user, and
 * assigning User refreshes the bindings for the email picker and text field. Name and EmailAddress
 * read from EventDetail.Organizer and write to it and to any participant flagged as organizer, so
 * the two stay in step. A picker choice flows from DropDownValueChangedCommand through
 * SelectedEmailAddress into EmailAddress, and NextCommand validates these values before handing
 * over to the base navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Commands;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.Services.Usage;
using MvvmCross.Forms.ViewModels;
using Zenriria.Core.UI.Components.PickerView;
using Shared.BL.Interfaces;
using Shared.Core.Extensions;
using Shared.Core.Interface;
using Shared.Models.Event.Detail;
using Zenriria.Core.UI.Keyboard;
using System.Threading.Tasks;
using Shared.Models.User;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public class ManageEventStepOrganizerViewModel : BaseManageEventStepViewModel
    {
        private User _user;
        private PickerListItem _selectedEmailAddress;

        public ManageEventStepOrganizerViewModel(
            IEventBL eventBL,
            IUsageService usageService,
            IAccountBL accountBL,
            ILocalSettingsService settingsService) : base(eventBL, usageService, accountBL, settingsService)
        {
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analyticsservice.LogEvent("create_event_organizer", "IsLoggedIn", _accountBL.HasIdentifier().ToString());
            // The user is only fetched when the account has an identifier, so User otherwise stays
            // null, which leaves the email text field enabled and the action button label unset.
            // Failures go to HandleExceptionAsync after a one-second delay.
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                if (_accountBL.HasIdentifier())
                {
                    User = await _accountBL.GetUser();
                }
            }, async (exception) =>
            {
                await Task.Delay(1000);
                HandleExceptionAsync(exception);
            });
        }

        public override EventDetail EventDetail
        {
            get => base.EventDetail;
            // Name and EmailAddress read straight from EventDetail, so replacing it must re-notify
            // both or the bound fields would keep showing the old event's values.
            set
            {
                base.EventDetail = value;
                RaisePropertyChanged(() => Name);
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        public User User
        {
            get => _user;
            // The notifications fire even when User is set to null, but the button label is only
            // changed for a non-null user.
            set
            {
                _user = value;
                RaisePropertyChanged(() => EmailAddresses);
                RaisePropertyChanged(() => HasEmailAddresses);
                RaisePropertyChanged(() => EmailTextFieldEnabled);
                if (_user != null)
                {
                    EmailAddressesActionButtonLabel = "Ready".Localize();
                }
            }
        }

        /// <summary>
        /// A new command is built on each read. The organizer participant is added only while
        /// creating and only if none exists yet, so going back and forward does not add it twice.
        /// On an invalid step it returns before the base navigation runs.
        /// </summary>
        public override IMvxCommand NextCommand => new MvxCommand(() =>
        {
            if (!IsStepValid())
            {
                return;
            }
            if (!EventDetail.Participants.Any(it => it.IsOrganizer) && EventDetail.IsCreating)
            {
                EventDetail.AddParticipant(new EventParticipant
                {
                    Name = Name,
                    Emailaddress = EmailAddress,
                    IsOrganizer = true
                });
            }
            base.NextCommand.Execute();
        });

        /// <summary>
        /// Checks run in order and stop at the first failure, raising one error for that field:
        /// empty name, then empty email, then malformed email.
        /// </summary>
        protected override bool IsStepValid()
        {
            if (string.IsNullOrWhiteSpace(Name))
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Field = "name",
                    Message = "Please_enter_your_name",
                    Type = InterActionMessageType.Error
                });
                return false;
            }
            if (string.IsNullOrWhiteSpace(EmailAddress))
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Field = "email",
                    Message = "Please_fill_in_your_email_address",
                    Type = InterActionMessageType.Error
                });
                return false;
            }
            if (!EmailAddress.IsValidEmailAddress())
            {
                Interaction.Raise(new InteractionMessageModel
                {
                    Field = "email",
                    Message = "EmailAddressInvalid",
                    Type = InterActionMessageType.Error
                });
                return false;
            }
            return true;
        }

        protected override int GetCurrentStepNumber()
        {
            // Fixed position of this step in the wizard's numbering.
            return 6;
        }

        protected override string GetStepTitleLabel()
        {
            return GetTranslation("EventWhoAreyou");
        }

        protected override string GetStepSubTitleLabel()
        {
            return GetTranslation("YourNameAndEmail");
        }

        protected override Type GetNextViewController()
        {
            return typeof(ManageEventStepPreviewViewModel);
        }

        public KeyboardType KeyboardEmail => KeyboardType.EmailAddress;

        public string Name
        {
            get => EventDetail.Organizer.Name;
            set
            {
                EventDetail.Organizer.Name = value;
                var organizer = EventDetail.Participants.FirstOrDefault(it => it.IsOrganizer);
                if (organizer != null)
                {
                    organizer.Name = value;
                }
            }
        }

        public string EmailAddress
        {
            get => EventDetail.Organizer.Emailaddress;
            set
            {
                value = value.Replace(" ", string.Empty);
                EventDetail.Organizer.Emailaddress = value;
                var organizer = EventDetail.Participants.FirstOrDefault(it => it.IsOrganizer);
                if (organizer != null)
                {
                    organizer.Emailaddress = value;
                }
            }
        }

        private string _emailAddressesActionButtonLabel;

        /// <summary>
        /// Rebuilt on every read, so each access creates fresh PickerListItem objects. It is null
        /// when there is no user or the user has no address list.
        /// </summary>
        public IEnumerable<PickerListItem> EmailAddresses => User?.EmailAddresses?
            .Select(emailAddress => new PickerListItem(emailAddress.Id, emailAddress.EmailAddress));

        /// <summary>
        /// The picker only appears for more than one address. With 0 addresses this is false and
        /// the text field is enabled, with 1 it is false and the field is disabled, and with 3 it
        /// is true and the field is enabled.
        /// </summary>
        public bool HasEmailAddresses => EmailAddresses != null && EmailAddresses.Count() > 1;
        public bool HasNoEmailAddress => string.IsNullOrEmpty(EmailAddress);
        public bool EmailTextFieldEnabled => IsEmailTextFieldEnabled();

        /// <summary>
        /// The text field is only locked when the user has exactly one address. A null list or any
        /// other count leaves it editable.
        /// </summary>
        public bool IsEmailTextFieldEnabled()
        {
            if (EmailAddresses == null)
            {
                return true;
            }

            if (EmailAddresses?.Count() != 1)
            {
                return true;
            }

            return false;
        }

        public IMvxCommand<PickerListItem> DropDownValueChangedCommand => new MvxCommand<PickerListItem>((obj) =>
        {
            SelectedEmailAddress = obj;
        });

        public PickerListItem SelectedEmailAddress
        {
            get => _selectedEmailAddress;
            // The value is routed through the EmailAddress setter, so spaces are stripped. That
            // setter raises no change itself, which is why EmailAddress is notified here.
            set
            {
                _selectedEmailAddress = value;
                EmailAddress = _selectedEmailAddress.Value;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        public string NameLabel => "Name".Localize();
        public string EmailAddressLabel => "EmailAddress".Localize();

        public string EmailAddressesActionButtonLabel
        {
            get => _emailAddressesActionButtonLabel;
            set
            {
                _emailAddressesActionButtonLabel = value;
                RaisePropertyChanged(() => EmailAddressesActionButtonLabel);
            }
        }
    }
}
