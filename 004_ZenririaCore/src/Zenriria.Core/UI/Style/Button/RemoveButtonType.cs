/*
 * Single-member enum whose Remove carries the same attribute values as ActionButtonType.Remove.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum RemoveButtonType
    {
        [TextColor("80ffffff"),
        Text("274c")]
        Remove
    }
}
