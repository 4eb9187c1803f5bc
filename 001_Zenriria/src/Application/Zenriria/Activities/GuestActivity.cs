/*
 * First screen for a user without a session. On its first start it checks the device on a
 * background thread: if that check returns a user token, it opens LoggedInActivity and finishes;
 * otherwise it shows the login fragment. IsStarted keeps that check to one run per activity
 * instance. Back closes the activity outright while the login fragment is showing.
 */
namespace Zenriria
{
    using System.Threading;

    using Android.App;
    using Android.OS;
    using Android.Support.V4.App;

    using Zenriria.AL;
    using Zenriria.AL.Messages;
    using Zenriria.BL;
    using Zenriria.Core;

    using Xamarin.ActionbarSherlockBinding.App;
    using Xamarin.ActionbarSherlockBinding.Views;

    [Activity]
    public class GuestActivity : SherlockFragmentActivity
    {
        /// <summary>
        /// OnCreate resets this to false and the first OnStart sets it to true, so returning from a
        /// stop does not repeat the device check.
        /// </summary>
        private bool IsStarted { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.GuestActivity);
            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            this.IsStarted = false;
        }

        public override void OnBackPressed()
        {
            var fragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.contentarea_layout_contentfragmentlayout);
            // The login fragment is recognised by a substring of its type name, so renaming that
            // class changes this back behaviour.
            if (fragment != null && fragment.GetType().Name.Contains("LoginFrament"))
            {
                this.Finish();
                return;
            }

            base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            base.OnOptionsItemSelected(item);

            // Menu item 10 is ignored. Any other item pops the current fragment, but only when the
            // back stack has entries.
            if (item.ItemId == 10)
            {
                return false;
            }

            if (this.SupportFragmentManager.BackStackEntryCount > 0)
            {
                this.RemoveCurrentFragment();
            }
            return false;
        }
        
        protected override void OnStart()
        {
            base.OnStart();
            if (this.IsStarted)
            {
                return;
            }

            this.IsStarted = true;

            // InitializeView is async void, so it runs on a pool thread and any exception other
            // than ZenririaException is not caught here. All view changes are marshalled back
            // through RunOnUiThread.
            ThreadPool.QueueUserWorkItem(o => this.InitializeView());
            AnalyticsHelper.TrackActivity(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            AnalyticsHelper.EndActivity(this);
        }

        protected async void InitializeView()
        {
            var accountBL = new AccountBL();
            try
            {
                var validateDevice = await accountBL.ValidateDevice();
                // A result only counts as a session if it is non-null and its UserToken is
                // non-empty.
                if (validateDevice != null && !string.IsNullOrEmpty(validateDevice.UserToken))
                {
                     this.RunOnUiThread(() =>
                     {
                         this.StartActivity(typeof(LoggedInActivity));
                         this.Finish();
                     });
                    return;
                }
            }
            catch (ZenririaException)
            {
            }

            // This is reached on a null result, an empty token, or a ZenririaException, and each
            // of these ends on the login fragment.
            this.RunOnUiThread(() =>
            {
                this.LoadFragment(new LoginFrament());
            });
        }
    }
}
