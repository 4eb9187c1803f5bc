// The UI style attributes that the core's style enums carry (missing from the first commit); views read them.
using System;

namespace Zenriria.Core.UI.Style.Attributes
{
    /// <summary>
    /// Limited to fields, such as enum members; without AllowMultiple, a field can carry at most
    /// one of each attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BackgroundColorAttribute : Attribute
    {
        /// <summary>
        /// The colour string and the separate integer alpha are stored as given, with no parsing or
        /// range check.
        /// </summary>
        public BackgroundColorAttribute(string color, int alpha)
        {
            Color = color;
            Alpha = alpha;
        }

        public string Color { get; }
        public int Alpha { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextColorAttribute : Attribute
    {
        /// <summary>
        /// Text and border colours are strings stored unchecked, in the same form as the background
        /// colour.
        /// </summary>
        public TextColorAttribute(string color) { Color = color; }
        public string Color { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class BorderColorAttribute : Attribute
    {
        public BorderColorAttribute(string color) { Color = color; }
        public string Color { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAttribute : Attribute
    {
        public TextAttribute(string text) { Text = text; }
        public string Text { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class FontSizeAttribute : Attribute
    {
        /// <summary>
        /// Font sizes and heights are plain integers that a reader gets exactly as given; no unit
        /// is fixed here.
        /// </summary>
        public FontSizeAttribute(int size) { Size = size; }
        public int Size { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class FontFamilyAttribute : Attribute
    {
        public FontFamilyAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeightAttribute : Attribute
    {
        public HeightAttribute(int height) { Height = height; }
        public int Height { get; }
    }
}
