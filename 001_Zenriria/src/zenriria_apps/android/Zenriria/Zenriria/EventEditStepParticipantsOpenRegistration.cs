/*
 * Final invite step that offers ways to share an event's open-registration link: SMS, WhatsApp,
 * mail, Twitter, Facebook, a generic share, and copying the link. OnCreate first records which of
 * four apps are installed by matching installed applications' class names, and OnCreateView then
 * hides each app row whose app was not found, plus the SMS row on devices with no phone radio.
 * Each row's click builds an Intent whose text is a translated template filled with the event
 * title and link, and the app-specific ones pin the target package. The Next button, relabelled
 * Send, leaves the edit flow by removing the edit fragments and opening the event's own fragment.
 */
namespace Zenriria
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Telephony;
    using Android.Views;
    using Android.Widget;

    using global::Zenriria.AL;
    using global::Zenriria.Core;

    public class EventEditStepParticipantsOpenRegistration : EventEditStepBase
    {
        /// <summary>
        /// Set to true by the constructor; when true, OnCreateView hides the invitations-sent text.
        /// </summary>
        public bool IsExistingEvent { get; set; }

        /// <summary>
        /// Filled in OnCreate and read by the Set*View methods during OnCreateView, so those rely
        /// on OnCreate having run first.
        /// </summary>
        private IEnumerable<string> AvailableApps;

        /// <summary>
        /// These four strings are matched as substrings of installed applications' class names; the
        /// share helpers pin separate package names when sending.
        /// </summary>
        private const string Facebook = "com.facebook.katana.app.FacebookApplication";

        private const string Email = "com.android.email";

        private const string Whatsapp = "com.whatsapp.App";

        private const string Twitter = "com.twitter.android.TwitterApplication";

        protected RelativeLayout WhatsappRelativeLayout { get; set; }

        protected RelativeLayout SmsRelativeLayout { get; set; }

        protected RelativeLayout MailRelativeLayout { get; set; }

        protected RelativeLayout OtherRelativeLayout { get; set; }

        protected RelativeLayout TwitterRelativeLayout { get; set; }

        protected RelativeLayout FacebookRelativeLayout { get; set; }

        protected TextView InvitationsSentTextView { get; set; }

        protected TextView UrlTextView { get; set; }

        protected Button CopyButton { get; set; }

        protected LinearLayout CopyRelativeLayout { get; set; }

        public EventEditStepParticipantsOpenRegistration()
        {
            // Next is relabelled Send, but NextClick only navigates to the event; the sharing
            // itself happens through the rows.
            NextButtonResourceId = Resource.String.Send;

            ShowNext = true;
            IsExistingEvent = true;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SearchAvailableApps();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Title and back-button state are reapplied on every resume, using ShowBack for both.
            SherlockActivity.SetActivityTitle(this.GetTitle(), this.ShowBack, true);

            // Expects the host activity to be a LoggedInActivity; the as-cast yields null for any
            // other activity type.
            var activity = this.SherlockActivity as LoggedInActivity;
            activity.SetBackButtonDisabled(!ShowBack);
        }

        private void SearchAvailableApps()
        {
            var searchApps = new List<string>();
            searchApps.Add(Facebook);
            searchApps.Add(Email);
            searchApps.Add(Whatsapp);
            searchApps.Add(Twitter);

            var packageManager = Activity.PackageManager;
            // Flag 0 asks for the installed applications with no extra metadata.
            var installed = packageManager.GetInstalledApplications(0);

            // Keeps an app if any installed entry has a non-empty ClassName containing it
            // case-insensitively; a class name of "com.whatsapp.App" matches Whatsapp, while
            // entries with a null or empty ClassName are skipped. ToList evaluates the match once
            // instead of on every later Contains call.
            this.AvailableApps = searchApps.Where(item => installed.Count(x => !string.IsNullOrEmpty(x.ClassName) && x.ClassName.ToLower().Contains(item.ToLower())) > 0).ToList();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_event_create_invite, container, false);

            // For an existing event the invitations-sent notice is hidden; it shows only when
            // IsExistingEvent is false.
            if (this.IsExistingEvent)
            {
                var invitationsTextView = view.FindViewById<TextView>(Resource.Id.InvitationsSentTextView);
                invitationsTextView.Visibility = ViewStates.Gone;
            }

            SetSMSView(view);

            SetWhatsAppView(view);

            SetMailView(view);

            SetTwitterView(view);

            SetFaceBookView(view);

            SetOtherView(view);

            SetCopyLinkViews(view);

            SetShareTextViews(view);

            return view;
        }

        private void SetSMSView(View view)
        {
            this.SmsRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.SmsRelativeLayout);

            // Devices with no phone radio report PhoneType.None; there the SMS row is hidden
            // instead of being given a click handler.
            var telephonyManager = (TelephonyManager)Activity.GetSystemService(Context.TelephonyService);

            if(telephonyManager.PhoneType != PhoneType.None)
            {
                this.SmsRelativeLayout.Click += (sender, e) =>
                {
                    this.ShareWithSms();
                };
            }
            else
            {
                this.SmsRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetWhatsAppView(View view)
        {
            this.WhatsappRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.WhatsappRelativeLayout);

            // App rows get a click handler only when the app was detected; otherwise they are set
            // to Gone so the list closes up around them.
            if (this.AvailableApps.Contains(Whatsapp))
            {
                this.WhatsappRelativeLayout.Click += (sender, e) =>
                {
                    this.ShareWithWhatsapp();
                };

            }
            else
            {
                this.WhatsappRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetMailView(View view)
        {
            this.MailRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.EmailRelativeLayout);

            if (this.AvailableApps.Contains(Email))
            {
                this.MailRelativeLayout.Click += (sender, e) =>
                {
                    this.ShareWithMail();
                };
            }
            else
            {
                this.MailRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetTwitterView(View view)
        {
            this.TwitterRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.TwitterRelativeLayout);

            if (this.AvailableApps.Contains(Twitter))
            {
                this.TwitterRelativeLayout.Click += (sender, e) =>
                {
                    this.ShareWithTwitter();
                };
            }
            else
            {
                this.TwitterRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetFaceBookView(View view)
        {
            this.FacebookRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.FacebookRelativeLayout);

            if (this.AvailableApps.Contains(Facebook))
            {
                this.FacebookRelativeLayout.Click += (sender, e) =>
                {
                    this.ShareWithFacebook();
                };
            }
            else
            {
                this.FacebookRelativeLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetOtherView(View view)
        {
            var otherTextView = view.FindViewById<TextView>(Resource.Id.OtherTextView);
            otherTextView.Text = LanguageHelper.GetTranslation(Activity, Resource.String.Others);

            this.OtherRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.OtherRelativeLayout);

            
            // The generic share row is always shown and wired, since it leaves the choice of app
            // to the system.
            this.OtherRelativeLayout.Click += (sender, e) =>
            {
                this.ShareWithOther();
            };
        }

        private void SetCopyLinkViews(View view)
        {
            this.UrlTextView = view.FindViewById<TextView>(Resource.Id.OpenRegistrationUrl);

            this.UrlTextView.Text = EventDetail.OpenRegistrationLink;

            this.CopyButton = view.FindViewById<Button>(Resource.Id.OpenRegistrationCopyButton);
            // The copy handler is attached even when the link is blank; the visibility check below
            // hides the button in that case.
            this.CopyButton.Click += (sender, e) =>
            {
                // Swaps the shown URL for the translated Copied text as feedback; the link itself
                // is what goes on the clipboard.
                this.UrlTextView.Text = Zenriria.AL.LanguageHelper.GetTranslation(Activity, Resource.String.Copied);
                var clipboardManager = (ClipboardManager)this.Activity.BaseContext.GetSystemService(Context.ClipboardService);

                // Stores the link as plain text under the clip label "url".
                clipboardManager.PrimaryClip =
                    ClipData.NewPlainText("url", EventDetail.OpenRegistrationLink);
            };

            if(string.IsNullOrWhiteSpace(EventDetail.OpenRegistrationLink))
            {
                this.UrlTextView.Visibility = ViewStates.Gone;
                this.CopyButton.Visibility = ViewStates.Gone;
            }
            else
            {
                this.UrlTextView.Visibility = ViewStates.Visible;
                this.CopyButton.Visibility = ViewStates.Visible;
            }
        }

        private void SetShareTextViews(View view)
        {
            view.FindViewById<TextView>(Resource.Id.ShareEventViaTextView).Text = LanguageHelper.GetTranslation(Activity, Resource.String.OrInviteFriendsWith);
        }

        public override void NextClick()
        {
            ((LoggedInActivity)this.SherlockActivity).SetBackButtonDisabled(false);

            // The back button is re-enabled first, since OnResume may have disabled it; then the
            // edit-step fragments are removed and the event fragment is opened under
            // FragmentHelper.EventFragmentTag with the same EventDetail.
            this.RemoveAllEditFragments();

            var eventFragment = new EventFragment() { EventDetail = EventDetail };

            this.LoadFragment(eventFragment, FragmentHelper.EventFragmentTag);
        }

        public override string GetTitle()
        {
            return LanguageHelper.GetTranslation(this.Activity, Resource.String.Invite);
        }

        #region share helpers
        public void ShareWithSms()
        {
            // Any failure to start the activity is swallowed here, so the tap then does nothing
            // visible.
            try
            {
                // A VIEW intent with the mms-sms directory type and an sms_body extra opens the
                // messaging app with the invitation prefilled; the translated InvitationMessage
                // template receives the title and link as format arguments 0 and 1.
                var intent = new Intent("android.intent.action.VIEW");
                intent.PutExtra("sms_body", string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.InvitationMessage), EventDetail.Title, EventDetail.OpenRegistrationLink));

                intent.SetType("vnd.android-dir/mms-sms");

                this.StartActivity(intent);
            }
            catch (Exception)
            {

            }
        }

        public void ShareWithMail()
        {
            try
            {
                var email = new Intent(Intent.ActionSend);
                // The message/rfc822 type targets apps that handle mail, and CreateChooser lists
                // them under the translated SendEmail title; subject and body come from separate
                // translated templates.
                email.SetType("message/rfc822");
                email.PutExtra(Intent.ExtraSubject, string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.EmailSubject), EventDetail.Title));
                email.PutExtra(Intent.ExtraText, string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.EmailText), EventDetail.Title, EventDetail.OpenRegistrationLink));
                this.StartActivity(Intent.CreateChooser(email, LanguageHelper.GetTranslation(Activity, Resource.String.SendEmail)));
            }
            catch (Exception)
            {

            }
        }

        public void ShareWithOther()
        {
            try
            {
                // No package is set, so Android offers any activity that accepts an ACTION_SEND of
                // text/plain.
                var sharingIntent = new Intent();
                sharingIntent.SetAction(Intent.ActionSend);
                sharingIntent.PutExtra(Intent.ExtraText, string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.InvitationMessage), EventDetail.Title, EventDetail.OpenRegistrationLink));
                sharingIntent.SetType("text/plain");
                this.StartActivity(sharingIntent);
            }
            catch (Exception)
            {

            }
        }

        public void ShareWithWhatsapp()
        {
            try
            {
                var sharingIntent = new Intent();
                sharingIntent.SetAction(Intent.ActionSend);
                sharingIntent.PutExtra(Intent.ExtraText, string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.InvitationMessage), EventDetail.Title, EventDetail.OpenRegistrationLink));
                sharingIntent.SetType("text/plain");
                // SetPackage limits the send to the WhatsApp package; if no activity there
                // resolves, StartActivity throws and the catch shows a short toast.
                sharingIntent.SetPackage("com.whatsapp");
                this.StartActivity(sharingIntent);
            }
            catch (Exception)
            {
                Toast.MakeText(this.Activity, "WhatsApp not Installed", ToastLength.Short).Show();
            }
        }

        public void ShareWithTwitter()
        {
            try
            {
                var sharingIntent = new Intent();
                sharingIntent.SetAction(Intent.ActionSend);
                sharingIntent.PutExtra(Intent.ExtraText, string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.InvitationMessage), EventDetail.Title, EventDetail.OpenRegistrationLink));
                sharingIntent.SetType("text/plain");
                // Same pattern as WhatsApp, pinned to the Twitter package with a Twitter toast on
                // failure.
                sharingIntent.SetPackage("com.twitter.android");
                this.StartActivity(sharingIntent);
            }
            catch (Exception)
            {
                Toast.MakeText(this.Activity, "Twitter not Installed", ToastLength.Short).Show();
            }
        }

        public void ShareWithFacebook()
        {
            try
            {
                var sharingIntent = new Intent();
                sharingIntent.SetAction(Intent.ActionSend);
                sharingIntent.PutExtra(Intent.ExtraText, string.Format(LanguageHelper.GetTranslation(Activity, Resource.String.InvitationMessage), EventDetail.Title, EventDetail.OpenRegistrationLink));
                sharingIntent.SetType("text/plain");
                // Same pattern again, pinned to the Facebook package with a Facebook toast on
                // failure.
                sharingIntent.SetPackage("com.facebook.katana");
                this.StartActivity(sharingIntent);
            }
            catch (Exception)
            {
                Toast.MakeText(this.Activity, "Facebook not Installed", ToastLength.Short).Show();
            }
        }
        
        #endregion
    }
}
