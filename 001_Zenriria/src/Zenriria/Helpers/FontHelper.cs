/*
 * Helpers for custom fonts in text. FontHelper loads a typeface from the app's assets and either
 * sets it on a TextView or wraps a title string in a CustomTypefaceSpan. That span applies the
 * typeface and a fixed text size when the text is measured and when it is drawn. CellKeyValue
 * pairs a string key with a value of any type.
 */
namespace Zenriria.AL
{
    using Android.App;
    using Android.Graphics;
    using Android.Text;
    using Android.Text.Style;
    using Android.Widget;

    public class FontHelper
    {
        public static void SetFont(TextView textView, Activity context, FontType fontType)
        {
            Typeface typeFace = GetTypeFace(fontType, context);
            textView.SetTypeface(typeFace, TypefaceStyle.Normal);
        }

        /// <summary>
        /// Only FontType.Swagger maps to a font file. Any other value, or a failure to load the
        /// asset, returns null.
        /// </summary>
        public static Typeface GetTypeFace(FontType fontType, Activity context)
        {
            Typeface typeface = null;

            try
            {
                if (fontType == FontType.Swagger)
                {
                    typeface = Typeface.CreateFromAsset(context.Assets, "Font/Swagger.ttf");
                }
            }
            catch (System.Exception)
            {
            }

            return typeface;
        }

        public static Java.Lang.ICharSequence GetCustomTitle(string title, FontType fontType, Activity activity, int fontSize)
        {
            SpannableString str1 = new SpannableString(title);
            Typeface typeface = GetTypeFace(fontType, activity);
            // The span covers the whole title. ExclusiveExclusive means text later inserted at
            // either edge does not take this style.
            str1.SetSpan(new CustomTypefaceSpan(string.Empty, typeface, fontSize), 0, str1.Length(), SpanTypes.ExclusiveExclusive);

            // Taking the full-length subsequence returns the title as a character sequence that
            // still carries the span.
            return (Java.Lang.ICharSequence)str1.SubSequenceFormatted(0, str1.Length());
        }
    }

    /// <summary>
    /// The base family name is left empty because both update methods set the typeface directly on
    /// the paint.
    /// </summary>
    public class CustomTypefaceSpan : TypefaceSpan
    {
        private Typeface Typeface;
        private int FontSize;

        public CustomTypefaceSpan(string family, Typeface typeface, int fontSize)
            : base(family)
        {
            this.Typeface = typeface;
            this.FontSize = fontSize;
        }

        /// <summary>
        /// Drawing and measuring apply the same typeface and size, so the width measured for the
        /// text matches what is drawn.
        /// </summary>
        public override void UpdateDrawState(TextPaint ds)
        {
            applyCustomTypeFace(ds, this.Typeface, FontSize);
        }

        public override void UpdateMeasureState(TextPaint paint)
        {
            applyCustomTypeFace(paint, this.Typeface, FontSize);
        }

        private static void applyCustomTypeFace(Paint paint, Typeface tf, int fontSize)
        {
            // Paint.TextSize is in pixels, so a fontSize of 18 gives 18 px whatever the screen
            // density.
            paint.TextSize = (float)fontSize;
            paint.SetTypeface(tf);
        }
    }

    /// <summary>
    /// Holds a string key together with a value of any type; both can be changed after
    /// construction.
    /// </summary>
    public class CellKeyValue
    {
        public CellKeyValue(string key, object value)
        {
            Key = key;
            Value = value;
        }

        public string Key
        {
            get; set;
        }

        public object Value
        {
            get; set;
        }
    }
 }
