/*
 * Decides at launch whether the user can skip login. It asks AccountBL to validate the stored
 * device, and when a user token comes back it opens LoggedInActivity and closes itself; otherwise
 * it shows LoginFragment. The static IsOnFirstView flag, which LoginFragment sets, decides whether
 * Back closes the activity or pops a fragment.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Zenriria.AL;
using Zenriria.BL;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria
{
    [Activity(MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewLoginActivity : SherlockFragmentActivity
    {
        /// <summary>
        /// Set to true by LoginFragment on each resume and read by OnBackPressed.
        /// </summary>
        public static bool IsOnFirstView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LoginActivity);

            InitializeView();
        }

        /// <summary>
        /// While the login start screen is showing, Back finishes the activity; otherwise it pops
        /// the most recent fragment back-stack entry.
        /// </summary>
        public override void OnBackPressed()
        {
            if (IsOnFirstView) this.Finish();
            else
            {
                SupportFragmentManager.PopBackStack();
            }
        }

        protected async void InitializeView()
        {
            var BL = new AccountBL();

            try
            {
                var device = await BL.ValidateDevice();

                // A null device or an empty token counts as not logged in and falls through to the
                // login fragment, as does a ZenririaException from validation.
                if (device != null && !string.IsNullOrEmpty(device.UserToken))
                {
                    RunOnUiThread(() =>
                    {
                        StartActivity(typeof(LoggedInActivity));
                        Finish();
                    });
                    // Returning here keeps the login fragment from being loaded behind the
                    // activity that is finishing.
                    return;
                }
            }
            catch (Core.ZenririaException)
            {

            }
            
            RunOnUiThread(() => { this.LoadFragment(new LoginFragment()); });
            
        }
    }
}
