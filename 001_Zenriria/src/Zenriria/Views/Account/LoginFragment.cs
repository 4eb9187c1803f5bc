/*
 * Hosts the login start screen. It puts a LoginView into the layout and adds a
 * LoginWithEmailFragment in a frame parked one screen height below its place. Tapping the view's
 * email button slides that frame up, and the fragment's close image slides it back down and hides
 * the keyboard. The fragment also keeps the pager's page across pause and resume, and marks itself
 * as the first view for NewLoginActivity's Back handling.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Net = Android.Net;

namespace Zenriria
{
    /// <summary>
    /// This should be the start fragment which
    /// handles all Login and Registration
    /// </summary>
    public class LoginFragment : SherlockFragment
    {
     

        LoginView Loginview;
        /// <summary>
        /// Pager page saved in OnPause and restored in OnResume; 0 is the first page, which the
        /// pager already shows, so it needs no restore.
        /// </summary>
        int LoginPagerAdapterIndex;

        FrameLayout LoginWithEmailFrameLayout;
        LoginWithEmailFragment LoginWithEmailFragment;
        int ScreenHeight;
        /// <summary>
        /// Keeps the close handler from being attached more than once, since the email button can
        /// be tapped many times.
        /// </summary>
        bool HasHideViewDelegateBeenSet;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LoginFragment, container, false);
            var relativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.login_relativelayout);

            Loginview = new LoginView(Activity, relativeLayout);
            relativeLayout.AddView(Loginview);

            SetEmailLoginView(view);

            Activity.Window.SetSoftInputMode(SoftInput.StateAlwaysHidden);
            return view;
        }


        public override void OnResume()
        {
            base.OnResume();

            // Tells NewLoginActivity that Back should close the activity while this screen is
            // resumed.
            NewLoginActivity.IsOnFirstView = true;

            // A saved page of 2, for example, scrolls the pager back to the third intro page with
            // animation.
            if (LoginPagerAdapterIndex != 0)
                Loginview.ViewPager.SetCurrentItem(LoginPagerAdapterIndex, true);
        }

        public override void OnPause()
        {
            base.OnPause();
            LoginPagerAdapterIndex = Loginview.ViewPager.CurrentItem;
        }

        void SetEmailLoginView(View view)
        {
            LoginWithEmailFrameLayout = view.FindViewById<FrameLayout>(Resource.Id.login_emailfragment_framelayout);
            // The same value hides the frame below the screen now and slides it back there when
            // the page is closed.
            ScreenHeight = ScreenHelper.ConvertToDeviceDP(Activity, ScreenHelper.GetScreenHeight(Activity));
            LoginWithEmailFrameLayout.TranslationY = ScreenHeight;


            LoginWithEmailFragment = new LoginWithEmailFragment();
            HasHideViewDelegateBeenSet = false;

            FragmentTransaction transaction = this.Activity.SupportFragmentManager.BeginTransaction();
            // The tag and the frame id place the email fragment inside this screen's layout rather
            // than replacing it.
            transaction.Add(LoginWithEmailFrameLayout.Id, LoginWithEmailFragment, "LoginWithEmail");
            transaction.Commit();

            Loginview.EmailButton.Click += (sender, e) =>
            {
                // Sliding to 0 brings the hidden email frame up into view over the start screen.
                LoginWithEmailFrameLayout.Animate().TranslationY(0);

                // The close handler is attached on the first open, not when the fragment is added,
                // because the email fragment binds ClosePageImageView in its OnCreateView, which
                // runs only after the committed transaction is carried out.
                SetCloseEmailLoginDelegate();

                if (TalmetiaOverride.NeedToShowAlert())
                {
                    TalmetiaOverride.ShowAlert(Activity);
                }
            };
        }

        void SetCloseEmailLoginDelegate()
        {
            if (!HasHideViewDelegateBeenSet)
            {
                this.LoginWithEmailFragment.ClosePageImageView.Click += (s, ea) =>
                    {
                        LoginWithEmailFrameLayout.Animate().TranslationY(ScreenHeight);
                        // Hiding the keyboard matters because a text field in the email form may
                        // still hold focus when the frame slides away.
                        this.HideKeyboard();
                    };
                HasHideViewDelegateBeenSet = true;
            }
        }
        
    }
}
