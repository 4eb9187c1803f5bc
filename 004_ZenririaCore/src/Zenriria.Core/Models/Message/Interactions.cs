// The interaction requests that view models raise to their views (alerts, messages, share, copy, mail, scroll...),
// missing from the first commit.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Platform.ICore.Services.OpenApp;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.UI.Menu;

namespace Zenriria.Core.Models.Message
{
    /// <summary>
    /// Has no members, so a receiver has to check the concrete type of a request before it can read
    /// any of its data.
    /// </summary>
    public abstract class InteractionModel
    {
    }

    /// <summary>
    /// One button of an alert: its label and kind, plus the command and data the view attaches to
    /// it.
    /// </summary>
    public class InteractionButtonModel
    {
        public string Label { get; set; }
        public ICommand Command { get; set; }
        public object Data { get; set; }
        public InteractionButtonType Type { get; set; }
    }

    public class InteractionSendEmailModel : InteractionModel
    {
        public string Name { get; set; }
        public string OrganizerEmail { get; set; }
    }

    /// <summary>
    /// Points at a table cell. Section and row are fixed when the object is built.
    /// </summary>
    public class InteractionTableViewModel : InteractionModel
    {
        public InteractionTableViewModel(int section, int row)
        {
            Section = section;
            Row = row;
        }

        public int Section { get; }
        public int Row { get; }
    }

    /// <summary>
    /// Sets whether the navigation bar is enabled and which menu items it offers.
    /// </summary>
    public class InteractionNavigationBarModel : InteractionModel
    {
        public bool IsEnabled { get; set; }
        public IEnumerable<MenuItem> MenuItems { get; set; }
    }
}

namespace Zenriria.Core.Models.Message.Info
{
    /// <summary>
    /// A message of a given type. Field is an optional string that goes along with it.
    /// </summary>
    public class InteractionMessageModel : InteractionModel
    {
        public InterActionMessageType Type { get; set; }
        public string Message { get; set; }
        public string Field { get; set; }
    }
}

namespace Zenriria.Core.Models.Message.Alert
{
    using Zenriria.Core.Models.Message.Input;

    /// <summary>
    /// Buttons and TextFields start out as empty lists, so callers can add to them without a null
    /// check. Buttons is typed as IList and TextFields as List.
    /// </summary>
    public class InteractionAlertModel : InteractionModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public InteractionAlertType Type { get; set; }
        public IList<InteractionButtonModel> Buttons { get; set; } = new List<InteractionButtonModel>();
        public List<InteractionTextFieldModel> TextFields { get; set; } = new List<InteractionTextFieldModel>();
    }
}

namespace Zenriria.Core.Models.Message.Input
{
    /// <summary>
    /// A text field of an alert. Listeners learn of each edit through ValueChanged.
    /// </summary>
    public class InteractionTextFieldModel
    {
        private string _text;

        public event EventHandler<string> ValueChanged;

        public string Placeholder { get; set; }

        /// <summary>
        /// The value is stored before ValueChanged fires, so a handler that reads Text sees the new
        /// value. The event fires on every set, even when the value is unchanged.
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                ValueChanged?.Invoke(this, value);
            }
        }
    }
}

namespace Zenriria.Core.Models.Message.Scroll
{
    /// <summary>
    /// Asks the view to scroll to a section.
    /// </summary>
    public class InteractionScrollModel : InteractionModel
    {
        /// <summary>The index of the section to scroll to.</summary>
        public int Section { get; set; }
    }
}

namespace Zenriria.Core.Models.Message.Share
{
    /// <summary>
    /// Carries the OpenAppModel that describes what to share.
    /// </summary>
    public class InteractionShareModel : InteractionModel
    {
        public OpenAppModel Model { get; set; }
    }
}

namespace Zenriria.Core.Models.Message.Copy
{
    /// <summary>
    /// Holds the link text to be copied.
    /// </summary>
    public class InteractionCopyModel : InteractionModel
    {
        public string CopyLink { get; set; }
    }
}

namespace Zenriria.Core.Models.Message.AddToAgenda
{
    /// <summary>
    /// An entry to add to the device agenda. End is nullable, so an entry can have a start and no
    /// end.
    /// </summary>
    public class InteractionAddToAgendaModel : InteractionModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Label { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime? End { get; set; }
    }
}

namespace Zenriria.Core.Models.Message.Login
{
    /// <summary>
    /// Carries the login URL the view should open.
    /// </summary>
    public class InteractionGoogleLoginModel : InteractionModel
    {
        public string GoogleLoginUrl { get; set; }
    }

    /// <summary>Asks the platform to register its push token now that the user is known.</summary>
    public class InteractionNotificationTokenModel : InteractionModel
    {
    }
}

namespace Zenriria.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    /// <summary>
    /// The messenger messages below carry only their sender, except ChangeFocusMessageModel, which
    /// also has a flag.
    /// </summary>
    public class RemoveBannerMessageModel : MvxMessage
    {
        public RemoveBannerMessageModel(object sender) : base(sender) { }
    }

    public class RemoveBannerOverviewMessageModel : MvxMessage
    {
        public RemoveBannerOverviewMessageModel(object sender) : base(sender) { }
    }

    public class ScrollChatMessageModel : MvxMessage
    {
        public ScrollChatMessageModel(object sender) : base(sender) { }
    }

    /// <summary>
    /// FocusOnName is not a constructor argument. It is set after construction and defaults to
    /// false.
    /// </summary>
    public class ChangeFocusMessageModel : MvxMessage
    {
        public ChangeFocusMessageModel(object sender) : base(sender) { }
        public bool FocusOnName { get; set; }
    }
}
