/*
 * Single-member enum whose Add repeats ActionButtonType.Add's Text value with a different
 * TextColor.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum AddButtonType
    {
        [TextColor("43B86A"),
        Text("2795")] 
        Add
    }
}
