/*
 * Lists an event's candidate dates under a title row and a Dates header. Each date row is tappable
 * unless the event is of the choose-one type and that date is already picked. GetView and
 * IsEnabled apply this rule separately, so both must change together.
 */
using System;
using Android.Graphics.Drawables;
using Android.Views;
using Android.App;
using Java.Text;
using Java.Util;
using Xamarin.ActionbarSherlockBinding.App;
using Zenriria.Model;
using Zenriria.Core;
using Android.Widget;
using Zenriria.BL;
using System.Linq;
using Android.Content;
using Zenriria.Core.WS;

namespace Zenriria.AL
{
	public class EventSetSelectDateAdapter : BaseAdapter<object>
	{
		public SherlockFragmentActivity Activity { get; set; }
		public EventDetail Detail { get; set; }

		public EventSetSelectDateAdapter(SherlockFragmentActivity activity, EventDetail detail) : base()
		{
			Activity = activity;
			Detail = detail;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = null;
			if(position == 0)
			{
				view = ListViewItemHelper.CreateEventCommonTitle(Activity, parent, Detail);
			}
			else if(position == 1)
			{
				view = ListViewItemHelper.CreateListHeader(Activity, parent, Resource.String.Dates);
			}
			else
			{
				// Rows after the two fixed ones map onto Dates: with three dates Count is 5, and
				// position 4 shows the date at index 2.
				int index = position - 2;
				EventDate eventDate = Detail.Dates.ElementAt(index);

				bool clickable = true;
				// Only choose-one events lock a picked date; other types leave every date
				// clickable.
				if (Detail.Type == Constants.EventTypes.ChooseOne)
				{
					if (eventDate.Picked)
					{
						clickable = false;
					}
				}
				view = ListViewItemHelper.CreateEventDateRow(Activity, parent, Detail, eventDate, clickable);
			}
			return view;
		}

		public override int Count
		{
			get
			{
				//0 is title
				//1 is dates
				return 2 + Detail.Dates.Count;
			}
		}

		public override object this[int index]
		{
			get
			{
				return null;
			}
		}

		public override bool IsEnabled (int position)
		{
			if (position == 0 || position == 1)
			{
				return false;
			}

			// Same offset as in GetView; positions at or past Count make ElementAt throw.
			int index = position - 2;

			EventDate eventDate = Detail.Dates.ElementAt(index);
			if (Detail.Type == Constants.EventTypes.ChooseOne) 
			{
				if (eventDate.Picked) 
				{
					return false;
				}
			}

			return true;
		}
	}
}
