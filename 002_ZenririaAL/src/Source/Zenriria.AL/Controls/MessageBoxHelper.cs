/*
 * Builds and shows alert dialogs on an Android activity, using a DialogFragment subclass defined
 * below. MessageBoxHelper fills an AlertDialogFragment's title, message and button texts. It then
 * shows the fragment through a transaction from the activity's support fragment manager, under the
 * shared tag "dialog_fragment". The fragment builds its AlertDialog from those values only when
 * the framework calls OnCreateDialog, and it removes itself in another transaction when dismissed.
 * Each showing path casts the stored activity to SherlockFragmentActivity, so the helper must be
 * built with such an activity or an InvalidCastException follows.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Zenriria.Core;
using Android.Support.V4.App;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.AL.Helpers;

namespace Zenriria.AL
{
    public class MessageBoxHelper
    {
        Activity Activity { get; set; }
        Context Context { get { return Activity.ApplicationContext; } }

        public MessageBoxHelper(Activity activity)
        {
            Activity = activity;
        }

        /// <summary>
        /// Returns the fragment without showing it, so a caller can attach the button handlers
        /// first. Any button whose text stays at the default empty string is not added. For
        /// example, passing only negativeButtonText gives a dialog with a single negative button.
        /// </summary>
        public AlertDialogFragment GetConfirmationMessageBox(string title, string message, string negativeButtonText = "",
            string positiveButtonText = "", string neutralButtonText = "")
        {
            var sherlockActivity = ((SherlockFragmentActivity)Activity);
            AlertDialogFragment alert = new AlertDialogFragment()
            {
                Title = title,
                Message = message,
                PositiveButtonText = positiveButtonText,
                NegativeButtonText = negativeButtonText,
                NeutralButtonText = neutralButtonText
            };

            return alert;
        }

        public void ConfirmationMessageBox(string title, string message, string negativeButtonText = "",
            string positiveButtonText = "", string neutralButtonText = "")
        {
            var sherlockActivity = ((SherlockFragmentActivity)Activity);

            var alert = GetConfirmationMessageBox(title, message, negativeButtonText, positiveButtonText, neutralButtonText);

            // Show with a transaction adds the fragment under the tag and commits that
            // transaction. The fragment is not kept here, so no click handlers can be attached on
            // this path.
            var transaction = sherlockActivity.SupportFragmentManager.BeginTransaction();
            alert.Show(transaction, "dialog_fragment");
        }

        /// <summary>
        /// Picks the dialog text in this order: a non-empty ErrorMessage comes first, then the
        /// NoInternetConnection code maps to a fixed string resource, and anything else also goes
        /// through the exception translation.
        /// </summary>
        public void ExceptionDialog(ZenririaException exception)
        {
            string message = string.Empty;
            if (!string.IsNullOrEmpty(exception.ErrorMessage))
            {
                // The replacement is written into the exception object itself before translation,
                // so the caller's exception carries the new text afterwards.
                if (exception.ErrorMessage == "DeviceNotActivated")
                    exception.ErrorMessage = "Your registration has not been confirmed yet";
                message = LanguageHelper.GetTranslation(Activity, exception);
            }
            else if (exception.Code == Core.Enumeration.ZenririaExceptionCode.NoInternetConnection)
                message = LanguageHelper.GetTranslation(Activity, Resource.String.application_is_unreachable_please_check_your_internet_connection_or_try_again_later);
            else
                message = LanguageHelper.GetTranslation(Activity, exception);
            this.ExceptionDialog(message);
        }

        /// <summary>
        /// Shows a dialog with a single OK button, titled with the application string resource; the
        /// message is used as given, without translation.
        /// </summary>
        public void ExceptionDialog(string message)
        {
            var sherlockActivity = ((SherlockFragmentActivity)Activity);

            var alert = new AlertDialogFragment();
            alert.Title = LanguageHelper.GetTranslation(sherlockActivity, Resource.String.application);
            alert.Message = message;

            alert.PositiveButtonText = LanguageHelper.GetTranslation(Activity, Resource.String.OK);

            var transaction = sherlockActivity.SupportFragmentManager.BeginTransaction();
            alert.Show(transaction, "dialog_fragment");
        }

        void NoInternetMessageBox()
        {
            var sherlockActivity = ((SherlockFragmentActivity)Activity);

            var alert = new AlertDialogFragment();
            alert.Message = LanguageHelper.GetTranslation(Activity, Resource.String.application_is_unreachable_please_check_your_internet_connection_or_try_again_later);
            alert.PositiveButtonText = LanguageHelper.GetTranslation(Activity, Resource.String.OK);

            var transaction = sherlockActivity.SupportFragmentManager.BeginTransaction();
            alert.Show(transaction, "dialog_fragment");
        }
    }

    /// <summary>
    /// The handlers and texts must be set before the framework calls OnCreateDialog, because they
    /// are read only there.
    /// </summary>
    public class AlertDialogFragment : Android.Support.V4.App.DialogFragment
    {
        public EventHandler<DialogClickEventArgs> PositiveEventHandler;
        public EventHandler<DialogClickEventArgs> NegativeEventHandler;
        public EventHandler<DialogClickEventArgs> NeutralEventHandler;

        public string Title { get; set; }
        public string Message { get; set; }
        public string PositiveButtonText { get; set; }
        public string NegativeButtonText { get; set; }
        public string NeutralButtonText { get; set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(this.Activity)
                    .SetMessage(this.Message)
                    .SetTitle(this.Title);

            // A null or empty text leaves that button out. A button that has text but no handler
            // is still added.
            if (!string.IsNullOrEmpty(this.PositiveButtonText))
            {
                builder.SetPositiveButton(this.PositiveButtonText, PositiveEventHandler);
            }
            if (!string.IsNullOrEmpty(this.NegativeButtonText))
            {
                builder.SetNegativeButton(this.NegativeButtonText, this.NegativeEventHandler);
            }
            if (!string.IsNullOrEmpty(this.NeutralButtonText))
            {
                builder.SetNeutralButton(this.NeutralButtonText, this.NeutralEventHandler);
            }

            return builder.Create();
        }

        /// <summary>
        /// Removes the fragment in its own committed transaction, so it no longer stays attached to
        /// the activity's support fragment manager after the dialog closes.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            var sherlockActivity = ((SherlockFragmentActivity)Activity);
            var transaction = sherlockActivity.SupportFragmentManager.BeginTransaction();
            transaction.Remove(this);
            transaction.Commit();
        }
    }
}
