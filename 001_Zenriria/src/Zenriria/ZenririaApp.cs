using System;
using Android.App;
using Android.Runtime;
using PushSharp.Client;
using PushSharp.ClientSample.MonoForAndroid;
using Zenriria.AL;
using Zenriria.BL;
using Zenriria.Model;

namespace Zenriria
{
	/// <summary>
	/// The app: before its first screen starts, the layers get the app's environment, and it registers for push.
	/// </summary>
	[Application]
	public class ZenririaApp : Application
	{
		public ZenririaApp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public static IEnvironment Environment { get; private set; }

		public override void OnCreate()
		{
			base.OnCreate();
			Environment = new Zenriria.Environment();
			BaseBL.Environment = Environment;
			BaseModel.Environment = Environment;
			LanguageHelper.Environment = Environment;
			PushClient.Register(this, PushHandlerBroadcastReceiver.SENDER_IDS);
		}
	}
}
