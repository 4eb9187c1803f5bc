/*
 * Supplies the shared base for the steps of a multi-step event editor shown as fragments in a
 * LoggedInActivity. Each step is given the same Account and EventDetail by its predecessor in
 * LoadFragment, which also records the calling step in a static list shared by all steps. The Pop
 * and Remove helpers walk that list to tear down later steps together with their back stack
 * entries. The action bar gets Cancel and Next items according to per-step flags, and the class
 * also builds list cells and date text for the steps' views.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zenriria.Core.Constants;
using Zenriria.Model;
using Zenriria.AL;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Zenriria.AL.Exceptions;
using Zenriria.AL.Infrastructure;
using Android.Graphics;
using System.Collections.Generic;

namespace Zenriria
{
	/// <summary>
	/// Subclasses supply the Next action and the title shown in the activity title bar on every
	/// resume.
	/// </summary>
	public abstract class EventEditStepBase : SherlockFragment
	{
		#region Abstract Methods

		public abstract void NextClick();
		public abstract string GetTitle();

		#endregion

		#region Properties

        /// <summary>
        /// Static, so every step instance sees the same list; LoadFragment adds a step only when it
        /// opens the next one, so the step on screen is usually not in it.
        /// </summary>
        protected static List<EventEditStepBase> Fragments { get; set; }

		public EventDetail EventDetail { get; set; }
		public Account Account { get; set; }

		//Depending on the type of fragment the layout will be changed to accomodate it.
		public bool ShowNext { get; set; }
		public bool ShowBack { get; set; }
		public bool ShowCancel { get; set; }

        /// <summary>
        /// Static flags that survive across step instances; RemoveAllEditFragments reads them to
        /// choose its teardown path and then clears them.
        /// </summary>
        public static bool IsEditingExistingEvent { get; set; }
        public static bool IsEditingConcept { get; set; }


		/// <summary>
		/// When set, replaces the default title of the Next item built in OnCreateOptionsMenu.
		/// </summary>
		public int? NextButtonResourceId { get; set; }

		#endregion

		#region Helper Methods

		protected void RemoveCurrentFragment()
		{
			// Uses a soft cast, so with any other host activity nothing is removed.
			var loggedInActivity = Activity as LoggedInActivity;

			if (loggedInActivity == null)
			{
				return;
			}

			loggedInActivity.RemoveCurrentFragment();
		}

		void RemoveFragment(EventEditStepBase fragment)
		{
		    // Each call commits a remove transaction and then pops one back stack entry, so
		    // removing n fragments pops n entries.
		    var ft = SherlockActivity.SupportFragmentManager.BeginTransaction();
			ft.Remove(fragment);
			ft.Commit();

            SherlockActivity.SupportFragmentManager.PopBackStack();
            
		}

		protected void PopBackToGeneralFragment()
		{
            RemoveFragment(this);

			// Matches are collected and dropped after the loop, because removing from the list
			// while enumerating it with foreach would throw.
			var itemsToRemove = new List<EventEditStepBase>();

			foreach (var item in Fragments)
			{
				// Keeps only the general step; every other tracked step is removed from the screen
				// and the list.
				if (item.GetType() != typeof(EventEditStepGeneral))
				{
				    RemoveFragment(item);

					itemsToRemove.Add(item);
				}
			}

			itemsToRemove.ForEach(x => Fragments.Remove(x));
		}

		protected void PopBackToDatesFragment()
		{
            RemoveFragment(this);

			var itemsToRemove = new List<EventEditStepBase>();

			foreach (var item in Fragments)
			{
				// Keeps the general and dates steps.
				if (item.GetType() != typeof(EventEditStepGeneral) && item.GetType() != typeof(EventEditDates))
				{
				    RemoveFragment(item);
					itemsToRemove.Add(item);
				}
			}

			itemsToRemove.ForEach(x => Fragments.Remove(x));
		}

		protected void PopBackToParticipantsFragment()
		{
		    RemoveFragment(this);

			var itemsToRemove = new List<EventEditStepBase>();

			foreach (var item in Fragments)
			{
				// Keeps the general, dates and participants steps.
				if (item.GetType() != typeof(EventEditStepGeneral) && item.GetType() != typeof(EventEditDates) && item.GetType() != typeof(EventEditStepParticipants))
				{
				    RemoveFragment(item);
					itemsToRemove.Add(item);
				}
			}

			itemsToRemove.ForEach(x => Fragments.Remove(x));

		}

		protected void RemoveAllEditFragments()
		{
            // For an existing event that is not a concept, only this step is removed and the list
            // is replaced without removing the other tracked fragments.
            if (IsEditingExistingEvent && !IsEditingConcept)
            {
                RemoveFragment(this);
                Fragments = new List<EventEditStepBase>();
                IsEditingExistingEvent = false;
                return;
            }
            RemoveFragment(this);

            if(Fragments != null)
            {
                // Dropping this step from the list first keeps the loop below from removing it a
                // second time.
                if (Fragments.Any(x => x == this))
                {
                    Fragments.Remove(this);
                }

                foreach (var item in Fragments)
                {
                    RemoveFragment(item); ;
                }
            }

			// Resetting the list and both flags leaves a fresh state for the next editing session.
			Fragments = new List<EventEditStepBase>();
		    IsEditingExistingEvent = false;
		    IsEditingConcept = false;
		}

		#endregion

		#region Overrides

		public void LoadFragment(EventEditStepBase fragment)
		{
		    // Opening from the general step starts a new chain, discarding any list left from an
		    // earlier session.
		    if (this is EventEditStepGeneral || Fragments == null)
		    {
                Fragments = new List<EventEditStepBase>();
		    }
            if (!Fragments.Contains(this))
            {
                Fragments.Add(this);              
            }

            // Passing the same references forward lets every step edit one shared EventDetail.
            fragment.Account = Account;
            fragment.EventDetail = EventDetail;

            this.LoadFragment(fragment, FragmentHelper.EventEditFragmentTag);
		}

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
			base.OnCreate(savedInstanceState);

			// RetainInstance keeps this fragment alive across configuration changes;
			// HasOptionsMenu makes the framework call OnCreateOptionsMenu.
			this.RetainInstance = true;
			this.HasOptionsMenu = true;
        }

		public override void OnResume()
		{
			base.OnResume();
			this.RefreshTitle();
		}

		public override void OnPause()
		{
			base.OnPause();
			this.HideKeyboard();
		}

		public override void OnStart()
		{
			base.OnStart();

			
		    ((LoggedInActivity) Activity).HideTabs();
		}

		protected void RefreshTitle(){
			this.SherlockActivity.SetActivityTitle(this.GetTitle());
		}

		public override void OnCreateOptionsMenu(Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			if (this.ShowCancel)
			{
				// The Cancel item gets item id 0, which OnOptionsItemSelected matches to open the
				// cancel dialog.
				var cancelItem = menu.Add(0, 0, 0, Resource.String.cancel);
				cancelItem.SetShowAsAction((int)MenuItemShowAs.Always);

				cancelItem.SetTitle(Resource.String.cancel);

			}

			if (this.ShowNext)
			{
				var saveItem = MenuItemHelper.CreateNextButton(menu);

				if (this.NextButtonResourceId.HasValue)
				{
					saveItem.SetTitle(this.NextButtonResourceId.Value);
				}
			}
		}

		public override bool OnOptionsItemSelected(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
		{
			base.OnOptionsItemSelected(item);

			// An item id of 70 runs the subclass's NextClick; every selection returns true, so no
			// item is passed on as unhandled.
			if (item.ItemId == 70)
			{
				this.NextClick();
				return true;
			}
			else if (item.ItemId == 0)
			{
				ShowCancelDialog();
			}

			return true;
		}

		public void ShowCancelDialog()
		{
			var mb = new MessageBoxHelper(Activity);
			var title = LanguageHelper.GetTranslation(Activity, TranslationConstants.INFORMATION_CANCEL_EVENT_CREATION_WITHOUT_SAVE);
			var message = LanguageHelper.GetTranslation(Activity, TranslationConstants.YOU_WANT_TO_CANCEL_NOT_BE_ABLE_TO_SAVE_EVENT);
			var positiveText = LanguageHelper.GetTranslation(Activity, TranslationConstants.YES);
			var negativeText = LanguageHelper.GetTranslation(Activity, TranslationConstants.CANCEL);
            var dialog = mb.GetConfirmationMessageBox(title, message, positiveText, negativeText);

			dialog.PositiveEventHandler += delegate(object sender, DialogClickEventArgs e)
			{
			};

			// The negative button, labelled with the CANCEL translation, is the one that tears
			// down all edit steps.
			dialog.NegativeEventHandler += delegate(object sender, DialogClickEventArgs e)
			{
                RemoveAllEditFragments();
			};

            Android.Support.V4.App.FragmentTransaction ft = Activity.SupportFragmentManager.BeginTransaction();
            dialog.Show(ft, "dialog_fragment");
		}

        async void LoadZenririaOccurances()
        {
            if (ZenririaOccurrencesHelper.Instance.Occurrences == null)
            {
                var response = await ZenririaOccurrencesHelper.Instance.GetOccurrences();
            }
        }

        public View GetCell(Drawable image, string mainText, string detailText)
        {
            // Inflated with no parent, so the caller must add the view to a container.
            var parentView = ((Activity)Activity).LayoutInflater.Inflate(Resource.Layout.event_edit_text_cell, null);

            var imageView = parentView.FindViewById<ImageView>(Resource.Id.Text_Cell_image);
            var mainTextView = parentView.FindViewById<TextView>(Resource.Id.Text_Cell_MainText);
            var detailTextView = parentView.FindViewById<TextView>(Resource.Id.Text_Cell_DetailText);

            mainTextView.Text = mainText;

            // A null image or blank detail text hides that view, so the cell collapses to the
            // remaining parts.
            if (image != null)
            {
                imageView.SetImageDrawable(image);
            }
            else
            {
                imageView.Visibility = ViewStates.Gone;
            }

            if (!string.IsNullOrWhiteSpace(detailText))
            {
                detailTextView.Text = detailText;
            }
            else
            {
                detailTextView.Visibility = ViewStates.Gone;
            }

            return parentView;
        }

        public Drawable GetDateImageDrawable(DateTime date)
        {
            // The drawable is chosen by day of month, so day 7 looks up "@drawable/date_icon_7".
            var name = string.Format("@drawable/date_icon_{0}", date.Day);
            var resourceId = Resources.GetIdentifier(name, null, Activity.PackageName);
            return Resources.GetDrawable(resourceId);
        }

        public string GetDateString(EventDate eventDate)
        {
            // With an end on a later calendar day, both ends are printed in full on two lines.
            // With an end on the same day, only the end time follows, as in "... 10:00 - 12:00".
            if (eventDate.EndDateTime != null)
            {
                if (eventDate.EndDateTime.Value.Date > eventDate.StartDateTime.Date)
                {
                    return string.Format("{0} \n- {1}", eventDate.StartDateTime.ToString("ddd dd MMM yyyy HH:mm"),
                        eventDate.EndDateTime.Value.ToString("ddd dd MMM yyyy HH:mm"));
                }
                return string.Format("{0} - {1}", eventDate.StartDateTime.ToString("ddd dd MMM yyyy HH:mm"),
                    eventDate.EndDateTime.Value.ToString("HH:mm"));
            }
            // Without an end, the StartDay flag drops the time and shows only the start date.
            if (eventDate.StartDay) return eventDate.StartDateTime.ToString("ddd dd MMM yyyy");
            return eventDate.StartDateTime.ToString("ddd dd MMM yyyy HH:mm");
        }

		#endregion
	}
}
