/*
 * Builds the Android row views for the app's list screens: headers, key/value rows, event
 * summaries, date and location rows, availability editors, participant responses and checkbox
 * pickers. Most methods inflate a layout with the activity's LayoutInflater without attaching it
 * to the parent, fill it from model objects and return it for an adapter or container to place.
 * Several come in Create/Update pairs: Create inflates, and the public Update fills an existing
 * view, so a caller can refresh a row it already holds. The availability editors share state
 * through DeviceManager.Instance's response dictionaries. Their remark text, score, remark
 * visibility and focus flag live there and are rewritten as the user types, so rows rebuilt by
 * NotifyDataSetChanged come back in the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Xamarin.ActionbarSherlockBinding.App;

using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Model;
using Zenriria.BL;

using Availability = Zenriria.Model.Availability;

namespace Zenriria.AL
{
	/// <summary>
	/// Stateless static factory; each method works only on the view it creates or receives plus the
	/// model objects passed in, apart from the shared DeviceManager response dictionaries used by
	/// the availability editors.
	/// </summary>
	public class ListViewItemHelper
	{
		/// <summary>
		/// Inflates the single-row layout with literal text; the arrow container is collapsed
		/// (Gone) when showArrow is false, so the text can use the freed width.
		/// </summary>
		public static Android.Views.View CreateSingleRowListItem(Activity activity, ViewGroup parent, string text, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewSingleRow, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.listViewSingleRowTextView).Text = text;
			
			RelativeLayout image = view.FindViewById<RelativeLayout>(Resource.Id.listViewSingleRowArrowRelativeLayout);
			if (showArrow)
			{
				image.Visibility = ViewStates.Visible;
			}
			else
			{
				image.Visibility = ViewStates.Gone;
			}
			return view;
		}

		/// <summary>
		/// Same row as the string overload, but the text comes from a string resource id through
		/// TextView.SetText(int), so the platform resolves the translation.
		/// </summary>
		public static Android.Views.View CreateSingleRowListItem(Activity activity, ViewGroup parent, int resourceId, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewSingleRow, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.listViewSingleRowTextView).SetText(resourceId);
			
			RelativeLayout image = view.FindViewById<RelativeLayout>(Resource.Id.listViewSingleRowArrowRelativeLayout);
			if (showArrow)
			{
				image.Visibility = ViewStates.Visible;
			}
			else
			{
				image.Visibility = ViewStates.Gone;
			}
			return view;
		}

		/// <summary>
		/// Key/value row whose key is a string resource id. Unlike the single-row variant, a hidden
		/// arrow is made Invisible rather than Gone, so it still takes its space and values line up
		/// across rows whether or not they show an arrow.
		/// </summary>
		public static Android.Views.View CreateKeyValueListItem(Activity activity, ViewGroup parent, int key, string value, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewKeyValue, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.listViewKeyValueKeyTextView).SetText(key);
			view.FindViewById<TextView>(Resource.Id.listViewKeyValueValueTextView).Text = value;
			
			ImageView image = view.FindViewById<ImageView>(Resource.Id.listViewKeyValueArrow);
			if (showArrow)
			{
				image.Visibility = ViewStates.Visible;
			}
			else
			{
				image.Visibility = ViewStates.Invisible;
			}
			return view;
		}

		/// <summary>
		/// Literal-key version of the key/value row; same layout and the same Invisible rule for a
		/// hidden arrow.
		/// </summary>
		public static Android.Views.View CreateKeyValueListItem(Activity activity, ViewGroup parent, string key, string value, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewKeyValue, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.listViewKeyValueKeyTextView).Text = key;
			view.FindViewById<TextView>(Resource.Id.listViewKeyValueValueTextView).Text = value;
			
			ImageView image = view.FindViewById<ImageView>(Resource.Id.listViewKeyValueArrow);
			if (showArrow)
			{
				image.Visibility = ViewStates.Visible;
			}
			else
			{
				image.Visibility = ViewStates.Invisible;
			}
			return view;
		}

		/// <summary>
		/// Registration row for one participant on one date. The yes button toggles whether the
		/// participant has an Availability in eventDate.Availabilities, and the name gets a
		/// right-hand score icon taken from the optional response.
		/// </summary>
		public static Android.Views.View CreateParticipantSetRegistrationListItem(Activity activity, ViewGroup parent, Participant participant, EventDate eventDate, Response response = null)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewEventSetDateRegistration, parent, false);
			
			TextView name = view.FindViewById<TextView>(Resource.Id.listViewEventSetDateRegistrationNameTextView);
			name.Text = participant.Name;
			
			TextView remark = view.FindViewById<TextView>(Resource.Id.listViewEventSetDateRegistrationRemarkTextView);
			// A missing response gives an empty remark rather than leaving whatever text the
			// layout holds.
			if (response != null)
			{
				remark.Text = response.Remark;
			}
			else
			{
				remark.Text = string.Empty;
			}
			
			Button yesButton = view.FindViewById<Button>(Resource.Id.listViewEventSetDateRegistrationButtonsYes);
			// The list is created before the handler and the initial count run, because both call
			// Count and RemoveAll on it.
			if(eventDate.Availabilities == null)
				eventDate.Availabilities = new List<Availability>();
			// Toggle rule: no Availability for this participant adds one and shows the selected
			// drawable; any existing ones are all removed by RemoveAll and the unselected drawable
			// is shown. The model is changed directly; nothing here saves it.
			yesButton.Click += (sender, e) => 
			{
				if(eventDate.Availabilities.Count(availability => availability.ParticipantId == participant.Id) == 0)
				{
					eventDate.Availabilities.Add(new Availability{ ParticipantId = participant.Id});
					yesButton.SetBackgroundDrawable(ImageHelper.GetImage(activity, Resource.Drawable.availability_subscription_selected));
				}
				else
				{
					eventDate.Availabilities.RemoveAll(availability => availability.ParticipantId == participant.Id);
					yesButton.SetBackgroundDrawable(ImageHelper.GetImage(activity, Resource.Drawable.availability_subscription_unselected));
				}
			};
			
			// Sets the starting drawable from the same membership test the click handler uses, so
			// the button matches the model before the first click.
			if(eventDate.Availabilities.Count(availability => availability.ParticipantId == participant.Id) == 0)
			{
				yesButton.SetBackgroundDrawable(ImageHelper.GetImage(activity, Resource.Drawable.availability_subscription_unselected));
			}
			else
			{
				yesButton.SetBackgroundDrawable(ImageHelper.GetImage(activity, Resource.Drawable.availability_subscription_selected));
			}
			if(response == null)
			{
				name.SetCompoundDrawables(null, null, null, null);
			}
			else
			{
				// Only the four known scores get an icon, drawn to the right of the name; any
				// other value, like a null response, clears all compound drawables.
				switch(response.Score)
				{
					case (int)Constants.Scores.No:
						name.SetCompoundDrawables(null, null, ImageHelper.GetImage(activity, Resource.Drawable.availability_no), null);
						break;
					case (int)Constants.Scores.PreferNot:
						name.SetCompoundDrawables(null, null, ImageHelper.GetImage(activity, Resource.Drawable.availability_prefernot), null);
						break;
					case (int)Constants.Scores.Unknown:
						name.SetCompoundDrawables(null, null, ImageHelper.GetImage(activity, Resource.Drawable.availability_unknown), null);
						break;
					case (int)Constants.Scores.Yes:
						name.SetCompoundDrawables(null, null, ImageHelper.GetImage(activity, Resource.Drawable.availability_yes), null);
						break;
					default:
						name.SetCompoundDrawables(null, null, null, null);
						break;
				}
			}
			
			return view;
		}

		/// <summary>
		/// Builds the normal edit row, then hides its image with Invisible, so the image's space
		/// stays and the title stays where it is in rows that show the image.
		/// </summary>
		public static Android.Views.View CreateEditListItemWithoutImage(Activity activity, ViewGroup parent, int resourceId)
		{
			View view = ListViewItemHelper.CreateEditListItem(activity, parent, resourceId);
			view.FindViewById<ImageView>(Resource.Id.listViewEditItemImage).Visibility = ViewStates.Invisible;
			return view;
		}

		public static Android.Views.View CreateEditListItem(Activity activity, ViewGroup parent, int resourceId)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewEditItem, parent, false);
			view.FindViewById<TextView>(Resource.Id.listViewEditItemTitle).SetText(resourceId);
			return view;
		}

		/// <summary>
		/// Detail row titled from a string resource id; the string overload below fills the same
		/// layout with literal text.
		/// </summary>
		public static Android.Views.View CreateDetailListItem(Activity activity, ViewGroup parent, int resourceId)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewDetailItem, parent, false);
			view.FindViewById<TextView>(Resource.Id.listViewDetailItemTitle).SetText(resourceId);
			return view;
		}

		public static Android.Views.View CreateDetailListItem(Activity activity, ViewGroup parent, string text)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewDetailItem, parent, false);
			view.FindViewById<TextView>(Resource.Id.listViewDetailItemTitle).Text = text;
			return view;
		}

		/// <summary>
		/// Header from a string resource: the translation is upper-cased before display, so the
		/// header always reads in capitals.
		/// </summary>
		public static Android.Views.View CreateListHeader(Activity activity, ViewGroup parent, int headerTextRes)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewHeader, parent, false);
			TextView headerText = view.FindViewById<TextView>(Resource.Id.listHeaderText);
			string translation = LanguageHelper.GetTranslation(activity, headerTextRes).ToUpper();
			headerText.Text = translation;
			return view;
		}

		/// <summary>
		/// A null, empty or whitespace-only text collapses the whole positioning layout and blanks
		/// the label, leaving only the borders, unless hasBorders is false, in which case those are
		/// collapsed too.
		/// </summary>
		public static Android.Views.View CreateListHeader(Activity activity, ViewGroup parent, string text, bool hasBorders = true)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewHeader, parent, false);
			TextView headerText = view.FindViewById<TextView>(Resource.Id.listHeaderText);
			if (string.IsNullOrWhiteSpace(text))
			{
				view.FindViewById<RelativeLayout>(Resource.Id.listViewHeaderPositioningRelativeLayout).Visibility = ViewStates.Gone;
				headerText.Text = "";
			}
			else
			{
				headerText.Text = text.ToUpper();
			}
			
			if(!hasBorders)
			{
				ImageView topBorder = view.FindViewById<ImageView>(Resource.Id.topBorderImageView);
				ImageView bottomBorder = view.FindViewById<ImageView>(Resource.Id.bottomBorderImageView);
				topBorder.Visibility = ViewStates.Gone;
				bottomBorder.Visibility = ViewStates.Gone;
			}
			
			return view;
		}

		/// <summary>
		/// Both texts are translated before inflating; the shared Update method then fills the
		/// view, so a later call to it can change the texts of a header already on screen.
		/// </summary>
		public static Android.Views.View CreateListHeaderWithEdit(Activity activity, ViewGroup parent, int mainTextRes, int editTextRes)
		{
			string mainText = LanguageHelper.GetTranslation(activity, mainTextRes);
			string editText = LanguageHelper.GetTranslation(activity, editTextRes);
			
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewHeader, parent, false);
			ListViewItemHelper.UpdateListHeaderWithEdit(activity, view, mainText, editText);
			return view;
		}

		public static Android.Views.View CreateListHeaderWithEdit(Activity activity, ViewGroup parent, int mainTextRes, string editText)
		{
			string mainText = LanguageHelper.GetTranslation(activity, mainTextRes);
			
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewHeader, parent, false);
			ListViewItemHelper.UpdateListHeaderWithEdit(activity, view, mainText, editText);
			return view;
		}

		/// <summary>
		/// The main text is upper-cased; the edit label is made Visible each time because the
		/// header layout is shared with CreateListHeader, which never shows it.
		/// </summary>
		public static void UpdateListHeaderWithEdit(Activity activity, View view, string mainText, string editText)
		{
			view.FindViewById<TextView>(Resource.Id.listHeaderText).Text = mainText.ToUpper();
			TextView editTextView = view.FindViewById<TextView>(Resource.Id.listHeaderEditText);
			editTextView.Visibility = ViewStates.Visible;
			editTextView.Text = editText;
		}

		/// <summary>
		/// Event list row for an invitation: the status line reads "&lt;organizer&gt; -
		/// &lt;translated status&gt;". Closed events get the fixed colour in the status line; other
		/// statuses keep the layout's default colour.
		/// </summary>
		public static Android.Views.View CreateEventListInvitation(Activity activity, ViewGroup parent, EventListItem item)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.EventListEvent, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.eventTitleTextView).Text = item.Title;
			
			TextView organizer = view.FindViewById<TextView>(Resource.Id.eventStatusTextView);
			int statusTranslationRes = item.GetStatusTranslation();
			organizer.Text = string.Format("{0} - {1}", item.OrganizerName, LanguageHelper.GetTranslation(activity, statusTranslationRes));
			if(item.Status == EventStatus.Closed)
			{
				organizer.SetTextColor(Color.ParseColor("#88BB00"));
			}
			
			ImageView categoryImage = view.FindViewById<ImageView>(Resource.Id.categoryImageView);
			// Category bitmap is fetched from CategoryHelper's singleton by the item's category
			// and set right away, unlike CreateEventListEvent, which defers the same step.
			Bitmap image = CategoryHelper.Instance.GetCategoryImage(item.Category);
			categoryImage.SetImageBitmap(image);
			
			return view;
		}

		/// <summary>
		/// Same layout as the invitation row, but the status line shows only the translated status,
		/// without the organizer name.
		/// </summary>
		public static Android.Views.View CreateEventListEvent(Activity activity, ViewGroup parent, EventListItem item)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.EventListEvent, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.eventTitleTextView).Text = item.Title;
			
			TextView status = view.FindViewById<TextView>(Resource.Id.eventStatusTextView);
			int statusTranslationRes = item.GetStatusTranslation();
			status.Text = LanguageHelper.GetTranslation(activity, statusTranslationRes);
			if(item.Status == EventStatus.Closed)
			{
				status.SetTextColor(Color.ParseColor("#88BB00"));
			}
			
			ImageView viewImage = view.FindViewById<ImageView>(Resource.Id.categoryImageView);
			// Image lookup and assignment go through RunOnUiThread. On the UI thread Android runs
			// the action at once; from another thread it is posted, so the view can be returned
			// before its image is set.
			activity.RunOnUiThread (() => {
				Bitmap image = CategoryHelper.Instance.GetCategoryImage(item.Category);
				viewImage.SetImageBitmap(image);
			});
			
			
			return view;
		}

		/// <summary>
		/// Turns a TextView into an "add to calendar" link. On API level 14 and up it is
		/// underlined, styled and given a click handler; below that it is collapsed. Each call adds
		/// a Click handler to the TextView passed in.
		/// </summary>
		public static void InitializeAddToCalendar(Activity activity, TextView textView, EventDetail eventDetail, EventDate eventDate = null)
		{
			if ((int)Android.OS.Build.VERSION.SdkInt >= 14)
			{
				// Bitwise OR keeps the existing paint flags and adds underlining.
				textView.PaintFlags = textView.PaintFlags | Android.Graphics.PaintFlags.UnderlineText;
				textView.Visibility = ViewStates.Visible;
				textView.SetTextColor(Color.ParseColor("#999999"));
				textView.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
				
				string eventId = null;
				// CheckEvent decides the branch and, when the event is found, returns its calendar
				// id through the out parameter; eventDate narrows the check to one date when
				// given.
				bool result = CalendarHelper.CheckEvent(activity, eventDetail, eventDate, out eventId);
				if (result)
				{
					textView.Text = LanguageHelper.GetTranslation(activity, Resource.String.event_is_in_the_calendar);
					// The lambda captures the eventId found now, so the click opens the calendar
					// content URI for that event as it was when the row was built.
					textView.Click += (sender, e) =>
					{
						Intent intent = new Intent(Intent.ActionView);
                        intent.SetData(Android.Net.Uri.Parse("content://com.android.calendar/events/" + eventId));
						// These flags start the calendar view as a new task with no history entry,
						// clearing any activity above an existing instance.
						intent.SetFlags(ActivityFlags.NoHistory | ActivityFlags.SingleTop | ActivityFlags.NewTask | ActivityFlags.ClearTop | ActivityFlags.ClearWhenTaskReset);
						activity.StartActivity(intent);
					};
				}
				else
				{
					textView.Text = LanguageHelper.GetTranslation(activity, Resource.String.add_to_calendar);
					// Not yet in the calendar: the click loads a CalendarChooserFragment through
					// the Sherlock activity, passing the event and, only when given, the specific
					// date.
					textView.Click += (sender, e) =>
					{
						SherlockFragmentActivity sherlockActivity = activity as SherlockFragmentActivity;
						var fragment = new CalendarChooserFragment();
						fragment.EventDetail = eventDetail;
						if(eventDate != null)
						{
							fragment.EventDate = eventDate;
						}
						sherlockActivity.LoadFragment(fragment);
					};
				}
			}
			else
			{
				textView.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Builds the expanded event header: title, category image, organizer, an optional
		/// picked-location block, an optional single-location block, description, a calendar link
		/// and a picked-date or picked-schedule block. Which blocks show depends on item.Status,
		/// item.Type and the picked flags on locations and dates.
		/// </summary>
		public static Android.Views.View CreateEventCommonExtended(Activity activity, ViewGroup parent, EventDetail item)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewEventCommonExtended, parent, false);
			
			view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedTitle).Text = item.Title;
			
			ImageView categoryImage = view.FindViewById<ImageView>(Resource.Id.listViewEventCommonExtendedCategory);
			Bitmap image = CategoryHelper.Instance.GetCategoryImage(item.Category);
			categoryImage.SetImageBitmap(image);
			
			TextView organizer = view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedOrganizer);
			if(item.Organizer != null)
			{
				organizer.Text = item.Organizer.Name;
			}

			RelativeLayout pickedLocationRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.listViewEventCommonLocationPickedRelativeLayout);
			
			TextView pickedLocation = view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedPickedLocation);
			TextView pickedLocationAddress = view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedPickedLocationAddress);
			ImageView pickedLocationImage = view.FindViewById<ImageView>(Resource.Id.listViewEventCommonExtendedLocationPickedImage);
			RelativeLayout pickedNavigation = view.FindViewById<RelativeLayout>(Resource.Id.listViewEventCommonExtendedNavigation);
			
			// Set by any branch that wires the navigation button; checked after both location
			// blocks so the button is collapsed when neither set it up.
			bool navigationSet = false;

			if(item.Locations.Count > 0)
			{
				// The picked-location block shows only for a closed event that has a location
				// flagged Picked; the first such location is used.
				if(item.Locations.FirstOrDefault(eventLocation => eventLocation.Picked) != null && item.Status == EventStatus.Closed)
				{
					EventLocation pickedLocationItem = item.Locations.FirstOrDefault(eventLocation => eventLocation.Picked);
					pickedLocation.Text = item.Locations.FirstOrDefault(eventLocation => eventLocation.Picked).Name;
					pickedLocationAddress.Text = item.Locations.FirstOrDefault(eventLocation => eventLocation.Picked).Address;

					pickedLocation.Visibility = ViewStates.Visible;
					pickedLocationImage.Visibility = ViewStates.Visible;
					pickedLocationRelativeLayout.Visibility = ViewStates.Visible;
					
					if(string.IsNullOrEmpty(pickedLocationAddress.Text))
					{
						pickedLocationAddress.Visibility = ViewStates.Gone;
					}
					else
					{
						pickedLocationAddress.Visibility = ViewStates.Visible;
					}

					// Navigation preference: latitude and longitude give
					// "geo:<lat>,<long>?q=<address>"; failing that an address alone gives
					// "geo:0,0?q=<address>"; with neither the button is collapsed.
					if(pickedLocationItem.Geocode != null && !string.IsNullOrEmpty(pickedLocationItem.Geocode.Latitude) && !string.IsNullOrEmpty(pickedLocationItem.Geocode.Longitude))
					{
						pickedNavigation.Visibility = ViewStates.Visible;
						pickedNavigation.Click += (sender, e) =>
						{
							string uri = string.Format("geo:{0},{1}?q={2}", pickedLocationItem.Geocode.Latitude, pickedLocationItem.Geocode.Longitude, pickedLocationItem.Address);	
							var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse (uri));
							activity.StartActivity (intent);
						};
						navigationSet = true;
					}
					else
					{
						if(!string.IsNullOrEmpty(pickedLocationItem.Address))
						{
							pickedNavigation.Visibility = ViewStates.Visible;
							pickedNavigation.Click += (sender, e) =>
							{
								string uri = string.Format("geo:0,0?q={0}", pickedLocationItem.Address);	
								var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse (uri));
								activity.StartActivity (intent);
							};
							navigationSet = true;
						}
						else
						{
							pickedNavigation.Visibility = ViewStates.Gone;
						}
					}
				}
				else
				{
					pickedLocation.Visibility = ViewStates.Gone;
					pickedLocationImage.Visibility = ViewStates.Gone;
					pickedLocationAddress.Visibility = ViewStates.Gone;
					pickedLocationRelativeLayout.Visibility = ViewStates.Gone;
				}
			}
			else
			{
				pickedLocation.Visibility = ViewStates.Gone;
				pickedLocationImage.Visibility = ViewStates.Gone;
				pickedLocationAddress.Visibility = ViewStates.Gone;
				pickedLocationRelativeLayout.Visibility = ViewStates.Gone;
			}
														  
			RelativeLayout locationRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.listViewEventCommonLocationRelativeLayout);
			TextView location = view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedLocation);
			ImageView locationImage = view.FindViewById<ImageView>(Resource.Id.listViewEventCommonExtendedLocationImage);
			// The plain location block shows only with exactly one location that has a name and is
			// not picked. It reuses the same navigation button, so in this case the button points
			// at that location and the query uses its name rather than its address.
			if(item.Locations != null && item.Locations.Count == 1 && !string.IsNullOrEmpty(item.Locations[0].Name) && item.Locations[0].Picked == false)
			{
				var equipentLocation = item.Locations.ElementAt(0);
				location.Text = item.Locations[0].Name;
				location.Visibility = ViewStates.Visible;
				locationImage.Visibility = ViewStates.Visible;
				locationRelativeLayout.Visibility = ViewStates.Visible;
				if(equipentLocation.Geocode != null && !string.IsNullOrEmpty(equipentLocation.Geocode.Latitude) && !string.IsNullOrEmpty(equipentLocation.Geocode.Longitude))
				{
					pickedNavigation.Visibility = ViewStates.Visible;
					pickedNavigation.Click += (sender, e) =>
					{
						string uri = string.Format("geo:{0},{1}?q={2}", equipentLocation.Geocode.Latitude, equipentLocation.Geocode.Longitude, equipentLocation.Name);	
						var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse (uri));
						activity.StartActivity (intent);
					};
					navigationSet = true;
				}
				else
				{
					if(!string.IsNullOrEmpty(equipentLocation.Address))
					{
						pickedNavigation.Visibility = ViewStates.Visible;
						pickedNavigation.Click += (sender, e) =>
						{
							string uri = string.Format("geo:0,0?q={0}", equipentLocation.Address);	
							var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse (uri));
							activity.StartActivity (intent);
						};
						navigationSet = true;
					}
					else
					{
						pickedNavigation.Visibility = ViewStates.Gone;
					}
				}
			}
			else
			{
				location.Visibility = ViewStates.Gone;
				locationImage.Visibility = ViewStates.Gone;
				locationRelativeLayout.Visibility = ViewStates.Gone;
			}
			// Covers the cases where neither block touched the button, such as several unpicked
			// locations, so it is not left showing its layout default.
			if(!navigationSet)
			{
				pickedNavigation.Visibility = ViewStates.Gone;
			}
			
			TextView description = view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedDescription);
			if(!string.IsNullOrEmpty(item.Description))
			{
				description.Text = item.Description;
				description.Visibility = ViewStates.Visible;
			}
			else
			{
				description.Visibility = ViewStates.Gone;
			}
			
			RelativeLayout pickedrelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.listViewEventCommonPickedRelativeLayout);
			
			TextView calendarText = view.FindViewById<TextView>(Resource.Id.listViewEventCommonExtendedAddToCalendarText);
			// The top-level calendar link is only for closed appointments; registrations and
			// subscriptions get one link per picked date further down instead.
			if(item.Status == EventStatus.Closed && item.Type == EventTypes.Appointment)
			{
				ListViewItemHelper.InitializeAddToCalendar(activity, calendarText, item);
			}
			else
			{
				calendarText.Visibility = ViewStates.Gone;
			}
			
			// Closed appointment: the picked block shows the first date flagged Picked, or
			// collapses when none is.
			if(item.Status == EventStatus.Closed && item.Type == EventTypes.Appointment)
			{
				pickedrelativeLayout.Visibility = ViewStates.Visible;
				TextView pickedValue = view.FindViewById<TextView>(Resource.Id.listViewEventCommonPickedValueTextView);
				EventDate eventDate = item.Dates.FirstOrDefault(date => date.Picked);
				if(eventDate == null)
				{
					pickedrelativeLayout.Visibility = ViewStates.Gone;
				}
				else
				{
					pickedValue.Text = DateHelper.ParseDate(eventDate.StartDateTime, eventDate.EndDateTime, false, false);
				}
			}
			else
			{
				// Registrations and subscriptions list each picked date that applies to the
				// current participant; any other type, including an appointment that is not
				// closed, collapses the block.
				if (item.Type == EventTypes.Registration || item.Type == EventTypes.Subscription)
				{
					RelativeLayout pickedScheduleRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.listViewEventCommonPickedRelativeLayout);
					List<EventDate> eventDates = null;
					// Subscription dates count when the participant has a response with Score 100
					// on a picked date; registration dates count when the participant has an
					// Availability entry on a picked date. Without a participant, eventDates stays
					// null and the block is collapsed.
					if (item.Type == EventTypes.Subscription && item.Participant != null)
					{
						eventDates = item.Dates.Where(date => date.Picked && date.Responses.FirstOrDefault(response => response.ParticipantId == item.Participant.Id && response.Score == 100) != null).ToList();
					}
					else if(item.Participant != null)
					{
						eventDates = item.Dates.Where(date => date.Picked && date.Availabilities.FirstOrDefault(availability => availability.ParticipantId == item.Participant.Id) != null).ToList();
					}
					if(eventDates != null && eventDates.Count() > 0)
					{
						pickedScheduleRelativeLayout.Visibility = ViewStates.Visible;
						TextView pickedValue = view.FindViewById<TextView>(Resource.Id.listViewEventCommonPickedValueTextView);
						// The single picked-value text is hidden because this case replaces it
						// with one generated line per date in the linear layout.
						pickedValue.Visibility = ViewStates.Gone;
						LinearLayout participantListLayout = view.FindViewById<LinearLayout>(Resource.Id.listViewEventCommonPickedLinearLayout);
						if(eventDates.Count() == 0)
						{
							participantListLayout.Visibility = ViewStates.Gone;
						}
						else
						{
							participantListLayout.Visibility = ViewStates.Visible;
						}
						// Clears any children from an earlier fill before the date lines are
						// appended.
						participantListLayout.RemoveAllViewsInLayout();
						// Each date adds two children: a bold line "- <date range>" in the fixed
						// colour at 16 dip, and a calendar link set up for that date through
						// InitializeAddToCalendar.
						foreach(EventDate eventDate in eventDates)
						{
							TextView eventDateText = new TextView(activity);
							TextView eventAddToCalendar = new TextView(activity);
							string eventDateTotalText = DateHelper.ParseDate(eventDate.StartDateTime, eventDate.EndDateTime, eventDate.StartDay, eventDate.EndDay);
							eventDateText.Text = string.Format("- {0}", eventDateTotalText);
							eventDateText.SetTextColor(Color.ParseColor("#88BB00"));
							eventDateText.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
							eventDateText.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
							ListViewItemHelper.InitializeAddToCalendar(activity, eventAddToCalendar, item, eventDate);
							participantListLayout.AddView(eventDateText);
							participantListLayout.AddView(eventAddToCalendar);
						}
					}
					else
					{
						pickedScheduleRelativeLayout.Visibility = ViewStates.Gone;
					}
				}
				else
				{
					pickedrelativeLayout.Visibility = ViewStates.Gone;
				}
			}
			
			return view;
		}

		public static Android.Views.View CreateEventCommonTitle(Activity activity, ViewGroup parent, EventDetail item)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewEventCommonTitle, parent, false);
			view.FindViewById<TextView>(Resource.Id.listViewEventCommonTitleTitle).Text = item.Title;
			return view;
		}

		/// <summary>
		/// Participant row with name and email; showDevider chooses the layout variant with a
		/// divider. The arrow container is looked up by id and may be missing from the inflated
		/// layout, in which case showArrow has no effect.
		/// </summary>
		public static Android.Views.View CreateParticipantRow(Activity activity, ViewGroup parent, Participant participant, bool showDevider = false, bool showArrow = true)
		{
			View view = null;
			if (showDevider)
			{
				view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewAddressBookContactDevider, parent, false);
			}
			else
			{
				view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewAddressBookContact, parent, false);
			}
			TextView name = view.FindViewById<TextView>(Resource.Id.listViewAddressBookContactName);
			TextView emailAddress = view.FindViewById<TextView>(Resource.Id.listViewAddressBookContactEmailAddress);
			View arrowLayout = view.FindViewById<View>(Resource.Id.listViewAddressBookArrowRelativeLayout);
			if(arrowLayout != null)
			{
				if(showArrow)
				{
					arrowLayout.Visibility = ViewStates.Visible;
				}
				else
				{
					arrowLayout.Visibility = ViewStates.Gone;
				}
			}
			name.Text = participant.Name;
			emailAddress.Text = participant.Emailaddress;
			return view;
		}

		/// <summary>
		/// Edit row showing a location's name and address as given, with no hiding of empty values.
		/// </summary>
		public static Android.Views.View CreateEventEditLocationRow(Activity activity, ViewGroup parent, EventLocation location)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventEditLocation, parent, false);
			view.FindViewById<TextView>(Resource.Id.listViewEventEditLocationName).Text = location.Name;
			view.FindViewById<TextView>(Resource.Id.listViewEventEditLocationAddress).Text = location.Address;
			return view;
		}

		/// <summary>
		/// Fills an existing location row, so it can refresh a view already in a list. Empty name
		/// or address collapses that line, and a picked location gets the lower-cased translated
		/// final marker appended in parentheses.
		/// </summary>
		public static void SetLocationRow(Activity activity, View view, EventLocation location, bool showArrow = false)
		{
			TextView txtLocation = view.FindViewById<TextView>(Resource.Id.listViewEventLocationItemLocationName);
			TextView txtAddress = view.FindViewById<TextView>(Resource.Id.listViewEventLocationItemLocationAddress);
			View graph = view.FindViewById<View>(Resource.Id.listViewEventLocationItemLocationProgress);
			TextView votes = view.FindViewById<TextView>(Resource.Id.listViewEventLocationItemLocationVotes);
			
			if (location.Picked)
			{
				txtLocation.Text = string.Format ("{0} ({1})", location.Name, LanguageHelper.GetTranslation(activity, Resource.String.final_date_set).ToLower());
			}
			else
			{
				txtLocation.Text = location.Name;
			}
			
			txtAddress.Text = location.Address;
			if (string.IsNullOrEmpty(location.Name))
			{
				txtLocation.Visibility = ViewStates.Gone;
			}
			else
			{
				txtLocation.Visibility = ViewStates.Visible;
			}
			if (string.IsNullOrEmpty(location.Address))
			{
				txtAddress.Visibility = ViewStates.Gone;
			}
			else
			{
				txtAddress.Visibility = ViewStates.Visible;
			}
			
			graph.SetBackgroundColor(location.GetColor());
			// Bar width is Percentage times 2.5 in dip, so 100% is 250 dip, converted to pixels
			// for the screen's density. Convert.ToInt32 rounds halves to even: 3% gives 7.5, so 8
			// dip, while 1% gives 2.5, so 2 dip.
			graph.LayoutParameters.Width = Convert.ToInt32(Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, Convert.ToInt32(location.Percentage * 2.5), activity.Resources.DisplayMetrics));
			
			// Plural rule: 0 or more than one vote uses the "Votes" string, exactly one uses
			// "Vote"; for example 0 gives "0 votes" and 1 gives "1 vote", assuming the
			// translations are those words.
			if (location.Votes == 0 || location.Votes > 1)
			{
				votes.Text = string.Format(string.Format ("{0} {1}", location.Votes, LanguageHelper.GetTranslation(activity, Resource.String.Votes).ToLower()));
			}
			else
			{
				votes.Text = string.Format(string.Format ("{0} {1}", location.Votes, LanguageHelper.GetTranslation(activity, Resource.String.Vote).ToLower()));
			}
			
			ImageView arrow = view.FindViewById<ImageView>(Resource.Id.listViewEventLocationArrowImageView);
			if(showArrow)
			{
				arrow.Visibility = ViewStates.Visible;
			}
			else
			{
				arrow.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Inflates the location row and hands it to SetLocationRow, so new and reused rows are
		/// filled by the same code.
		/// </summary>
		public static Android.Views.View CreateLocationRow(Activity activity, ViewGroup parent, EventLocation location, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventLocationItem, parent, false);
			SetLocationRow(activity, view, location, showArrow);
			return view;
		}

		/// <summary>
		/// Every date row goes through the start-date row; the start-and-end variant below is
		/// private and not reached from here.
		/// </summary>
		public static Android.Views.View CreateDateRow(Activity activity, ViewGroup parent, EventDate date, bool showDevider = false)
		{
			return CreateStartDateRow(activity, parent, date, showDevider);
		}
		
		/// <summary>
		/// Shows start and end date-times on separate lines; EndDateTime is cast to DateTime, so
		/// this row needs an end time to be set.
		/// </summary>
		private static Android.Views.View CreateStartEndDateRow(Activity activity, ViewGroup parent, EventDate date, bool showDevider = false)
		{
			View view = null;
			if (showDevider)
			{
				view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventEditDateStartAndEndDevider, parent, false);
			}
			else
			{
				view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventEditDateStartAndEnd, parent, false);
			}
			TextView txtStartDate = view.FindViewById<TextView>(Resource.Id.listViewEventEditDateStartAndEndStartDateTextView);
			TextView txtEndDate = view.FindViewById<TextView>(Resource.Id.listViewEventEditDateStartAndEndEndDateTextView);
			txtStartDate.Text = DateHelper.ParseDateTime(date.StartDateTime, false);
			txtEndDate.Text = DateHelper.ParseDateTime((DateTime)date.EndDateTime, false);
			return view;
		}

		/// <summary>
		/// Shows the date range formatted with the day flags, plus the date's Text as a remark line
		/// that is collapsed when empty.
		/// </summary>
		private static Android.Views.View CreateStartDateRow(Activity activity, ViewGroup parent, EventDate date, bool showDevider = false)
		{
			View view = null;
			if (showDevider)
			{
				view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventEditDateDevider, parent, false);
			}
			else
			{
				view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventEditDate, parent, false);
			}
			view.FindViewById<TextView>(Resource.Id.listViewEventEditDateStartDateTextView).Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, date.StartDay, date.EndDay);
			TextView remark = view.FindViewById<TextView>(Resource.Id.listViewEventEditDateStartDateRemarkTextView);
			if(string.IsNullOrEmpty(date.Text))
			{
				remark.Visibility = ViewStates.Gone;
			}
			else
			{
				remark.Visibility = ViewStates.Visible;
				remark.Text = date.Text;
			}
			return view;
		}

		/// <summary>
		/// Message row. A participant id of 0 shows the organizer's name in place of the
		/// participant's, and a deleted message shows the fixed removed-by-organizer string instead
		/// of its body. A hidden arrow is Invisible, so it keeps its space.
		/// </summary>
		public static Android.Views.View CreateRemarkRow(Activity activity, ViewGroup parent, EventDetail item, EventMessage message, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventMessage, parent, false);
			TextView name = view.FindViewById<TextView>(Resource.Id.listViewEventMessageName);
			name.Text = message.Participant.Name;
			if(message.Participant.Id == 0)
				name.Text = item.Organizer.Name;
			view.FindViewById<TextView>(Resource.Id.listViewEventMessageDate).Text = DateHelper.ParseDateTime(message.Date, false);
			TextView body = view.FindViewById<TextView>(Resource.Id.listViewEventMessageBody);
			if(message.Deleted)
			{
				body.SetText(Resource.String.this_comment_was_removed_by_the_organizer);
			}
			else
			{
				body.Text = message.Body;
			}
			
			ImageView arrow = view.FindViewById<ImageView>(Resource.Id.listViewEventMessageArrowImageView);
			if(showArrow)
			{
				arrow.Visibility = ViewStates.Visible;
			}
			else
			{
				arrow.Visibility = ViewStates.Invisible;
			}
			
			return view;
		}

		/// <summary>
		/// Row for choosing the final location: shows name, address, vote bar and vote count. It
		/// returns the pick button and the responses container through out parameters, so the
		/// caller wires the pick action and can add more rows.
		/// </summary>
		public static Android.Views.View CreateSetFinalLocationRow(Activity activity, ViewGroup parent, EventDetail item, EventLocation location, out Button pickButton, out LinearLayout linearLayout)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventLocationSet, parent, false);
			
			TextView txtLocation = view.FindViewById<TextView>(Resource.Id.listViewEventLocationItemLocationName);
			TextView txtAddress = view.FindViewById<TextView>(Resource.Id.listViewEventLocationItemLocationAddress);
			View graph = view.FindViewById<View>(Resource.Id.listViewEventLocationItemLocationProgress);
			TextView votes = view.FindViewById<TextView>(Resource.Id.listViewEventLocationItemLocationVotes);
			
			
			txtLocation.Text = location.Name;
			txtAddress.Text = location.Address;
			if (string.IsNullOrEmpty(location.Name))
			{
				txtLocation.Visibility = ViewStates.Gone;
			}
			else
			{
				txtLocation.Visibility = ViewStates.Visible;
			}
			if (string.IsNullOrEmpty(location.Address))
			{
				txtAddress.Visibility = ViewStates.Gone;
			}
			else
			{
				txtAddress.Visibility = ViewStates.Visible;
			}
			
			graph.SetBackgroundColor(location.GetColor());
			graph.LayoutParameters.Width = Convert.ToInt32(Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, Convert.ToInt32(location.Percentage * 2.5), activity.Resources.DisplayMetrics));
			
			if (location.Votes == 0 || location.Votes > 1)
			{
				votes.Text = string.Format(string.Format ("{0} {1}", location.Votes, LanguageHelper.GetTranslation(activity, Resource.String.Votes).ToLower()));
			}
			else
			{
				votes.Text = string.Format(string.Format ("{0} {1}", location.Votes, LanguageHelper.GetTranslation(activity, Resource.String.Vote).ToLower()));
			}
			
			pickButton = view.FindViewById<Button>(Resource.Id.listViewEventLocationSetPickButton);
			linearLayout = view.FindViewById<LinearLayout>(Resource.Id.listViewSetFinalLocastionResponses);
				
			// For each location response, a divider is added followed by that participant's
			// response row; the participant is found in item.Participants by the response's
			// ParticipantId.
			foreach(EventLocationResponse response in location.Responses)
			{
				Participant participant = item.Participants.FirstOrDefault(part => part.Id == response.ParticipantId);
				linearLayout.AddView(activity.LayoutInflater.Inflate(Resource.Layout.ListViewDevider, parent, false));
				linearLayout.AddView(ListViewItemHelper.CreateLocationParticipantResponseRow(activity, parent, item, location, participant, response));
			}
			
			return view;
		}

		/// <summary>
		/// Row for choosing the final date. It shows per-score response counts, the percentage and
		/// a bar of ScorePercentage × 2.5 dip (80% gives 200 dip), and returns the pick button and
		/// responses container through out parameters like the location version.
		/// </summary>
		public static Android.Views.View CreateSetFinalDateRow(Activity activity, ViewGroup parent, EventDetail item, EventDate date, out Button pickButton, out LinearLayout linearLayout)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewSetFinalDate, parent, false);
			pickButton = view.FindViewById<Button>(Resource.Id.listViewSetFinalDateButton);
			TextView txtDate = view.FindViewById<TextView>(Resource.Id.listViewSetFinalDateDate);
			txtDate.Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, false, false);
			// The final-date marker is added only for appointments, because other types use Picked
			// for more than one date.
			if(date.Picked && item.Type == EventTypes.Appointment)
			{
				txtDate.Text = string.Format("{0} ({1})", txtDate.Text, LanguageHelper.GetTranslation(activity, Resource.String.final_date_set).ToLower());
			}
			view.FindViewById<TextView>(Resource.Id.listViewSetFinalDateNo).Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.No).ToString();
			view.FindViewById<TextView>(Resource.Id.listViewSetFinalDateRatherNot).Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.PreferNot).ToString();
			view.FindViewById<TextView>(Resource.Id.listViewSetFinalDateUnknown).Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.Unknown).ToString();
			view.FindViewById<TextView>(Resource.Id.listViewSetFinalDateYes).Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.Yes).ToString();
			view.FindViewById<TextView>(Resource.Id.listViewSetFinalDatePercentage).Text = string.Format("{0}%", date.ScorePercentage);
			View progres = view.FindViewById<View>(Resource.Id.listViewSetFinalDateProgress);
			progres.LayoutParameters.Width = Convert.ToInt32(Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, Convert.ToInt32(date.ScorePercentage * 2.5), activity.Resources.DisplayMetrics));
			progres.SetBackgroundColor(date.GetColor());
			
			linearLayout = view.FindViewById<LinearLayout>(Resource.Id.listViewSetFinalDateResponses);

			
			// A divider then a participant availability row is added per response, in the order of
			// date.Responses.
			foreach(Response response in date.Responses)
			{
				Participant participant = item.Participants.FirstOrDefault(part => part.Id == response.ParticipantId);
				linearLayout.AddView(activity.LayoutInflater.Inflate(Resource.Layout.ListViewDevider, parent, false));
				linearLayout.AddView(ListViewItemHelper.CreateDateParticipantAvailabilityRow(activity, parent, item, date, participant, response));
			}
			
			return view;
		}

		
		/// <summary>
		/// Chooses the date row layout by event type: appointment, registration or subscription.
		/// Any other type falls back to the appointment row.
		/// </summary>
		public static Android.Views.View CreateEventDateRow(Activity activity, ViewGroup parent, EventDetail item, EventDate date, bool showArrow = false)
		{
			if (item.Type == EventTypes.Appointment)
			{
				return CreateAppointmentEventDateRow(activity, parent, item, date, showArrow);
			}
			else if (item.Type == EventTypes.Registration)
			{
				return CreateRegistrationEventDateRow(activity, parent, item, date, showArrow);
			}
			else if (item.Type == EventTypes.Subscription)
			{
				return CreateSubscriptionEventDateRow(activity, parent, item, date, showArrow);
			}
			return CreateAppointmentEventDateRow(activity, parent, item, date, showArrow);
		}

		private static Android.Views.View CreateAppointmentEventDateRow(Activity activity, ViewGroup parent, EventDetail item, EventDate date, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventDateEvent, parent, false);
			
			UpdateAppointmentEventDateRow(activity, view, item, date, showArrow);
			
			return view;
		}

		/// <summary>
		/// Fills an appointment date row: per-score counts, "&lt;n&gt;%" label, a coloured bar
		/// ScorePercentage × 2.5 dip wide, optional extra text, and the final marker when the date
		/// is picked. It works on an existing view so a visible row can be refreshed after
		/// responses change.
		/// </summary>
		public static void UpdateAppointmentEventDateRow(Activity activity, View view, EventDetail item, EventDate date, bool showArrow = false)
		{
			TextView txtDate = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventDate);
			TextView txtDateExtra = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventDateExtra);
			TextView txtPercentage = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventPercentage);
			TextView yes = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventYes);
			TextView no = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventNo);
			TextView ratherNot = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventRatherNot);
			TextView unknown = view.FindViewById<TextView>(Resource.Id.listViewEventDateEventUnknown);
			View image = view.FindViewById<View>(Resource.Id.listViewEventDateEventProgress);
			
			txtPercentage.Text = string.Format("{0}%", date.ScorePercentage);
			yes.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.Yes).ToString();
			no.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.No).ToString();
			unknown.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.Unknown).ToString();
			ratherNot.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.PreferNot).ToString();
			txtDate.Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, date.StartDay, false);
			image.LayoutParameters.Width = Convert.ToInt32(Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, Convert.ToInt32(date.ScorePercentage * 2.5), activity.Resources.DisplayMetrics));
			image.SetBackgroundColor(date.GetColor());
			// Whitespace-only extra text counts as empty and collapses the line.
			if(!string.IsNullOrWhiteSpace(date.Text))
			{
				txtDateExtra.Text = date.Text;
				txtDateExtra.Visibility = ViewStates.Visible;
			}
			else
			{
				txtDateExtra.Visibility = ViewStates.Gone; 
			}
			if(date.Picked && item.Type == EventTypes.Appointment)
			{
				txtDate.Text = string.Format("{0} ({1})", txtDate.Text, LanguageHelper.GetTranslation(activity, Resource.String.final_date_set).ToLower());
			}
			
			ImageView arrow = view.FindViewById<ImageView>(Resource.Id.listViewEventDateEventArrowImageView);
			if(showArrow)
			{
				arrow.Visibility = ViewStates.Visible;
			}
			else
			{
				arrow.Visibility = ViewStates.Gone;
			}
		}

		private static Android.Views.View CreateRegistrationEventDateRow(Activity activity, ViewGroup parent, EventDetail item, EventDate date, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventDateSchedule, parent, false);
			
			UpdateRegistrationEventDateRow(activity, view, item, date, showArrow);
			
			return view;
		}
		/// <summary>
		/// Fills a registration date row the same way as the appointment row, then swaps in a
		/// scheduled count for picked dates.
		/// </summary>
		public static void UpdateRegistrationEventDateRow(Activity activity, View view, EventDetail item, EventDate date, bool showArrow = false)
		{
			TextView txtDate = view.FindViewById<TextView>(Resource.Id.listViewEventDateScheduleDate);
			TextView txtDateExtra = view.FindViewById<TextView>(Resource.Id.listViewEventDateScheduleDateExtra);
			TextView txtPercentage = view.FindViewById<TextView>(Resource.Id.listViewEventDateSchedulePercentage);
			TextView yes = view.FindViewById<TextView>(Resource.Id.listViewEventDateScheduleYes);
			TextView no = view.FindViewById<TextView>(Resource.Id.listViewEventDateScheduleNo);
			TextView ratherNot = view.FindViewById<TextView>(Resource.Id.listViewEventDateScheduleRatherNot);
			TextView unknown = view.FindViewById<TextView>(Resource.Id.listViewEventDateScheduleUnknown);
			View image = view.FindViewById<View>(Resource.Id.listViewEventDateScheduleProgress);
			
			TextView planned = view.FindViewById<TextView>(Resource.Id.listViewEventDateSchedulePlanned);
			// The scheduled line is hidden on every fill and shown again only for picked dates
			// below.
			planned.Visibility = ViewStates.Gone;
			
			txtPercentage.Text = string.Format("{0}%", date.ScorePercentage);
			yes.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.Yes).ToString();
			no.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.No).ToString();
			unknown.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.Unknown).ToString();
			ratherNot.Text = date.Responses.Count(response => response.Score == (int)Constants.Scores.PreferNot).ToString();
			txtDate.Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, date.StartDay, false);
			image.LayoutParameters.Width = Convert.ToInt32(Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, Convert.ToInt32(date.ScorePercentage * 2.5), activity.Resources.DisplayMetrics));
			image.SetBackgroundColor(date.GetColor());
			if(!string.IsNullOrWhiteSpace(date.Text))
			{
				txtDateExtra.Text = date.Text;
				txtDateExtra.Visibility = ViewStates.Visible;
			}
			else
			{
				txtDateExtra.Visibility = ViewStates.Gone;
			}
			// Picked dates hide the four counts with Invisible, so the row keeps its height, and
			// show "<scheduled>: N", where N is the number of entries in date.Availabilities.
			if(date.Picked)
			{
				yes.Visibility = ViewStates.Invisible;
				no.Visibility = ViewStates.Invisible;
				ratherNot.Visibility = ViewStates.Invisible;
				unknown.Visibility = ViewStates.Invisible;
				planned.Visibility = ViewStates.Visible;
				planned.Text = string.Format("{0}: {1}", LanguageHelper.GetTranslation(activity, Resource.String.Scheduled).ToLower(), date.Availabilities.Count);
			}
			
			ImageView arrow = view.FindViewById<ImageView>(Resource.Id.listViewEventDateScheduleArrowImageView);
			if(showArrow)
			{
				arrow.Visibility = ViewStates.Visible;
			}
			else
			{
				arrow.Visibility = ViewStates.Gone;
			}
		}

		private static Android.Views.View CreateSubscriptionEventDateRow(Activity activity, ViewGroup parent, EventDetail item, EventDate date, bool showArrow = false)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventDateRegistration, parent, false);
			
			ListViewItemHelper.UpdateSubscriptionEventDateRow(activity, view, item, date, showArrow);
			
			return view;
		}

		/// <summary>
		/// Fills a subscription date row. The summary line starts with "&lt;Scheduled&gt;: &lt;yes
		/// count&gt;". A picked date appends the translated closed word in parentheses; otherwise,
		/// when a per-date maximum exists, it appends " / max". For example 3 yes responses with
		/// MaxPerDate 10 give "&lt;Scheduled&gt;: 3 / 10".
		/// </summary>
		public static void UpdateSubscriptionEventDateRow(Activity activity, View view, EventDetail item, EventDate date, bool showArrow = false)
		{
			TextView txtDate = view.FindViewById<TextView>(Resource.Id.listViewEventDateRegistrationDate);
			TextView txtScore = view.FindViewById<TextView>(Resource.Id.listViewEventDateRegistrationText);
			txtDate.Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, false, false);
			TextView txtDateExtra = view.FindViewById<TextView>(Resource.Id.listViewEventDateRegistrationDateExtra);
			if(string.IsNullOrWhiteSpace (date.Text))
			{
				txtDateExtra.Visibility = ViewStates.Gone;
			}
			else
			{
				txtDateExtra.Visibility = ViewStates.Visible;
				txtDateExtra.Text = date.Text;
			}
			StringBuilder text = new StringBuilder();
			text.Append (string.Format ("{0}: {1}", LanguageHelper.GetTranslation(activity, Resource.String.Scheduled), date.Responses.Count(item1 => item1.Score ==  (int)Constants.Scores.Yes)));
			if(date.Picked)
			{
				text.Append(string.Format (" ({0})", LanguageHelper.GetTranslation(activity, Resource.String.Closed)));
			}
			else if(item.MaxPerDate != null)
			{
				text.Append(string.Format(" / {0}", item.MaxPerDate.Value));
			}
			txtScore.Text = text.ToString();
			
			ImageView arrow = view.FindViewById<ImageView>(Resource.Id.listViewEventDateRegistrationArrowImageView);
			if(showArrow)
			{
				arrow.Visibility = ViewStates.Visible;
			}
			else
			{
				arrow.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Location vote editor for the current user. Its response comes from DeviceManager's
		/// location-response dictionary by location, and the dictionary indexer throws
		/// KeyNotFoundException when the location has no entry. Vote, remark and focus changes are
		/// written into that shared response.
		/// </summary>
		public static Android.Views.View CreateLocationAvailabilityEditRow(SherlockFragmentActivity activity, ViewGroup parent, EventDetail eventDetail, EventLocation location, Participant participant)
		{
			EventLocationResponse response = DeviceManager.Instance.CurrentEventLocationResponses[location];
			
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventLocationAvailability, parent, false);
			
			TextView txtLocation = view.FindViewById<TextView>(Resource.Id.listViewEventLocationAvailabilityName);
			TextView txtAddress = view.FindViewById<TextView>(Resource.Id.listViewEventLocationAvailabilityAddress);
			Button voteButton = view.FindViewById<Button>(Resource.Id.listViewEventLocationAvailabilityButtonsVote);
			EditText remarkText = view.FindViewById<EditText>(Resource.Id.listViewEventLocationAvailabilityButtonsRemark);
			
			if(string.IsNullOrEmpty(location.Name))
			{
				txtLocation.Visibility = ViewStates.Gone;
			}
			else
			{
				txtLocation.Visibility = ViewStates.Visible;
				txtLocation.Text = location.Name;
			}
			if(string.IsNullOrEmpty(location.Address))
			{
				txtAddress.Visibility = ViewStates.Gone;
			}
			else
			{
				txtAddress.Visibility = ViewStates.Visible;
				txtAddress.Text = location.Address;
			}
			
			// The remark box is filled only when the stored remark has non-whitespace text;
			// otherwise it keeps the layout's initial text.
			if(!string.IsNullOrWhiteSpace(response.Remark))
			{
				remarkText.Text = response.Remark;
			}
			
			if(response.Score == 1)
			{
				voteButton.SetBackgroundResource(Resource.Drawable.vote_enabled);
			}
			else
			{
				voteButton.SetBackgroundResource(Resource.Drawable.vote_disabled);
			}
			// The vote toggles Score between 1 and 0 and swaps the button background to match,
			// writing straight into the shared response.
			voteButton.Click += (sender, e) =>
			{
				if(response.Score == 1)
				{
					response.Score = 0;
					voteButton.SetBackgroundResource(Resource.Drawable.vote_disabled);
				}
				else
				{
					response.Score = 1;
					voteButton.SetBackgroundResource(Resource.Drawable.vote_enabled);
				}
			};

			
			// Restores focus after the row is recreated: the response that last took focus asks
			// for it again and puts the cursor at the end of its remark.
			if(response.HasFocus)
			{
				remarkText.RequestFocus();
				remarkText.SetSelection(response.Remark.Length);
			}
			
			// FocusChange clears HasFocus on every stored response and then sets it on this one,
			// so at most one row restores focus when the list is rebuilt. No activity is passed,
			// so the keyboard is not hidden here.
			remarkText.FocusChange += (sender, e) =>
			{
				ResetAvailabilityFocusEditText();
				response.HasFocus = true;
			};


			// Every edit is copied to the shared response, so the remark survives the row being
			// discarded and rebuilt.
			remarkText.TextChanged += (sender, e) => 
			{
				response.Remark = remarkText.Text;
			};
			
			return view;
		}

		/// <summary>
		/// Subscriptions get the yes-only editor; every other event type gets the four-choice
		/// editor.
		/// </summary>
		public static Android.Views.View CreateAvailabilityEditRow(BaseEventAvailabilityAdapter adapter, SherlockFragmentActivity activity, ViewGroup parent, EventDetail item, EventDate date, Participant participant)
		{
			if(item.Type == EventTypes.Subscription)
			{
				return CreateAvailabilityEditSubscriptionRow(adapter, activity, parent, item, date, participant);
			}
			return CreateAvailabilityEditEventAndRegistrationRow(adapter, activity, parent, item, date, participant);
		}

		/// <summary>
		/// Subscription availability editor: one yes toggle plus a remark button and remark field,
		/// all backed by the shared response for this date in
		/// DeviceManager.Instance.CurrentEventResponses.
		/// </summary>
		public static Android.Views.View CreateAvailabilityEditSubscriptionRow(BaseEventAvailabilityAdapter adapter, SherlockFragmentActivity activity, ViewGroup parent, EventDetail item, EventDate date, Participant participant)
		{
			Response response = DeviceManager.Instance.CurrentEventResponses[date];
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventAvailabilitySubscription, parent, false);
			TextView txtDate = view.FindViewById<TextView>(Resource.Id.listViewEventAvailabilitySubscriptionDate);
			Button yesButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilitySubscriptionYes);
			Button remarkButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilitySubscriptionRemark);
			EditText remarkText = view.FindViewById<EditText>(Resource.Id.listViewEventAvailabilitySubscriptionRemarkEditText);
			
			txtDate.Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, false, false);
			// Only the Yes state sets a background; for any other score the button keeps the
			// layout's default drawable.
			if(response.Score == (int)Constants.Scores.Yes)
			{
				yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_selected);
			}
			// Turning Yes off stores No and hides the remark controls. Turning it on first checks
			// MaxPerParticipant against the number of Yes responses across all dates; at or above
			// the limit a dialog is shown and the handler returns with nothing changed. For
			// example, with a maximum of 2 and two dates already Yes, a third is refused.
			yesButton.Click += (sender, e) =>
			{
				if(response.Score == (int)Constants.Scores.Yes)
				{
					response.Score = (int)Constants.Scores.No;
					yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_unselected);
					remarkButton.Visibility = ViewStates.Gone;
					remarkText.Visibility = ViewStates.Gone;
				}
				else
				{
					if (item.MaxPerParticipant.HasValue)
					{
						int max = item.MaxPerParticipant.Value;
						if (DeviceManager.Instance.CurrentEventResponses.Count(res => res.Value.Score == (int)Constants.Scores.Yes) >= max)
						{
							MessageBoxHelper messageBoxHelper = new MessageBoxHelper(activity);
							messageBoxHelper.ExceptionDialog(string.Format("{0} {1} dates", LanguageHelper.GetTranslation(activity, Resource.String.you_can_register_to_a_maximum_of), max));
							return;
						}
					}
					response.Score = (int)Constants.Scores.Yes;
					yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_selected);
					remarkButton.Visibility = ViewStates.Visible;
				}
				// Runs after either change, but not after a refusal: it clears all focus flags
				// and, since the activity is passed, hides the keyboard.
				ResetAvailabilityFocusEditText(activity);
			};
			// The remark button is offered only while the response is Yes.
			if (response.Score != (int)Constants.Scores.Yes)
			{
				remarkButton.Visibility = ViewStates.Gone;
			}
			else
			{
				remarkButton.Visibility = ViewStates.Visible;
			}
			// The remark button's background shows whether a remark is stored: unselected when
			// empty, selected when not.
			if(string.IsNullOrEmpty(response.Remark))
			{
				remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_unselected);
			}
			else
			{
				remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_selected);
			}
			// Remark field visibility comes from the stored flag, so it stays the same when an
			// adapter rebuilds the row.
			if(response.RemarkFieldVisible)
			{
				remarkText.Visibility = ViewStates.Visible;
			}
			else
			{
				remarkText.Visibility = ViewStates.Gone;
			}
			// Flips the stored visibility flag. With an adapter, NotifyDataSetChanged rebuilds the
			// rows and the flag takes effect there; without one, the field's visibility is toggled
			// directly on this view.
			remarkButton.Click += (sender, e) =>
			{
				response.RemarkFieldVisible = !response.RemarkFieldVisible;
				remarkText.RequestFocus();
				if (adapter != null)
				{
					adapter.NotifyDataSetChanged();
				}
				else
				{
					if (remarkText.Visibility == ViewStates.Visible)
					{
						remarkText.Visibility = ViewStates.Gone;
					}
					else
					{
						remarkText.Visibility = ViewStates.Visible;
					}
				}
			};
			
			remarkText.FocusChange += (sender, e) =>
			{
				ResetAvailabilityFocusEditText();
				response.HasFocus = true;
			};
			
			// Requests focus before the stored text is assigned; the cursor is not moved to the
			// end here, unlike the location editor.
			if(response.HasFocus)
			{
				remarkText.RequestFocus();
			}
			remarkText.Text = response.Remark;
			// Enter on key-down clears focus, resets all focus flags and hides the keyboard, and
			// is consumed so no newline is added; every other key is left unhandled for the
			// EditText to process.
			remarkText.KeyPress += (sender, e) =>
			{
				if(e.KeyCode == Android.Views.Keycode.Enter && e.Event.Action == Android.Views.KeyEventActions.Down)
				{
					remarkText.ClearFocus();
					ResetAvailabilityFocusEditText(activity);
					e.Handled = true;
				}	
				else
				{
					e.Handled = false;
				}
			};
			// Keeps the remark button's background in step with whether the field has text, and
			// copies each edit into the shared response.
			remarkText.TextChanged += (sender, e) => 
			{
				if(string.IsNullOrEmpty(remarkText.Text))
				{
					remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_unselected);
				}
				else
				{
					remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_selected);
				}
				
				response.Remark = remarkText.Text;
			};
			return view;
		}

		/// <summary>
		/// Four-choice availability editor used for appointments, registrations and any other
		/// non-subscription type. Its state lives in the shared response for this date, like the
		/// subscription editor.
		/// </summary>
		public static Android.Views.View CreateAvailabilityEditEventAndRegistrationRow(BaseEventAvailabilityAdapter adapter, SherlockFragmentActivity activity, ViewGroup parent, EventDetail item, EventDate date, Participant participant)
		{
			Response response = DeviceManager.Instance.CurrentEventResponses[date];
			
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventAvailabilityEvent, parent, false);
			TextView txtDate = view.FindViewById<TextView>(Resource.Id.listViewEventAvailabilityEventDate);
			Button yesButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilityEventYes);
			Button noButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilityEventNo);
			Button prefernotButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilityEventPreferNot);
			Button unknownButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilityEventUnknown);
			Button remarkButton = view.FindViewById<Button>(Resource.Id.listViewEventAvailabilityEventRemark);
			EditText remarkText = view.FindViewById<EditText>(Resource.Id.listViewEventAvailabilityEventRemarkEditText);
			
			txtDate.Text = DateHelper.ParseDate(date.StartDateTime, date.EndDateTime, false, false);
			// Marks the stored score's button as selected; an unknown score leaves all four with
			// their layout defaults.
			switch (response.Score)
			{
				case (int)Constants.Scores.Yes:
					yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_selected);
					break;
				case (int)Constants.Scores.No:
					noButton.SetBackgroundResource(Resource.Drawable.availability_no_selected);
					break;
				case (int)Constants.Scores.PreferNot:
					prefernotButton.SetBackgroundResource(Resource.Drawable.availability_prefernot_selected);
					break;
				case (int)Constants.Scores.Unknown:
					unknownButton.SetBackgroundResource(Resource.Drawable.availability_unknown_selected);
					break;
			}
			
			// Each choice sets all four backgrounds so exactly one shows selected, then re-reads
			// the response from the dictionary and stores its score. The reassignment updates the
			// captured local shared by every lambda in this call, so later remark edits also write
			// to the freshly read response.
			yesButton.Click += (sender, e) =>
			{
				yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_selected);
				noButton.SetBackgroundResource(Resource.Drawable.availability_no_unselected);
				prefernotButton.SetBackgroundResource(Resource.Drawable.availability_prefernot_unselected);
				unknownButton.SetBackgroundResource(Resource.Drawable.availability_unknown_unselected);
				response = DeviceManager.Instance.CurrentEventResponses[date];
				response.Score = (int)Constants.Scores.Yes;
				ResetAvailabilityFocusEditText(activity);
			};
			noButton.Click += (sender, e) =>
			{
				yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_unselected);
				noButton.SetBackgroundResource(Resource.Drawable.availability_no_selected);
				prefernotButton.SetBackgroundResource(Resource.Drawable.availability_prefernot_unselected);
				unknownButton.SetBackgroundResource(Resource.Drawable.availability_unknown_unselected);
				response = DeviceManager.Instance.CurrentEventResponses[date];
				response.Score = (int)Constants.Scores.No;
				ResetAvailabilityFocusEditText(activity);
			};
			prefernotButton.Click += (sender, e) =>
			{
				yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_unselected);
				noButton.SetBackgroundResource(Resource.Drawable.availability_no_unselected);
				prefernotButton.SetBackgroundResource(Resource.Drawable.availability_prefernot_selected);
				unknownButton.SetBackgroundResource(Resource.Drawable.availability_unknown_unselected);
				response = DeviceManager.Instance.CurrentEventResponses[date];
				response.Score = (int)Constants.Scores.PreferNot;
				ResetAvailabilityFocusEditText(activity);
			};
			unknownButton.Click += (sender, e) =>
			{
				yesButton.SetBackgroundResource(Resource.Drawable.availability_yes_unselected);
				noButton.SetBackgroundResource(Resource.Drawable.availability_no_unselected);
				prefernotButton.SetBackgroundResource(Resource.Drawable.availability_prefernot_unselected);
				unknownButton.SetBackgroundResource(Resource.Drawable.availability_unknown_selected);
				response = DeviceManager.Instance.CurrentEventResponses[date];
				response.Score = (int)Constants.Scores.Unknown;
				ResetAvailabilityFocusEditText(activity);
			};
			
			if(string.IsNullOrEmpty(response.Remark))
			{
				remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_unselected);
			}
			else
			{
				remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_selected);
			}
			if(response.RemarkFieldVisible)
			{
				remarkText.Visibility = ViewStates.Visible;
			}
			else
			{
				remarkText.Visibility = ViewStates.Gone;
			}
			// Flips the stored remark visibility and asks the adapter to rebuild the rows, which
			// shows or hides the field from that flag.
			remarkButton.Click += (sender, e) =>
			{
				response.RemarkFieldVisible = !response.RemarkFieldVisible;
				remarkText.RequestFocus();
				adapter.NotifyDataSetChanged();
			};
			
			remarkText.FocusChange += (sender, e) =>
			{
				ResetAvailabilityFocusEditText();
				response.HasFocus = true;
			};
			if(response.HasFocus)
			{
				remarkText.RequestFocus();
			}
			remarkText.Text = response.Remark;
			
			// Same Enter handling as the subscription editor: on key-down the field loses focus,
			// the keyboard hides and the key is consumed.
			remarkText.KeyPress += (sender, e) =>
			{
				if(e.KeyCode == Android.Views.Keycode.Enter && e.Event.Action == Android.Views.KeyEventActions.Down)
				{
					remarkText.ClearFocus();
					ResetAvailabilityFocusEditText(activity);
					e.Handled = true;
				}	
				else
				{
					e.Handled = false;
				}
			};
			remarkText.TextChanged += (sender, e) => 
			{
				if(string.IsNullOrEmpty(remarkText.Text))
				{
					remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_unselected);
				}
				else
				{
					remarkButton.SetBackgroundResource(Resource.Drawable.availability_remark_selected);
				}
				response.Remark = remarkText.Text;
			};
			return view;
		}

		/// <summary>
		/// Clears HasFocus on every location and date response held by DeviceManager, so no row
		/// restores focus on the next rebuild; hides the soft keyboard only when an activity is
		/// passed. Focus handlers call it without one, button and Enter handlers with one.
		/// </summary>
		private static void ResetAvailabilityFocusEditText(SherlockFragmentActivity activity = null)
		{
			if(DeviceManager.Instance.CurrentEventLocationResponses != null)
			{
				foreach(KeyValuePair<EventLocation, EventLocationResponse> kvp in DeviceManager.Instance.CurrentEventLocationResponses)
				{
					kvp.Value.HasFocus = false;
				}
			}
			if(DeviceManager.Instance.CurrentEventResponses != null)
			{
				foreach(KeyValuePair<EventDate, Response> kvp in DeviceManager.Instance.CurrentEventResponses)
				{
					kvp.Value.HasFocus = false;
				}
			}
			if(activity != null)
			{
				activity.HideKeyboard();
			}
		}

		/// <summary>
		/// Participant row for a location response. A non-empty remark switches to the remark
		/// layout with the response's image. Otherwise the plain row shows the response image, or a
		/// not-responded image when there is no response.
		/// </summary>
		public static Android.Views.View CreateLocationParticipantResponseRow(Activity activity, ViewGroup parent, EventDetail item, EventLocation location, Participant participant, EventLocationResponse response = null)
		{
			if (response != null && !string.IsNullOrEmpty(response.Remark))
			{
				return CreateDateParticipantAvailabilityRemarkRow(activity, parent, participant.Name, response.Remark, response.ResponseImage());
			}
			
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventDateAvailability, parent, false);
			TextView name = view.FindViewById<TextView>(Resource.Id.listViewEventDateAvailabilityName);
			ImageView image = view.FindViewById<ImageView>(Resource.Id.listViewEventDateAvailabilityImage);
			name.Text = participant.Name;
			if(response != null)
			{
				image.SetImageResource(response.ResponseImage());
			}
			else
			{
				image.SetImageResource(Resource.Drawable.availability_notresponded);
			}
			return view;
		}

		/// <summary>
		/// Same rule as the location version, but a missing response shows the dots image.
		/// </summary>
		public static Android.Views.View CreateDateParticipantAvailabilityRow(Activity activity, ViewGroup parent, EventDetail item, EventDate date, Participant participant, Response response = null)
		{
			if (response != null && !string.IsNullOrEmpty(response.Remark))
			{
				return CreateDateParticipantAvailabilityRemarkRow(activity, parent, participant.Name, response.Remark, response.ResponseImage());
			}
			
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventDateAvailability, parent, false);
			TextView name = view.FindViewById<TextView>(Resource.Id.listViewEventDateAvailabilityName);
			ImageView image = view.FindViewById<ImageView>(Resource.Id.listViewEventDateAvailabilityImage);
			name.Text = participant.Name;
			if(response != null)
			{
				image.SetImageResource(response.ResponseImage());
			}
			else
			{
				image.SetImageResource(Resource.Drawable.dots);
			}
			return view;
		}

		/// <summary>
		/// Shared remark layout for both participant-row builders: name, remark text and a drawable
		/// resource id for the image.
		/// </summary>
		private static Android.Views.View CreateDateParticipantAvailabilityRemarkRow(Activity activity, ViewGroup parent, string name, string remark, int image)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEventDateAvailabilityRemark, parent, false);
			TextView nameText = view.FindViewById<TextView> (Resource.Id.listViewEventDateAvailabilityRemarkName);
			TextView remarkText = view.FindViewById<TextView>(Resource.Id.listViewEventDateAvailabilityRemarkRemark);
			ImageView imageView = view.FindViewById<ImageView>(Resource.Id.listViewEventDateAvailabilityRemarkImage);
			
			nameText.Text = name;
			remarkText.Text = remark;
			imageView.SetImageResource(image);
			
			return view;
		}

		/// <summary>
		/// Contact picker row. The handler is attached before Checked is set, so setting Checked
		/// fires it only when the state changes, and then it writes back the same value to
		/// contact.Selected.
		/// </summary>
		public static Android.Views.View CreateContactSelectionListItem(Activity activity, ViewGroup parent, SelectContact contact)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewCheckboxTwoRow, parent, false);
			
			CheckBox checkBox = view.FindViewById<CheckBox>(Resource.Id.listViewCheckboxTwoRowCheckBox);
			TextView topTextView = view.FindViewById<TextView>(Resource.Id.listViewCheckboxTwoRowTextViewTop);
			TextView bottomTextView = view.FindViewById<TextView>(Resource.Id.listViewCheckboxTwoRowTextViewBottom);
			
			topTextView.Text = contact.Name;
			bottomTextView.Text = contact.EmailAddress;
			
			checkBox.CheckedChange += (sender, e) =>
			{
				contact.Selected = e.IsChecked;
			};
			
			checkBox.Checked = contact.Selected;
			
			return view;
		}

		/// <summary>
		/// Group picker row bound to group.Selected the same way as the contact row: handler first,
		/// then the initial checked state.
		/// </summary>
		public static Android.Views.View CreateGroupSelectionListItem(Activity activity, ViewGroup parent, SelectGroup group)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewCheckboxSingleRow, parent, false);
			TextView textView = view.FindViewById<TextView>(Resource.Id.listViewCheckboxSingleRowTextView);
			CheckBox checkBox = view.FindViewById<CheckBox>(Resource.Id.listViewCheckboxSingleRowCheckBox);
			textView.Text = group.Name;
			checkBox.CheckedChange += (sender, e) =>
			{
				group.Selected = e.IsChecked;
			};
			checkBox.Checked = group.Selected;
			return view;
		}

		/// <summary>
		/// Group membership editor for one contact. Checked is set before the handler is attached,
		/// so the initial state does not add or remove the contact id; later checks add it to
		/// editGroup.Contacts and unchecks remove it.
		/// </summary>
		public static Android.Views.View CreateEditGroupContactListItem(Activity activity, ViewGroup parent, EditGroup editGroup, Contact contact)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewCheckboxTwoRow, parent, false);
			CheckBox checkBox = view.FindViewById<CheckBox>(Resource.Id.listViewCheckboxTwoRowCheckBox);
			TextView topTextView = view.FindViewById<TextView>(Resource.Id.listViewCheckboxTwoRowTextViewTop);
			TextView bottomTextView = view.FindViewById<TextView>(Resource.Id.listViewCheckboxTwoRowTextViewBottom);
			if(editGroup.Contacts.Contains(contact.Id))
			{
				checkBox.Checked = true;
			}
			else
			{
				checkBox.Checked = false;
			}
			topTextView.Text = contact.Name;
			bottomTextView.Text = contact.EmailAddress;
			checkBox.CheckedChange += (sender, e) =>
			{
				if(e.IsChecked)
				{
					editGroup.Contacts.Add(contact.Id);
				}
				else
				{
					editGroup.Contacts.Remove(contact.Id);
				}
			};
			return view;
		}

		/// <summary>
		/// Mirror of the group editor: the group id is added to or removed from editContact.Groups,
		/// and the initial Checked is set before the handler for the same reason.
		/// </summary>
		public static Android.Views.View CreateEditContactGroupListItem(Activity activity, ViewGroup parent, EditContact editContact, Group group)
		{
			View view = activity.LayoutInflater.Inflate(Resource.Layout.ListViewCheckboxSingleRow, parent, false);
			TextView groupsTextView = view.FindViewById<TextView>(Resource.Id.listViewCheckboxSingleRowTextView);
			CheckBox checkBox = view.FindViewById<CheckBox>(Resource.Id.listViewCheckboxSingleRowCheckBox);
			if(editContact.Groups.Contains(group.Id))
			{
				checkBox.Checked = true;
			}
			else
			{
				checkBox.Checked = false;
			}
			groupsTextView.Text = group.Name;
			checkBox.CheckedChange += (sender, e) =>
			{
				if(e.IsChecked)
				{
					editContact.Groups.Add(group.Id);
				}
				else
				{
					editContact.Groups.Remove(group.Id);
				}
			};
			return view;
		}

		public static Android.Views.View CreateContactRow(Activity activity, ViewGroup parent, Contact contact)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewAddressBookContact, parent, false);
			
			TextView name = view.FindViewById<TextView>(Resource.Id.listViewAddressBookContactName);
			TextView emailAddress = view.FindViewById<TextView>(Resource.Id.listViewAddressBookContactEmailAddress);
			name.Text = contact.Name;
			emailAddress.Text = contact.EmailAddress;
			return view;
		}

		/// <summary>
		/// Category row: the name is translated from the resource id CategoryHelper gives for the
		/// category, and the image is looked up by the category's Name.
		/// </summary>
		public static Android.Views.View CreateCategoryRow(Activity activity, ViewGroup parent, EventCategory category)
		{
			View view = activity.LayoutInflater.Inflate (Resource.Layout.ListViewCategory, parent, false);
			ImageView image = view.FindViewById<ImageView>(Resource.Id.listViewCategoryImage);
			view.FindViewById<TextView>(Resource.Id.listViewCategoryName).Text = LanguageHelper.GetTranslation(activity, CategoryHelper.GetTranslation(category));
			Bitmap bitmapImage = CategoryHelper.Instance.GetCategoryImage(category.Name);
			image.SetImageBitmap(bitmapImage);
			return view;
		}

		private static EditText EditTextHasFocus { get; set; }
		/// <summary>
		/// Editable row showing a hint from a string resource and the given starting text; edits
		/// are not read back here, so the caller reads them from the returned view.
		/// </summary>
		public static Android.Views.View CreateEditTextRow(Activity activity, ViewGroup parent, int hintResource, string value)
		{
			View result = activity.LayoutInflater.Inflate (Resource.Layout.ListViewEditText, parent, false);
			EditText editText = result.FindViewById<EditText>(Resource.Id.listViewEditTextEditText);
			editText.SetHint(hintResource);
			editText.Text = value;
			return result;
		}
	}
}
