/*
 * Maps three agenda button font choices to point sizes 12, 13 and 14.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum AgendaButtonTextSize
    {
        [FontSize(12)]
        Font12,
        [FontSize(13)]
        Font13,
        [FontSize(14)]
        Font14
    }
}
