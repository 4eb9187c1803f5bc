/*
 * Edits or creates a single contact through a name field, an email field, a checkable list of the
 * current address book's groups, and accept and remove menu actions. The caller must set
 * EditContact before the view or the menu is built, since both read it. An Id of 0 marks a new
 * contact, which gets no remove action, an add title and an added toast. Accept copies the fields
 * into EditContact, saves through AddressBookBL, and stores the returned book on
 * DeviceManager.Instance.CurrentAddressBook before closing; remove does the same after a
 * confirmation dialog.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.AL;
using Zenriria.AL.GUIComponents;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.Enumeration;
using Zenriria.Model;
using Xamarin.Mobile;
using Android.Views.InputMethods;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Support.V4.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Android.Graphics;


namespace Zenriria
{
    public class OLDEditContactFragment : BaseSherlockFragment
    {
        /// <summary>
        /// Compared with the selected item's id in OnOptionsItemSelected; an item reaches
        /// UpdateContact or RemoveContact only if its id equals one of these.
        /// </summary>
        private const int MenuItemAcceptId = 11;
        private const int MenuItemRemoveId = 9;

        protected EditText NameEditText { get; set; }
        protected EditText EmailAddressEditText { get; set; }
        protected ListView GroupsListView { get; set; }

        public OLDEditContactFragment()
            : base()
        {
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected EditContactGroupsListAdapter ListAdapter { get; set; }

        public EditContact EditContact { get; set; }

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

            // Existing contacts (non-zero Id) get a remove action; new ones get only accept.
            if (EditContact.Id != 0)
            {
                MenuItemHelper.CreateRemove(menu);
            }
            MenuItemHelper.CreateAccept(menu);
		}
		
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
			    case MenuItemAcceptId:
					UpdateContact();
					break;
				case MenuItemRemoveId:
					RemoveContact();
					break;
			}
			
			
			// Every item is reported as handled, including ids that match neither case.
			return true;
		}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LayoutEditContactUserInfo, container, false);

            NameEditText = view.FindViewById<EditText>(Resource.Id.EditContactNameEditText);
            EmailAddressEditText = view.FindViewById<EditText>(Resource.Id.EditContactEmailAddressEditText);
            GroupsListView = view.FindViewById<ListView>(Resource.Id.EditContactListView);

            var nameContainer = view.FindViewById<RelativeLayout>(Resource.Id.EditContactNameContainer);
            var groupsContainer = view.FindViewById<RelativeLayout>(Resource.Id.EditContactGroupsContainer);

            nameContainer.FindViewById<TextView>(Resource.Id.UserLabel).SetText(Resource.String.NameLabel);
            groupsContainer.FindViewById<TextView>(Resource.Id.UserLabel).SetText(Resource.String.GroupsLabel);

            NameEditText.Text = EditContact.Name;
            // Enter on key-down moves focus to the email field with the cursor at its end; other
            // keys stay unhandled so normal typing goes through.
            NameEditText.KeyPress += (object sender, View.KeyEventArgs e) =>
            {
                if (e.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Down)
                {
                    EmailAddressEditText.RequestFocus();
                    EmailAddressEditText.SetSelection(EmailAddressEditText.Text.Length);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            };
            EmailAddressEditText.Text = EditContact.EmailAddress;
            // Enter on the last field closes the keyboard instead of moving focus on.
            EmailAddressEditText.KeyPress += (object sender, Android.Views.View.KeyEventArgs e) =>
            {
                if (e.KeyCode == Keycode.Enter && e.Event.Action == KeyEventActions.Down)
                {
                    this.HideKeyboard();
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            };

            ListAdapter = new EditContactGroupsListAdapter(Activity, DeviceManager.Instance.CurrentAddressBook.Groups, EditContact);
            GroupsListView.Adapter = ListAdapter;
            GroupsListView.CacheColorHint = Color.Transparent;
			// Tapping anywhere on a row clicks its checkbox, so the row and the box toggle alike;
			// rows without that checkbox are ignored.
			GroupsListView.ItemClick += (sender, e) =>
			{
                this.HideKeyboard();

				var checkbox = e.View.FindViewById<CheckBox>(Resource.Id.UserBox);
				if (checkbox == null)
					return;
					
				checkbox.PerformClick();
			};

            return view;
        }
		
		public async void UpdateContact()
		{
            this.HideKeyboard();

			// Fields are copied into EditContact before the save call, so EditContact keeps the
			// typed values even when the save throws.
			EditContact.Name = NameEditText.Text;
			EditContact.EmailAddress = EmailAddressEditText.Text;
			try
			{
                // The shared current address book is replaced with the one the save returns,
                // before the toast is shown and the fragment closes.
                DeviceManager.Instance.CurrentAddressBook = await new AddressBookBL().EditContact(EditContact);

				if (EditContact.Id != 0)
				{
                    ToastHelper.ContactChanged(Activity);
				}
				else
				{
                    ToastHelper.ContactAdded(Activity);
				}
				this.RemoveFragment();
			}
			catch (ZenririaException e)
            {
                new MessageBoxHelper(Activity).ExceptionDialog(e);

                // After the error dialog, focus goes to the field the error code names so the user
                // can correct it; other codes leave focus unchanged.
                if (e.Code == ZenririaExceptionCode.InvalidContactName)
                {
                    NameEditText.RequestFocus();
                }
                else if (e.Code == ZenririaExceptionCode.InvalidContactEmail)
                {
                    EmailAddressEditText.RequestFocus();
                }
			}
		}

        public void RemoveContact()
        {
            this.HideKeyboard();

            var dialog = new MessageBoxHelper(Activity).GetConfirmationMessageBox(LanguageHelper.GetTranslation(Activity, Resource.String.EditContactRemoveQuestionTitle),
            LanguageHelper.GetTranslation(Activity, Resource.String.EditContactRemoveQuestion),
            LanguageHelper.GetTranslation(Activity, Resource.String.AlertDialogYes),
            LanguageHelper.GetTranslation(Activity, Resource.String.AlertDialogNo),
            "");
            FragmentTransaction trans = Activity.SupportFragmentManager.BeginTransaction();
            dialog.Show(trans, "dialog_fragment");
            // Removal runs only from the positive handler, so choosing no removes nothing here.
            dialog.PositiveEventHandler += async (object sender, DialogClickEventArgs e) =>
            {
                try
                {
                    // As in UpdateContact, the shared address book is replaced by the returned one
                    // before the fragment closes; a ZenririaException keeps the fragment open and
                    // shows its dialog.
                    DeviceManager.Instance.CurrentAddressBook = await new AddressBookBL().RemoveContact(EditContact);
                    ToastHelper.ContactRemoved(Activity);

                    this.RemoveFragment();
                }
                catch (ZenririaException ex)
                {
                    new MessageBoxHelper(Activity).ExceptionDialog(ex);
                }
            };
        }

		public override void OnResume()
		{
			base.OnResume();
            // The options menu is enabled here on every resume rather than in OnCreate.
            HasOptionsMenu = true;
			if (EditContact.Id != 0)
			{
                this.SetActivityTitle(Resource.String.ChangeUser, true, true);
			}
			else
			{
                this.SetActivityTitle(Resource.String.AddAnotherContact, true, true);
			}
		}

        public override void OnStart()
        {
            base.OnStart();

            // Each start records a screen view under this fixed name.
            AnalyticsHelper.TrackScreen(SherlockActivity, "Address book add contact");
        }
    }
}
