using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Zenriria.BL;
using Zenriria.Model;
using AppString = Zenriria.Resource.String;

namespace Zenriria.AL
{
	/// <summary>
	/// Zenriria continues as Talmetia: once the override is on (the setting TALMETIA_OVERRIDE=1), the app tells the
	/// user so and links to Talmetia in the store instead of doing the job asked for.
	/// </summary>
	public static class TalmetiaOverride
	{
		const string StoreUrl = "https://play.google.com/store/apps/details?id=com.Syretia.Talmetia";

		/// <summary>
		/// Only the exact value "1" turns the override on. An unset variable reads as null and
		/// leaves it off.
		/// </summary>
		public static bool NeedToShowAlert()
		{
			return System.Environment.GetEnvironmentVariable("TALMETIA_OVERRIDE") == "1";
		}

		public static void ShowAlert(Activity activity)
		{
			new AlertDialog.Builder(activity)
				.SetTitle(LanguageHelper.GetTranslation(activity, AppString.TalmetiaAlertTitle))
				.SetMessage(LanguageHelper.GetTranslation(activity, AppString.TalmetiaAlertMessage))
				.SetPositiveButton(LanguageHelper.GetTranslation(activity, AppString.TalmetiaInstall), (sender, e) =>
					activity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(StoreUrl))))
				.SetNegativeButton(LanguageHelper.GetTranslation(activity, AppString.Cancel), null)
				.Show();
		}
	}

	/// <summary>
	/// The pictures of the login pages take a quarter of the screen's height.
	/// </summary>
	public static class LoginImageHelper
	{
		public static void ResizeLoginImage(ImageView imageView, Activity activity)
		{
			// Integer division, so a screen 1920 high gives 480 and one 1921 high gives 480 too.
			imageView.LayoutParameters.Height = ScreenHelper.GetScreenHeight(activity) / 4;
		}
	}

	/// <summary>
	/// The phone and app, as the support mail states them.
	/// </summary>
	public static class DeviceHelper
	{
		public static string GetDevice()
		{
			return Build.Manufacturer + " " + Build.Model;
		}

		public static string GetAndroidVersion()
		{
			// The API level as a number, such as "30", not the release name.
			return ((int)Build.VERSION.SdkInt).ToString();
		}

		public static string GetAppVersion(Activity activity)
		{
			return activity.PackageManager.GetPackageInfo(activity.PackageName, 0).VersionName;
		}
	}

	/// <summary>
	/// The user's own Zenriria dates, loaded once and shared by the event list and the calendar.
	/// </summary>
	public class ZenririaOccurrencesHelper
	{
		public static ZenririaOccurrencesHelper Instance { get; } = new ZenririaOccurrencesHelper();

		public Occurrences Occurrences { get; private set; }

		public async Task<Occurrences> GetOccurrences()
		{
			// Each call fetches again and replaces the shared value. Until the first call
			// completes, Occurrences is null.
			return Occurrences = await new EventListBL().GetOccurrences();
		}
	}

	/// <summary>
	/// The contacts of the phone's address book that have an e-mail address, with their photos, loaded once in the background.
	/// </summary>
	public class LocalContactsHelper
	{
		public static LocalContactsHelper Instance { get; } = new LocalContactsHelper();

		public List<Contact> DeviceContactsList { get; private set; }

		// the contacts' photos by e-mail address
		public Dictionary<string, Bitmap> DeviceContactListWithBitmap { get; private set; }

		public static Task LoadLocalContactsAsync(Activity activity, bool reload)
		{
			// The list is set only at the end of Load, so a call made while a load is still
			// running starts another load.
			if (Instance.DeviceContactsList != null && !reload)
				return Task.CompletedTask;
			// The resolver is taken here, on the caller's thread, so the background task never
			// touches the activity.
			var resolver = activity.ContentResolver;
			return Task.Run(() => Instance.Load(resolver));
		}

		void Load(ContentResolver resolver)
		{
			var contacts = new List<Contact>();
			var photos = new Dictionary<string, Bitmap>(StringComparer.OrdinalIgnoreCase);
			string[] projection = { ContactsContract.CommonDataKinds.Email.InterfaceConsts.DisplayName, ContactsContract.CommonDataKinds.Email.Address,
				ContactsContract.CommonDataKinds.Email.InterfaceConsts.PhotoThumbnailUri };
			// Email rows come one per address, so a contact with two addresses is listed twice.
			var cursor = resolver.Query(ContactsContract.CommonDataKinds.Email.ContentUri, projection, null, null, null);
			for (bool row = cursor.MoveToFirst(); row; row = cursor.MoveToNext()) {
				// Column indexes follow the projection: 0 name, 1 address, 2 thumbnail URI.
				var email = cursor.GetString(1);
				if (string.IsNullOrEmpty(email))
					continue;
				// A contact without a display name is listed under its address.
				contacts.Add(new Contact { Name = cursor.GetString(0) ?? email, EmailAddress = email });
				// For an address that appears twice, the photo of the later row wins.
				var photo = string.IsNullOrEmpty(cursor.GetString(2)) ? null : DecodePhoto(resolver, cursor.GetString(2));
				if (photo != null)
					photos[email] = photo;
			}
			cursor.Close();
			// The list is assigned last because a non-null list means "loaded". A reader that sees
			// it also sees the photos.
			DeviceContactListWithBitmap = photos;
			DeviceContactsList = contacts;
		}

		static Bitmap DecodePhoto(ContentResolver resolver, string photoUri)
		{
			// The stream is disposed after decoding. A null stream gives no photo.
			using (var stream = resolver.OpenInputStream(Android.Net.Uri.Parse(photoUri)))
				return stream == null ? null : BitmapFactory.DecodeStream(stream);
		}

		public Bitmap GetContactBitmap(string emailAddress)
		{
			Bitmap bitmap = null;
			// Before the first load, and for a null address, there is no photo.
			if (emailAddress != null && DeviceContactListWithBitmap != null)
				DeviceContactListWithBitmap.TryGetValue(emailAddress, out bitmap);
			return bitmap;
		}

		public Bitmap GetContactBitmap(string name, string emailAddress)
		{
			// Falls back to the first contact with the same name. With none, the address is null
			// and the result is null.
			return GetContactBitmap(emailAddress) ?? (DeviceContactsList == null ? null
				: GetContactBitmap(DeviceContactsList.Where(x => x.Name == name).Select(x => x.EmailAddress).FirstOrDefault()));
		}
	}

	public static class ContactPhotoExtension
	{
		// the photo of the contact in the phone's address book
		extension(Contact contact)
		{
			// Looked up anew on every read, so it reflects the latest load.
			public Bitmap ThumbNail => LocalContactsHelper.Instance.GetContactBitmap(contact.Name, contact.EmailAddress);
		}
	}
}

namespace Zenriria.AL
{
	/// <summary>
	/// Reports the app's use to the Drarofen registration service: where the device is, and the actions done.
	/// </summary>
	public static class DrarofenRegistrationHelper
	{
		// the report is made in the background, when the calling screen (and its activity) may be gone
		static DrarofenBL CreateBL(Activity activity)
		{
			var context = Application.Context;
			return new DrarofenBL(BaseBL.Environment, context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName, DeviceHelper.GetAndroidVersion());
		}

		public static async Task<IpInformation> UpdateLocation(Activity activity)
		{
			try {
				// Any failure gives null instead of an exception.
				return await CreateBL(activity).GetLocationInformation();
			} catch (Exception) {
				return null;
			}
		}

		// the day's heartbeat (the first one registers the install), then the action
		public static async Task<bool> RegisterAction(Activity activity, string action)
		{
			try {
				var bl = CreateBL(activity);
				// If the heartbeat throws, the action is not sent and false is returned. Only the
				// action's result is returned.
				await bl.Execute(new Zenriria.Drarofen.RegistrationData());
				return await bl.Execute(new Zenriria.Drarofen.RegistrationData { Action = action });
			} catch (Exception) {
				return false;
			}
		}
	}
}
