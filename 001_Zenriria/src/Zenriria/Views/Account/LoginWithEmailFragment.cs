/*
 * Email sign-up and login form that switches between two modes on one pair of text fields.
 * HasAccount picks the mode: false shows name and email for registration, true shows email and
 * password for login, and the same submit text calls Register or UserLogin to match. Switching
 * modes runs a card-flip animation that swaps the field setup halfway through, guarded by
 * IsAnimating. Submissions go through AccountBL: registration moves on to a confirmation fragment,
 * login starts LoggedInActivity, and a ZenririaException is shown in a dialog.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using System;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria
{
    public class LoginWithEmailFragment : SherlockFragment
    {
        ScrollView ScrollView;
        ImageView MainImageview;
        /// <summary>
        /// Public so LoginFragment can hook its close handler; it stays null until OnCreateView has
        /// run.
        /// </summary>
        public ImageView ClosePageImageView;

        EditText FirstEditText;
        EditText SecondEditText;
        ImageView FirstEditImageView;
        ImageView SecondEditImageView;

        TextView SignUpTextView;
        TextView HaveAccountTextView;

        /// <summary>
        /// false means sign-up mode and true means login mode; the have-account click handler flips
        /// it before the animation reads it.
        /// </summary>
        bool HasAccount;


        RelativeLayout EmailLoginScrollViewChildRelativeLayout;
        /// <summary>
        /// Set for the whole flip so a second tap cannot start an overlapping animation and leave
        /// the mode out of step with the fields.
        /// </summary>
        bool IsAnimating;

        /// <summary>
        /// Set while an AccountBL call is awaited, so repeated taps do not submit twice; cleared in
        /// finally whether the call succeeds or throws.
        /// </summary>
        public bool IsProcessingRegister;
        public bool IsProcessingLogin;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LoginWithEmail, container, false);
            BindViews(view);

            LoginImageHelper.ResizeLoginImage(MainImageview, Activity);
            SetViewFunctionality();
            // Starts in sign-up mode, matching the HasAccount value of false that
            // SetViewFunctionality has just set.
            SetViewsToSignUp();

            return view;
        }

        void BindViews(View view)
        {
            ScrollView = view.FindViewById<ScrollView>(Resource.Id.email_login_scrollview);
            ClosePageImageView = view.FindViewById<ImageView>(Resource.Id.email_login_close_page_imageview);
            MainImageview = view.FindViewById<ImageView>(Resource.Id.email_login_mainimageview);
            MainImageview.FocusableInTouchMode = true;

            FirstEditText = view.FindViewById<EditText>(Resource.Id.email_login_first_edittext);
            SecondEditText = view.FindViewById<EditText>(Resource.Id.email_login_second_edittext);
            FirstEditImageView = view.FindViewById<ImageView>(Resource.Id.email_login_first_edit_imageview);
            SecondEditImageView = view.FindViewById<ImageView>(Resource.Id.email_login_second_edit_imageview);

            SignUpTextView = view.FindViewById<TextView>(Resource.Id.email_login_signup_button);
            HaveAccountTextView = view.FindViewById<TextView>(Resource.Id.email_login_have_account_button);

            EmailLoginScrollViewChildRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.email_login_scrollview_child_relativelayout);
        }

        void SetViewFunctionality()
        {
            HasAccount = false;

            HaveAccountTextView.Click += (sender, e) =>
            {
                if (IsAnimating) return;
                // The mode is toggled before animating, and AnimateAccountView reads the new value
                // in its first end action.
                HasAccount = !HasAccount;
                AnimateAccountView();
            };

            // One button serves both modes; Register and UserLogin each check HasAccount again and
            // return if called in the wrong mode.
            SignUpTextView.Click += (sender, e) =>
            {
                if (HasAccount)
                {
                    UserLogin();
                }
                else
                {
                    Register();
                }
            };

            FirstEditText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    ScrollToTop();
                }
            };

            SecondEditText.FocusChange += (sender, e) =>
            {
                if (e.HasFocus)
                {
                    ScrollToTop();
                }
            };
        }

        /// <summary>
        /// Records where FirstEditText sits on screen, then 500 ms later smooth-scrolls to 50 above
        /// it: an on-screen Y of 400 scrolls to 350. Focus on either field uses the first field's
        /// position.
        /// </summary>
        void ScrollToTop()
        {
            var locationArray = new int[2];
            FirstEditText.GetLocationOnScreen(locationArray);

            // The location is read before the delay, so the scroll target reflects the layout at
            // the moment focus arrived.
            ScrollView.PostDelayed(new Java.Lang.Runnable(() =>
            {
                ScrollView.SmoothScrollTo(0,locationArray[1] - 50);
                
            }), 500);
        }

        /// <summary>
        /// Sign-up mode: the first field takes a name and the second an email, with text cleared
        /// and focus dropped so nothing from login mode carries over.
        /// </summary>
        void SetViewsToSignUp()
        {
            FirstEditText.ClearFocus();
            FirstEditText.InputType = Android.Text.InputTypes.ClassText;
            FirstEditText.Hint = LanguageHelper.GetTranslation(Activity, Resource.String.Name);
            FirstEditText.Text = "";
            FirstEditImageView.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.User));

            SecondEditText.ClearFocus();
            SecondEditText.InputType = Android.Text.InputTypes.TextVariationEmailAddress;
            SecondEditText.Hint = LanguageHelper.GetTranslation(Activity, Resource.String.EmailAddress);
            SecondEditText.Text = "";
            SecondEditImageView.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.Mail));

            SignUpTextView.Text = Resources.GetString(Resource.String.Signup);
            HaveAccountTextView.Text = string.Format("{0}\n{1}", LanguageHelper.GetTranslation(Activity, Resource.String.AlreadyHaveAnAccount), LanguageHelper.GetTranslation(Activity, Resource.String.Login));
			this.HideKeyboard();
        }

        /// <summary>
        /// Login mode: the first field takes an email and the second a masked password, again
        /// cleared and unfocused.
        /// </summary>
        void SetViewsToLogin()
        {
            FirstEditText.ClearFocus();
            FirstEditText.InputType = Android.Text.InputTypes.TextVariationEmailAddress;
            FirstEditText.Hint = LanguageHelper.GetTranslation(Activity, Resource.String.EmailAddress);
            FirstEditText.Text = "";
            FirstEditImageView.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.Mail));

            SecondEditText.ClearFocus();
            SecondEditText.InputType = Android.Text.InputTypes.TextVariationPassword | Android.Text.InputTypes.ClassText;
            SecondEditText.Hint = LanguageHelper.GetTranslation(Activity, Resource.String.Password);
            SecondEditText.Text = "";
            SecondEditImageView.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.Lock));

            SignUpTextView.Text = Resources.GetString(Resource.String.Login);
            HaveAccountTextView.Text = string.Format("{0}\n{1}", LanguageHelper.GetTranslation(Activity, Resource.String.DontHaveAnAccount), LanguageHelper.GetTranslation(Activity, Resource.String.Signup));
			this.HideKeyboard();
        }

        /// <summary>
        /// Flip sequence: shrink to 0.77 in 100 ms, turn 90 degrees in 200 ms, swap the fields
        /// while edge-on, turn another 90 degrees, clear IsAnimating, then scale back to 1. Login
        /// turns in +90 steps and sign-up in -90 steps, so a round trip returns the scroll view to
        /// 0 degrees.
        /// </summary>
        void AnimateAccountView()
        {
            if (IsAnimating) return;

            IsAnimating = true;

            ScrollView.Animate().ScaleX(.77f).ScaleY(.77f).SetDuration(100).WithEndAction(new Java.Lang.Runnable(() =>
            {

                if (HasAccount)
                {
                    ScrollView.Animate().SetDuration(200).RotationYBy(90).WithEndAction(new Java.Lang.Runnable(() =>
                    {
                        SetViewsToLogin();
                        // Each flip turns the scroll view 180 degrees, which would leave its
                        // content mirrored; turning the inner layout 180 degrees at once while
                        // edge-on cancels that. After two flips the scroll view is at 0 and the
                        // layout at 360.
                        EmailLoginScrollViewChildRelativeLayout.Animate().RotationYBy(180).SetDuration(0);

                        ScrollView.Animate().SetDuration(200).RotationYBy(90).WithEndAction(new Java.Lang.Runnable(() =>
                        {
                            // Cleared before the final 100 ms scale-up, so a tap during that scale
                            // can start the next flip.
                            IsAnimating = false;

                            ScrollView.Animate().ScaleX(1).ScaleY(1).SetDuration(100);
                        }));
                    }));
                }
                else if (!HasAccount)
                {
                    ScrollView.Animate().SetDuration(200).RotationYBy(-90).WithEndAction(new Java.Lang.Runnable(() =>
                    {
                        SetViewsToSignUp();
                        EmailLoginScrollViewChildRelativeLayout.Animate().RotationYBy(180).SetDuration(0);

                        ScrollView.Animate().SetDuration(200).RotationYBy(-90).WithEndAction(new Java.Lang.Runnable(() =>
                        {
                            IsAnimating = false;

                            ScrollView.Animate().ScaleX(1).ScaleY(1).SetDuration(100);
                        }));
                    }));
                }
            }));
        }

        public async void Register()
        {
            if (IsProcessingRegister) return;
            if (HasAccount) return;

            IsProcessingRegister = true;

            // In sign-up mode the first field holds the name and the second the email; the version
            // comes from the installed package's info.
            Model.RegisterDevice Device = new Model.RegisterDevice()
            {
                Name = FirstEditText.Text,
                EmailAddress = SecondEditText.Text,
                Version = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName,
                DeviceToken = DeviceManager.Instance.DeviceId,
                DeviceType = Model.BaseModel.Environment.GetDeviceType()
            };

            var bl = new AccountBL();

            try
            {
                var device = await bl.CreateDeviceUser(Device);

                this.HideKeyboard();
                // On success the same RegisterDevice is handed to the confirmation fragment; only
                // ZenririaException is caught and shown in a dialog.
                this.LoadFragment(new NewLoginConfirmationFragment(Device), FragmentHelper.GuestFragmentTag);
             }
            catch (ZenririaException e)
            {
                new MessageBoxHelper(Activity).ExceptionDialog(e);                
            }
            finally
            {
                IsProcessingRegister = false;
            }
        }

        async void UserLogin()
        {
            if (IsProcessingLogin) return;
            if (!HasAccount) return;

            IsProcessingLogin = true;

			// In login mode the fields hold the email and then the password.
			Model.LoginUser LoginUser = new Model.LoginUser()
			{
				EmailAddress = FirstEditText.Text,
				Password = SecondEditText.Text,
				Version = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName,
				DeviceToken = DeviceManager.Instance.DeviceId,
				DeviceType = Model.BaseModel.Environment.GetDeviceType()
			};

			var bl = new AccountBL();

			try
			{
				var device = await bl.LoginUser(LoginUser);

				this.HideKeyboard();
				// Finishing the host activity after starting LoggedInActivity means Back from
				// there does not return to the login screens.
				this.Activity.StartActivity(typeof(LoggedInActivity));

				this.Activity.Finish();
			}
			catch (ZenririaException e)
			{
				new MessageBoxHelper(Activity).ExceptionDialog(e);
			}
			finally
			{
				IsProcessingLogin = false;
			}
        }
    }
}
