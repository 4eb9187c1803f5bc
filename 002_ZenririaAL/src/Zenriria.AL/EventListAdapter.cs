/*
 * Shows one flat list built from three sections of an EventList: own events, invitations and
 * hidden invitations. Row positions are not stored; the header properties recompute them from the
 * current counts on every read. GetView, Count, IsEnabled and the indexer all branch on those
 * positions, so all four must change together. An empty own-events or invitations section takes
 * one 'no events' row. The hidden section shows either a header with its rows or a single reveal
 * row, depending on ShowHiddenInvitations.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class EventListAdapter : BaseAdapter<EventListItem>
    {
        public Activity Activity { get; set; }
        public EventList EventList { get; set; }
        /// <summary>
        /// False puts the reveal row in place of the hidden section; setting it changes Count and
        /// what the row at HiddenInvitationsHeader shows.
        /// </summary>
        public bool ShowHiddenInvitations { get; set; }

         public EventListAdapter(EventList eventList, Activity activity)
         {
             Activity = activity;
             EventList = eventList;

             ShowHiddenInvitations = false;
         }

         /// <summary>
         /// Every row reports id 0, so ids cannot tell rows apart.
         /// </summary>
         public override long GetItemId(int position)
         {
             return 0;                       
         }

        /// <summary>
        /// Walks the sections in order using the header positions. With 2 own events, 3 invitations
        /// and 1 hidden: header 0, events 1-2, invitations header 3, invitations 4-6. Position 7 is
        /// the hidden header when ShowHiddenInvitations is true (hidden invitation at 8), or the
        /// reveal row when it is false.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            View view = null;

            if (position == OrganizerEventHeader)
            {
                // Header
                view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Events);
            }
            else if (position == OrganizerEventHeader + 1  && EventList.OrganizerEvents.Count == 0)
            {
                // No events
                view = ListViewItemHelper.CreateSingleRowListItem(Activity, parent, Resource.String.no_events, false);
            }
            else if (position > OrganizerEventHeader && 
                     (((InvitationsHeader != null && position < InvitationsHeader))
                     ||
                     (HiddenInvitationsHeader != null && position < InvitationsHeader)) ||
                     (InvitationsHeader == null &&
                      HiddenInvitationsHeader == null ))
            {
                // Event
                int index = position - (OrganizerEventHeader + 1);
                // Own events start right after the header, so position 1 maps to index 0.
                view = ListViewItemHelper.CreateEventListEvent(Activity, parent, EventList.OrganizerEvents.ElementAt(index));
            }
            else if (InvitationsHeader != null && position == InvitationsHeader)
            {
                // Header
                view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Invitations);
            }
            else if (position == InvitationsHeader + 1 && EventList.Invitations.Count == 0)
            {
                // No events
                view = ListViewItemHelper.CreateSingleRowListItem(Activity, parent, Resource.String.no_events, false);
            }            
            else if (InvitationsHeader != null && position > InvitationsHeader &&
                     (HiddenInvitationsHeader == null ||
                     (HiddenInvitationsHeader != null && position < HiddenInvitationsHeader)))
            {
                // Event
                int index = position - (InvitationsHeader.Value + 1);

                if (index < EventList.Events.Count())
                {
                    view = ListViewItemHelper.CreateEventListInvitation(Activity, parent, EventList.Invitations.ElementAt(index));
                }
            }
            else if (HiddenInvitationsHeader != null && HiddenInvitationsHeader.Value == position && ShowHiddenInvitations)
            {
                // Header
                view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.hidden_invitations);
            }
            else if (ShowHiddenInvitationsField != null && ShowHiddenInvitationsField.Value == position && ShowHiddenInvitations == false)
            {
                // Show hidden invitation
                view = ListViewItemHelper.CreateEditListItemWithoutImage(Activity, parent, Resource.String.show_hidden_invitations);
            }
            else if (HiddenInvitationsHeader != null && position > HiddenInvitationsHeader)
            {
                // Event
                int index = position - (HiddenInvitationsHeader.Value + 1);

                if (index < EventList.HiddenInvitations.Count())
                {
                    view = ListViewItemHelper.CreateEventListInvitation(Activity, parent, EventList.HiddenInvitations.ElementAt(index));
                }
            }

            // Any position no branch claimed gets an Events header, so GetView never returns null.
            if (view == null)
            {
                view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Events);
            }

            return view;
        }

        // Get count for the list
        public override int Count
        {
            // Gives the last row's position plus one. In the example above it is 9 with hidden
            // invitations shown (7 + 1 + 1) and 8 with only the reveal row (7 + 1). With no hidden
            // invitations and no invitations it stops after that section's 'no events' row: 2 own
            // events give 3 + 1 + 1 = 5.
            get
            {
                if (HiddenInvitationsHeader != null && ShowHiddenInvitations)
                {
                    return HiddenInvitationsHeader.Value + EventList.HiddenInvitations.Count() + 1;
                }

                if (ShowHiddenInvitations == false && EventList.HiddenInvitations != null)
                {
                    if (ShowHiddenInvitationsField != null)
                    {
                        return ShowHiddenInvitationsField.Value + 1;
                    }
                }

                if (InvitationsHeader != null)
                {
                    if (EventList.Invitations.Count == 0)
                    {
                        // Organizer header + organizer events + invitations header + 'no items'
                        return InvitationsHeader.Value + 1 + 1;
                    }
                    else
                    {
                        // Organizer header + organizer events + invitations header + invitations
                        return InvitationsHeader.Value + 1 + EventList.Invitations.Count();
                    }

                }
                else if (EventList.OrganizerEvents.Count() > 0)
                {
                    // Organizer header + organizer events
                    return OrganizerEventHeader + EventList.OrganizerEvents.Count() + 1;
                }
                else
                {
                    // Organizer header + 'no items'
                    return OrganizerEventHeader + 2;
                }
            }
        }

        // Only events list
        public int OrganizerEventHeader
        {
            get
            {
                return 0;
            }
        }
 
        // Only events and invitations list
        public int? InvitationsHeader
        {
            // Always yields a value. It is 2 when there are no own events (header plus 'no events'
            // row), otherwise one past the last own event, for example 3 with two events.
            get
            {
                if (EventList.OrganizerEvents.Count() == 0)
                {
                    // Organizer header + "no items" + invitations header
                    return OrganizerEventHeader + 1 + 1;

                }
                else
                {

                    // Organizer header + organizer events + invitations header
                    return OrganizerEventHeader + EventList.OrganizerEvents.Count() + 1;
                }
            }
        }

        // Only events, invitations and invitations hidden list
        public int? HiddenInvitationsHeader
        {
            // Follows the invitations section, which counts as at least one row because an empty
            // section still shows 'no events'. With the invitations header at 3 and no
            // invitations, it is 3 + 1 + 1 = 5. It is null when there are no hidden invitations.
            get
            {
                if (EventList.HiddenInvitations.Count() > 0)
                {
                    int? index = InvitationsHeader;
                    int count = Math.Max(1, EventList.Invitations.Count());

                    return index + count + 1;
                }
                return null;

            }
        }

        // Only events, invitations, hidden invitations and show hidden invitations list
        public int? ShowHiddenInvitationsField
        {
            // Yields the same position as HiddenInvitationsHeader; ShowHiddenInvitations decides
            // which of the two rows is drawn there.
            get
            {
                if (EventList.HiddenInvitations.Count() > 0)
                {
                    int? index = InvitationsHeader;
                    int count = Math.Max(1, EventList.Invitations.Count());

                    return index + count + 1; 
                }
                return null;

            }
        }

        /// <summary>
        /// The reveal row stays tappable, because the header test at the hidden position applies
        /// only while hidden invitations are shown.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            // Prevent taps on "No event" message
            if (EventList.OrganizerEvents.Count == 0 && position == OrganizerEventHeader + 1)
            {
                return false;
            }

            // Prevent taps on headers
            if (position == OrganizerEventHeader ||
                position == InvitationsHeader ||
                (HiddenInvitationsHeader != null &&
                 position == HiddenInvitationsHeader && ShowHiddenInvitations))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Maps a row back to its item using the same section tests as GetView; headers, 'no
        /// events' rows and the reveal row give null.
        /// </summary>
        public override EventListItem this[int index]
        {
            get          
            {
                // Organizer event
                if (index > OrganizerEventHeader &&
                    (((InvitationsHeader != null && index < InvitationsHeader))
                     ||
                     ((HiddenInvitationsHeader != null && index < InvitationsHeader)) ||
                      (InvitationsHeader == null && HiddenInvitationsHeader == null)))
                {
                    if (EventList.OrganizerEvents.Count == 0)
                    {
                        return null;
                    }
                    // Row 1 is the first own event, right after the header at 0.
                    int organizerIndex = index - 1;
                    return EventList.OrganizerEvents.ElementAt(organizerIndex);
                }

                // Invitation
                if (InvitationsHeader != null && index > InvitationsHeader &&
                    (HiddenInvitationsHeader == null ||
                    (HiddenInvitationsHeader != null && index < HiddenInvitationsHeader)))                
                {
                    // These are the non-event rows before the first invitation: two headers, plus
                    // the 'no events' row when there are no own events. With 2 own events, row 4
                    // gives 4 - (2 + 2) = 0.
                    int headerRows = OrganizerEventHeader + 2;

                    if (EventList.OrganizerEvents.Count() == 0)
                    {
                        headerRows = OrganizerEventHeader + 3;
                    }

                    int element = index - (EventList.OrganizerEvents.Count() + headerRows);

                    if (element >= EventList.Invitations.Count())
                    {
                        return null;
                    }

                    return EventList.Invitations.ElementAt(element);
                }

                // Show hidden invitation
                if (ShowHiddenInvitationsField != null && ShowHiddenInvitationsField.Value == index && 
                    ShowHiddenInvitations == false)
                {
                    return null;
                }

                // Hidden Invitation
                if (HiddenInvitationsHeader != null && HiddenInvitationsHeader.Value < index)
                {
                    // Adds the hidden header to those rows, and the invitations section counts as
                    // at least one row. With 2 own events and 3 invitations, row 8 gives 8 - (2 +
                    // 3 + 3) = 0.
                    int headerRows = OrganizerEventHeader + 3;

                    if (EventList.OrganizerEvents.Count() == 0)
                    {
                        headerRows = OrganizerEventHeader + 4;
                    }

                    var element = index - (EventList.OrganizerEvents.Count() + Math.Max(1, EventList.Invitations.Count()) + headerRows) ;

                    if (element < EventList.HiddenInvitations.Count())
                    {
                        return EventList.HiddenInvitations.ElementAt(element);
                    }
                }

                return null;               
            }
        }
    }
}
