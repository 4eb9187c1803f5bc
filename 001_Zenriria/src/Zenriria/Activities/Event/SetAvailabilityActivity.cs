/*
 * Lets the participant answer the dates, and the locations if there are any, of the event in
 * DeviceManager.Instance.CurrentEventDetail. The accept item of the action bar saves the answers
 * through DeviceManager.SaveResponses. When that succeeds, the event is fetched again, the event
 * list is marked for refreshing and the screen closes. When it fails, an error dialog shows and
 * the screen stays open with the answers.
 */
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Xamarin.ActionbarSherlockBinding.Views;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Core.Constants;

namespace Zenriria.Activities.Event
{
	/// <summary>
	/// The participant gives their availability for the dates (and locations) of the current event; save sends it.
	/// </summary>
	[Activity]
	public class SetAvailabilityActivity : SherlockFragmentActivity
	{
		protected ListView ListView { get; private set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var eventDetail = DeviceManager.Instance.CurrentEventDetail;
			ListView = new ListView(this);
			// Subscription events get their own adapter, and every other type shares the
			// appointment-and-registration one.
			ListView.Adapter = eventDetail.Type == EventTypes.Subscription
				? (BaseEventAvailabilityAdapter)new EventAvailabilitySubscriptionAdapter(this, eventDetail)
				: new EventAvailabilityAppointmentAndRegistrationAdapter(this, eventDetail);
			SetContentView(ListView);
			// More than one location gives the matrix title, and a single location gives the
			// simple title.
			this.SetActivityTitle(eventDetail.Locations.Count > 1 ? Resource.String.SetAvailabilityActivity_Matrix_Label_2 : Resource.String.SetAvailabilityActivity_Simple_Label_2, true);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuItemHelper.CreateAccept(menu);
			return true;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == MenuItemHelper.AcceptID) {
				Save();
				return true;
			}
			return false;
		}

		async void Save()
		{
			if (!await DeviceManager.Instance.SaveResponses()) {
				new MessageBoxHelper(this).ExceptionDialog(new ZenririaException { Code = Core.Enumeration.ZenririaExceptionCode.generic });
				return;
			}
			// the detail screens below show the saved answers
			var manager = DeviceManager.Instance;
			// If the refresh throws a ZenririaException, it is swallowed: the old detail stays
			// current and the screen still closes.
			try {
				manager.CurrentEventDetail = await new EventBL().RefreshEvent(manager.CurrentEventDetail);
				// The current date and location are replaced by the objects with the same Id in
				// the refreshed detail. One that is no longer there keeps its old object.
				manager.CurrentEventDate = manager.CurrentEventDetail.Dates.FirstOrDefault(d => d.Id == manager.CurrentEventDate?.Id) ?? manager.CurrentEventDate;
				manager.CurrentEventLocation = manager.CurrentEventDetail.Locations.FirstOrDefault(l => l.Id == manager.CurrentEventLocation?.Id) ?? manager.CurrentEventLocation;
			} catch (ZenririaException) {
			}
			DeviceManager.Instance.RefreshEventList = true;
			Finish();
		}
	}

	/// <summary>
	/// The same screen, opened for an event whose locations are chosen too.
	/// </summary>
	[Activity]
	public class SetLocationActivity : SetAvailabilityActivity
	{
	}
}
