/*
 * Builds the action-bar menu items for the app's screens on ActionBarSherlock menus, and animates
 * a refresh item while work runs. Each adding method puts one item into the IMenu it is given,
 * always in group 0 with order 0. The item gets one of the integer ids declared below, a
 * string-resource title, usually an icon, and a ShowAsAction placement. Those public ids let a
 * screen match a selected item's ItemId against the same constants. StartRefresh and StopRefresh
 * work as a pair on one item: the first swaps in a spinning image, or disables the item on old API
 * levels, and the second undoes it.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.Views;
using Zenriria.AL;
using IMenu = Xamarin.ActionbarSherlockBinding.Views.IMenu;
using IMenuItem = Xamarin.ActionbarSherlockBinding.Views.IMenuItem;

namespace Zenriria.AL
{
    public class MenuItemHelper
    {
        /// <summary>
        /// Item ids handed to menu.Add. Screens compare a selected item's ItemId against these
        /// values, so changing a number changes which item a handler recognizes.
        /// </summary>
        public const int _ArchiveEventId = 70;
        public const int _EditEventId = 13;
        public const int _CancelEventId = 14;
        public const int _DeleteEventId = 15;
        public const int _ExtraMessageEventId = 16;
        public const int _LogoutId = 17;

        public const int _SetFinalDateSave = 40;
        public const int _SetFinalDateId = 12;
        public const int _CreateAcceptId = 11;
        public const int _RefreshId = 10;
        public const int _RemoveId = 9;
        public const int _CancelId = 8;
        public const int _AddAddressBookGroup = 20;

        public const int _AddAddressBookContact = 21;
        public const int _DeleteAddressBookGroup = 22;
        public const int _EditAddressBookGroup = 23;
        public const int _CreateNewEvent = 40;
        public const int _EventEditSaveConcept = 30;
        public const int _EventEditSave = 31;
        public const int _EventShare = 60;
        public const int _GoToToday = 100;
        public const int _GoToToSpecificDate = 101;
        public const int _Next = 70;
        public const int _Share = 80;
        // the names that the app's screens use for the same ids
        public const int SetFinalDateMenuId = _SetFinalDateSave, AcceptID = _CreateAcceptId, RefreshID = _RefreshId, RefreshMenuId = _RefreshId,
            SaveActionKey = _EventEditSave, SaveAsConceptActionKey = _EventEditSaveConcept, RemoveActionKey = _RemoveId;
        
        /// <summary>
        /// Returns the new item so the caller can adjust it further. Always keeps it in the action
        /// bar instead of the overflow menu.
        /// </summary>
        public static IMenuItem CreateNextButton(IMenu menu)
        {
            var result = menu.Add(0, _Next, 0, Resource.String.Next);
            result.SetShowAsAction((int)ShowAsAction.Always);
            return result;
        }

        public static void CreateNewEvent(IMenu menu)
        {
            var item = menu.Add(0, _CreateNewEvent, 0, Resource.String.create_event);
            item.SetIcon(Resource.Drawable.ic_action_new);
            item.SetShowAsAction((int)ShowAsAction.Always);
        }

        /// <summary>
        /// Picks the title and icon from the event type: Prikking gets set_final_date, Selfsignup
        /// gets Schedule, and Poll gets close_dates. For any other type both stay 0, and those
        /// zeros are passed unchanged to Add and SetIcon.
        /// </summary>
        public static void CreateSetFinalDate(IMenu menu, Zenriria.Model.EventDetail eventDetail)
        {
            int resourceId = 0;
            int resourceIcon = 0;
            if (eventDetail.Type == Core.Constants.EventTypes.Prikking)
            {
                resourceId = Resource.String.set_final_date;
                resourceIcon = Resource.Drawable.ic_setfinal;
            }
            else if (eventDetail.Type == Core.Constants.EventTypes.Selfsignup)
            {
                resourceId = Resource.String.Schedule;
                resourceIcon = Resource.Drawable.ic_schedule;
            }
            else if (eventDetail.Type == Core.Constants.EventTypes.Poll)
            {
                resourceId = Resource.String.close_dates;
                resourceIcon = Resource.Drawable.ic_closedates;
            }
            var item = menu.Add(0, _SetFinalDateId, 0, resourceId);
            item.SetIcon(resourceIcon);
            // The casts to int are needed because SetShowAsAction takes an int. WithText asks for
            // the title to be shown beside the icon.
            item.SetShowAsAction((int)(ShowAsAction.Always | ShowAsAction.WithText));
        }

        /// <summary>
        /// Registers under _CreateNewEvent's id, 40, with a title chosen by the caller. 40 is also
        /// the value of _SetFinalDateSave and of its alias SetFinalDateMenuId.
        /// </summary>
        public static void CreateSetFinalDateSave(IMenu menu, int resourceId)
        {
            menu.Add(0, _CreateNewEvent, 0, resourceId).SetShowAsAction((int)(ShowAsAction.WithText | ShowAsAction.Always));
        }

        /// <summary>
        /// Sets no icon and returns the item, so the parameterless overload below can chain SetIcon
        /// onto it.
        /// </summary>
        public static IMenuItem CreateAccept(IMenu menu, int resourceId)
        {
            var item = menu.Add(0, _CreateAcceptId, 0, resourceId);
            item.SetShowAsAction((int)ShowAsAction.Always);
            return item;
        }

        public static void CreateAccept(IMenu menu)
        {
            // The default accept button: the Ready title plus the accept icon.
            CreateAccept(menu, Resource.String.Ready).SetIcon(Resource.Drawable.ic_action_accept);
        }

        public static void CreateCancel(IMenu menu)
        {
            var item = menu.Add(0, _CancelId, 0, Resource.String.Cancel);
            item.SetIcon(Resource.Drawable.ic_action_cancel);
            item.SetShowAsAction((int)(ShowAsAction.WithText | ShowAsAction.Always));
        }

        public static void CreateRemove(IMenu menu)
        {
            var item = menu.Add(0, _RemoveId, 0, Resource.String.Remove);
            item.SetIcon(Resource.Drawable.ic_action_discard);
            // IfRoom lets the bar move this item into the overflow when space runs out.
            item.SetShowAsAction((int)ShowAsAction.IfRoom);
        }

        public static void CreateRemoveConcept(IMenu menu)
        {
            // Uses the same id as CreateRemove, so a handler treats both alike. This variant has
            // no icon, and Never keeps it only in the overflow.
            menu.Add(0, _RemoveId, 0, Resource.String.Remove).SetShowAsAction((int)ShowAsAction.Never);
        }

        public static void CreateRefresh(IMenu menu)
        {
            var item = menu.Add(0, _RefreshId, 0, Resource.String.Refresh);
            item.SetIcon(Resource.Drawable.ic_action_refresh);
            item.SetShowAsAction((int)ShowAsAction.IfRoom);
        }

        public static void CreateShare(IMenu menu)
        {
            var item = menu.Add(0, _EventShare, 0, Resource.String.Share);
            item.SetIcon(Resource.Drawable.ic_action_share);
            item.SetShowAsAction((int)ShowAsAction.IfRoom);
        }

        public static void CreateGoToToday(IMenu menu)
        {
            var item = menu.Add(0, _GoToToday, 0, Resource.String.go_to_today);
            item.SetIcon(Resource.Drawable.ic_action_go_to_today);
            item.SetShowAsAction((int)ShowAsAction.IfRoom);
        }

        public static void StartRefresh(Android.App.Activity activity, IMenuItem menu)
        {
            // Below API level 11 (the comparison uses _CreateAcceptId, whose value is 11), the
            // item is only disabled until StopRefresh re-enables it, and no action view is used.
            if ((int)Build.VERSION.SdkInt < _CreateAcceptId)
            {
                menu.SetEnabled(false);
                return;
            }
            // Inflated with a null parent as a standalone view. The layout's root must be an
            // ImageView, or this cast throws.
            ImageView iv = (ImageView)activity.LayoutInflater.Inflate(Resource.Layout.MenuItemRotateView, null);
            Animation animation = AnimationUtils.LoadAnimation(activity, Resource.Layout.MenuItemRotateAnimation);
            // -1 is Android's Animation.INFINITE, so the rotation keeps going until StopRefresh
            // clears it.
            animation.RepeatCount = -1;
            iv.StartAnimation(animation);
            // The action view replaces the item's normal icon in the bar for as long as it is set.
            menu.SetActionView(iv);
        }

        public static void StopRefresh(IMenuItem menu)
        {
            // Uses the same threshold as StartRefresh, so an item disabled there is re-enabled
            // here.
            if ((int)Build.VERSION.SdkInt < _CreateAcceptId)
            {
                menu.SetEnabled(true);
                return;
            }
            // Skips a null item or one that never got an action view. The animation is cleared
            // before the view is dropped so the endless rotation stops, and setting a null action
            // view brings back the plain item.
            if (menu != null && menu.ActionView != null)
            {
                menu.ActionView.ClearAnimation();
                menu.SetActionView(null);
            }
        }

        public static void ShareEvent(IMenu menu)
        {
            // CollapseActionView alone sets neither Always nor IfRoom, so the item is placed like
            // Never, in the overflow. The same holds for the other CollapseActionView items below.
            menu.Add(0, _EventShare, 0, Resource.String.Share).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        /// <summary>
        /// Whatever isNewEvent is, the item is added with the same id and title.
        /// </summary>
        public static void SaveEventAsConcept(IMenu menu, bool isNewEvent = true)
        {

            if (isNewEvent)
            {
                menu.Add(0, _EventEditSaveConcept, 0, Resource.String.save_as_concept).SetShowAsAction((int)ShowAsAction.CollapseActionView);
            }
            else
            {
                menu.Add(0, _EventEditSaveConcept, 0, Resource.String.save_as_concept).SetShowAsAction((int)ShowAsAction.CollapseActionView);
            }
        }

        /// <summary>
        /// isNewEvent only picks the title: save_and_send for a new event, update_event otherwise.
        /// Both use _EventEditSave, so a handler sees the same id either way.
        /// </summary>
        public static void SaveEvent(IMenu menu, bool isNewEvent = true)
        {
            if (isNewEvent)
            {
                menu.Add(0, _EventEditSave, 0, Resource.String.save_and_send).SetShowAsAction((int)(ShowAsAction.WithText | ShowAsAction.Always));
            }
            else
            {
                menu.Add(0, _EventEditSave, 0, Resource.String.update_event).SetShowAsAction((int)(ShowAsAction.WithText | ShowAsAction.Always));
            }
        }

        public static void EditEvent(IMenu menu)
        {
            var item = menu.Add(0, _EditEventId, 0, Resource.String.change_event);
            item.SetIcon(Resource.Drawable.ic_action_edit);
            item.SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void CancelEvent(IMenu menu)
        {
            menu.Add(0, _CancelEventId, 0, Resource.String.Cancel).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void DeleteEventMessage(IMenu menu)
        {
            menu.Add(0, _DeleteEventId, 0, Resource.String.delete_event).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void DeleteEvent(IMenu menu)
        {
            menu.Add(0, _DeleteEventId, 0, Resource.String.delete_event).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void ExtraEventMessage(IMenu menu)
        {
            menu.Add(0, _ExtraMessageEventId, 0, Resource.String.send_message).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void ArchiveEvent(IMenu menu)
        {
            // The archive id is shown to the user with the Hide title.
            menu.Add(0, _ArchiveEventId, 0, Resource.String.Hide).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void Logout(IMenu menu)
        {
            menu.Add(0, _LogoutId, 0, Resource.String.sign_out).SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        public static void AddGroup(IMenu menu)
        {
            var item = menu.Add(0, _AddAddressBookGroup, 0, Resource.String.add_group);
            item.SetIcon(Resource.Drawable.ic_action_add_group);
            item.SetShowAsAction((int)ShowAsAction.CollapseActionView);
        }

        /// <summary>
        /// Returns the item so the caller can adjust it after adding, and EditGroup below does the
        /// same.
        /// </summary>
        public static IMenuItem DeleteGroup(IMenu menu)
        {
            var item = menu.Add(0, _DeleteAddressBookGroup, 0, Resource.String.Remove);
            item.SetIcon(Resource.Drawable.ic_action_discard);
            item.SetShowAsAction((int)ShowAsAction.CollapseActionView);
            return item;
        }

        public static IMenuItem EditGroup(IMenu menu)
        {
            var item = menu.Add(0, _EditAddressBookGroup, 0, Resource.String.Edit);
            item.SetIcon(Resource.Drawable.ic_action_edit);
            item.SetShowAsAction((int)ShowAsAction.CollapseActionView);
            return item;
        }

        public static void AddContact(IMenu menu)
        {
            // Unlike the group items, this one uses IfRoom, so it can appear in the bar when space
            // allows.
            var item = menu.Add(0, _AddAddressBookContact, 0, Resource.String.Contact);
            item.SetIcon(Resource.Drawable.ic_action_add_person);
            item.SetShowAsAction((int)ShowAsAction.IfRoom);
        }
    }
}
