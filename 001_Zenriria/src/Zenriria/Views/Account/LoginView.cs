/*
 * Builds the login start view. It inflates a layout, sets up a height-limited ViewPager of intro
 * pages with four bullet indicators that follow the current page, and wires the Google and
 * Facebook buttons to open external login URLs. The email button is only looked up and exposed
 * here, because the hosting LoginFragment attaches its click handler. Google and Facebook logins
 * leave the app through a view intent; the event is tracked first, and the TalmetiaOverride alert
 * may show afterwards.
 */
using Android.App;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.BL;
using System;
using Xamarin.ActionbarSherlockBinding.App;
using Net = Android.Net;

namespace Zenriria
{
    public class LoginView : RelativeLayout
    {
        public LoginView(Activity activity,View parent) : base(activity)
        {
            Activity = activity;
            Initialize();
        }

        /// <summary>
        /// Public so LoginFragment can read and restore the current page across pause and resume.
        /// </summary>
        public ViewPager ViewPager;
        /// <summary>
        /// Assigned in SetLoginButtons; its click handler is attached by LoginFragment.
        /// </summary>
        public RelativeLayout EmailButton;

        Activity Activity;
        View LoginLayout;
        void Initialize()
        {
            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            LoginLayout = Activity.LayoutInflater.Inflate(Resource.Layout.LoginView, null);

            // CreateViewPager must run before SetBulletButtons, which subscribes to
            // ViewPager.PageSelected and needs the pager to exist.
            CreateViewPager();
            SetBulletButtons();
            SetLoginButtons();

            AddView(LoginLayout);
        }

        void CreateViewPager()
        {
            var viewPagerLayout = LoginLayout.FindViewById<RelativeLayout>(Resource.Id.LoginView_ViewPagerContainer);
			// Screen height minus 300, capped at 310, then passed through
			// ScreenHelper.ConvertToDeviceDP: a height of 800 gives 500, capped to 310, while 550
			// gives 250.
			var height = ScreenHelper.GetScreenHeight (Activity) - 300;
			if (height > 310)
				height = 310;

			var viewPagerLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, ScreenHelper.ConvertToDeviceDP (Activity, height));
            viewPagerLayout.LayoutParameters = viewPagerLayoutParams;

            ViewPager = new ViewPager(Activity);
            // The adapter fixes the page count at four, which the bullets below depend on.
            LoginPagerAdapter adapter = new LoginPagerAdapter(Activity);

            ViewPager.Adapter = adapter;

            // The container is found again by the same id, so it is the same layout whose
            // parameters were just set.
            LoginLayout.FindViewById<RelativeLayout>(Resource.Id.LoginView_ViewPagerContainer).AddView(ViewPager);
        }

        void SetBulletButtons()
        {
            var bullet1 = LoginLayout.FindViewById<ImageButton>(Resource.Id.Login_Bullet1);
            var bullet2 = LoginLayout.FindViewById<ImageButton>(Resource.Id.Login_Bullet2);
            var bullet3 = LoginLayout.FindViewById<ImageButton>(Resource.Id.Login_Bullet3);
            var bullet4 = LoginLayout.FindViewById<ImageButton>(Resource.Id.Login_Bullet4);

            // The first bullet starts selected because the pager opens on page 0, and PageSelected
            // fires only on later changes.
            bullet1.Selected = true;

            // For positions 0 to 3 exactly one bullet ends up selected, matching
            // LoginPagerAdapter's four pages.
            ViewPager.PageSelected += (sender, e) =>
            {
                bullet1.Selected = (e.Position == 0);
                bullet2.Selected = (e.Position == 1);
                bullet3.Selected = (e.Position == 2);
                bullet4.Selected = (e.Position == 3);
            };
        }

        void SetLoginButtons()
        {
            // Labels come from LanguageHelper translations rather than plain resource strings.
            LoginLayout.FindViewById<TextView>(Resource.Id.Login_submittext).Text =LanguageHelper.GetTranslation(Activity,Resource.String.ZenriRiaWantsToKnowEmail);
            LoginLayout.FindViewById<TextView>(Resource.Id.login_googletext).Text = LanguageHelper.GetTranslation(Activity, Resource.String.LoginWithGoogle);
            LoginLayout.FindViewById<TextView>(Resource.Id.login_facebooktext).Text = LanguageHelper.GetTranslation(Activity, Resource.String.LoginWithFacebook);

            EmailButton = LoginLayout.FindViewById<RelativeLayout>(Resource.Id.login_emailbutton);
            var googlebutton = LoginLayout.FindViewById<RelativeLayout>(Resource.Id.login_googlebutton);
            var facebookbutton = LoginLayout.FindViewById<RelativeLayout>(Resource.Id.login_facebookbutton);

            googlebutton.Click += (sender, e) =>
            {
                LoginWithGoogle();
            };

            facebookbutton.Click += (sender, e) =>
            {
                LoginWithFacebook();
            };
        }

        /// <summary>
        /// Logs the event, then opens the Facebook login URL for the current environment in
        /// whatever app handles a view intent, such as a browser; this activity stays open behind
        /// it.
        /// </summary>
        public void LoginWithFacebook()
        {
            AnalyticsHelper.TrackEvent((SherlockFragmentActivity)Activity, "login","facebook","authenticate");
            var uri = Net.Uri.Parse(BaseBL.Environment.GetFacebookLoginUrl());
            var intent = new Intent(Intent.ActionView, uri);
            Activity.StartActivity(intent);

            if (TalmetiaOverride.NeedToShowAlert())
            {
                TalmetiaOverride.ShowAlert(Activity);
            }
        }

        /// <summary>
        /// Same flow as LoginWithFacebook, with the Google URL and the event label "google".
        /// </summary>
        public void LoginWithGoogle()
        {
            AnalyticsHelper.TrackEvent((SherlockFragmentActivity)Activity, "login", "google", "authenticate");
            var uri = Net.Uri.Parse(BaseBL.Environment.GetGoogleLoginUrl());
            var intent = new Intent(Intent.ActionView, uri);
            Activity.StartActivity(intent);


            if (TalmetiaOverride.NeedToShowAlert())
            {
                TalmetiaOverride.ShowAlert(Activity);
            }
        }
    }
}
