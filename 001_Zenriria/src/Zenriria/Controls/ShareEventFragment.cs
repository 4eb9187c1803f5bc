/*
 * Reuses the open-registration participants step as a share screen without a next button, with
 * back shown only when requested.
 */
namespace Zenriria
{
	public class ShareEventFragment : EventEditStepParticipantsOpenRegistration
	{
		public ShareEventFragment (bool showBack)
		{
			this.ShowNext = false;
			this.ShowBack = showBack;
		}
		
		public override void OnStart ()
		{
			base.OnStart ();
			AL.AnalyticsHelper.TrackScreen(this.SherlockActivity, "Event share");
		}
	}
}
