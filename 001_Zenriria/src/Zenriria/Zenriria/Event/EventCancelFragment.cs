/*
 * Lets the user cancel the event held in DeviceManager.Instance.CurrentEventDetail and give a
 * free-text remark. Choosing the accept item in the options menu runs Action, which asks for
 * confirmation in a dialog. Only on the positive response is the event cancelled through EventBL;
 * the returned detail is then stored back as the current event, the event list is flagged for
 * refresh and the fragment is removed. OnCreateView must have run before Action, because the
 * remark is read from the field it assigns.
 */
using System;

using Xamarin.ActionbarSherlockBinding.App;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Zenriria.Model;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using System.Runtime.CompilerServices;

namespace Zenriria
{
	public class EventCancelFragment : SherlockFragment
	{
		/// <summary>
		/// Selecting the accept item is recognised only when the item added by
		/// MenuItemHelper.CreateAccept carries this id.
		/// </summary>
		private const int MenuItemAcceptId = 11;

		public EditText RemarkEditText { get; set; }
		/// <summary>
		/// Reads the shared current event on every access, so after a cancel it returns the detail
		/// that the dialog handler stored.
		/// </summary>
		public Model.EventDetail EventDetail { get { return DeviceManager.Instance.CurrentEventDetail;  } }

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
            // Without this flag Android does not call OnCreateOptionsMenu, so the accept item
            // would not appear.
            this.HasOptionsMenu = true;
		}

		public override void OnResume()
		{
			base.OnResume();
		 	this.SherlockActivity.SetActivityTitle(LanguageHelper.GetTranslation(this.Activity, Resource.String.event_cancel_title), setEventTitle: true, setActionbar: true);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.event_cancel_layout, container, false);
			this.RemarkEditText = view.FindViewById<EditText>(Resource.Id.event_cancel_remark_reason);
			
			return view;
		}


        #region Event

        public override void OnCreateOptionsMenu(Xamarin.ActionbarSherlockBinding.Views.IMenu menu, Xamarin.ActionbarSherlockBinding.Views.MenuInflater inflater)
        {
            MenuItemHelper.CreateAccept(menu);
        }

        public override bool OnOptionsItemSelected(Xamarin.ActionbarSherlockBinding.Views.IMenuItem item)
        {

            if (item.ItemId == MenuItemAcceptId)
            {
                this.Action();
                return true ;
            }
            return false ;
        }

        public async void Action()
        {
            this.HideKeyboard();

			var mbh = new MessageBoxHelper(this.Activity);
			string title = LanguageHelper.GetTranslation(this.Activity, Resource.String.event_cancel_title);
			string message = LanguageHelper.GetTranslation(this.Activity, Resource.String.event_cancel_confirmation);
			string positive = LanguageHelper.GetTranslation(this.Activity, Resource.String.global_cancel);
			string negative = LanguageHelper.GetTranslation(this.Activity, Resource.String.global_remove);

             var infoDialog = mbh.GetConfirmationMessageBox(title, message, negative, positive, "");
             var transaction = this.Activity.SupportFragmentManager.BeginTransaction();
             infoDialog.Show(transaction, "dialog_fragment");
             // Runs only when the dialog reports its positive button; no other answer is handled
             // here, so the event stays unchanged.
             infoDialog.PositiveEventHandler += async (sender, e) =>
             {
                 EventBL eventBL = new EventBL();
                 try
                 {
                     DeviceManager deviceManager = DeviceManager.Instance;
                     deviceManager.CurrentEventDetail = await eventBL.CancelEvent(DeviceManager.Instance.CurrentEventDetail, this.RemarkEditText.Text);
                     ToastHelper.ShowEventCancelled(this.SherlockActivity, DeviceManager.Instance.CurrentEventDetail);
                     // Set only after a successful cancel, so the event list is asked to reload
                     // only when something changed.
                     DeviceManager.Instance.RefreshEventList = true;
                     this.RemoveFragment();
                 }
                 catch (ZenririaException ex)
                 {
                     // A failed cancel shows the error and keeps the fragment open, so the user
                     // can try again.
                     new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
                 }
             };
        }

        public override void OnStart()
        {
            base.OnStart();
            AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event cancel");
        }
        #endregion
    }
}
