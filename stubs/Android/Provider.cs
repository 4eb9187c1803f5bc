// Stand-in for Mono.Android's content providers (Android.Content.ContentResolver, Android.Database.ICursor,
// Android.Provider.CalendarContract): each table is a JSON file of rows, content://AUTHORITY/PATH being
// AUTHORITY/PATH.json in the folder of the setting ANDROID_CONTENT; inserted rows are written back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;
using Uri = Android.Net.Uri;

namespace Android.Content
{
	public class ContentValues : Java.Lang.Object
	{
		internal Dictionary<string, string> Values { get; } = new Dictionary<string, string>();
		public void Put(string key, string value) => Values[key] = value;
		public void Put(string key, long value) => Values[key] = value.ToString();
	}

	public class ContentResolver : Java.Lang.Object
	{
		public static string Folder { get; set; } = System.Environment.GetEnvironmentVariable("ANDROID_CONTENT");

		static string FileOf(Uri uri, string extension = ".json")
		{
			var address = uri.ToString();
			if (!address.StartsWith("content://"))
				throw new ArgumentException("not a content URI: " + address);
			return Path.Combine(Folder ?? ".", address.Substring("content://".Length) + extension);
		}

		static List<Dictionary<string, string>> Rows(string file) =>
			!File.Exists(file) ? new List<Dictionary<string, string>>()
			: JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(File.ReadAllText(file))
				.Select(row => row.ToDictionary(c => c.Key, c => c.Value.ValueKind == JsonValueKind.String ? c.Value.GetString() : c.Value.GetRawText())).ToList();

		// a file under the providers' folder, e.g. a contact's photo
		public Stream OpenInputStream(Uri uri)
		{
			var file = FileOf(uri, "");
			if (!File.Exists(file))
				throw new FileNotFoundException(uri.ToString());
			return File.OpenRead(file);
		}

		// all rows of the table (a selection isn't supported), with the projection's columns or all of them
		public Android.Database.ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
		{
			// Android's resolver filters and orders the rows by selection and sortOrder; here
			// either one being non-null throws instead, and selectionArgs is ignored.
			if (selection != null || sortOrder != null)
				throw new NotSupportedException("the stand-in's content providers don't select or sort");
			var rows = Rows(FileOf(uri));
			var columns = projection ?? rows.SelectMany(r => r.Keys).Distinct().ToArray();
			return new Android.Database.Cursor(columns, rows.Select(r => columns.Select(c => r.TryGetValue(c, out var v) ? v : null).ToArray()).ToList());
		}

		// a new row with the next _id; its URI is the table's URI and the id
		public Uri Insert(Uri url, ContentValues values)
		{
			var file = FileOf(url);
			var rows = Rows(file);
			var id = rows.Select(r => r.TryGetValue("_id", out var v) && long.TryParse(v, out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1;
			rows.Add(new Dictionary<string, string>(values.Values) { ["_id"] = id.ToString() });
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(rows, new JsonSerializerOptions { WriteIndented = true }));
			return Uri.Parse(url + "/" + id);
		}
	}
}

namespace Android.Database
{
	public interface ICursor : Android.Runtime.IJavaObject
	{
		int Count { get; }
		bool MoveToFirst();
		bool MoveToNext();
		int GetColumnIndex(string columnName);
		string GetString(int columnIndex);
		long GetLong(int columnIndex);
		void Close();
	}

	sealed class Cursor : Java.Lang.Object, ICursor
	{
		readonly string[] columns;
		readonly List<string[]> rows;
		int position = -1;

		internal Cursor(string[] columns, List<string[]> rows) { this.columns = columns; this.rows = rows; }

		public int Count => rows.Count;
		public bool MoveToFirst() { position = 0; return rows.Count > 0; }
		public bool MoveToNext() => ++position < rows.Count;
		public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
		public string GetString(int columnIndex) => rows[position][columnIndex];
		public long GetLong(int columnIndex) => long.TryParse(GetString(columnIndex), out var value) ? value : 0;
		/// <summary>
		/// Android's Close releases the cursor's resources and makes it unusable; here it does
		/// nothing, and the cursor keeps working after it.
		/// </summary>
		public void Close() { }
	}
}

namespace Android.Provider
{
	public static class ContactsContract
	{
		public static class CommonDataKinds
		{
			// the e-mail rows of the address book: content://com.android.contacts/data/emails
			public static class Email
			{
				public static Uri ContentUri { get; } = Uri.Parse("content://com.android.contacts/data/emails");
				public const string Address = "data1";

				public static class InterfaceConsts
				{
					public const string DisplayName = "display_name", PhotoThumbnailUri = "photo_thumb_uri";
				}
			}
		}
	}

	public static class CalendarContract
	{
		public static class Calendars
		{
			public static Uri ContentUri { get; } = Uri.Parse("content://com.android.calendar/calendars");

			public static class InterfaceConsts
			{
				public const string Id = "_id", CalendarDisplayName = "calendar_displayName";
			}
		}

		public static class Events
		{
			public static Uri ContentUri { get; } = Uri.Parse("content://com.android.calendar/events");

			public static class InterfaceConsts
			{
				public const string Id = "_id", CalendarId = "calendar_id", Title = "title", Description = "description",
					EventLocation = "eventLocation", Dtstart = "dtstart", Dtend = "dtend", AllDay = "allDay", EventTimezone = "eventTimezone";
			}
		}
	}
}
