/*
 * Pairs each button size with a Height and a FontSize attribute. Height falls from 60 to 25.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum ButtonSize
    {
        [Height(60)]
        [FontSize(18)]
        Big,
        /// <summary>
        /// Medium keeps Big's font size of 18 and differs only in height.
        /// </summary>
        [Height(50)]
        [FontSize(18)]
        Medium,
        [Height(40)]
        [FontSize(16)]
        Small,
        [Height(30)]
        [FontSize(14)]
        XSmall,
        [Height(25)]
        [FontSize(12)]
        XXSmall
    }
}
