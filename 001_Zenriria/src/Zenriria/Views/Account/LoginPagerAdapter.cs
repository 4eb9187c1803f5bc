/*
 * Supplies the four intro pages of the login screen's ViewPager. Each page is inflated from one
 * layout and filled by position: page 0 gets its own image and a title and line built from
 * translations, and pages 1 to 3 get a numbered step title and text from string resources. The
 * inflated view is itself the page key, so adding, matching and removing all work on the same
 * object.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using System;

namespace Zenriria
{
    public class LoginPagerAdapter : PagerAdapter
    {
        /// <summary>
        /// The activity supplies the inflater, resources and translations for every page.
        /// </summary>
        Activity Activity;

        public LoginPagerAdapter(Activity activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// Adds the page to the container and returns that same view as the key that
        /// IsViewFromObject and DestroyItem receive later.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var view = GetInstructionView(position);
            container.AddView(view);
            return view;
        }

        public override void DestroyItem(View container, int position, Java.Lang.Object @object)
        {
            ((ViewPager)container).RemoveView((View)@object);
        }

        /// <summary>
        /// An identity check is enough because each key is the exact view that InstantiateItem
        /// created.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            return view == @object;
        }

        /// <summary>
        /// Must match the cases in GetInstructionView and the four bullets LoginView toggles; a
        /// position with no case would be left unfilled.
        /// </summary>
        public override int Count
        {
            get { return 4; }
        }

        View GetInstructionView(int position)
        {
            // Inflated with no root; InstantiateItem adds it to the container afterwards.
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.LoginPageElement, null);
            var imageView = view.FindViewById<ImageView>(Resource.Id.LoginPageElementView_Imageview);
            // The image is sized before any drawable is set; pages 1 to 3 keep whatever image the
            // layout declares.
            LoginImageHelper.ResizeLoginImage(imageView, Activity);
            var titleTextView = view.FindViewById<TextView>(Resource.Id.LoginPageElementView_Title_Textview);
            var descTextview = view.FindViewById<TextView>(Resource.Id.LoginPageElementView_Desc_Textview);

            switch (position)
            {
                case 0:
                    imageView.SetImageDrawable(Activity.Resources.GetDrawable(Resource.Drawable.Planning));
                    titleTextView.Text = LanguageHelper.GetTranslation(Activity, Resource.String.ScheduleTournament);
                    descTextview.Text = string.Format("{0} {1}", LanguageHelper.GetTranslation(Activity, Resource.String.Zenriria), LanguageHelper.GetTranslation(Activity, Resource.String.IsEasyToUse));
                    break;
                case 1:
                    // Position 1, for example, shows "1. " followed by the CreateAPoll string.
                    titleTextView.Text = "1. " + Activity.Resources.GetString(Resource.String.CreateAPoll);
                    descTextview.Text = Activity.Resources.GetString(Resource.String.FirstText);
                    break;
                case 2:
                    titleTextView.Text ="2. "+ Activity.Resources.GetString(Resource.String.SelectDates);
                    descTextview.Text = Activity.Resources.GetString(Resource.String.SecondText);

                    break;
                case 3:
                    titleTextView.Text = "3. " + Activity.Resources.GetString(Resource.String.WaitForResponses);
                    descTextview.Text = Activity.Resources.GetString(Resource.String.ThirdText);
                    break;
            }
            return view;
        }
    }
}
