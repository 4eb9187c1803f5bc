/*
 * Composes an extra message for EventDetail, which must be set before the view is created because
 * the body starts as a translated template holding the organizer's name. A spinner of three
 * translated labels sets Type, which starts as General in OnCreate. Accepting from the menu sends
 * the text and type through EventBL.ExtraMessage, shows a toast and removes the fragment, or shows
 * an error dialog on ZenririaException.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Widget;
using Android.Views;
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
	public class EventExtraMessageFragment : SherlockFragment
	{
		// #############################
		// ### Attributes
		// #############################
		
		public EditText BodyEditText {
			get;
			set;
		}
		
		public Spinner TypeSpinner {
			get;
			set;
		}
		
		public Constants.ExtraMessageType Type {
			get;
			set;
		}
		
		public EventDetail EventDetail {
			get;
			set;
		}
		
		// #############################
		// ### Events
		// #############################
		
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			this.HasOptionsMenu = true;
			// Default used if the spinner never reports a selection.
			this.Type = Constants.ExtraMessageType.General;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.EventExtraMessage, container, false);

			this.BodyEditText = view.FindViewById<EditText>(Resource.Id.BodyEditText);
			this.BodyEditText.Text = string.Format(LanguageHelper.GetTranslation(this.Activity, Resource.String.extra_msg_text), this.EventDetail.Organizer.Name);
			
			this.TypeSpinner = view.FindViewById<Spinner>(Resource.Id.TypeSpinner);
			// The order of these labels must match the position checks in the ItemSelected handler
			// below.
			List<string> typeItems = new List<string>();
			typeItems.Add(LanguageHelper.GetTranslation(this.Activity, Resource.String.extra_msg_type_general));
			typeItems.Add(LanguageHelper.GetTranslation(this.Activity, Resource.String.extra_msg_type_reminder));
			typeItems.Add(LanguageHelper.GetTranslation(this.Activity, Resource.String.extra_msg_type_updated_info));
			this.TypeSpinner.ItemSelected += delegate(object sender, AdapterView.ItemSelectedEventArgs e) {
				// Positions map in order: 0 General, 1 Reminder, 2 UpdatedInfo; any other position
				// keeps the previous Type.
				if(e.Position == 0) {
					this.Type = Constants.ExtraMessageType.General;
				} else if(e.Position == 1) {
					this.Type = Constants.ExtraMessageType.Reminder;
				} else if(e.Position == 2) {
					this.Type = Constants.ExtraMessageType.UpdatedInfo;
				}
			};
			
			var adapter = new ArrayAdapter<string>(this.Activity, Resource.Layout.SpinnerItem, typeItems);
			adapter.SetDropDownViewResource(Resource.Layout.SpinnerItem);
			this.TypeSpinner.Adapter = adapter;
			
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
			this.HideKeyboard();
			EventBL eventBL = new EventBL();
			
			try
			{
				ExtraMessage extraMessage = new ExtraMessage();
				// Newlines become HTML line breaks, so "a\nb" is sent as "a<br />b".
				extraMessage.Message = this.BodyEditText.Text.Replace("\n", "<br />");
				extraMessage.Type = Type;
				await eventBL.ExtraMessage(this.EventDetail, extraMessage);
				
				ToastHelper.ShowEventExtraMessage(this.SherlockActivity, DeviceManager.Instance.CurrentEventDetail);
				
				// Only reached after the send succeeds; a failure keeps the fragment and its text.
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
			this.SherlockActivity.SetActivityTitle(Resource.String.extra_message_title, true);
		}
		
		public override void OnStart()
		{
			base.OnStart ();

			AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event send message ");
		}
	}
}
