/*
 * Gives each general button style its text color, background color and font family through
 * attributes.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum ButtonType
    {
        /// <summary>
        /// The FontFamily strings here match FontFamily.Default and FontFamily.DefaultBold, but
        /// they are written as literals, so changing those constants does not change them.
        /// </summary>
        [TextColor("999999"),
        BackgroundColor("e7e7e7", 255),
         FontFamily("CircularPro-Medium")]
        Default,
        [BackgroundColor("179fe8", 255),
        TextColor("ffffff"),
        FontFamily("CircularPro-Medium")]
        Primary,
        [BackgroundColor("47d074", 255),
        TextColor("ffffff"),
        FontFamily("CircularPro-Medium")]
        Secondary,
        [BackgroundColor("ffffff", 255),
        TextColor("179fe8"),
         FontFamily("CircularPro-Book")]
        Link,
        /// <summary>
        /// The background's second argument is 38 here; every other member uses 255.
        /// </summary>
        [TextColor("ffffff"),
        FontFamily("CircularPro-Medium"),
        BackgroundColor("303030", 38)]
        TransparentDark,
        /// <summary>
        /// Outline is the only member with a BorderColor.
        /// </summary>
        [BackgroundColor("ffffff", 255),
        TextColor("179fe8"),
        BorderColor("179fe8"),
        FontFamily("CircularPro-Medium")]
        Outline
    }
}
