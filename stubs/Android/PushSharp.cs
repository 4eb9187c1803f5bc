// Stand-in for the PushSharp.Client library (the GCM client side of PushSharp), which can't be had: the app's
// receiver hands each GCM intent to a new instance of its service, which answers registration and messages.
using Android.Content;

namespace PushSharp.Client
{
	public abstract class PushHandlerBroadcastReceiverBase<TService> : BroadcastReceiver where TService : PushHandlerServiceBase, new()
	{
		public override void OnReceive(Context context, Intent intent) => new TService().Handle(context, intent);
	}

	public abstract class PushHandlerServiceBase : Java.Lang.Object
	{
		protected PushHandlerServiceBase(params string[] senderIds) { SenderIds = senderIds; }

		public string[] SenderIds { get; }

		// com.google.android.c2dm.intent.REGISTRATION carries registration_id, unregistered or error; RECEIVE a message
		internal void Handle(Context context, Intent intent)
		{
			if (intent.Action == "com.google.android.c2dm.intent.REGISTRATION") {
				var error = intent.GetStringExtra("error");
				if (error != null) {
					if (!OnRecoverableError(context, error)) OnError(context, error);
				} else if (intent.GetStringExtra("unregistered") != null) {
					OnUnRegistered(context, intent.GetStringExtra("unregistered"));
				} else {
					OnRegistered(context, intent.GetStringExtra("registration_id"));
				}
			} else {
				OnMessage(context, intent);
			}
		}

		protected abstract void OnRegistered(Context context, string registrationId);
		protected abstract void OnUnRegistered(Context context, string registrationId);
		protected abstract void OnMessage(Context context, Intent intent);
		protected virtual bool OnRecoverableError(Context context, string errorId) => false;
		protected abstract void OnError(Context context, string errorId);
	}
}
