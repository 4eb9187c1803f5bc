/*
 * Receives Google Cloud Messaging broadcasts through PushSharp and handles them in a service. The
 * receiver only declares the intents, the permission and the sender ID. The service is constructed
 * with those sender IDs. Whenever registration changes, it stores the registration ID on
 * DeviceManager and pushes it to the server through AccountBL. For incoming messages it shows a
 * notification, but only when a device record exists. Errors are logged under the shared TAG.
 */
using System;
using Android.App;
using Android.Content;
using PushSharp.Client;
using Android.Util;
using Zenriria;
using Zenriria.AL;
using Zenriria.Model;
using Zenriria.BL;
using Zenriria.Core;
using Xamarin;

namespace PushSharp.ClientSample.MonoForAndroid
{
    [BroadcastReceiver(Permission="com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new string[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories=new string[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new string[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories=new string[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new string[] { "com.google.android.gcm.intent.RETRY" }, Categories=new string[] { "@PACKAGE_NAME@" })]
    public class PushHandlerBroadcastReceiver : PushHandlerBroadcastReceiverBase<PushHandlerService>
    {
        public const string TAG = "PushSharp-GCM";

        // Evaluated once, when the class is first used, from the current environment's sender ID.
        public static string[] SENDER_IDS = new string[] { ZenririaApp.Environment.GetProjectSenderId() };
    }

    [Service]
    public class PushHandlerService : PushHandlerServiceBase
    {
        public PushHandlerService () : base (PushHandlerBroadcastReceiver.SENDER_IDS) { }

        protected override async void OnRegistered (Context context, string registrationId)
        {
            DeviceManager.Instance.DeviceId = registrationId;
            SyncRegistrationId();
        }

        /// <summary>
        /// Does nothing when AccountBL returns no device. Otherwise it copies the stored ID onto
        /// the device and awaits the sync. Only ZenririaException is caught, and it is reported to
        /// Insights as a warning. The sync result is not inspected.
        /// </summary>
        protected async void SyncRegistrationId()
        {
            try
            {
                var accountBL = new AccountBL();
                var device = accountBL.GetDevice();

                if (device == null)
                {
                    return;
                }

                device.DeviceToken = DeviceManager.Instance.DeviceId;
                var baseResult = await accountBL.SyncApplicationGuidAndDevice(device);
            }
            catch (ZenririaException ex)
            {
                Insights.Report(ex, Insights.Severity.Warning);
            }
        }

        /// <summary>
        /// The unregistered ID is stored and synced the same way as a new registration ID.
        /// </summary>
        protected override void OnUnRegistered(Context context, string registrationId)
        {
            DeviceManager.Instance.DeviceId = registrationId;
            SyncRegistrationId();
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            Log.Info(PushHandlerBroadcastReceiver.TAG, "GCM Message Received!");

            var accountBL = new AccountBL();
            var device = accountBL.GetDevice();

            // Messages are dropped when there is no device record, so no notification is shown
            // until a device exists.
            if (device == null)
            {
                return;
            }

            var notificationHelper = new NotificationHelper();
            notificationHelper.Show(context, intent);
        }

        protected override bool OnRecoverableError (Context context, string errorId)
        {
            Log.Warn (PushHandlerBroadcastReceiver.TAG, "Recoverable Error: " + errorId);

            // Returns the base class's decision on whether to retry; this override only adds a
            // warning log first.
            return base.OnRecoverableError (context, errorId);
        }

        protected override void OnError(Context context, string errorId)
        {
            Log.Error (PushHandlerBroadcastReceiver.TAG, "GCM Error: " + errorId);
        }
    }
}
