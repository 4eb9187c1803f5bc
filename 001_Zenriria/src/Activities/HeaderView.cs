/*
 * Builds an event header in code: a centred caption with a bold button beneath it, followed by a
 * thin spacer, all stacked with RelativeLayout rules. The constructor stores the activity and
 * event detail and then calls Initialize. Initialize picks both texts by whether the event type is
 * Matrix and sizes the caption and button as fractions of the screen width that GetWidth returns.
 * The caption's Id anchors the button's Below rule, and the button's Id anchors the spacer's Below
 * rule, so these Ids hold the vertical order together. Tapping the button starts
 * SetAvailabilityActivity.
 */
namespace Zenriria
{
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Text;
    using Android.Text.Style;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    using Zenriria.AL;
    using Zenriria.Model;

    public class HeaderView : RelativeLayout
    {
        public Activity Activity
        {
            get; set;
        }

        public EventDetail EventDetail
        {
            get; set;
        }

        public TextView TextView
        {
            get; set;
        }

        public Button Button
        {
            get; set;
        }

        /// <summary>
        /// Both properties must be set before Initialize runs, because Initialize reads
        /// EventDetail.Type straight away.
        /// </summary>
        public HeaderView(Activity activity, EventDetail eventDetail)
            : base(activity)
        {
            this.Activity = activity;
            this.EventDetail = eventDetail;
            this.Initialize();
        }

        public void Initialize()
        {
            var textResourceTop = 0;
            var textResourceBottom = 0;
            // Only the Matrix event type gets the Matrix pair of labels. Every other type gets the
            // Simple pair.
            if (EventDetail.Type == Zenriria.Core.Constants.EventTypes.Matrix)
            {
                textResourceTop = Resource.String.SetAvailabilityActivity_Matrix_Label_1;
                textResourceBottom = Resource.String.SetAvailabilityActivity_Matrix_Label_2;
            }
            else
            {
                textResourceTop = Resource.String.SetAvailabilityActivity_Simple_Label_1;
                textResourceBottom = Resource.String.SetAvailabilityActivity_Simple_Label_2;
            }

            this.TextView = new TextView(Activity);
            this.TextView.Text = LanguageHelper.GetTranslation(Activity, textResourceTop);
            // The button's Below rule refers to this Id, so changing it means changing that rule
            // too.
            this.TextView.Id = 20;
            // TextAlignment is only available from API level 17, so older devices fall back to
            // Gravity.
            if ((int)Build.VERSION.SdkInt >= 17)
            {
                this.TextView.TextAlignment = TextAlignment.Center;
            }
            else
            {
                this.TextView.Gravity = GravityFlags.Center;
            }
            this.TextView.Gravity = GravityFlags.Center;
            this.TextView.SetTextColor(new Color(85, 85, 85));
            this.TextView.SetTextSize(ComplexUnitType.Dip, 13);
            // The caption is 70% of the screen width with a 15% left margin, which centres it. On
            // a 1080 px screen that is (int)756.0 = 756 px wide with a 162 px margin.
            var layoutParameters = new RelativeLayout.LayoutParams((int)(this.GetWidth() * 0.7), ViewGroup.LayoutParams.WrapContent);
            layoutParameters.SetMargins((int)(this.GetWidth() * 0.15), 20, 0, 10);
            this.TextView.LayoutParameters = layoutParameters;

            this.AddView(this.TextView);

            var buttonText = LanguageHelper.GetTranslation(Activity, textResourceBottom);
            this.Button = new Button(Activity);
            var buttonStyleString = new SpannableString(buttonText);
            // The bold span covers the whole label, from index 0 to its length.
            buttonStyleString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, buttonStyleString.Length(), 0);
            this.Button.SetText(buttonStyleString, TextView.BufferType.Normal);
            // The button is 80% of the screen width with a 10% left margin. On a 1080 px screen
            // that is 864 px wide with a 108 px margin.
            RelativeLayout.LayoutParams btnLayoutParams = new RelativeLayout.LayoutParams((int)(this.GetWidth() * 0.8), ViewGroup.LayoutParams.WrapContent);
            btnLayoutParams.AddRule(LayoutRules.Below, this.TextView.Id);
            btnLayoutParams.SetMargins((int)(this.GetWidth() * 0.1), 15, 0, 0);
            this.Button.Id = 25;
            this.Button.SetTextSize(ComplexUnitType.Dip, 14);
            this.Button.SetTextColor(Color.White);
            this.Button.LayoutParameters = btnLayoutParams;
            this.Button.SetBackgroundDrawable(this.Resources.GetDrawable(Resource.Drawable.custom_button));
            // The click starts SetAvailabilityActivity by type alone and passes no extras from
            // EventDetail.
            this.Button.Click += (object sender, System.EventArgs e) =>
            {
                this.Activity.StartActivity(typeof(Zenriria.Activities.Event.SetAvailabilityActivity));
            };
            this.AddView(this.Button);

            // This is a full-width view 15 px tall placed below the button, and it only adds space
            // under it.
            RelativeLayout.LayoutParams viewParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 15);
            viewParams.AddRule(LayoutRules.Below, this.Button.Id);

            var testing = new View(this.Activity);
            testing.LayoutParameters = viewParams;
            this.AddView(testing);
        }

        /// <summary>
        /// This returns the display width in pixels rather than this view's measured width, so
        /// every fraction above is a fraction of the whole screen.
        /// </summary>
        public int GetWidth()
        {
            return this.Resources.DisplayMetrics.WidthPixels;
        }
    }
}
