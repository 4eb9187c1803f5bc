/*
 * Gives each action button kind its look through attributes: a BackgroundColor with a second
 * numeric argument, a Text value, and on some members a TextColor. Code that styles a button reads
 * these attributes from the enum member.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum ActionButtonType
    {
        [BackgroundColor("47d074", 255),
        Text("2795")]
        Add,
        [BackgroundColor("43B86A", 255),
        Text("1f30d")]
        Gps,
        [BackgroundColor("179fe8", 255),
        Text("2795")]
        AddToCalendar,
        [BackgroundColor("179fe8", 255),
        Text("1f697")]
        Route,
        [BackgroundColor("47d074", 255),
        Text("2764")]
        Like,
        [BackgroundColor("47d074", 255),
        Text("1f4cc")]
        Pick,
        [BackgroundColor("47d074", 255),
        Text("2714")]
        Yes,
        [BackgroundColor("f5a623", 255),
        Text("2753")]
        Maybe,
        [BackgroundColor("e64a4a", 255),
        Text("274c")]
        No,
        /// <summary>
        /// Remove has no BackgroundColor attribute, unlike every member before it, so any lookup of
        /// that attribute finds nothing for it.
        /// </summary>
        [TextColor("80ffffff"),
         Text("274c")] 
        Remove,
        [BackgroundColor("179fe8", 255),
        Text("2714")]
        Subscribe,
        [TextColor("ffffff"),
        BackgroundColor("47d074", 255),
        Text("1f512")] 
        Close,
        [TextColor("ffffff"),
        BackgroundColor("303030", 255),
        Text("2B60")]
        ArrowBack,
        [TextColor("ffffff"),
        BackgroundColor("303030", 255),
        Text("2B62")]
        ArrowNext,
        /// <summary>
        /// Attending has the same value as Subscribe but no attributes of its own, and ToString may
        /// return either name for that value.
        /// </summary>
        Attending = Subscribe
    }
}
