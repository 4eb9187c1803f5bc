/*
 * Defines a participants step that reuses EventEditStepParticipantsOpenRegistration unchanged; its
 * only member, OnStart, just calls the base implementation.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Core;
using Zenriria.Core.Enumeration;
using Zenriria.Model;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.AL.Infrastructure;
using Zenriria.AL.Settings;
using Android.Text;
using Android.Text.Util;
using Android.Util;

namespace Zenriria
{
	public class EventEditStepParticipantsInvitationsSent : EventEditStepParticipantsOpenRegistration
	{
		/// <summary>
		/// Adds nothing to the base start-up.
		/// </summary>
		public override void OnStart()
		{
			base.OnStart();
		}
	}
}
