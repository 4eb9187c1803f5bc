/*
 * Extension helpers shared by the Sherlock activities and fragments: setting the action bar title,
 * hiding the soft keyboard, and navigating fragments inside the single fragment_container. Loading
 * replaces the container's content and pushes a back-stack entry. Removing takes out the current
 * fragment and pops one entry. Going to root empties the back stack and swaps the fragment tagged
 * with the selected tab. Most transactions use CommitAllowingStateLoss, so they do not throw after
 * the activity has saved its state, but the change can be lost when that state is restored.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Views.InputMethods;
using Xamarin.ActionbarSherlockBinding.App;

namespace Zenriria.AL
{
    public static class SherlockListFragmentExtensions
    {
        /// <summary>
        /// A null activity is ignored. setEventTitle drives the Up arrow and setActionbar drives
        /// the home button.
        /// </summary>
        public static void SetActivityTitle(this SherlockFragmentActivity activity, string title, bool setEventTitle = true, bool setActionbar = true)
        {
            if (activity == null)
                return;
			activity.SupportActionBar.Title = title;
            activity.SupportActionBar.SetDisplayHomeAsUpEnabled(setEventTitle);
            activity.SupportActionBar.SetHomeButtonEnabled(setActionbar);
            activity.SupportActionBar.SetDisplayShowHomeEnabled(setActionbar);
            // This call runs after the one above, so the home icon is always left hidden whatever
            // setActionbar is.
            activity.SupportActionBar.SetDisplayShowHomeEnabled(false);
        }

        /// <summary>
        /// Works like the string overload but takes a string resource id; homeUpEnabled controls
        /// the Up arrow.
        /// </summary>
        public static void SetActivityTitle(this SherlockFragmentActivity activity, int title, bool homeUpEnabled, bool enabled = true)
        {
            if (activity == null)
                return;
            activity.SupportActionBar.SetTitle(title);
            activity.SupportActionBar.SetDisplayHomeAsUpEnabled(homeUpEnabled);
            activity.SupportActionBar.SetHomeButtonEnabled(enabled);
            activity.SupportActionBar.SetDisplayShowHomeEnabled(enabled);
            // As above, this final call leaves the home icon hidden.
            activity.SupportActionBar.SetDisplayShowHomeEnabled(false);
        }

        /// <summary>
        /// Thin wrapper so that any Context can fetch a translated string through LanguageHelper.
        /// </summary>
        public static string GetTranslation(this Context context, int identifier)
        {
            return LanguageHelper.GetTranslation(context, identifier);
        }

        /// <summary>
        /// The as-cast yields null when the host is not a SherlockFragmentActivity. The activity
        /// overload then returns without doing anything.
        /// </summary>
        public static void SetActivityTitle(this SherlockFragment fragment, int title, bool homeUpEnabled, bool enabled = true)
        {
            (fragment.Activity as SherlockFragmentActivity).SetActivityTitle(title, homeUpEnabled, enabled);
        }

        /// <summary>
        /// Hides the soft keyboard for the focused view. It silently does nothing when the input
        /// service is missing or of another type, when no view has focus, or when any call throws.
        /// </summary>
        public static void HideKeyboard(this SherlockFragmentActivity activity)
        {
            try
            {
                var inputManager = activity.GetSystemService(Context.InputMethodService);
                if (inputManager == null)
                    return;
                if (!(inputManager is InputMethodManager))
                    return;
                var input = (InputMethodManager)inputManager;

                if (activity.CurrentFocus != null)
                {
                    input.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken,
                        HideSoftInputFlags.None);
                }
            }
            catch (Exception ex)
            {
                // ignored
            }
        }

        /// <summary>
        /// Replaces the container's content with the list fragment under the fixed tag "events".
        /// AddToBackStack lets Back restore the previous fragment.
        /// </summary>
        public static void LoadFragment(this SherlockFragmentActivity activity, SherlockListFragment fragment)
        {
            var trans = activity.SupportFragmentManager.BeginTransaction();
            trans.AddToBackStack(null);
            trans.Replace(Resource.Id.fragment_container, fragment, "events");
            trans.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Same as above for a plain SherlockFragment.
        /// </summary>
        public static void LoadFragment(this SherlockFragmentActivity activity, SherlockFragment fragment)
        {
            var trans = activity.SupportFragmentManager.BeginTransaction();
            trans.AddToBackStack(null);
            trans.Replace(Resource.Id.fragment_container, fragment, "events");
            trans.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Removes whatever occupies the container and pops the top back-stack entry. PopBackStack
        /// is asynchronous, so the pop happens after this returns.
        /// </summary>
        public static void RemoveCurrentFragment(this SherlockFragmentActivity activity)
        {
            var fragment = activity.SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
            var manager = activity.SupportFragmentManager;
            var trans = manager.BeginTransaction();
            trans.Remove(fragment);
            trans.CommitAllowingStateLoss();
            manager.PopBackStack();
        }

		/// <summary>
		/// Fragment-side version of RemoveCurrentFragment. It does nothing once the fragment is no
		/// longer hosted by a SherlockFragmentActivity.
		/// </summary>
		public static void RemoveFragment(this SherlockListFragment fragment)
		{  
			var activity = fragment.Activity as SherlockFragmentActivity;
			if (activity == null)
				return;
			var f = activity.SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
			var manager = activity.SupportFragmentManager;
			var trans = manager.BeginTransaction();
			trans.Remove(f);
			trans.CommitAllowingStateLoss();
			manager.PopBackStack();
		}

        /// <summary>
        /// Removes every listed fragment in one transaction, then pops a single back-stack entry
        /// however many were removed.
        /// </summary>
        public static void RemoveMultipleFragments(this SherlockFragmentActivity activity, List<Android.Support.V4.App.Fragment> fragments)
        {
            var current = activity.SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
            var manager = activity.SupportFragmentManager;
            var trans = manager.BeginTransaction();
            foreach (var fragment in fragments)
            {
                trans.Remove(fragment);                    
            }
            trans.CommitAllowingStateLoss();
            manager.PopBackStack();
        }

        /// <summary>
        /// Same as the overload above for SherlockFragment lists.
        /// </summary>
        public static void RemoveMultipleFragments(this SherlockFragmentActivity activity, List<SherlockFragment> fragments)
        {
            var current = activity.SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
            var manager = activity.SupportFragmentManager;
            var trans = manager.BeginTransaction();
            foreach (var fragment in fragments)
            {
                trans.Remove(fragment);                    
            }
            trans.CommitAllowingStateLoss();
            manager.PopBackStack();
        }

        /// <summary>
        /// Navigates from a list fragment through its own FragmentManager, using the caller's tag
        /// instead of "events".
        /// </summary>
        public static void LoadFragment(this SherlockListFragment fragment, SherlockFragment newFragment, string tag)
        {
            var trans = fragment.FragmentManager.BeginTransaction();
            trans.AddToBackStack(null);
            trans.Replace(Resource.Id.fragment_container, newFragment, tag);
            trans.CommitAllowingStateLoss();
        }

        /// <summary>
        /// List-to-list navigation with the caller's tag.
        /// </summary>
        public static void LoadFragment(this SherlockListFragment fragment, SherlockListFragment newFragment, string tag)
        {
            var trans = fragment.FragmentManager.BeginTransaction();
            trans.AddToBackStack(null);
            trans.Replace(Resource.Id.fragment_container, newFragment, tag);
            trans.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Hides the keyboard from a list fragment, with the same silent-failure rules as the
        /// activity version. A fragment with no activity throws inside the try and is also ignored.
        /// </summary>
        public static void HideKeyboard(this SherlockListFragment fragment)
        {
            try
            {
                var inputManager = fragment.Activity.GetSystemService(Context.InputMethodService);
                if (inputManager == null)
                    return;
                if (!(inputManager is InputMethodManager))
                    return;
                var input = (InputMethodManager)inputManager;

                if (fragment.Activity.CurrentFocus != null)
                {
                    input.HideSoftInputFromWindow(fragment.Activity.CurrentFocus.WindowToken,
                        HideSoftInputFlags.None);
                }
            }
            catch (Exception ex)
            {
                // ignored
            }
        }

        /// <summary>
        /// Resets navigation only while the selected tab's tag equals
        /// FragmentHelper.EventFragmentTag; for any other tab nothing happens.
        /// </summary>
        public static void GoToRootFragment(this SherlockListFragment fragment, SherlockListFragment newFragment)
        {
            var activity = fragment.Activity as SherlockFragmentActivity;
            if (activity == null)
                return;

            var tag = activity.SupportActionBar.SelectedTab.Tag.ToString();
            if (tag == FragmentHelper.EventFragmentTag)
            {

                // PopBackStackImmediate runs synchronously, so BackStackEntryCount drops on each
                // pass and the loop ends once the stack is empty.
                while (activity.SupportFragmentManager.BackStackEntryCount > 0)
                {
                    activity.SupportFragmentManager.PopBackStackImmediate();
                }
                // The old root is found by the tab tag. The new fragment is added under the same
                // tag and the old one removed in the same transaction.
                var f = activity.SupportFragmentManager.FindFragmentByTag(tag);
                var trans = activity.SupportFragmentManager.BeginTransaction();
                trans.Add(Resource.Id.fragment_container, newFragment, tag);
                trans.Remove(f);
                trans.CommitAllowingStateLoss();
            }
        }
        /// <summary>
        /// Same reset as above, with a plain SherlockFragment as the new root.
        /// </summary>
        public static void GoToRootFragment(this SherlockListFragment fragment, SherlockFragment newFragment)
        {
            var activity = fragment.Activity as SherlockFragmentActivity;
            if (activity == null)
                return;

            var tag = activity.SupportActionBar.SelectedTab.Tag.ToString();
            if (tag == FragmentHelper.EventFragmentTag)
            {

                while (activity.SupportFragmentManager.BackStackEntryCount > 0)
                {
                    activity.SupportFragmentManager.PopBackStackImmediate();
                }
                var f = activity.SupportFragmentManager.FindFragmentByTag(tag);
                var trans = activity.SupportFragmentManager.BeginTransaction();
                trans.Add(Resource.Id.fragment_container, newFragment, tag);
                trans.Remove(f);
                trans.CommitAllowingStateLoss();
            }
        }

        /// <summary>
        /// Removes the container's fragment and pops one back-stack entry. A fragment not hosted by
        /// a SherlockFragmentActivity is ignored.
        /// </summary>
        public static void RemoveFragment(this SherlockFragment fragment)
        {  
            var activity = fragment.Activity as SherlockFragmentActivity;
            if (activity == null)
                return;
            var f = activity.SupportFragmentManager.FindFragmentById(Resource.Id.fragment_container);
            var manager = activity.SupportFragmentManager;
            var trans = manager.BeginTransaction();
            trans.Remove(f);
            trans.CommitAllowingStateLoss();
            manager.PopBackStack();
        }

        /// <summary>
        /// Replaces the container's content from a plain fragment, recording a back-stack entry and
        /// the caller's tag.
        /// </summary>
        public static void LoadFragment(this SherlockFragment fragment, SherlockFragment newFragment, string tag) {
            var trans = fragment.FragmentManager.BeginTransaction();
            trans.AddToBackStack(null);
            trans.Replace(Resource.Id.fragment_container, newFragment, tag);
            trans.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Same as above, with a list fragment as the target.
        /// </summary>
        public static void LoadFragment(this SherlockFragment fragment, SherlockListFragment newFragment, string tag)
        {
            var trans = fragment.FragmentManager.BeginTransaction();
            trans.AddToBackStack(null);
            trans.Replace(Resource.Id.fragment_container, newFragment, tag);
            trans.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Same silent keyboard hiding as the other overloads.
        /// </summary>
        public static void HideKeyboard(this SherlockFragment fragment)
        {
            try
            {
                var inputManager = fragment.Activity.GetSystemService(Context.InputMethodService);
                if (inputManager == null)
                    return;
                if (!(inputManager is InputMethodManager))
                    return;
                var input = (InputMethodManager)inputManager;

                if (fragment.Activity.CurrentFocus != null)
                {
                    input.HideSoftInputFromWindow(fragment.Activity.CurrentFocus.WindowToken,
                        HideSoftInputFlags.None);
                }
            }
            catch (Exception ex)
            {
                // ignored
            }
        }

        /// <summary>
        /// Root reset from a plain fragment; the steps match the list-fragment version.
        /// </summary>
        public static void GoToRootFragment(this SherlockFragment fragment, SherlockListFragment newFragment)
        {
            var activity = fragment.Activity as SherlockFragmentActivity;
            if (activity == null)
                return;

            var tag = activity.SupportActionBar.SelectedTab.Tag.ToString();
            if (tag == FragmentHelper.EventFragmentTag)
            {

                while (activity.SupportFragmentManager.BackStackEntryCount > 0)
                {
                    activity.SupportFragmentManager.PopBackStackImmediate();
                }
                var f = activity.SupportFragmentManager.FindFragmentByTag(tag);
                var trans = activity.SupportFragmentManager.BeginTransaction();
                trans.Add(Resource.Id.fragment_container, newFragment, tag);
                trans.Remove(f);
                trans.CommitAllowingStateLoss();
            }
        }
        /// <summary>
        /// Root reset with plain fragments on both sides.
        /// </summary>
        public static void GoToRootFragment(this SherlockFragment fragment, SherlockFragment newFragment)
		{
			var activity = fragment.Activity as SherlockFragmentActivity;
			if (activity == null)
				return;

			var tag = activity.SupportActionBar.SelectedTab.Tag.ToString();
			if (tag == FragmentHelper.EventFragmentTag)
			{
				
                while (activity.SupportFragmentManager.BackStackEntryCount > 0)
				{
                    activity.SupportFragmentManager.PopBackStackImmediate();
				}
			    var f = activity.SupportFragmentManager.FindFragmentByTag(tag);
			    var trans = activity.SupportFragmentManager.BeginTransaction();
				trans.Add(Resource.Id.fragment_container, newFragment, tag);
				trans.Remove(f);
				trans.CommitAllowingStateLoss();
			}
		}

        /// <summary>
        /// Removes fragments carrying the tag one at a time until none is found.
        /// </summary>
        public static void RemoveAllFragmentsWithTag(this SherlockFragmentActivity activity, string tag)
        {
            while (activity.SupportFragmentManager.FindFragmentByTag(tag) != null)
            {
                var f = activity.SupportFragmentManager.FindFragmentByTag(tag); 
                // A found fragment that is not added is not removed, so the loop stops here
                // instead of finding it on every pass.
                if (!f.IsAdded)
                    break;

                var trans = activity.SupportFragmentManager.BeginTransaction();
                trans.Remove(f);
                // Commit followed by ExecutePendingTransactions applies the removal at once.
                // Otherwise FindFragmentByTag would return the same fragment on the next pass.
                trans.Commit();
                activity.SupportFragmentManager.ExecutePendingTransactions();
            }
        }


    }
}
