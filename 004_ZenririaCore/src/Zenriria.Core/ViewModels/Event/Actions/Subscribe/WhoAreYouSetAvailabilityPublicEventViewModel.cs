/*
 * Last step of the public-event availability wizard, where the participant gives a name and email
 * address before subscribing. Initialize fills these from the signed-in account through the User
 * setter, or else from the event participant's stored values. When the user has several addresses,
 * they are offered in a picker. Save subscribes with the current Name and EmailAddress, closes the
 * stack and returns the result. Previous copies the typed values back onto the participant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenriria.Core.Extensions;
using Zenriria.Core.UI.Components.PickerView;
using Zenriria.Core.UI.Style.Button;
using Zenriria.Core.Util.Presentation;
using Zenriria.Core.ViewModels.Event.Actions.Availability;
using MvvmCross.Commands;
using Shared.BL.Interfaces;
using Shared.Models.User;

namespace Zenriria.Core.ViewModels.Event.Actions.Subscribe
{
    public class WhoAreYouSetAvailabilityPublicEventViewModel
        : SetAvailabilityViewModel
    {
        /// <summary>
        /// Set only through User, which also fills Name, EmailAddress and the picker state.
        /// </summary>
        private User _user;
        private PickerListItem _selectedEmailAddress;
        private string _name;
        private string _emailAddress;
        private IEnumerable<PickerListItem> _emailAddresses;
        private bool _hasMultipleEmailAddresses;
        private string _nameLabel;
        private string _emailAddressLabel;

        public WhoAreYouSetAvailabilityPublicEventViewModel(IEventBL eventBL, IAccountBL accountBL)
            : base(eventBL, accountBL)
        {

        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            NameLabel = "Name".Localize();
            EmailAddressLabel = "EmailAddress".Localize();
        }

        public override string GetTitle()
        {
            return "EventWhoAreyou".Localize();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                // With an account identifier, the user's own name and addresses are loaded.
                // Without one, the participant's earlier values are shown, including those saved
                // by PreviousCommand.
                if (_accountBL.HasIdentifier())
                {
                    User = await _accountBL.GetUser();
                }
                else
                {
                    Name = EventParticipant.Name;
                    EmailAddress = EventParticipant.Emailaddress;
                }
            }, HandleExceptionAsync);
        }

        public override IMvxCommand SaveCommand => new MvxCommand(() =>
        {
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                // Uses whatever Name and EmailAddress hold at this moment, so edits made after
                // Initialize are sent. If the call throws, the stack is not closed and the error
                // goes to HandleExceptionAsync.
                var result = await _eventBL.SubscribeToEvent(EventDetail, Name, EmailAddress);
                await ChangePresentationAsync(new CloseStackPresentationHint());
                CloseCompletionSource?.TrySetResult(result);
            }, HandleExceptionAsync);
        });

        /// <summary>
        /// This is the last step, so its number equals the total. For example, a base total of 3
        /// gives step 4 of 4.
        /// </summary>
        protected override int GetCurrentStepNumber()
        {
            return GetTotalStepNumbers();
        }

        protected override int GetTotalStepNumbers()
        {
            return base.GetTotalStepNumbers() + 1;
        }

        public override WizardButtonType GetRightButtonType()
        {
            return WizardButtonType.Save;
        }

        public User User
        {
            get => _user;
            set
            {
                _user = value;

                // Assigning null stores it but leaves Name, EmailAddress and the picker fields
                // unchanged.
                if (_user != null)
                {
                    // With two or more addresses, a picker is shown and its first entry is
                    // selected, which also sets EmailAddress through SelectedEmailAddress. With
                    // exactly one address it is copied directly. With none, EmailAddress becomes
                    // null.
                    if (_user.EmailAddresses.Count() > 1)
                    {
                        HasMultipleEmailAddresses = true;
                        EmailAddresses = _user.EmailAddresses?.Select(x => new PickerListItem(x.Id, x.EmailAddress));
                        SelectedEmailAddress = EmailAddresses?.FirstOrDefault();
                    }
                    else
                    {
                        EmailAddress = _user.EmailAddresses?.FirstOrDefault()?.EmailAddress;
                    }

                    // Any non-null user overwrites Name with the account's name, replacing a value
                    // restored from the participant.
                    Name = _user.Name;
                }
            }
        }

        public PickerListItem SelectedEmailAddress
        {
            get => _selectedEmailAddress;
            set
            {
                _selectedEmailAddress = value;
                // The picked item's Value replaces any address typed or set before.
                EmailAddress = _selectedEmailAddress.Value;
                RaisePropertyChanged(() => EmailAddress);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                _emailAddress = value;

                RaisePropertyChanged(() => EmailAddress);
            }
        }

        /// <summary>
        /// The picker reports its new item here, and routing it through SelectedEmailAddress keeps
        /// EmailAddress in step.
        /// </summary>
        public IMvxCommand<PickerListItem> DropDownValueChangedCommand => new MvxCommand<PickerListItem>(obj =>
        {
            SelectedEmailAddress = obj;
        });

        public IEnumerable<PickerListItem> EmailAddresses
        {
            get => _emailAddresses;
            set
            {
                _emailAddresses = value;
                RaisePropertyChanged(() => EmailAddresses);
            }
        }

        public bool HasMultipleEmailAddresses
        {
            get => _hasMultipleEmailAddresses;
            set
            {
                _hasMultipleEmailAddresses = value;
                RaisePropertyChanged(() => HasMultipleEmailAddresses);
            }
        }

        public string NameLabel
        {
            get => _nameLabel;
            set
            {
                _nameLabel = value;
                RaisePropertyChanged(() => NameLabel);
            }
        }

        public string EmailAddressLabel
        {
            get => _emailAddressLabel;
            set
            {
                _emailAddressLabel = value;
                RaisePropertyChanged(() => EmailAddressLabel);
            }
        }

        public override IMvxCommand PreviousCommand => new MvxCommand(async () =>
        {
            // Writing the typed values onto the participant lets Initialize show them again when
            // this step is reopened without an account identifier.
            if (EventParticipant != null)
            {
                EventParticipant.Name = Name;
                EventParticipant.Emailaddress = EmailAddress;
            }

            base.PreviousCommand.Execute();
        });
    }
}
