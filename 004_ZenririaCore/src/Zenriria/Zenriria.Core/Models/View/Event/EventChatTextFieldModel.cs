/*
 * Row holding a chat input's text, placeholder and action label, with a command that takes a
 * string.
 */
using Zenriria.Core.Models.Sections;
using MvvmCross.Commands;

namespace Zenriria.Core.Models.View.Event
{

    public class EventChatTextFieldModel : Row
    {
        public string Message { get; set; }

        public string Placeholder { get; set; }

        public string ActionText { get; set; }

        public IMvxCommand<string> Command { get; set; }
    }

}
