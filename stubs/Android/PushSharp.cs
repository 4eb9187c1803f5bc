// Stand-in for the PushSharp.Client library (the GCM client side of PushSharp), which can't be had: the app's
// receiver hands each GCM intent to a new instance of its service, which answers registration and messages.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;

namespace PushSharp.Client
{
	// GCM's side: a registration is answered later on the UI thread with a REGISTRATION intent carrying a new token
	public static class PushClient
	{
		public static void Register(Context context, params string[] senderIds)
		{
			var intent = new Intent("com.google.android.c2dm.intent.REGISTRATION").PutExtra("registration_id", "gcm-" + Guid.NewGuid().ToString("N"));
			Android.OS.Looper.MainLooper.Post(() => Deliver(intent));
		}

		// to the app's receiver whose intent filter names the intent's action
		internal static void Deliver(Intent intent)
		{
			var receiver = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.IsDynamic ? Type.EmptyTypes : a.GetTypes())
				.First(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
					&& t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
			((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(Application.Context, intent);
		}
	}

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
