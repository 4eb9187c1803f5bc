/*
 * Gives each agenda day button state a background, text and border color through attributes; every
 * member sets all three.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum AgendaButtonType
    {
        [BackgroundColor("ffffff", 255),
        TextColor("000000"),
        BorderColor("d8d8d8")]
        Default,
        [BackgroundColor("47d074", 255),
        TextColor("ffffff"),
        BorderColor("47d074")]
        Selected,
        /// <summary>
        /// Disabled uses one color value for background, text and border.
        /// </summary>
        [BackgroundColor("d8d8d8", 255),
        TextColor("d8d8d8"),
        BorderColor("d8d8d8")]
        Disabled,
        /// <summary>
        /// InThePast and Today differ from Default only in TextColor.
        /// </summary>
        [BackgroundColor("ffffff", 255),
        TextColor("d8d8d8"),
        BorderColor("d8d8d8")]
        InThePast,
        [BackgroundColor("ffffff", 255),
        TextColor("179fe8"),
        BorderColor("d8d8d8")]
        Today
   }
}
