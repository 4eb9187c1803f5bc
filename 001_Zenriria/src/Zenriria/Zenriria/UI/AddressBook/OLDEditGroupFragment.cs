/*
 * Shows a screen for creating or editing an address-book group, with a name field and a list of
 * contacts, and an options menu that saves or deletes the group. OnCreateView builds everything
 * from the EditGroup property, which must be set before the view is created; the list adapter gets
 * that same object along with the current address book. Accept copies the typed name into the
 * object and passes it to AddressBookBL, while remove asks for confirmation first. When either
 * succeeds, the returned address book replaces DeviceManager.Instance.CurrentAddressBook, a toast
 * is shown and the fragment removes itself; a ZenririaException is shown in a dialog instead. An
 * Id of zero marks a new group throughout.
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
    public class OLDEditGroupFragment : BaseSherlockFragment
    {
        /// <summary>
        /// OnOptionsItemSelected compares ItemId with these values, so the menu only works if
        /// MenuItemHelper's CreateAccept and CreateRemove assign these same ids.
        /// </summary>
        private const int MenuItemAcceptId = 11;
        private const int MenuItemRemoveId = 9;

        protected EditText NameEditText { get; set; }
        protected ListView ContactsListView { get; set; }
        protected EditGroupContactsListAdapter ListAdapter { get; set; }

        public EditGroup EditGroup { get; set; }

        public OLDEditGroupFragment()
            : base()
        {
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Without this flag OnCreateOptionsMenu is never called and the accept and remove
            // items never appear.
            this.HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.LayoutEditGroup, container, false);

            NameEditText = view.FindViewById<EditText>(Resource.Id.EditGroupNameEditText);
            ContactsListView = view.FindViewById<ListView>(Resource.Id.EditGroupListView);
            var titleContainer = view.FindViewById<RelativeLayout>(Resource.Id.EditGroupGroupNameContainer);
            var selectContainer = view.FindViewById<RelativeLayout>(Resource.Id.EditGroupSelectContactsContainer);

            selectContainer.FindViewById<TextView>(Resource.Id.UserLabel).SetText(Resource.String.IndividualsLabel);
            titleContainer.FindViewById<TextView>(Resource.Id.UserLabel).SetText(Resource.String.GroupNameLabel);

            // EditGroup is dereferenced here, so a null value throws while the view is being
            // built.
            NameEditText.Text = EditGroup.Name;
            // Enter is consumed and only closes the keyboard, so it never reaches the EditText;
            // every other key passes through.
            NameEditText.KeyPress += (object sender, View.KeyEventArgs e) =>
            {
                if (e.KeyCode == Keycode.Enter)
                {
                    e.Handled = true;
                    this.HideKeyboard();
                }
                else
                {
                    e.Handled = false;
                }
            };

            ListAdapter = new EditGroupContactsListAdapter(Activity, EditGroup, DeviceManager.Instance.CurrentAddressBook);
            ContactsListView.Adapter = ListAdapter;
            ContactsListView.CacheColorHint = Color.Transparent;
			// A tap anywhere in a row clicks that row's checkbox, so selection always goes through
			// the checkbox's own click handling; rows without a UserBox are ignored.
			ContactsListView.ItemClick += (sender, e) => 
			{
				var checkbox = e.View.FindViewById<CheckBox>(Resource.Id.UserBox);
				if (checkbox == null)
					return;

				checkbox.PerformClick();                       
			};
			
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // Only a saved group (non-zero Id) can be removed; a new group gets just the accept
            // item.
            if (EditGroup.Id != 0)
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
                    UpdateGroup();
                    break;
                case MenuItemRemoveId:
                    RemoveGroup();
                    break;
            }


			// Returns true for every item, including ids matching neither case.
			return true;
        }

        /// <summary>
        /// Being async void, this method only catches ZenririaException; any other exception from
        /// the await is not caught here.
        /// </summary>
        public async void UpdateGroup()
        {
            this.HideKeyboard();

            try
            {
                // The name is written into the shared EditGroup object before saving, so the
                // object carries the new name even if the save fails.
                EditGroup.Name = NameEditText.Text;

                var addressBook = await new AddressBookBL().EditGroup(EditGroup);

                DeviceManager.Instance.CurrentAddressBook = addressBook;

                // The toast depends on Id as read after the await: non-zero shows "changed", zero
                // shows "added".
                if (EditGroup.Id != 0)
                {
                    ToastHelper.GroupChanged(Activity);
                }
                else
                {
                    ToastHelper.GroupAdded(Activity);
                }
                this.RemoveFragment();
            }
            catch (ZenririaException e)
            {
                new MessageBoxHelper(Activity).ExceptionDialog(e);
            }
        }

        public async void RemoveGroup()
        {
            this.HideKeyboard();

            var dialog = new MessageBoxHelper(Activity).GetConfirmationMessageBox(LanguageHelper.GetTranslation(Activity, Resource.String.EditGroupDeleteQuestionTitle),
            LanguageHelper.GetTranslation(Activity, Resource.String.EditGroupDeleteQuestion),
            LanguageHelper.GetTranslation(Activity, Resource.String.AlertDialogYes),
            LanguageHelper.GetTranslation(Activity, Resource.String.AlertDialogNo),
            "");
            FragmentTransaction trans = this.Activity.SupportFragmentManager.BeginTransaction();
            dialog.Show(trans, "dialog_fragment");
            // Only the positive button has a handler here; the deletion, the address-book swap and
            // the fragment's removal all happen inside it.
            dialog.PositiveEventHandler += async (object sender, DialogClickEventArgs e) =>
            {
                try
                {
                    var addressBook = await new AddressBookBL().RemoveGroup(EditGroup);

                    DeviceManager.Instance.CurrentAddressBook = addressBook;
                    ToastHelper.GroupRemoved(Activity);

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
            // The title follows the same Id rule as the menu: an existing group gets the
            // ChangeUser title, a new one gets the add-group title.
            if (EditGroup.Id != 0)
            {
                this.SetActivityTitle(Resource.String.ChangeUser, true, true);
            }
            else
            {
                this.SetActivityTitle(Resource.String.AddressBookAddGroup, true, true);
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            // Runs on every OnStart, so returning to this fragment records the screen again.
            AnalyticsHelper.TrackScreen(SherlockActivity, "Address book add group");
        }
    }
}
