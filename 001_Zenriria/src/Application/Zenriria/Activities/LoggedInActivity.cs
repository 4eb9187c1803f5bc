/*
 * Main screen after login. It hosts the Event, Calendar and Settings tabs, whose fragments share
 * one content container, and it routes back and up navigation through that container. OnCreate
 * moves optional participant and organizer keys from the launching intent into DeviceManager, then
 * builds the tabs and starts loading local contacts. When the user changes tabs, the tab callbacks
 * detach the tab fragments, pop one back-stack entry, and attach or replace the selected fragment
 * by tag. Fragments can call HideTabs, ShowTabs and SetBackButtonDisabled to change that flow.
 * Leaving an event-editing fragment usually goes through a confirmation box in
 * RemoveEventEditFragmentBack.
 */
namespace Zenriria
{
    using System;
    using System.Linq;

    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Support.V4.App;
    using Android.Views;
    using Android.Widget;

    using Zenriria.AL;
    using Zenriria.AL.Infrastructure;
    using Zenriria.AL.Messages;

    using Xamarin.ActionbarSherlockBinding.App;

    using ActionBar = Xamarin.ActionbarSherlockBinding.App.ActionBar;
    using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

    [Activity]
    public class LoggedInActivity : SherlockFragmentActivity, ActionBar.ITabListener
    {
        /// <summary>
        /// HideTabs sets this to true and ShowTabs sets it to false. While it is true,
        /// OnTabUnselected leaves the fragments untouched.
        /// </summary>
        private bool HiddenTabs
        {
            get; set;
        }

        /// <summary>
        /// While this is true, up-button pops are ignored and back does nothing on
        /// ShareEventFragment.
        /// </summary>
        private bool BackButtonDisabled
        {
            get; set;
        }

        public override bool OnOptionsItemSelected(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
        {
            // Only item ids above 200 pop a fragment. The method returns false in every case.
            if (!this.BackButtonDisabled && this.SupportFragmentManager.BackStackEntryCount > 0 && item.ItemId > 200)
            {
                this.RemoveCurrentFragment();
            }

            return false;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var participantKey = this.Intent.GetStringExtra("participantKey");
            var organizerKey = this.Intent.GetStringExtra("organizerKey");
            // The extras are removed after reading, so later reads of this intent return null for
            // them.
            this.Intent.RemoveExtra("participantKey");
            this.Intent.RemoveExtra("organizerKey");

            // The keys are stored only if at least one is present. Otherwise any keys already held
            // by DeviceManager stay as they are.
            if (participantKey != null || organizerKey != null)
            {
                DeviceManager.Instance.EventKeys = new Zenriria.Model.EventKeys { ParticipantKey = participantKey, OrganizerKey = organizerKey };
            }

            this.SetContentView(Resource.Layout.LoggedInActivity);
            // The banner stays visible only when NeedToShowAlert returns true. Clicking it opens
            // the store page through an ActionView intent.
            if(!TalmetiaOverride.NeedToShowAlert())
            {
                FindViewById(Resource.Id.contentarea_layout_messagebannerview).Visibility = ViewStates.Gone;
            }

            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            // Nav
            this.SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Tabs;
            // These tag strings must match the comparisons in OnTabSelected and the mapping done
            // by FragmentHelper.TabTagToFragmentTag.
            this.CreateTab(Resource.Layout.Tab_Events, Resource.Id.tabtitle_event_textview, LanguageHelper.GetTranslation(this, Resource.String.EventListTitle), "Event");
            this.CreateTab(Resource.Layout.Tab_Calendar, Resource.Id.tabtitle_calendar_textview, LanguageHelper.GetTranslation(this, Resource.String.CalendarTitle), "Calendar");
            this.CreateTab(Resource.Layout.Tab_Settings, Resource.Id.tabtitle_settings_textview, LanguageHelper.GetTranslation(this, Resource.String.Main_Tabtitle_Settings), "Settings");

            ////Sets off loading of the local contact book
            LocalContactsHelper.LoadLocalContactsAsync(this, false);

            // Set listerners
            this.FindViewById(Resource.Id.contentarea_layout_messagebannerview).Click += (sender, e) =>
            {
                var uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.Syretia.Talmetia");
                var intent = new Intent(Intent.ActionView, uri);
                this.StartActivity(intent);
            };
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

        public override void OnBackPressed()
        {
            this.HideKeyboard();
            var currentFragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.contentarea_layout_contentfragmentlayout);
            // While the back button is disabled, back on the share screen is swallowed entirely.
            if (currentFragment.GetType().Name.Contains("ShareEventFragment") && this.BackButtonDisabled)
            {
                return;
            }
            
            // The handler dispatches on substrings of the fragment's type name. Creating a new
            // event asks for confirmation at the general and base steps, while an existing event
            // asks at the summary step. Every other case uses the default back behaviour.
            if (currentFragment.GetType().Name.Contains("EventEditFragmentNew"))
            {
                this.RemoveEventEditFragmentBack();
            }
            else if (currentFragment.GetType().Name.Contains("EventEditStepGeneral"))
            {
                // Editing an existing event at the general step goes back without asking.
                if (EventEditStepBase.IsEditingExistingEvent)
                {
                    base.OnBackPressed();
                }
                else
                {
                    this.RemoveEventEditFragmentBack();
                }
            }
            else if (currentFragment.GetType().Name.Contains("EventEditStepBase"))
            {
                this.RemoveEventEditFragmentBack();
            }
            else if (currentFragment.GetType().Name.Contains("EventEditStepSummary"))
            {
                if (EventEditStepBase.IsEditingExistingEvent)
                {
                    this.RemoveEventEditFragmentBack();
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            else
            {
                base.OnBackPressed();
            }
        }

        public void HideTabs()
        {
            this.HiddenTabs = true;
            this.SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Standard;
        }

        public void SetBackButtonDisabled(bool disable)
        {
            this.BackButtonDisabled = disable;
        }

        public void ShowTabs()
        {
            this.HiddenTabs = false;
            this.SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Tabs;
        }

        /// <summary>
        /// The fragment to drop is captured now, so the fragment removed later is this one, even if
        /// the content has changed by the time the box answers. The removal and the back-stack pop
        /// run only when the message box raises NegativeEventHandler.
        /// </summary>
        public void RemoveEventEditFragmentBack()
        {
            Android.Support.V4.App.Fragment eventEditFragment = SupportFragmentManager.FindFragmentById(Resource.Id.contentarea_layout_contentfragmentlayout);
            var dialog = new MessageBoxHelper(this);
            LanguageHelper.GetTranslation(this, Resource.String.ErrorTitleText);
            string confirmationMessage = LanguageHelper.GetTranslation(this, Resource.String.DiscardEventConfirmationMessage);
            string buttonYes = LanguageHelper.GetTranslation(this, Resource.String.ConfirmationMessage_FragmentWrapper_Ok);
            string buttonNo = LanguageHelper.GetTranslation(this, Resource.String.ConfirmationMessage_FragmentWrapper_Cancel);

            // The title and the last argument are passed as empty strings.
            var messageBox = dialog.GetConfirmationMessageBox(string.Empty, confirmationMessage, buttonYes, buttonNo, string.Empty);
            FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
            messageBox.Show(ft, "dialog_fragment");
            messageBox.NegativeEventHandler += async (sender, e) =>
            {
                FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Remove(eventEditFragment);
                fragmentTransaction.Commit();
                SupportFragmentManager.PopBackStack();
            };
        }

        /// <summary>
        /// This uses the same type-name dispatch as OnBackPressed. In the summary step for a new
        /// event, and in the fallback case, it removes the fragment and pops the back stack itself
        /// instead of calling the default back handling.
        /// </summary>
        public void RemoveCurrentFragment()
        {
            Android.Support.V4.App.Fragment currentFragment = SupportFragmentManager.FindFragmentById(Resource.Id.contentarea_layout_contentfragmentlayout);
            this.HideKeyboard();
            if (currentFragment.GetType().Name.Contains("EventEditFragmentNew"))
            {
                this.RemoveEventEditFragmentBack();
            }
            else if (currentFragment.GetType().Name.Contains("EventEditStepGeneral"))
            {
                if (EventEditStepBase.IsEditingExistingEvent)
                {
                    base.OnBackPressed();
                }
                else
                {
                    this.RemoveEventEditFragmentBack();
                }
            }
            else if (currentFragment.GetType().Name.Contains("EventEditStepBase"))
            {
                this.RemoveEventEditFragmentBack();
            }
            else if (currentFragment.GetType().Name.Contains("EventEditStepSummary"))
            {
                if (EventEditStepBase.IsEditingExistingEvent)
                {
                    this.RemoveEventEditFragmentBack();
                }
                else
                {
                    FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                    fragmentTransaction.Remove(currentFragment);
                    fragmentTransaction.Commit();
                    SupportFragmentManager.PopBackStack();
                }
            }
            else
            {
                FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
                fragmentTransaction.Remove(currentFragment);
                fragmentTransaction.Commit();
                SupportFragmentManager.PopBackStack();
            }
        }

        /// <summary>
        /// This only acts when the selected tab's tag equals FragmentHelper.EventFragmentTag. It
        /// clears the back stack, then swaps in a fresh EventListFragment under the same tag and
        /// removes the old one in a single transaction.
        /// </summary>
        public void GoToRoot()
        {
            var tagName = SupportActionBar.SelectedTab.Tag.ToString();
            if (tagName == FragmentHelper.EventFragmentTag)
            {
                // PopBackStackImmediate runs synchronously, so the count drops on each pass and
                // the loop ends at zero.
                while (this.SupportFragmentManager.BackStackEntryCount > 0)
                {
                    this.SupportFragmentManager.PopBackStackImmediate();
                }

                var oldFragment = this.SupportFragmentManager.FindFragmentByTag(tagName);
                var eventFragment = new EventListFragment();
                var ft = this.SupportFragmentManager.BeginTransaction();
                ft.Replace(Resource.Id.contentarea_layout_contentfragmentlayout, eventFragment, tagName);
                ft.Remove(oldFragment);
                ft.Commit();
            }
        }
        
        void ActionBar.ITabListener.OnTabReselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            // Reselecting a tab returns it to its root fragment by emptying the whole back stack.
            while (this.SupportFragmentManager.BackStackEntryCount > 0)
            {
                this.SupportFragmentManager.PopBackStackImmediate();
            }
        }

        void ActionBar.ITabListener.OnTabSelected(ActionBar.Tab tab, FragmentTransaction fragmentTransaction)
        {
            var tag = FragmentHelper.TabTagToFragmentTag(tab.Tag.ToString());
            Android.Support.V4.App.Fragment fragment = this.SupportFragmentManager.FindFragmentByTag(tag);

            // An existing fragment with this tag that is neither visible nor being removed is
            // reused. It is reattached if it was detached, and no new fragment is created.
            if (fragment != null && fragment.Tag == tag && !fragment.IsVisible && !fragment.IsRemoving)
            {
                if (fragment.IsDetached)
                {
                    fragmentTransaction.Attach(fragment);
                }

                return;
            }

            Android.Support.V4.App.Fragment addFragment = null;

            // A tag that matches none of these strings leaves addFragment null.
            if (tab.Tag.ToString() == "Event")
            {
                addFragment = new EventListFragment();
            }
            else if (tab.Tag.ToString() == "AddressBook")
            {
                addFragment = new AddressBookFragment();
            }
            else if (tab.Tag.ToString() == "Calendar")
            {
                addFragment = new EventCalendar { CanAddDates = false, EventDetail = new Zenriria.Model.EventDetail() };
            }
            else if (tab.Tag.ToString() == "Settings")
            {
                addFragment = new SettingsFragment();
            }

            // hack to fix that fragments are readded to backstack when they were already there.
            if (fragment == null || fragment.IsRemoving)
            {
                // A replace happens only when no fragment has this tag or the existing one is
                // being removed. A visible existing fragment passes through unchanged.
                fragmentTransaction.Replace(Resource.Id.contentarea_layout_contentfragmentlayout, addFragment, tag);
            }
        }

        void ActionBar.ITabListener.OnTabUnselected(ActionBar.Tab tab, FragmentTransaction ft)
        {
            // While the bar is in standard mode or the tabs are hidden, leaving a tab changes
            // nothing.
            if (SupportActionBar.NavigationMode == (int)ActionBarNavigationMode.Standard || HiddenTabs)
            {
                return;
            }

            // All tab fragments are detached and at most one back-stack entry is popped. The
            // unselected tab's own fragment is then removed in the same transaction that the
            // framework passed in.
            HideAll(ft);

            if (this.SupportFragmentManager.BackStackEntryCount > 0)
            {
                this.SupportFragmentManager.PopBackStackImmediate();
            }

            Android.Support.V4.App.Fragment currentFragment = this.SupportFragmentManager.FindFragmentByTag(FragmentHelper.TabTagToFragmentTag(tab.Tag.ToString()));
            ft.Remove(currentFragment);
        }

        /// <summary>
        /// Each of the four known tab tags is looked up, and only the fragments actually found are
        /// detached.
        /// </summary>
        private void HideAll(FragmentTransaction ft)
        {
            Android.Support.V4.App.Fragment eventFragment = this.SupportFragmentManager.FindFragmentByTag(FragmentHelper.EventFragmentTag);
            if (eventFragment != null)
            {
                ft.Detach(eventFragment);
            }

            Android.Support.V4.App.Fragment addressBookFragment = this.SupportFragmentManager.FindFragmentByTag(FragmentHelper.AddressBookFragmentTag);
            if (addressBookFragment != null)
            {
                ft.Detach(addressBookFragment);
            }

            Android.Support.V4.App.Fragment calendarFragment = this.SupportFragmentManager.FindFragmentByTag(FragmentHelper.CalendarFragmentTag);
            if (calendarFragment != null)
            {
                ft.Detach(calendarFragment);
            }

            Android.Support.V4.App.Fragment settingFragment = this.SupportFragmentManager.FindFragmentByTag(FragmentHelper.SettingsFragmentTag);
            if (settingFragment != null)
            {
                ft.Detach(settingFragment);
            }
        }

        /// <summary>
        /// The tab gets this activity as its listener, the tag, and a custom layout. The title is
        /// written only if titleView exists in that layout.
        /// </summary>
        private void CreateTab(int view, int titleView, string title, string tag)
        {
            ActionBar.Tab tab = SupportActionBar.NewTab();
            tab.SetTabListener(this);
            tab.SetTag(tag);
            tab.SetCustomView(view);

            var vTitle = tab.CustomView.FindViewById<TextView>(titleView);
            if (vTitle != null)
            {
                vTitle.Text = title;
            }

            SupportActionBar.AddTab(tab);
        }

        public void DisableTabs()
        {
        }

        public void EnableTabs()
        {
        }
    }
}
