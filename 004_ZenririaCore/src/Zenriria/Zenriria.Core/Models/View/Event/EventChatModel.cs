/*
 * Presents one chat message of an event as a list row. Timestamps are converted to local time
 * before formatting, and the avatar text is derived from the sender's name. The edit and remove
 * permissions are decided by the event detail rather than by the message itself.
 */
using Zenriria.Core.Models.Sections;
using MvvmCross.Commands;
using Shared.Core.Extensions;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.Models.View.Event
{

    public class EventChatModel: Row
    {

        internal readonly EventMessage _message;
        private readonly EventDetail _eventDetail;

        public EventChatModel(
            EventDetail eventDetail,
            EventMessage message)
        {
            _eventDetail = eventDetail;
            _message = message;
        }

        /// <summary>
        /// Date and Time both format the same local timestamp, one as a date and one as a time of
        /// day.
        /// </summary>
        public string Date => _message.Date.ToLocalTime().FormatDateTime(false);

        public string Time => _message.Date.ToLocalTime().FormatTime();

        public string Name => _message.Participant.Name;

        public string Body => _message.Body;

        public string Avatar => _message.Participant.Name.GetAvatarText();

        /// <summary>
        /// Delegates the permission check to the event detail, which gets the message to judge.
        /// </summary>
        public bool Editable => _eventDetail.CanEditMessage(_message);

        public bool Removable => _eventDetail.CanRemoveMessage(_message);

        public bool IsRemoved => _message.Deleted;

        public bool IsModififed => _message.Modified;

        /// <summary>
        /// Compares participant ids. When the event has no current participant, the comparison is
        /// made against null.
        /// </summary>
        public bool IsOwnMessage => _message.Participant.Id == _eventDetail.Participant?.Id;

        public IMvxCommand<EventChatModel> OptionsCommand { get; set; }

    }

}
