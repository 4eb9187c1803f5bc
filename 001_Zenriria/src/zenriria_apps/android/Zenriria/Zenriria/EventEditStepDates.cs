/*
 * Edit step that lists an event's chosen dates as cells and lets the user add more through a
 * calendar or remove dates that are not picked. OnCreateView builds the add row, fills the list
 * from EventDetail.Dates sorted by start time, then sets the header; the header count and the
 * list's visibility are refreshed after each removal. Removing a date takes two taps: the cell's
 * delete button slides its details panel left, and a tap on the slid panel removes the date from
 * EventDetail.Dates and hides the cell. One cell at a time is tracked as slid open, and opening
 * another slides the previous one back. The same EventDetail instance is handed on to the calendar
 * and to the participants step.
 */
namespace Zenriria
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;

    using global::Zenriria.AL;
    using global::Zenriria.Core;
    using global::Zenriria.Model;

    public class EventEditDates : EventEditStepBase
    {
        /// <summary>
        /// Kept from OnCreateView because date cells are inflated later, one per date, through this
        /// inflater.
        /// </summary>
        private LayoutInflater Inflater;

        private LinearLayout EventEditDatesLinearLayout;

        private TextView HeaderTextView;

        /// <summary>
        /// Details panel last slid open; it is not cleared when slid back, so its TranslationX is
        /// checked as well.
        /// </summary>
        private RelativeLayout CellThatIsShowingDelete;

        public EventEditDates()
        {
            ShowNext = true;
            ShowBack = true;

            // ShowCancel is the inverse of IsEditingExistingEvent, read when the fragment is
            // constructed.
            if (IsEditingExistingEvent)
            {
                ShowCancel = false;
            }
            else
            {
                ShowCancel = true;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_event_edit_dates, container, false);

            // Must be stored before SetDatesList, which inflates the date cells through it.
            this.Inflater = inflater;

            this.SetAddDatesCell(view);

            // SetDatesList has to run before SetDatesHeader, because the header update sets the
            // visibility of the list layout that SetDatesList looks up.
            this.SetDatesList(view);

            this.SetDatesHeader(view);

            return view;
        }

        private void SetDatesHeader(View view)
        {
            this.HeaderTextView = view.FindViewById<TextView>(Resource.Id.DatesHeaderTextView);

            UpdateDatesCount();
        }

        private void UpdateDatesCount()
        {
            // The header is the translated label plus the live count, upper-cased; with three
            // dates and a "Dates" label it shows "DATES (3)".
            HeaderTextView.Text = String.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, Resource.String.DatesHeader), EventDetail.Dates.Count).ToUpper();
            
            // An empty date list hides the whole list layout instead of showing an empty
            // container.
            if(EventDetail.Dates.Count == 0)
            {
                EventEditDatesLinearLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                EventEditDatesLinearLayout.Visibility = ViewStates.Visible;
            }
        }

        private void SetAddDatesCell(View view)
        {
            view.FindViewById<TextView>(Resource.Id.DatesLabelTextView).Text = LanguageHelper.GetTranslation(Activity, Resource.String.DatesLabel);

            view.FindViewById<RelativeLayout>(Resource.Id.AddDateImage).Click += (sender, e) =>
                {
                    this.OpenCalendar();
                };
        }

        private void OpenCalendar()
        {
            // The calendar gets the same EventDetail object, so dates added there go into the same
            // collection this step lists.
            var eventCalendarFragment = new EventCalendar(true);
            eventCalendarFragment.EventDetail = EventDetail;
            eventCalendarFragment.CanAddDates = true;

            this.LoadFragment(eventCalendarFragment);
        }

        private void SetDatesList(View view)
        {
            this.EventEditDatesLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.EventEditDatesLinearLayout);

            this.AddChosenDates();
        }

        private void AddChosenDates()
        {
            if (EventDetail.Dates.Count == 0) return;

            // Only the display order is sorted; the order of EventDetail.Dates itself is not
            // changed.
            var test = EventDetail.Dates.OrderBy(x => x.StartDateTime);

            test.ToList().ForEach(x =>
            {
                this.AddDateCell(x);
            });
        }
        
        private void AddDateCell(EventDate date)
        {
            // Inflated with no parent; the cell is attached to the list by AddView below.
            var cell = Inflater.Inflate(Resource.Layout.event_edit_date_cell, null);

            cell.FindViewById<TextView>(Resource.Id.DateLabelTextView).Text = GetDateString(date);
            cell.FindViewById<ImageView>(Resource.Id.EventEditDateCellMonth).SetImageDrawable(GetDateImageDrawable(date.StartDateTime));

            // The extra text row is only made visible and filled when the date carries non-blank
            // text.
            if(!String.IsNullOrWhiteSpace(date.Text))
            {
                var textView = cell.FindViewById<TextView>(Resource.Id.TextTextView);
                textView.Visibility = ViewStates.Visible;
                textView.Text = date.Text;
            }

            EventEditDatesLinearLayout.AddView(cell);

            // Pairs the date with its cell so the delete path can remove the one from the model
            // and hide the other.
            var newPair = new KeyValuePair<EventDate, View>(date, cell);

            var imageButton = cell.FindViewById<ImageButton>(Resource.Id.EventEditDateCellDeleteImageButton);

            // Picked dates get an invisible, unclickable delete button, so they cannot be removed
            // from this screen.
            if(date.Picked)
            {
                imageButton.Visibility = ViewStates.Invisible;
                imageButton.Clickable = false;
            }
            else
            {
                imageButton.Visibility = ViewStates.Visible;
                imageButton.Clickable = true;
                imageButton.Click += (sender, e) =>
                    {
                        DeleteDate(newPair);
                    };
            }
        }

        private void DeleteDate(KeyValuePair<EventDate, View> dateAndCell)
        {
            // The first tap only toggles the slide; removal happens when the details panel is
            // tapped while its TranslationX is still non-zero, so a tap after sliding back does
            // nothing.
            var cellDetails = dateAndCell.Value.FindViewById<RelativeLayout>(Resource.Id.EventEditDateCellDetails);

            this.ShowCellDeleteView(cellDetails);

            var detailsView = dateAndCell.Value.FindViewById<RelativeLayout>(Resource.Id.DateCellDetailsLinearLayout);

            detailsView.Click += (o, args) =>
                    {
                        if (cellDetails.TranslationX != 0)
                        {
                            EventDetail.Dates.Remove(dateAndCell.Key);
                            // The cell is hidden with Gone, not removed, so it stays a child of
                            // EventEditDatesLinearLayout.
                            dateAndCell.Value.Visibility = ViewStates.Gone;

                            this.UpdateDatesCount();
                        }
                    };
        }

        private void ShowCellDeleteView(RelativeLayout dateCell)
        {
            // Slides back a different cell that is still open, so only one cell shows its delete
            // state at a time.
            if(CellThatIsShowingDelete != null && CellThatIsShowingDelete.TranslationX != 0 && dateCell != CellThatIsShowingDelete)
            {
                HideCellDeleteView(CellThatIsShowingDelete);
            }

            if (dateCell.TranslationX != 0)
            {
                HideCellDeleteView(dateCell);
            }
            else
            {
                // Slides the panel left by 100 dp converted to pixels and turns the delete button
                // half a turn over 300 ms; HideCellDeleteView returns both to zero.
                dateCell.Animate().TranslationXBy(-GetDensity(100)).SetDuration(300);
                dateCell.FindViewById<ImageButton>(Resource.Id.EventEditDateCellDeleteImageButton).Animate().RotationBy(-180).SetDuration(300);

                CellThatIsShowingDelete = dateCell;
            }
        }

        private void HideCellDeleteView(RelativeLayout dateCell)
        {
            dateCell.Animate().TranslationX(0).SetDuration(300);
            dateCell.FindViewById<ImageButton>(Resource.Id.EventEditDateCellDeleteImageButton).Animate().Rotation(0).SetDuration(300);
        }

        private int GetDensity(int value)
        {
            // Converts dp to whole pixels by truncation; at density 1.5 a value of 100 becomes
            // 150, at 2.75 it becomes 275.
            return (int)(this.Resources.DisplayMetrics.Density * value);
        }

        public override void NextClick()
        {
            // Next hands the same EventDetail on to the participants step.
            this.LoadFragment(
                new EventEditStepParticipants()
                    {
                        EventDetail = this.EventDetail,
                    });
        }

        public override string GetTitle()
        {
            return LanguageHelper.GetTranslation(this.Activity, Resource.String.DatesHeader);
        }
    }
}
