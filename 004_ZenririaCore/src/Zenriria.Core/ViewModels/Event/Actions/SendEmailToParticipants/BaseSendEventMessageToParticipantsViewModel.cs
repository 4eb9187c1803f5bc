/*
 * Base for screens that compose a text and send it to a chosen group of an event's participants.
 * Prepare stores the event, and ViewCreated then fills the default text, the dropdown entries (one
 * per MessageToParticipantsType value), the preselected entry and the labels. Subclasses supply
 * the title, the default text and the preselection. Send maps the selected entry back to the enum,
 * calls the business layer, shows an info message and closes.
 */
using System.Collections.Generic;
using System.Linq;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message.Info;
using Zenriria.Core.UI.Components.PickerView;
using Zenriria.Core.UI.Menu;
using Zenriria.Core.Util.Configuration;
using Zenriria.Core.ViewModels.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Plugin.Multilingual;
using Shared.BL.Interfaces;
using Shared.Models.Enums;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.ViewModels.Event.Actions.SendEmailToParticipants
{
    public abstract class BaseSendEventMessageToParticipantsViewModel : BaseViewModel, IMvxViewModel<EventDetail>
    {
        private readonly IEventBL _eventBL;
        private string _text;
        private string _textLabel;
        private string _sendToLabel;
        private IEnumerable<PickerListItem> _items;
        private PickerListItem _selectedItem;
        private string _selectedItemText;
        private string _actionButtonLabel;


        protected BaseSendEventMessageToParticipantsViewModel(IEventBL eventBL)
        {
            _eventBL = eventBL;
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    // Cancel shows on the iOS left only. Send shows on the iOS right and in the
                    // default Android position.
                    Command = CloseCommand,
                    IOSPosition = IOSPosition.Left,
                    AndroidPosition = AndroidPosition.None,
                    TranslationKey = "Cancel"
                },
                new MenuItem()
                {
                    Command = SendCommand,
                    IOSPosition = IOSPosition.Right,
                    AndroidPosition = AndroidPosition.Default,
                    TranslationKey = "Send"
                },
            };
        }

        public void Prepare(EventDetail parameter)
        {
            EventDetail = parameter;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Items must be assigned before GetSelectedDropdownItem runs, because subclasses
            // search Items. Both default text and preselection read EventDetail, so Prepare must
            // come first.
            Text = GetDefaultText();
            Items = GetDropdownItems();
            SelectedItem = GetSelectedDropdownItem();
            ActionButtonLabel = "Done".Localize();
            TextLabel = "Message".Localize();
            SendToLabel = "Send_To".Localize();
        }

        protected abstract string GetDefaultText();

        protected virtual IEnumerable<PickerListItem> GetDropdownItems()
        {
            // Each enum value becomes an entry whose Id is its integer value and whose text is its
            // localized name. A failed array cast yields null instead of throwing.
            return (MessageToParticipantsType.GetValues(typeof(MessageToParticipantsType)) as MessageToParticipantsType[])?
                .Select(itemType => new PickerListItem((int)itemType, itemType.Localize()));
        }
        
        protected abstract PickerListItem GetSelectedDropdownItem();

        public EventDetail EventDetail { get; set; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                RaisePropertyChanged("Text");
            }
        }

        public string TextLabel
        {
            get => _textLabel;
            set
            {
                _textLabel = value;
                RaisePropertyChanged("TextLabel");
            }
        }

        public string SendToLabel
        {
            get => _sendToLabel;
            set
            {
                _sendToLabel = value;
                RaisePropertyChanged("SendToLabel");
            }
        }
        
        public IEnumerable<PickerListItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        public PickerListItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                // Copies the entry's display value so views can bind to the text alone.
                SelectedItemText = SelectedItem.Value;
                RaisePropertyChanged("SelectedItem");
            }
        }
        
        public string SelectedItemText
        {
            get => _selectedItemText;
            set
            {
                _selectedItemText = value;
                RaisePropertyChanged("SelectedItemText");
            }
        }
        
        public IMvxCommand<PickerListItem> DropDownValueChangedCommand =>
            new MvxCommand<PickerListItem>(i => SelectedItem = i);
        
        public virtual IMvxCommand SendCommand => new MvxCommand(async () =>
        {
            TaskNotifier = SyterelNotifyTask.Create(async () =>
            {
                    // The Id holds the integer enum value from GetDropdownItems, so the cast
                    // restores the chosen recipient type.
                    var type = (MessageToParticipantsType)SelectedItem.Id;
                    await _eventBL.SendExtraMessageToParticipants(EventDetail, Text, type);
                    Interaction.Raise(new InteractionMessageModel()
                    {
                        Type = InterActionMessageType.Info,
                        Message = "The_message_has_been_sent_to_the_selected_participants".Localize()
                    });
                    // The view closes only after the send and the info message succeed.
                    await CloseAsync();
            },HandleExceptionAsync);
        });

        public string ActionButtonLabel
        {
            get => _actionButtonLabel;
            set
            {
                _actionButtonLabel = value;
                RaisePropertyChanged("ActionButtonLabel");
            }
        }
    }
}
