/*
 * Edits the body of an event message. SetEventMessage must run before the view is created, because
 * OnCreateView fills the text box from it and IsNewMessage picks the analytics screen name.
 * Accepting from the menu writes the text back, sends it through EventBL.EditMessage, stores the
 * returned event detail in DeviceManager and removes the fragment. A ZenririaException shows a
 * dialog and leaves the fragment open.
 */
using System;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Content;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;

using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;

namespace Zenriria
{
	public class EventEditMessageFragment : SherlockFragment
	{
		// #############################
		// ### Attributes
		// #############################
		
		public EditText BodyEditText {
			get;
			set;
		}
		
		public EventMessage EventMessage {
			get;
			set;
		}
		
		public bool IsNewMessage {
			get;
			set;
		}
		
		// #############################
		// ### Methods
		// #############################
		
		public void SetEventMessage(EventMessage eventMessage)
		{
			this.EventMessage = eventMessage;
			// An Id of 0 means the message is unsaved, so a message with Id 0 gives IsNewMessage
			// true.
			this.IsNewMessage = (this.EventMessage.Id == 0);
		}
		
		// #############################
		// ### Events
		// #############################
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			this.HasOptionsMenu = true;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.EventEditMessage, container, false);
			
			this.BodyEditText = view.FindViewById<EditText>(Resource.Id.BodyEditText);
			this.BodyEditText.RequestFocus();
			
			InputMethodManager imm = this.Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;

			// The keyboard is forced open so the user can type in the focused box at once.
			imm.ShowSoftInput(this.BodyEditText, ShowFlags.Forced);
			imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
			
			// The body is copied in only while the box is empty, so text already present is not
			// overwritten.
			if(string.IsNullOrEmpty(this.BodyEditText.Text))
				this.BodyEditText.Text = this.EventMessage.Body;
			
			return view;
		}
		
		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			MenuItemHelper.CreateAccept(menu);
		}
		
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item.ItemId == MenuItemHelper.AcceptID) {
				this.Action();
				return true;
			} else {
				return false;
			}
		}
		
		// #############################
		// ### Methods
		// #############################
		
		public async void Action()
		{
			// The keyboard is hidden before the awaited call.
			this.HideKeyboard();
			EventBL eventBL = new EventBL();
			
			try
			{
				this.EventMessage.Body = this.BodyEditText.Text;
				// The returned detail replaces the current one, so other screens read the edited
				// message.
				DeviceManager.Instance.CurrentEventDetail = await eventBL.EditMessage(DeviceManager.Instance.CurrentEventDetail, this.EventMessage);
				
				// Reached only on success; on an exception the fragment stays with the typed text.
				this.RemoveFragment();
			}
			catch (ZenririaException ex)
			{
				new MessageBoxHelper(this.Activity).ExceptionDialog(ex);
			}
		}

		public override void OnResume()
		{
			base.OnResume();

			// Set title
			if (!this.IsNewMessage)
			{
				this.SherlockActivity.SetActivityTitle(Resource.String.edit_event_title, true);
			} else {
				this.SherlockActivity.SetActivityTitle(Resource.String.edit_event_title, true);
			}
		}
		
		public override void OnStart()
		{
			base.OnStart ();
			
			if (!this.IsNewMessage) {
				AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event edit remark");
			} else {
				AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event new remark");
			}
			
		}
	}
}
