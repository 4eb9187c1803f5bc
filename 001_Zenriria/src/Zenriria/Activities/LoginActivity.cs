namespace Zenriria
{
    using System;
    using System.Linq;

    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Views;

    using Zenriria.AL;
    using Zenriria.BL;
    using Zenriria.Core;

    using Xamarin.ActionbarSherlockBinding.App;
    using Xamarin.ActionbarSherlockBinding.Views;

    [Activity]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "wcl", DataHost = "sociallogin", Priority = 100)]
    public class LoginActivity : SherlockFragmentActivity
    {
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // If the intent carries no data, DataString is null. GetGuid then catches the
            // resulting exception and returns null, which leads to the invalid path.
            var guid = this.GetGuid(this.Intent.DataString);
            
            if (string.IsNullOrEmpty(guid))
            {
                this.NotValidLogin();
                return;
            }

            try
            {
                // Any non-null device counts as a valid login. A ZenririaException or a null
                // result falls through to NotValidLogin.
                var device = await new AccountBL().ValidateDeviceSocialLogin(guid);
                if (device != null)
                {
                    this.ValidLogin();
                    return;
                }
            }
            catch (ZenririaException)
            {
            }

            this.NotValidLogin();
        }
   
        public string GetGuid(string url)
        {
            try
            {
                var guid = url.Split(new char[] { '/' }).Last();
                if (string.IsNullOrEmpty(guid))
                {
                    return null;
                }

                return guid;
            }
            catch (Exception)
            {
                //// ignore the exception and just return not valid
            }

            return null;
        }

        public void ValidLogin()
        {
            AnalyticsHelper.TrackEvent(this, "login", "facebook", "valid");
            // Starting the next activity and finishing this one both run on the UI thread, so this
            // method can be called from any thread.
            this.RunOnUiThread(() =>
            {
                this.StartActivity(typeof(LoggedInActivity));
                this.Finish();
            });
        }

        public void NotValidLogin()
        { 
            AnalyticsHelper.TrackEvent(this, "login", "facebook", "invalid");
            this.RunOnUiThread(() =>
            {
                this.StartActivity(typeof(NewLoginActivity));
                this.Finish();
            });
        }

        protected override void OnStart()
        {
            base.OnStart();
            AnalyticsHelper.TrackActivity(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            AnalyticsHelper.EndActivity(this);
        }
    }
}
