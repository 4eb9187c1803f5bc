/*
 * Maps each action button text size to a point size through its FontSize attribute.
 */
using Zenriria.Core.UI.Style.Attributes;

namespace Zenriria.Core.UI.Style.Button
{
    public enum ActionButtonTextSize
    {
        /// <summary>
        /// Default is value 0 and carries 13, the same as Size13, yet the two remain distinct
        /// members.
        /// </summary>
        [FontSize(13)]
        Default,
        [FontSize(12)]
        Size12,
        [FontSize(13)]
        Size13,
        [FontSize(14)]
        Size14,
        [FontSize(16)]
        Size16,
        [FontSize(18)]
        Size18,
        [FontSize(20)]
        Size20,
        [FontSize(22)]
        Size22,
        [FontSize(24)]
        Size24
    }
}
