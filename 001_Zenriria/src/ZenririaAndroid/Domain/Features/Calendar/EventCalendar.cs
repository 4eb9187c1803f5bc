/*
 * Draws a scrollable calendar of day columns (three by default) and merges three sources into one
 * time grid: the dates of the event being edited, occurrences loaded through
 * ZenririaOccurrencesHelper, and events read from the device calendar. RefreshDates is the hub. It
 * clears the drawn views and rebuilds the CalendarDatesAndLayouts registry from each source,
 * splitting items that span several days. It then places timed items in the grid and whole-day
 * items in rows above it. Touches on the grid and on the all-day strip go through a
 * GestureDetector and a touch-up handler, which turn taps, long presses, drags and sideways swipes
 * into adding, deleting or moving dates, opening occurrence details, or shifting the visible
 * range. StartOfTimeZone and EndOfTimeZone bound that range, and the static cell sizes from
 * SetCalendarParameters convert dates to pixel positions and back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Zenriria.AL;
using Zenriria.AL.Helper;
using Zenriria.BL;
using Zenriria.Calendar;
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Model;
using GoogleAnalytics;
using Java.Lang;
using Xamarin.ActionbarSherlockBinding.App;
using static Android.Views.GestureDetector;

namespace Zenriria
{
    /// <summary>
    /// The fragment is its own gesture listener, so the GestureDetector's OnDown, OnScroll and
    /// OnFling callbacks arrive here. CanAddDates must be set before the view is created: true
    /// means editing the dates of EventDetail, false means a read-only view in which occurrences
    /// open their details.
    /// </summary>
    public class EventCalendar : EventEditStepBase, IOnGestureListener, DatePickerDialog.IOnDateSetListener
    {
        #region Global params

        public EventList EventList;
        /// <summary>
        /// Filled by GetOccurrencesAsync from the shared helper; read only after
        /// OccurrencesObtained has completed.
        /// </summary>
        public Occurrences Occurrences;
        private DragListener DragListener { get; set; }
        private CalendarAddDatesInstructionView CalendarAddDatesInstructionView;
        private View CalendarLayoutView;
        private Environment Environment;

        public bool CanAddDates;
        /// <summary>
        /// Task started in OnCreate and replaced in OnResume; every method that reads Occurrences
        /// or the filtered occurrence list awaits it first.
        /// </summary>
        private Task<bool> OccurrencesObtained;
        /// <summary>
        /// Start of the visible range, at midnight of its first day; PreviousWeek and NextWeek move
        /// it by NumberOfDays.
        /// </summary>
        private DateTime StartOfTimeZone;
        /// <summary>
        /// End of the visible range, 23:59 on its last day; SetStartAndEndOfTimeZone, PreviousWeek
        /// and NextWeek keep it in step with StartOfTimeZone.
        /// </summary>
        private DateTime EndOfTimeZone;
        private int NumberOfDays;
        /// <summary>
        /// Pixel height of one hour row. It is static, so every instance shares it and each
        /// SetCalendarParameters call overwrites it.
        /// </summary>
        public static int CellHeight;
        /// <summary>
        /// Pixel width of one day column: the screen width minus the hour column, divided by
        /// NumberOfDays.
        /// </summary>
        public static int CellWidth;
        public int DatesLayoutHeight;
        private int WholeCalendarHeight;
        public static int HourColumnWidth;
        private int CellStartXPos;
        /// <summary>
        /// Length given to dates added by a tap. The value 2 does not mean two minutes; it marks
        /// the all-day option, which OnCalendarTapped checks for.
        /// </summary>
        private int DurationSelectedInMinutes;

        private int AllDayRows;
        private int AllDayRowHeight;
        /// <summary>
        /// Number of rows in AllDayPositioningList, and so the most all-day rows SortAllDayEvents
        /// can assign.
        /// </summary>
        private int MaxAllDayRowCount;

        /// <summary>
        /// Event picked up by LongPressToDragEvent; MoveDate reads it to find the views and the
        /// EventDate to move.
        /// </summary>
        private DeviceCalendarEvent SelectedEventToDrag;

        private ScrollCalendar ScrollCalendar;

        public TextView MainDateTextView;

        public RelativeLayout CalendarGridRelativeLayout;
        private RelativeLayout CalendarHoursRelativeLayout;
        public ScrollView CalendarScrollView;
        private RelativeLayout CalendarDaysOfWeekRelativeLayout;
        private RelativeLayout ParentRelativeLayout;
        private RelativeLayout AllDayRelativeLayout;
        private RelativeLayout AllDayTextRelativeLayout;
        private RelativeLayout AllDayGridRelativeLayout;
        private RelativeLayout CalendarAllDayRelativeLayout;
        private RelativeLayout CalendarWeekDateRelativeLayout;
        public RelativeLayout DatesRelativeLayout;
        private LinearLayout DurationLinearLayout;
        private RelativeLayout InfoBoxLayerRelativeLayout;

        private List<DeviceCalendarEvent> DeviceCalendarEvents;
        private List<RelativeLayout> DatesRelativeLayouts;
        private List<TextView> DaysOfWeekTextViews;
        private List<TextView> DayNumberOfMonthTextViews;
        /// <summary>
        /// Registry of everything drawn. Each entry ties a DeviceCalendarEvent, plus its EventDate
        /// or OccurrenceItem when it has one, to its split pieces and to the views drawn for it.
        /// Hit-testing, deleting and clearing all go through this list.
        /// </summary>
        private List<DatesAndLayouts> CalendarDatesAndLayouts;
        private List<View> AllDayLineLayouts;
        /// <summary>
        /// Whole-day items collected during a refresh; SortAllDayEvents assigns their rows and
        /// spans before they are drawn.
        /// </summary>
        private List<DeviceCalendarEvent> AllAllDayEvents;
        private List<View> CalendarLineViews;
        private List<OccurrenceItem> ThisTimeZonesOccurrences;
        /// <summary>
        /// Occupancy grid for placing all-day bars: one list per row, one flag per day column, true
        /// where a bar already sits.
        /// </summary>
        private List<List<bool>> AllDayPositioningList;

        private GestureDetector CalGestureDetector;

        private bool SwipeLeft;
        private bool IsViewFlung;
        private bool IsSwipeAnimated;
        /// <summary>
        /// Set while a swipe animation runs; both touch handlers return at once while it is true,
        /// so no gesture starts mid-animation.
        /// </summary>
        private bool DisableTouchEvents;
        private bool IsAPILessThan14;
        private bool IsAPILessThan11;

        public bool IsShowingInstructions;
        public bool IsEditingEvent;
        private bool ShouldScrollToCurrentTime;
        private bool CalendarIsBeingPressed;
        /// <summary>
        /// Tells the shared gesture callbacks which surface a touch came from: the all-day strip
        /// sets it and the scroll view clears it.
        /// </summary>
        private bool IsAllDayTouchEvent;
        private TextView Duration30mTextView;
        private TextView Duration1hTextView;
        private TextView Duration1HalfTextView;
        private TextView Duration2hTextView;
        private TextView DurationDayTextView;
        private TextView DurationOtherTextView;
        /// <summary>
        /// DurationAllDay equals the value the day option stores in DurationSelectedInMinutes.
        /// </summary>
        private const int DurationAllDay = 2, DurationOther = 1;
        private TextView TodaysDateTextView;

        /// <summary>
        /// Touch-down position. It is in view coordinates on API 11 and above, and in adjusted raw
        /// coordinates below that; tap and long-press handling measure movement from it.
        /// </summary>
        private float OnTouchDownLocationX;
        private float OnTouchDownLocationY;
        /// <summary>
        /// Latest raw finger position, updated by OnScroll; the delayed long-press check in OnDown
        /// compares it with the touch-down position.
        /// </summary>
        private float LastTouchRawX;
        private float LastTouchRawY;


        private RelativeLayout InfoBox;
        private bool IsInfoBoxShowing;
        /// <summary>
        /// Blocks a new show or hide while the info box scale animation is still running.
        /// </summary>
        private bool IsAnimatingInfoBox;

        public override string GetTitle()
        {
            // Produces a title such as "Dates (3)": the translated word followed by the number of
            // dates in EventDetail.
            return string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, Resource.String.Dates),
                EventDetail.Dates.Count);
        }

        #endregion

        public EventCalendar()
        { }

        /// <summary>
        /// Opened from smart start, the step shows a Next button labelled Submit; otherwise Next,
        /// Cancel and Back are all hidden.
        /// </summary>
        public EventCalendar(bool isFromSmartStart)
        {
            if(isFromSmartStart)
            {
                ShowNext = true;
                ShowCancel = false;
                NextButtonResourceId = Resource.String.Submit;
            }
            else
            {
                ShowNext = false;
                ShowCancel = false;
                ShowBack = false;
            }
        }

        #region Overrides

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            /*
             * APK Version Lower Than Ice Cream Sandwich 
             */
            if(Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.IceCreamSandwich) { IsAPILessThan14 = true; }
            if(Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) { IsAPILessThan11 = true; }

            /***
             * Calendar Default parameters
             * */
            ShouldScrollToCurrentTime = true;

            // SetStartAndEndOfTimeZone reads NumberOfDays, so the span has to be set before the
            // range is computed.
            NumberOfDays = 3;
            StartOfTimeZone = DateTime.Now;
            SetStartAndEndOfTimeZone(DateTime.Now);

            // The fetch starts here without being awaited; the drawing methods await this task
            // before they use the occurrences.
            OccurrencesObtained = GetOccurrencesAsync();
            ThisTimeZonesOccurrences = new List<OccurrenceItem>();

            Environment = new Environment();

            CalendarLineViews = new List<View>();
            CalendarDatesAndLayouts = new List<DatesAndLayouts>();

            HasOptionsMenu = true;

            AllDayLineLayouts = new List<View>();
            AllAllDayEvents = new List<DeviceCalendarEvent>();

            UpDateTitle();

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            #region View Instantiaton

            CalendarLayoutView = inflater.Inflate(Resource.Layout.EventCalendar, container, false);
            CalendarWeekDateRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.CalendarWeekDateRelativeLayout);
            ParentRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.ParentRelativeLayout);
            MainDateTextView = CalendarLayoutView.FindViewById<TextView>(Resource.Id.MainDateTextView);
            MainDateTextView.Click += (sender, e) => GoToSpecificDate();

            InfoBoxLayerRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.InfoBoxLayerRelativeLayout);
            InfoBoxLayerRelativeLayout.Touch += (sender, e) => InfoBoxLayerTouched(e.Event);
            
            CalendarDaysOfWeekRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.CalendarDaysOfWeekRelativeLayout);
            CalendarHoursRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.CalendarHoursRelativeLayout);
            // Raised above its siblings so the hour labels stay on top of the grid.
            CalendarHoursRelativeLayout.BringToFront();

            CalendarAllDayRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.CalendarAllDayRelativeLayout);

            CalendarGridRelativeLayout = CalendarLayoutView.FindViewById<RelativeLayout>(Resource.Id.CalendarGridRelativeLayout);

            AddViewPager();

            // The fragment itself is the listener, so the detector reports to OnDown, OnScroll and
            // OnFling below.
            CalGestureDetector = new GestureDetector(this);

            CalendarScrollView = CalendarLayoutView.FindViewById<ScrollView>(Resource.Id.CalendarScrollView);
            DisableTouchEvents = false;
            // Each touch goes to the detector first and then to OnTouchUpListener, which acts only
            // on the up action. Between them they tell a tap, a long press, a scroll and a swipe
            // apart.
            CalendarScrollView.Touch += (sender, e) =>
            {
                if(DisableTouchEvents) { return; }
                IsAllDayTouchEvent = false;
                CalGestureDetector.OnTouchEvent(e.Event); //<<==== invokes other OnTouch Events
                OnTouchUpListener(e.Event);
            };

            #endregion

            #region Method calls

            // Cell sizes must exist before any view is built, because date columns, lines and
            // event views are all sized from them.
            SetCalendarParameters();
            SetDurationViews(CalendarLayoutView);
            SetDatesColumnView(CalendarLayoutView);
            SetDateDirectionArrows(CalendarLayoutView);
            SetAllDayLayout(CalendarLayoutView);
            AddCalendarLinesAndHours();

            // The instruction overlay is shown only when dates can be added.
            if(CanAddDates) { OpenInstructions(); }

            #endregion

            IsSwipeAnimated = false;
            // First population of the grid. If the occurrences are still loading, the methods that
            // await them finish after this returns.
            RefreshDates();

            return CalendarLayoutView;
        }

        public override void OnResume()
        {
            base.OnResume();
            UpDateTitle();

            var loggedInActivity = Activity as LoggedInActivity;
            if(loggedInActivity == null) { return; }
            // In read-only mode the host activity's tabs are restored when the action bar is not
            // already in tab mode.
            if(!CanAddDates)
            {
                if(SherlockActivity.SupportActionBar.NavigationMode != (int)ActionBarNavigationMode.Tabs) { loggedInActivity.ShowTabs(); }
            }

            //if it has been changed set occurrences again
            if(DeviceManager.Instance.RefreshEventList)
            {
                // A fresh task replaces the finished one, so the refresh below awaits new data.
                OccurrencesObtained = null;
                OccurrencesObtained = GetOccurrencesAsync();
                RefreshDates();
            }
        }

        #endregion

        #region Splendid Setters

        private void SetDurationViews(View view)
        {
            DurationLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.DurationLinearLayout);

            if(CanAddDates)
            {
                Duration30mTextView = view.FindViewById<TextView>(Resource.Id.Duration30mTextView);
                // The label is the number plus the lower-cased first letter of the translated unit
                // word; the other labels below follow the same pattern.
                Duration30mTextView.Text = string.Format("30{0}", LanguageHelper.GetTranslation(Activity, Resource.String.MinutesIndicator)[0].ToString().ToLower());

                Duration1hTextView = view.FindViewById<TextView>(Resource.Id.Duration1hTextView);
                Duration1hTextView.Text = string.Format("1{0}", LanguageHelper.GetTranslation(Activity, Resource.String.HoursIndicator)[0].ToString().ToLower());

                Duration1HalfTextView = view.FindViewById<TextView>(Resource.Id.Duration1HalfTextView);
                Duration1HalfTextView.Text = string.Format("1.5{0}", LanguageHelper.GetTranslation(Activity, Resource.String.HoursIndicator)[0].ToString().ToLower());

                Duration2hTextView = view.FindViewById<TextView>(Resource.Id.Duration2hTextView);
                Duration2hTextView.Text = string.Format("2{0}", LanguageHelper.GetTranslation(Activity, Resource.String.HoursIndicator)[0].ToString().ToLower());

                DurationDayTextView = view.FindViewById<TextView>(Resource.Id.DurationDayTextView);
                DurationDayTextView.Text = LanguageHelper.GetTranslation(Activity, Resource.String.Day).ToLower();

                DurationOtherTextView = view.FindViewById<TextView>(Resource.Id.DurationOtherTextView);
                DurationOtherTextView.Text = LanguageHelper.GetTranslation(Activity, Resource.String.Other).ToLower();

                // One hour is the default duration whenever the bar is shown.
                SetSelectedDuration(Duration1hTextView, 60);

                Duration30mTextView.Click += (sender, e) => SetSelectedDuration(Duration30mTextView, 30);
                Duration1hTextView.Click += (sender, e) => SetSelectedDuration(Duration1hTextView, 60);
                Duration1HalfTextView.Click += (sender, e) => SetSelectedDuration(Duration1HalfTextView, 90);
                Duration2hTextView.Click += (sender, e) => SetSelectedDuration(Duration2hTextView, 120);
                // The day option stores 2, which OnCalendarTapped reads as "add an all-day date"
                // rather than as a length.
                DurationDayTextView.Click += (sender, e) => SetSelectedDuration(DurationDayTextView, 2);
                // Opens the add-date form, starting at the next whole hour from now when the form
                // is first created.
                DurationOtherTextView.Click += (sender, e) => LoadOtherDateFragment(new EventDate { StartDateTime = DateTime.Now });
            }
            else
            {
                // In read-only mode the bar is hidden and the duration text views stay null.
                DurationLinearLayout.Visibility = ViewStates.Gone;
            }
        }

        private void SetSelectedDuration(TextView textView, int durationInMinutes)
        {
            // Resets all six options to a white background with black text and then highlights the
            // chosen one, so the last call decides DurationSelectedInMinutes.
            Duration30mTextView.SetBackgroundColor(Resources.GetColor(Resource.Color.appWhite));
            Duration1hTextView.SetBackgroundColor(Resources.GetColor(Resource.Color.appWhite));
            Duration1HalfTextView.SetBackgroundColor(Resources.GetColor(Resource.Color.appWhite));
            Duration2hTextView.SetBackgroundColor(Resources.GetColor(Resource.Color.appWhite));
            DurationDayTextView.SetBackgroundColor(Resources.GetColor(Resource.Color.appWhite));
            DurationOtherTextView.SetBackgroundColor(Resources.GetColor(Resource.Color.appWhite));

            Duration30mTextView.SetTextColor(Resources.GetColor(Resource.Color.appBlack));
            Duration1hTextView.SetTextColor(Resources.GetColor(Resource.Color.appBlack));
            Duration1HalfTextView.SetTextColor(Resources.GetColor(Resource.Color.appBlack));
            Duration2hTextView.SetTextColor(Resources.GetColor(Resource.Color.appBlack));
            DurationDayTextView.SetTextColor(Resources.GetColor(Resource.Color.appBlack));
            DurationOtherTextView.SetTextColor(Resources.GetColor(Resource.Color.appBlack));

            textView.SetBackgroundResource(Resource.Drawable.rounded_calendar_time_back_selected);
            textView.SetTextColor(Resources.GetColor(Resource.Color.appWhite));
            DurationSelectedInMinutes = durationInMinutes;
        }

        private void SetDatesColumnView(View view)
        {
            // On a rebuild, every child of the header container is removed, border lines included,
            // before the new columns are made.
            if(DatesRelativeLayouts != null)
            {
                ((RelativeLayout)DatesRelativeLayouts.FirstOrDefault().Parent).RemoveAllViews();
            }

            DatesRelativeLayouts = new List<RelativeLayout>();
            DayNumberOfMonthTextViews = new List<TextView>();
            DaysOfWeekTextViews = new List<TextView>();

            DatesRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.DatesRelativeLayout);
            for(int i = 0; i < NumberOfDays; i++)
            {
                // GetDateLayout runs before the border line in each pass because it sets
                // DatesLayoutHeight, which the line's height uses.
                DatesRelativeLayouts.Add(GetDateLayout(i));

                var verticalLayout = GetVerticalBorderLine(DatesLayoutHeight, CellWidth * i + HourColumnWidth);
                DatesRelativeLayout.AddView(verticalLayout);

            }

            // Column views are added after all border lines, so they draw above them.
            DatesRelativeLayouts.ForEach(x => DatesRelativeLayout.AddView(x));

            var horizontalBorderLine = GetHorizontalBorderLine(DatesLayoutHeight - 1);
            DatesRelativeLayout.AddView(horizontalBorderLine);
        }

        private RelativeLayout GetDateLayout(int xPos)
        {
            int dayOfWeekTextSize = 30;
            // Builds one header cell for column xPos: the day number on top and the weekday below,
            // both kept in lists that SetDaysOfWeekText later fills by index. At density 3, with
            // CellWidth 320 and HourColumnWidth 120, column 2 gets a left margin of 2*320+120+15 =
            // 775.
            DatesLayoutHeight = GetDensity(60);

            if(NumberOfDays == 7)
            {
                dayOfWeekTextSize = 40;
                DatesLayoutHeight = GetDensity(60);
            }

            int padding = GetDensity(5);

            var dateRelativeLayout = new RelativeLayout(Activity);
            var dleftMargin = xPos * CellWidth + HourColumnWidth + padding;
            var dlayoutParams = new RelativeLayout.LayoutParams(CellWidth, DatesLayoutHeight);
            dlayoutParams.SetMargins(dleftMargin, 0, 0, 0);
            dateRelativeLayout.LayoutParameters = dlayoutParams;

            var dayOfMonthTextView = new TextView(Activity);
            RelativeLayout.LayoutParams dayLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            dayLayoutParams.SetMargins(0, GetDensity(3), 0, 0);
            dayOfMonthTextView.LayoutParameters = dayLayoutParams;
            dayOfMonthTextView.SetTextSize(ComplexUnitType.Dip, dayOfWeekTextSize);
            DayNumberOfMonthTextViews.Add(dayOfMonthTextView);
            dateRelativeLayout.AddView(dayOfMonthTextView);

            var dayOfWeekTextView = new TextView(Activity);
            RelativeLayout.LayoutParams weekLayoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            // The weekday label sits 15 dp above the bottom of the header.
            int weekDayTopMargin = DatesLayoutHeight - GetDensity(15);
            weekLayoutParams.SetMargins(0, weekDayTopMargin, 0, GetDensity(3));
            dayOfWeekTextView.LayoutParameters = weekLayoutParams;
            dayOfWeekTextView.SetTextSize(ComplexUnitType.Dip, 9);
            DaysOfWeekTextViews.Add(dayOfWeekTextView);
            dateRelativeLayout.AddView(dayOfWeekTextView);

            return dateRelativeLayout;
        }

        private void SetDaysOfWeekText()
        {
            // The header text depends on the range: a week number for seven days, otherwise the
            // month name, or two month names when the range runs into the next month.
            if(NumberOfDays == 7)
            {
                var weekNumber = GetWeekNumber(StartOfTimeZone);
                MainDateTextView.Text = string.Format("Week {0}, {1}", weekNumber, StartOfTimeZone.ToString("MMMM yyyy"));
            }
            else
            {
                if(StartOfTimeZone.Month != EndOfTimeZone.Month)
                {
                    MainDateTextView.Text = string.Format("{0} - {1}", StartOfTimeZone.ToString("MMMM"), EndOfTimeZone.ToString("MMMM yyyy"));
                }
                else
                {
                    MainDateTextView.Text = string.Format(StartOfTimeZone.ToString("MMMM yyyy"));
                }
            }

            // Labels are looked up by column index, so the lists built by GetDateLayout must hold
            // at least NumberOfDays entries.
            for(int i = 0; i < NumberOfDays; i++)
            {
                var nDate = StartOfTimeZone.AddDays(i);

                var dayOfWeekTextView = DaysOfWeekTextViews.ElementAt(i);
                dayOfWeekTextView.Text = nDate.ToString("ddd").ToUpper();

                var dayOfMonthTextView = DayNumberOfMonthTextViews.ElementAt(i);
                dayOfMonthTextView.Text = nDate.Day.ToString();

                // Weekends get the darker grey. Today's labels are recoloured after this, so
                // today's colour wins on a weekend too.
                if(nDate.Date.DayOfWeek == DayOfWeek.Saturday || nDate.Date.DayOfWeek == DayOfWeek.Sunday)
                {
                    dayOfWeekTextView.SetTextColor(Resources.GetColor(Resource.Color.appGrayDark));
                    dayOfMonthTextView.SetTextColor(Resources.GetColor(Resource.Color.appGrayDark));
                }
                else
                {
                    dayOfWeekTextView.SetTextColor(Resources.GetColor(Resource.Color.appGrayLight));
                    dayOfMonthTextView.SetTextColor(Resources.GetColor(Resource.Color.appGrayLight));
                }
                if(nDate.Date == DateTime.Now.Date)
                {
                    // Kept so AnimateTodaysDate can animate today's weekday label.
                    TodaysDateTextView = dayOfWeekTextView;

                    var todayColor = new Android.Graphics.Color(19, 131, 203, 255);
                    TodaysDateTextView.SetTextColor(todayColor);
                    dayOfMonthTextView.SetTextColor(todayColor);
                }
            }
        }

        #endregion

        #region Splendig Calendar Constructing

        /// <summary>
        /// Add Calendar lines and hour text
        /// </summary>
        private void AddCalendarLinesAndHours(bool refreshLines = false)
        {
            // A refresh removes only the line views tracked in CalendarLineViews, so event views
            // in the grid are left alone; it also clears every hour label.
            if(refreshLines)
            {
                CalendarLineViews.ForEach(x => CalendarGridRelativeLayout.RemoveView(x));
                CalendarHoursRelativeLayout.RemoveAllViews();
            }

            /**
                 * Add hour indicator +  times
                 * */
            for(int i = 1; i < 24; i++)
            {
                // Labels cover hours 1 to 23, and midnight gets none. Each is raised 8 dp so the
                // text straddles its hour line: with CellHeight 180 at density 3, hour 9 sits at
                // 1620-24 = 1596.
                TextView hourView = new TextView(Activity);
                RelativeLayout.LayoutParams params1 = new RelativeLayout.LayoutParams(HourColumnWidth, ViewGroup.LayoutParams.WrapContent);
                var topMargin = (CellHeight * i) - GetDensity(8);
                params1.SetMargins(0, topMargin, 0, 0);
                hourView.LayoutParameters = params1;
                hourView.SetTextColor(Resources.GetColor(Resource.Color.appGrayLight));
                hourView.Gravity = GravityFlags.CenterHorizontal;
                string text = "";
                // Single-digit hours get a leading zero, giving 09:00 rather than 9:00.
                if(i < 10)
                {
                    text = string.Format("0{0}:00", i);
                }
                else
                {
                    text = string.Format("{0}:00", i);
                }

                hourView.Text = text;
                hourView.SetTextSize(ComplexUnitType.Dip, 10f);
                CalendarHoursRelativeLayout.AddView(hourView);
            }

            //Add vertical border line to column indicator
            var verticalBorderLine = GetVerticalBorderLine(WholeCalendarHeight, HourColumnWidth - 1);
            // The border is created but hidden.
            verticalBorderLine.Visibility = ViewStates.Invisible;
            CalendarHoursRelativeLayout.AddView(verticalBorderLine);


            /**
             * Add calender horizontal lines
             * */
            for(int i = 1; i < 24; i++)
            {
                var params1 = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
                // One line at each hour boundary, 1 px high, across the full grid width.
                var topMargin = CellHeight * i;

                View line1 = new View(Activity);
                line1.LayoutParameters = params1;
                line1.SetBackgroundResource(Resource.Color.gridLayoutColor);
                params1.SetMargins(0, topMargin, 0, 0);
                CalendarGridRelativeLayout.AddView(line1);
                CalendarLineViews.Add(line1);
            }

            /**
             * Add calendar vertical lines
             * */
            for(int i = 0; i <= NumberOfDays; i++)
            {
                // NumberOfDays+1 lines, so both outer edges of the columns get a border.
                var leftMargin = CellWidth * i;
                View line = new View(Activity);
                RelativeLayout.LayoutParams line1params = new RelativeLayout.LayoutParams(1, WholeCalendarHeight);
                line1params.SetMargins(leftMargin, 0, 0, 0);
                line.LayoutParameters = line1params;
                line.SetBackgroundResource(Resource.Color.gridLayoutColor);
                CalendarGridRelativeLayout.AddView(line);
                CalendarLineViews.Add(line);
            }

            if(NumberOfDays == 3) // add half hour lines
            {
                for(int i = 1; i <= 24; i++)
                {
                    // Dashed half-hour lines appear only in the three-day view. CellHeight/2 uses
                    // integer division, so with CellHeight 180 the first dashed line is at 90.
                    double topMargin = (double)(CellHeight * i) - CellHeight / 2;
                    ImageView line1 = new ImageView(Activity);
                    RelativeLayout.LayoutParams line1params = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
                    line1params.SetMargins(0, (int)topMargin, 0, 0);
                    line1.LayoutParameters = line1params;
                    line1.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.dashed_line));
                    CalendarGridRelativeLayout.AddView(line1);
                    CalendarLineViews.Add(line1);
                }
            }
        }

        private View GetHorizontalBorderLine(int yPos = 0)
        {
            // Makes a 1 px line across the full width at the given top offset.
            View line1 = new View(Activity);
            RelativeLayout.LayoutParams line1params = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, 1);
            line1params.SetMargins(0, yPos, 0, 0);
            line1.LayoutParameters = line1params;
            line1.SetBackgroundResource(Resource.Color.gridLayoutColor);
            return line1;
        }

        private View GetVerticalBorderLine(int height, int xPos)
        {
            // Makes a 1 px wide line of the given height at the given left offset.
            View line = new View(Activity);
            RelativeLayout.LayoutParams line1params = new RelativeLayout.LayoutParams(1, height);
            line1params.SetMargins(xPos, 0, 0, 0);
            line.LayoutParameters = line1params;
            line.SetBackgroundResource(Resource.Color.gridLayoutColor);
            return line;
        }

        private void SetDateDirectionArrows(View view)
        {
            ImageView leftArrowImageButton = view.FindViewById<ImageView>(Resource.Id.LeftArrowImageButton);
            // The arrows move the range by one span, which is NumberOfDays and not necessarily a
            // week.
            leftArrowImageButton.Click += (sender, e) => PreviousWeek();

            ImageView rightArrowImageButton = view.FindViewById<ImageView>(Resource.Id.RightArrowImageButton);
            rightArrowImageButton.Click += (sender, e) => NextWeek();
        }

        private void SetCalendarParameters()
        {
            // Converts dp sizes to pixels for the current screen. At density 3 on a screen 1080 px
            // wide: CellHeight 60 dp = 180, HourColumnWidth = 120, and CellWidth = (1080-120)/3 =
            // 320.
            if(NumberOfDays == 3)
            {
                CellHeight = GetDensity(60); //60 dp
            }
            else
            {
                CellHeight = GetDensity(45);
            }

            HourColumnWidth = GetDensity(40);
            AllDayRowHeight = GetDensity(20);
            CellStartXPos = HourColumnWidth;

            // Height of the whole day, used for the vertical lines: 24*180 = 4320 px in the
            // example above.
            WholeCalendarHeight = 24 * CellHeight;

            MaxAllDayRowCount = 10;

            // Integer division already truncates; Convert.ToInt16 then narrows the result to 16
            // bits.
            CellWidth = Convert.ToInt16((GetWidth() - HourColumnWidth) / NumberOfDays);
        }

        #endregion

        #region Dates and Layouts

        private void AddZenririaEventDetailDates()
        {
            // Turns the edited event's dates that fall in the range into drawable events; new
            // entries are built on every refresh.
            if(EventDetail is null || EventDetail.Dates is null || EventDetail.Dates.Count == 0) { return; }

            var eventDates = EventDetail.Dates.Where(x => IsEventInTimeZone(x)).ToList();
            if(eventDates is null || eventDates.Count == 0) { return; }

            eventDates.ForEach(x =>
            {
                DeviceCalendarEvent calendarEvent = DeviceCalendarEvent.CreateNewDeviceCalendarEvent(x, EventDetail, Activity);

                var value = new DatesAndLayouts
                {
                    EventDate = x,
                    DeviceCalendarEvent = calendarEvent
                };

                // Relies on DatesAndLayouts equality to skip an entry that is already registered.
                if(!CalendarDatesAndLayouts.Contains(value))
                {
                    CalendarDatesAndLayouts.Add(value);
                    // Splitting happens after the entry is registered, because
                    // CreateLongerThanOneDayEvents looks its entry up in the registry.
                    if(DeviceCalendarEvent.GetIsEventLongerThanOneDay(calendarEvent))
                    {
                        calendarEvent.IsLongerThanOneDay = true;
                        CreateLongerThanOneDayEvents(calendarEvent);
                    }
                }

            });
        }

        private async void AddZenririaOccurrenceDates()
        {
            // This method is async void, so the caller does not wait for it. When the occurrence
            // task has already finished, the await continues at once and the whole method runs
            // inside RefreshDates; otherwise it resumes later.
            await Task.WhenAll(OccurrencesObtained);
            {
                if(Occurrences is null || Occurrences.Items is null || Occurrences.Items.Count == 0) { return; }

                // Keeps the occurrences that overlap the range in a field that AddDeviceEventDates
                // also reads.
                ThisTimeZonesOccurrences = Occurrences.Items.Where(x => IsEventInTimeZone(x)).ToList();
                if(CanAddDates && EventDetail.Dates.Count > 0)
                {
                    // While an event that already has dates is being edited, occurrences with the
                    // edited event's organizer key are dropped here; AddZenririaEventDetailDates
                    // draws the dates of EventDetail separately.
                    ThisTimeZonesOccurrences.Where(x => EventDetail.Organizer.OrganizerKey == x.OrganizerKey).ToList().ForEach(x => ThisTimeZonesOccurrences.Remove(x));
                }

                foreach(var item in ThisTimeZonesOccurrences)
                {
                    // Builds an EventDate from the occurrence, with StartDay carrying its all-day
                    // flag.
                    EventDate eventDate = new EventDate
                    {
                        StartDateTime = item.StartDateTime,
                        EndDateTime = item.EndDateTime,
                        StartDay = item.IsAllDay
                    };

                    // Occurrences get the application's background and colour, whatever calendar
                    // they come from.
                    DeviceCalendarEvent calendarEvent = new DeviceCalendarEvent(DeviceDateId.occurrence, item.Title, item.StartDateTime, item.EndDateTime, GetApplicationOccurrenceBackground(), 0, item.IsAllDay);
                    calendarEvent.Color = DeviceCalendarEvent.GetZenririaBackgroundColor(Activity);

                    var value = new DatesAndLayouts
                    {
                        EventDate = eventDate,
                        DeviceCalendarEvent = calendarEvent,
                        OccurrenceItem = item
                    };

                    if(!CalendarDatesAndLayouts.Contains(value))
                    {

                        CalendarDatesAndLayouts.Add(value);
                        if(DeviceCalendarEvent.GetIsEventLongerThanOneDay(calendarEvent))
                        {
                            calendarEvent.IsLongerThanOneDay = true;
                            CreateLongerThanOneDayEvents(calendarEvent);
                        }
                    }
                }
            }
        }

        private async void AddDeviceEventDates()
        {
            // Awaits the same task. When that task has already completed,
            // AddZenririaOccurrenceDates has run to its end before this point, so
            // ThisTimeZonesOccurrences is filled.
            await Task.WhenAll(OccurrencesObtained);

            // Reads the device calendar for the visible range.
            DeviceCalendarEvent mEvent = new DeviceCalendarEvent(StartOfTimeZone, EndOfTimeZone);
            DeviceCalendarEvents = DeviceCalendarEvent.GetDeviceCalendarEvents(mEvent.StartDate, mEvent.EndDate, Activity.BaseContext);

            if(DeviceCalendarEvents is null || DeviceCalendarEvents.Count == 0) { return; }

            if(ThisTimeZonesOccurrences != null && ThisTimeZonesOccurrences.Count > 0)
            {
                // A device event with the same start as an occurrence, whose title contains the
                // occurrence's title, counts as that occurrence and is removed so it is not drawn
                // twice.
                DeviceCalendarEvents.Where(x => ThisTimeZonesOccurrences.Any(y => x.StartDate == y.StartDateTime && x.Title.Contains(y.Title)))
                    .ToList().ForEach(x => DeviceCalendarEvents.Remove(x));
            }
            // For each value that occurs more than once, List.Remove drops only its first
            // instance, so three equal events leave two.
            DeviceCalendarEvents
                .GroupBy(x => x).Where(g => g.Count() > 1).Select(g => g.Key).ToList()
                .ForEach(x => DeviceCalendarEvents.Remove(x));

            foreach(var item in DeviceCalendarEvents)
            {
                var value = new DatesAndLayouts
                {
                    DeviceCalendarEvent = item
                };

                if(!CalendarDatesAndLayouts.Contains(value))
                {
                    // A new entry holding the same event is registered in place of the one just
                    // tested.
                    CalendarDatesAndLayouts.Add(new DatesAndLayouts
                    {
                        DeviceCalendarEvent = item
                    });
                    // CreateLongerThanOneDayEvents marks the event as longer than a day itself.
                    if(DeviceCalendarEvent.GetIsEventLongerThanOneDay(item)) { CreateLongerThanOneDayEvents(item); }
                }
            }
        }

        private void AddNewDayDate(float xPos, float yPos)
        {
            // Creates a timed date from a tap: the tapped column and half hour give the start, the
            // selected duration gives the end, and a Yes response is preset. With CellWidth 320,
            // HourColumnWidth 120 and CellHeight 180, a tap at x 500, y 400 gives column 1 at
            // 02:00, and with 60 minutes selected the date ends at 03:00.
            var eventDate = new EventDate();
            eventDate.StartDateTime = GetDateFromTouch(xPos, yPos, false);
            eventDate.EndDateTime = eventDate.StartDateTime.AddMinutes(DurationSelectedInMinutes);
            eventDate.StartDay = false;
            eventDate.Text = "";
            eventDate.Responses = new List<Response>();
            eventDate.Responses.Add(new Response { Score = (int)Constants.Scores.Yes });

            // A duplicate flashes the existing date instead of adding another.
            if(HasDateBeenAdded(eventDate)) { return; }

            EventDetail.Dates.Add(eventDate);
            RefreshDates();
        }

        private void AddNewAllDayEvent(float xPos)
        {
            // Adds an all-day date on the tapped column's day. No end time is set, so
            // HasDateBeenAdded compares by calendar day.
            var eventDate = new EventDate();

            eventDate.StartDateTime = StartOfTimeZone.AddDays(GetDayOfWeekFromTouch(xPos));
            eventDate.StartDay = true;
            eventDate.Responses = new List<Response>();
            eventDate.Responses.Add(new Response { Score = (int)Constants.Scores.Yes });

            if(HasDateBeenAdded(eventDate)) { return; }

            EventDetail.Dates.Add(eventDate);
            RefreshDates();
        }

        private async void AddAllEventsToCalendar()
        {
            await Task.WhenAll(OccurrencesObtained);
            
            if(CalendarDatesAndLayouts != null || CalendarDatesAndLayouts.Count > 0)
            {
                // Flattens the registry into drawable items. A split entry contributes its pieces
                // in place of the whole event, and every piece or event goes either to the timed
                // list or, when it is whole-day, to AllAllDayEvents through AddEventToAllDayList.
                var dayEventsToAdd = new List<DeviceCalendarEvent>();

                CalendarDatesAndLayouts.ForEach(x =>
                {
                    if(x.LongerThanOneDayDates != null && x.LongerThanOneDayDates.Count > 0)
                    {
                        x.LongerThanOneDayDates.ForEach(dt =>
                        {
                            if(!dt.IsWholeDayEvent)
                            {
                                if(!dayEventsToAdd.Contains(dt)) { dayEventsToAdd.Add(dt); }
                            }
                            else
                            {
                                AddEventToAllDayList(dt);
                            }
                        });
                    }
                    else
                    {
                        if(x.DeviceCalendarEvent.IsWholeDayEvent)
                        {
                            AddEventToAllDayList(x.DeviceCalendarEvent);
                        }
                        else
                        {
                            if(!dayEventsToAdd.Contains(x.DeviceCalendarEvent)) { dayEventsToAdd.Add(x.DeviceCalendarEvent); }
                        }
                    }
                });

                dayEventsToAdd.RemoveAll(x => !IsEventInTimeZone(x));

                // Timed items are grouped by weekday and each group is handed to
                // DeviceCalendarEvent.SortCalendarEvents; in a range of at most seven consecutive
                // days each weekday is a single day.
                dayEventsToAdd
                .Where(x => !x.IsWholeDayEvent).GroupBy(x => x.StartDate.DayOfWeek)
                .Select(grp => grp.ToList()).ToList()
                .ForEach(x => DeviceCalendarEvent.SortCalendarEvents(x));

                // All-day rows and spans must be assigned before the all-day views are built from
                // them.
                SortAllDayEvents();

                dayEventsToAdd.ForEach(x => AddDayEventToCalendar(x));

                AllAllDayEvents.ForEach(x => AddAllDayEventToCalendar(x));
            }

            // Scrolls to the current hour once per fragment, posted so it runs after layout: at
            // 14:xx with CellHeight 180 the view scrolls to 2520.
            if(ShouldScrollToCurrentTime) { CalendarScrollView.Post(new Runnable(() => { CalendarScrollView.SmoothScrollTo(0, CellHeight * DateTime.Now.Hour); ShouldScrollToCurrentTime = false; })); }
        }

        private void AddDayEventToCalendar(DeviceCalendarEvent date)
        {
            // Draws one timed item in the grid and links the view to its entry, so clearing,
            // hit-testing and deleting can find it later.
            if(!IsEventInTimeZone(date)) { return; }

            var eventDateLayout = GetDayRelativeLayout(date);
            eventDateLayout.AddView(DeviceCalendarEvent.GetEventTextView(date, Activity));

            CalendarGridRelativeLayout.AddView(eventDateLayout);
            LinkLayoutWithDate(date, eventDateLayout);
        }

        private void AddAllDayEventToCalendar(DeviceCalendarEvent date)
        {
            // Skips everything while the instruction overlay is shown and skips pieces that
            // SortAllDayEvents hid. The row count and the strip's lines are rebuilt before each
            // bar is added.
            if(IsShowingInstructions) { return; }

            if(!date.IsVisible) { return; }
            if(!IsEventInTimeZone(date)) { return; }

            var eventDateLayout = GetAllDayRelativeLayout(date);
            eventDateLayout.AddView(DeviceCalendarEvent.GetEventTextView(date, Activity));

            LinkLayoutWithDate(date, eventDateLayout);
            SetAllDayRowCount();
            AllDayGridRelativeLayout.AddView(eventDateLayout);
        }

        private RelativeLayout GetDayRelativeLayout(DeviceCalendarEvent deviceCalendarEvent)
        {
            // Positions a timed item: x from its day and sub-column, y from its start time, height
            // from its duration and width split by RowGravity, all inset by a 2 px margin. With
            // CellHeight 180 and CellWidth 320, an item from 09:30 to 10:30 gets top 1712, height
            // 180-4 = 176 and width 316.
            int eventMargin = 2;
            int leftMargin = GetXPositionFromDate(deviceCalendarEvent, deviceCalendarEvent.TotalColumnsCount > 0) + eventMargin;
            int topMargin = GetYPostionFromDate(deviceCalendarEvent.StartDate) + eventMargin;
            // Uses the time of day only, so the item must start and end on the same day; longer
            // items reach this point as per-day pieces.
            var totalMinutes = (deviceCalendarEvent.EndDate.TimeOfDay - deviceCalendarEvent.StartDate.TimeOfDay).TotalMinutes;
            short height = Convert.ToInt16((decimal)totalMinutes * ((decimal)CellHeight / 60) - (2 * eventMargin));
            int width = CellWidth;
            if(deviceCalendarEvent.RowGravity > 0) { width = CellWidth / deviceCalendarEvent.RowGravity; }

            width -= (2 * eventMargin);

            var eventDateLayout = new RelativeLayout(Activity);
            var layoutParams = new RelativeLayout.LayoutParams(width, height);
            layoutParams.SetMargins(leftMargin, topMargin, 0, 0);
            eventDateLayout.LayoutParameters = layoutParams;

            DeviceCalendarEvent.SetDeviceEventBackGround(deviceCalendarEvent, eventDateLayout);

            return eventDateLayout;
        }

        private void CreateLongerThanOneDayEvents(DeviceCalendarEvent deviceEvent)
        {
            // Splits a multi-day item into pieces stored on its registry entry. The first piece
            // runs from the start to 23:59:59 on the first day. The last runs from midnight of the
            // end day to the end; for a whole-day item it starts at the end date. A whole-day
            // piece is added for each day in between, and pieces outside the range are not kept.
            if(!CalendarDatesAndLayouts.Any(x => x.DeviceCalendarEvent == deviceEvent)) { return; }
            // An item that ends before it starts is left unsplit.
            if(deviceEvent.StartDate > deviceEvent.EndDate) { return; }

            deviceEvent.IsLongerThanOneDay = true;

            var orignalDates = CalendarDatesAndLayouts.FirstOrDefault(x => x.DeviceCalendarEvent == deviceEvent);

            var firstCopy = deviceEvent.Copy();
            firstCopy.EndDate = new DateTime(firstCopy.StartDate.Year, firstCopy.StartDate.Month, firstCopy.StartDate.Day, 23, 59, 59);
            if(IsEventInTimeZone(firstCopy)) { orignalDates.LongerThanOneDayDates.Add(firstCopy); }

            var secondCopy = deviceEvent.Copy();
            if(!secondCopy.IsWholeDayEvent) { secondCopy.StartDate = new DateTime(secondCopy.EndDate.Year, secondCopy.EndDate.Month, secondCopy.EndDate.Day, 0, 0, 0); }
            else { secondCopy.StartDate = secondCopy.EndDate; }

            if(IsEventInTimeZone(secondCopy)) { orignalDates.LongerThanOneDayDates.Add(secondCopy); }

            // For a start of Mon 22:00 and an end of Wed 02:00: the first piece is Mon 22:00 to
            // 23:59:59 and the last starts Wed 00:00. daysBetween = round(1.00001) = 1, so there
            // is one middle piece.
            var daysBetween = (int)System.Math.Round((secondCopy.StartDate - firstCopy.EndDate).TotalDays);
            if(daysBetween > 0)
            {
                for(int i = 1; i <= daysBetween; i++)
                {
                    var copyEvent = deviceEvent.Copy();
                    // A middle piece keeps the original time of day: in the example above it
                    // starts Tue 22:00 and ends one second before Wed 22:00. Marking it whole-day
                    // sends it to the all-day strip.
                    copyEvent.StartDate = copyEvent.StartDate.AddDays(i);

                    // Only the start of a middle piece is checked against the range.
                    if(IsEventInTimeZone(copyEvent.StartDate))
                    {
                        copyEvent.EndDate = copyEvent.StartDate.AddDays(1).AddSeconds(-1);
                        copyEvent.IsWholeDayEvent = true;
                        orignalDates.LongerThanOneDayDates.Add(copyEvent);
                    }

                }
            }
        }

        private void LinkLayoutWithDate(DeviceCalendarEvent deviceCalendarEvent, RelativeLayout eventLayout)
        {
            // Attaches a view to the entry whose event it is, or else to the entry that owns it as
            // a split piece; a view that matches neither is not tracked.
            if(CalendarDatesAndLayouts.Any(x => x.DeviceCalendarEvent == deviceCalendarEvent))
            {
                CalendarDatesAndLayouts.FirstOrDefault(y => y.DeviceCalendarEvent == deviceCalendarEvent).Layouts.Add(eventLayout);
            }
            else if(CalendarDatesAndLayouts.Any(x => x.LongerThanOneDayDates.Any(l => l == deviceCalendarEvent)))
            {
                CalendarDatesAndLayouts.FirstOrDefault(x => x.LongerThanOneDayDates.Any(l => l == deviceCalendarEvent)).Layouts.Add(eventLayout);
            }
        }

        private RelativeLayout GetAllDayRelativeLayout(DeviceCalendarEvent deviceCalendarEvent)
        {
            // Places a bar at the item's column and assigned Row. The lead piece of a group spans
            // RowGravity columns: a three-day group with CellWidth 320 is 3*320-4 = 956 px wide.
            int eventMargin = 2;
            int leftMargin = GetXPositionFromDate(deviceCalendarEvent.StartDate) + eventMargin;
            int topMargin = (deviceCalendarEvent.Row * AllDayRowHeight) + eventMargin;
            int height = AllDayRowHeight - (2 * eventMargin);
            int width = CellWidth - (2 * eventMargin);
            if(deviceCalendarEvent.IsLatestDateInColumn) { width = (CellWidth * deviceCalendarEvent.RowGravity) - (2 * eventMargin); }

            var layout = new RelativeLayout(Activity);
            var layoutParams = new RelativeLayout.LayoutParams(width, height);
            layoutParams.SetMargins(leftMargin, topMargin, 0, 0);
            layout.LayoutParameters = layoutParams;

            DeviceCalendarEvent.SetDeviceEventBackGround(deviceCalendarEvent, layout);

            // In edit mode, a click on one of the edited event's own dates offers deletion; in
            // read-only mode, a click on an occurrence opens its details. Other bars get no click
            // handler.
            if(deviceCalendarEvent.Type == DeviceDateId.zenriria && CanAddDates) { layout.Click += (sender, e) => DeleteEventDialog(layout); }
            else if(deviceCalendarEvent.Type == DeviceDateId.occurrence && !CanAddDates) { layout.Click += (sender, e) => LoadOccurrenceDetailFragment(layout); }

            return layout;
        }

        #endregion

        #region AllDay Layout

        private void SetAllDayLayout(View view)
        {
            AllDayRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.AllDayRelativeLayout);
            // Mirrors the scroll view's handler but flags the touch as all-day, which makes OnDown
            // skip the long-press check and makes OnScroll and OnFling ignore the movement.
            AllDayRelativeLayout.Touch += (sender, e) =>
            {
                if(DisableTouchEvents) { return; }
                IsAllDayTouchEvent = true;
                CalGestureDetector.OnTouchEvent(e.Event); //<<==== invokes other OnTouch Events
                OnTouchUpListener(e.Event);
            };

            AllDayGridRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.AllDayGridRelativeLayout);
            AllDayTextRelativeLayout = view.FindViewById<RelativeLayout>(Resource.Id.AllDayTextRelativeLayout);
            AllDayTextRelativeLayout.BringToFront();
            // Hidden until SetAllDayRowCount shows it.
            ShowAllDayEvents(false);
        }

        private void SetAllDayRowCount()
        {
            // Sizes the strip to the largest number of all-day items on any one weekday, at least
            // one, counting every item in AllAllDayEvents, hidden or not. Two items on Monday and
            // three on Tuesday give three rows.
            int maxRowCount = 1;

            if(AllAllDayEvents.Count() > 0) { maxRowCount = AllAllDayEvents.GroupBy(g => g.StartDate.DayOfWeek).Max(m => m.Count()); }
            ShowAllDayEvents(true);

            AllDayRows = maxRowCount;

            AllDayTextRelativeLayout.RemoveAllViews();

            // Only the tracked line views are removed; the event bars in the strip stay.
            AllDayLineLayouts.ForEach(x => AllDayGridRelativeLayout.RemoveView(x));

            AddAllDayLines(maxRowCount);
        }

        private void AddAllDayLines(int rows)
        {
            /**
             * Add calendar vertical lines
             * */
            for(int i = 0; i <= NumberOfDays; i++)
            {
                // Draws NumberOfDays+1 column lines, each rows*AllDayRowHeight tall, then a line
                // under each row, then the "All day" label and a bottom border in the hour column.
                var leftMargin = CellWidth * i;
                View line = new View(Activity);
                RelativeLayout.LayoutParams line1params = new RelativeLayout.LayoutParams(1, rows * AllDayRowHeight);
                line.LayoutParameters = line1params;
                line.SetBackgroundResource(Resource.Color.gridLayoutColor);
                line1params.SetMargins(leftMargin, 0, 0, 0);
                AllDayGridRelativeLayout.AddView(line);
                AllDayLineLayouts.Add(line);
            }

            /**
             * Add calendar horizontal lines
             * */
            for(int i = 1; i < rows + 1; i++)
            {
                var topMargin = AllDayRowHeight * i;

                View line = new View(Activity);
                RelativeLayout.LayoutParams line1params = new RelativeLayout.LayoutParams((GetWidth() - HourColumnWidth), 1);
                line1params.SetMargins(0, topMargin, 0, 0);
                // The line under the last row is 2 px thick and spans the full screen width.
                if(i == rows) { line1params = new RelativeLayout.LayoutParams((GetWidth()), 2); line1params.SetMargins(0, topMargin, 0, 0); }
                line.LayoutParameters = line1params;
                line.SetBackgroundResource(Resource.Color.gridLayoutColor);
                AllDayGridRelativeLayout.AddView(line);
                AllDayLineLayouts.Add(line);
            }

            //Append view to text layout
            TextView allDayTextView = new TextView(Activity);
            int bottom = AllDayRowHeight * rows;
            RelativeLayout.LayoutParams params1 = new RelativeLayout.LayoutParams(HourColumnWidth, bottom);
            allDayTextView.LayoutParameters = params1;
            allDayTextView.Text = GetString(Resource.String.AllDay);
            allDayTextView.Gravity = GravityFlags.Center;
            allDayTextView.SetTextSize(ComplexUnitType.Dip, 9f);
            allDayTextView.SetTextColor(Resources.GetColor(Resource.Color.appGrayLight));

            View verticalBorderLine = new View(Activity);
            RelativeLayout.LayoutParams line1Params = new RelativeLayout.LayoutParams(HourColumnWidth, 2);
            line1Params.SetMargins(0, bottom, 0, 0);
            verticalBorderLine.LayoutParameters = line1Params;
            verticalBorderLine.SetBackgroundResource(Resource.Color.gridLayoutColor);

            AllDayTextRelativeLayout.AddView(allDayTextView);
            AllDayTextRelativeLayout.AddView(verticalBorderLine);
            allDayTextView.BringToFront();

            ShowAllDayEvents(true);
        }

        #endregion

        #region Remove and Restart

        public void RefreshDates(bool refreshEverything = false)
        {
            // Rebuilds everything drawn for the current range, in this order: labels, removal of
            // old views and the registry, registration from the occurrence, device and edited-date
            // sources, drawing, and sizing of the all-day strip. refreshEverything also recomputes
            // the cell sizes and rebuilds the lines and headers first.
            if(refreshEverything)
            {
                SetCalendarParameters();
                AddCalendarLinesAndHours(true);
                SetDatesColumnView(CalendarLayoutView);
            }

            SetDaysOfWeekText();
            RemoveAllEventViews();

            // All-day items are collected again from scratch on every refresh.
            AllAllDayEvents = new List<DeviceCalendarEvent>();
            // The first, second and fourth calls are async void and await the occurrence task.
            // While it is still running, their remaining work happens after RefreshDates returns,
            // and each drawn all-day bar then resizes the strip itself.
            AddZenririaOccurrenceDates();
            AddDeviceEventDates();
            AddZenririaEventDetailDates();
            AddAllEventsToCalendar();
            SetAllDayRowCount();

            // The title shows the dates count, so it is refreshed after every add, move or delete.
            if(CanAddDates) { UpDateTitle(); }
        }

        #endregion

        #region Time And Date Party

        private void PreviousWeek()
        {
            // Moves the range back by one span (three days in the default view) and slides the
            // grid to the right.
            IsSwipeAnimated = true;
            SwipeLeft = false;
            StartOfTimeZone = StartOfTimeZone.AddDays(-NumberOfDays);
            EndOfTimeZone = EndOfTimeZone.AddDays(-NumberOfDays);
            SwipeCalendar(false);
        }

        private void NextWeek()
        {
            // Moves the range forward by one span and slides the grid to the left.
            IsSwipeAnimated = true;
            SwipeLeft = true;
            StartOfTimeZone = StartOfTimeZone.AddDays(NumberOfDays);
            EndOfTimeZone = EndOfTimeZone.AddDays(NumberOfDays);
            SwipeCalendar(true);
        }

        private void GoToToday()
        {
            // When today is visible, only today's label is animated and the view scrolls to the
            // current hour; otherwise the grid swipes toward today.
            if(IsEventInTimeZone(DateTime.Now))
            {
                AnimateTodaysDate();
                CalendarScrollView.SmoothScrollTo(0, DateTime.Now.Hour * CellHeight);
                return;
            }

            // The direction is decided before the range moves.
            if(StartOfTimeZone > DateTime.Now) { SwipeLeft = false; }
            else { SwipeLeft = true; }
            SetStartAndEndOfTimeZone(DateTime.Now);
            CalendarScrollView.SmoothScrollTo(0, DateTime.Now.Hour * CellHeight);
            IsSwipeAnimated = true;
            SwipeCalendar(SwipeLeft);
        }

        private void GoToSpecificDate()
        {
            // Opens a date picker on the range's first day; the picker's month is zero-based,
            // hence Month - 1. The picker gets a reference back to this calendar.
            new DatePickerWithToday(Activity, 16973939, this, StartOfTimeZone.Year, StartOfTimeZone.Month - 1, StartOfTimeZone.Day)
            { EventCalendar = this }.Show();
        }

        public void MoveDate(float xPosDrag, float yPosDrag)
        {
            /*
             * A drop without a position restores the views of the dragged event
             */
            if(xPosDrag == 0 && yPosDrag == 0)
            {
                CalendarDatesAndLayouts.FirstOrDefault(x => x.DeviceCalendarEvent == SelectedEventToDrag).Layouts.ForEach(l => l.Visibility = ViewStates.Visible);
                return;
            }

            var eventLength = (SelectedEventToDrag.EndDate - SelectedEventToDrag.StartDate).TotalMinutes;
            // The drop y is taken as the middle of the dragged view, so half the event's height is
            // subtracted and the scroll offset added. For a 60-minute event with CellHeight 180, a
            // drop at y 500 with ScrollY 1000 gives 500-90+1000 = 1410, which the drag rounding
            // turns into 08:00.
            float actualYPos = yPosDrag - (float)((CellHeight / 60f) * (eventLength / 2)) + CalendarScrollView.ScrollY;
            if(actualYPos < 0) { actualYPos = 0; }

            DateTime newStart = GetDateFromTouch(xPosDrag, actualYPos, false, true);
            DateTime newEnd = newStart.AddMinutes(eventLength);

            // Dropping back on the same slot, or on a slot another edited date already uses, only
            // shows the hidden views again.
            if(newStart == SelectedEventToDrag.StartDate && newEnd == SelectedEventToDrag.EndDate)
            {
                CalendarDatesAndLayouts.FirstOrDefault(x => x.DeviceCalendarEvent == SelectedEventToDrag).Layouts.ForEach(l => l.Visibility = ViewStates.Visible);
                return;
            }

            if(HasDateBeenAdded(new EventDate { StartDateTime = newStart, EndDateTime = newEnd }))
            {
                CalendarDatesAndLayouts.FirstOrDefault(x => x.DeviceCalendarEvent == SelectedEventToDrag).Layouts.ForEach(l => l.Visibility = ViewStates.Visible);
                return;
            }

            // The EventDate is found by matching start and end and is edited in place;
            // RefreshDates then draws it at the new slot.
            var oldDate = EventDetail.Dates.FirstOrDefault(x => x.StartDateTime == SelectedEventToDrag.StartDate && x.EndDateTime == SelectedEventToDrag.EndDate);
            if(oldDate == null) { return; }

            oldDate.StartDateTime = newStart;
            oldDate.EndDateTime = newEnd;

            RefreshDates();
        }

        private void LoadOccurrenceDetailFragment(RelativeLayout layout)
        {
            // Finds the occurrence behind a tapped all-day bar.
            var item = CalendarDatesAndLayouts.FirstOrDefault(x => x.Layouts.Contains(layout)).OccurrenceItem;
            LoadOccurrenceDetailFragment(item);
        }

        private async void LoadOccurrenceDetailFragment(OccurrenceItem occurrenceItem)
        {
            // Loads the full event for an occurrence and opens a screen chosen by its status:
            // created events open the edit summary, confirmed normal events open the completed
            // view, and everything else opens the event view. A ZenririaException is shown in a
            // dialog.
            try
            {
                var eventBL = new EventBL();
                var manager = DeviceManager.Instance;

                manager.CurrentEventDetail = await eventBL.GetEvent(occurrenceItem);
                // The occurrence's keys are stored on the shared device manager alongside the
                // loaded event.
                DeviceManager.Instance.CurrentListItemEvent = new EventListItem { OrganizerKey = occurrenceItem.OrganizerKey, ParticipantKey = occurrenceItem.ParticipantKey };
                if(DeviceManager.Instance.CurrentEventDetail.Status == Core.Constants.EventStatus.Created)
                {
                    var account = await new AccountBL().GetAccount();
                    EventEditStepSummary eventEditStepSummary = new EventEditStepSummary
                    {
                        EventDetail = DeviceManager.Instance.CurrentEventDetail,
                        Account = account
                    };
                    // Static flag on the base step class, set before the summary opens.
                    EventEditStepBase.IsEditingExistingEvent = true;
                    this.LoadFragment(eventEditStepSummary, FragmentHelper.EventFragmentTag);
                }
                else if(DeviceManager.Instance.CurrentEventDetail.Status == Core.Constants.EventStatus.Confirmed
                        && DeviceManager.Instance.CurrentEventDetail.Type == Core.Constants.EventTypes.Normal)
                {
                    this.LoadFragment(new EventCompletedFragment(), FragmentHelper.EventFragmentTag);
                }
                else
                {
                    this.LoadFragment(new EventFragment(), FragmentHelper.EventFragmentTag);
                }
            }
            catch(ZenririaException de)
            {
                new MessageBoxHelper(Activity).ExceptionDialog(de);
            }
        }

        /// <summary>
        /// Cached add-date screen; it is reused unless a new date is forced.
        /// </summary>
        EventEditAddDateFragment EventEditAddDateFragment { get; set; }

        private void LoadOtherDateFragment(EventDate eventDate, bool forceNewDate = false)
        {
            // Opens the add-date form for a one-hour slot. Without forceNewDate the start moves to
            // the next whole hour (14:25 becomes 15:25 minus 25 minutes = 15:00) and a cached form
            // is reused. A long press forces a new form that starts exactly at the pressed time.
            if(!forceNewDate) { eventDate.StartDateTime = eventDate.StartDateTime.AddHours(1).AddMinutes(-eventDate.StartDateTime.TimeOfDay.Minutes); }
            DateTime endDateTime = eventDate.StartDateTime.AddHours(1);

            if(EventEditAddDateFragment == null || forceNewDate)
            {
                EventEditAddDateFragment = new EventEditAddDateFragment
                {
                    EventDetail = EventDetail,
                    StartDateTime = eventDate.StartDateTime,
                    EndDateTime = endDateTime
                };

                EventEditAddDateFragment.ForceAddEndDate = true;
                EventEditAddDateFragment.CloseFragmentWhenDateAdded = true;
                EventEditAddDateFragment.StartDateTime = eventDate.StartDateTime;
                EventEditAddDateFragment.EndDateTime = endDateTime;
            }

            this.LoadFragment(EventEditAddDateFragment, FragmentHelper.EventFragmentTag);

        }

        private void LoadEditDateFragment(EventDate eventdate)
        {
            // Opens the add-date form filled in with an existing date, with an end time required.
            var fragment = new EventEditAddDateFragment(eventdate);
            fragment.EventDetail = EventDetail;
            fragment.ForceAddEndDate = true;
            this.LoadFragment(fragment, FragmentHelper.EventFragmentTag);
        }

        private void RemoveAllEventViews()
        {
            // Detaches every tracked view from its parent and replaces the registry with an empty
            // list. Each view must still have a RelativeLayout parent.
            if(CalendarDatesAndLayouts is null || CalendarDatesAndLayouts.Count == 0) { return; }
            CalendarDatesAndLayouts.ForEach(x =>
            {
                x.Layouts.ForEach(l => ((RelativeLayout)l.Parent).RemoveView(l));
            });

            CalendarDatesAndLayouts = new List<DatesAndLayouts>();
        }

        #endregion

        #region Helpers

        private void OpenInstructions()
        {
            // Shows the add-dates instruction overlay once per device, on API 14 and above;
            // NextClick clears it and records that it was seen.
            var device = new AccountBL().GetDevice();
            if(Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.IceCreamSandwich) { return; }
            if(!device.HasSeenCalendarOnce)
            {
                // While this is true, AddAllDayEventToCalendar draws no all-day bars.
                IsShowingInstructions = true;
                CalendarAddDatesInstructionView = new CalendarAddDatesInstructionView(Activity, ParentRelativeLayout, this);
                CalendarAddDatesInstructionView.EventCalendar = this;
                CalendarAddDatesInstructionView.Show();
            }
        }

        private void SetStartAndEndOfTimeZone(DateTime dateTime)
        {
            // In the three-day view the range starts at midnight of the given day and ends two
            // days later at 23:59. Other spans start on the Monday of the given day's week and end
            // NumberOfDays-1 days later at 23:59; a Thursday has index 3 and moves back three
            // days.
            if(NumberOfDays == 3)
            {
                StartOfTimeZone = dateTime.Date;
                EndOfTimeZone = StartOfTimeZone.AddDays(2).AddHours(23).AddMinutes(59);
                return;
            }

            DateTime actualDate = new DateTime();
            int actualDatetOfWeek = GetDayOfTimeZone(dateTime);
            if(actualDatetOfWeek > 0) { actualDate = dateTime.AddDays(-actualDatetOfWeek); } else { actualDate = dateTime; }

            var start = new DateTime(actualDate.Year, actualDate.Month, actualDate.Day, 0, 0, 0);
            EndOfTimeZone = start.AddDays(NumberOfDays - 1).AddHours(23).AddMinutes(59);
            StartOfTimeZone = start;
        }

        private DateTime GetStartOfWeek(DateTime dateTime)
        {
            // Returns midnight of the Monday-based week start of a date in spans other than three
            // days; in the three-day view GetDayOfTimeZone measures from StartOfTimeZone instead.
            DateTime workDate = new DateTime();
            int actualDatetOfWeek = GetDayOfTimeZone(dateTime);
            if(actualDatetOfWeek > 0) { workDate = dateTime.AddDays(-actualDatetOfWeek); } else { workDate = dateTime; }

            return workDate.Date;
        }

        private int GetWeekNumber(DateTime date)
        {
            // Week of the year under the current culture's calendar, week rule and first day of
            // the week.
            DateTimeFormatInfo formatInfo = DateTimeFormatInfo.CurrentInfo;
            return formatInfo.Calendar.GetWeekOfYear(date, formatInfo.CalendarWeekRule, formatInfo.FirstDayOfWeek);
        }

        private int GetDayOfTimeZone(DateTime date)
        {
            // Column index of a date. In the three-day view it is the whole-day distance from
            // StartOfTimeZone, which is negative or above 2 for dates outside the range.
            if(NumberOfDays == 3) { return (int)System.Math.Round((date.Date - StartOfTimeZone.Date).TotalDays, 0); }

            // Otherwise it is a weekday index counted from Monday; Sunday gives -1 after the
            // subtraction and becomes 6.
            var day = (int)date.DayOfWeek - 1;
            if(day < 0) { return 6; }
            return day;
        }

        private DateTime GetDateFromTouch(float x, float y, bool isAllDayEvent, bool isDragged = false)
        {
            // Turns a grid position into a date: the column from x, then the hour and half hour
            // from y unless the touch is all-day. y must already include the scroll offset.
            var dayOfWeek = GetDayOfWeekFromTouch(x);
            var hour = 0;
            var min = 0;

            if(!isAllDayEvent)
            {
                hour = GetHourOfDayFromTouch(y, isDragged);
                min = GetMinuteOfHourFromTouch(y, isDragged);
            }

            var output = StartOfTimeZone.AddDays(dayOfWeek);
            output = output.AddHours(hour);
            return output.AddMinutes(min);
        }

        private DateTime GetExactDateFromTouch(float xPos, float yPos)
        {
            var day = GetDayOfWeekFromTouch(xPos);
            var hour = GetHourOfDayFromTouch(yPos);
            // Adds the grid layout's own scroll offset and counts one minute per pixel below the
            // hour line, so 30 px below the 02:00 line gives 02:30.
            var min = ((int)(yPos + CalendarGridRelativeLayout.ScrollY - (hour * CellHeight)) / 1);

            var output = StartOfTimeZone.AddDays(day);
            output = output.AddHours(hour);
            return output.AddMinutes(min);
        }

        private int GetDayOfWeekFromTouch(float xPos)
        {
            int nrOfDay = 0;
            // Returns the last column whose left edge lies left of x; x at or left of the hour
            // column gives 0. With CellWidth 320 and HourColumnWidth 120, x 500 is past 120 and
            // 440 but not 760, so the result is column 1.
            for(int i = 0; i < 7; i++)
            {
                if(xPos > (i * CellWidth + HourColumnWidth)) { nrOfDay = i; } else { break; }
            }
            return nrOfDay;
        }

        private int GetAllDayOfWeekFromTouch(float xPos)
        {
            int nrOfDay = 0;
            // Same test as GetDayOfWeekFromTouch, but it stops at NumberOfDays.
            for(int i = 0; i < NumberOfDays; i++)
            {
                if(xPos > (i * CellWidth + HourColumnWidth)) { nrOfDay = i; } else { break; }
            }
            return nrOfDay;
        }

        private int GetHourOfDayFromTouch(float yPos, bool isDragged = false)
        {
            int nrOfHour = 0;
            // Returns the hour whose line lies above y. While dragging, each threshold is raised
            // by a quarter cell, so a drop a little above an hour line already counts as that
            // hour: with CellHeight 180, y 1400 gives 8 when dragging (threshold 1395) but 7
            // otherwise (1440).
            if(isDragged) // need to be less accurate when dragging
            {
                for(int i = 0; i < 24; i++)
                {
                    if(yPos > (i * CellHeight - (CellHeight * 0.25))) { nrOfHour = i; } else { break; }
                }
                return nrOfHour;
            }

            if(!isDragged)
            {
                for(int i = 0; i < 24; i++)
                {
                    if(yPos > (i * CellHeight)) { nrOfHour = i; } else { break; }
                }
                return nrOfHour;
            }

            return nrOfHour;
        }

        private int GetMinuteOfHourFromTouch(float yPos, bool isDragged = false)
        {
            int nrOfHour = 0;
            // Snaps minutes to 0 or 30. A tap counts as :30 only past 60% of the hour cell; a drag
            // counts from a quarter cell before the half. With CellHeight 180 in hour 2 (360 to
            // 540), a tap at y 470 gives 30 (above 468) and a drag at y 440 gives 30 (above 405).
            if(isDragged) // need to be less accurate when dragging
            {
                if(yPos > (GetHourOfDayFromTouch(yPos, isDragged) * CellHeight + (CellHeight / 2) - (CellHeight * 0.25))) { nrOfHour = 30; }
                return nrOfHour;
            }

            if(!isDragged)
            {
                if(yPos > (GetHourOfDayFromTouch(yPos, isDragged) * CellHeight + (CellHeight * 0.6))) { nrOfHour = 30; }
                return nrOfHour;
            }

            return nrOfHour;
        }

        private int GetYPostionFromDate(DateTime date)
        {
            // Pixel offset of a time of day: whole hours times CellHeight plus minutes scaled to
            // the cell, ignoring seconds. With CellHeight 180, 09:30 is 1620+90 = 1710.
            decimal hourInPoints = date.TimeOfDay.Hours * CellHeight;
            decimal minsInPoints = (decimal)date.TimeOfDay.Minutes * ((decimal)CellHeight / 60);
            return Convert.ToInt16(hourInPoints + minsInPoints);
        }

        private int GetXPositionFromDate(DeviceCalendarEvent date, bool isSingleDate)
        {
            // Left offset of a timed item: its day column, shifted by its 1-based sub-column when
            // overlapping items share the day. With CellWidth 320 and three columns, Column 2
            // starts 320/3*1 = 106 px into the day.
            var nXPos = GetDayOfTimeZone(date.StartDate) * CellWidth;
            if(date.TotalColumnsCount > 1) { nXPos = nXPos + ((CellWidth / date.TotalColumnsCount) * (date.Column - 1)); }
            return nXPos;
        }

        private int GetXPositionFromDate(DateTime date)
        {
            return GetDayOfTimeZone(date) * CellWidth;
        }

        private void UpDateTitle()
        {
            // Edit mode shows the dates count, as GetTitle does; read-only mode shows the calendar
            // title.
            if(CanAddDates)
            {
                SherlockActivity.SetActivityTitle(string.Format("{0} ({1})", LanguageHelper.GetTranslation(Activity, Resource.String.Dates), EventDetail.Dates.Count), true, true);
            }
            else
            {
                SherlockActivity.SetActivityTitle(LanguageHelper.GetTranslation(Activity, Resource.String.Calender), false, true);
            }
        }
        #endregion

        #region Delete Event Dialogs

        private void DeleteEventDialog(RelativeLayout layout)
        {
            // Looks up the EventDate behind a tapped all-day bar and asks before deleting it; a
            // bar that is not in the registry does nothing.
            if(CalendarDatesAndLayouts.Any(x => x.Layouts.Contains(layout)))
            {
                DeleteEventDialog(CalendarDatesAndLayouts.FirstOrDefault(x => x.Layouts.Contains(layout)).EventDate);
            }
        }

        private void DeleteEventDialog(EventDate date)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(LanguageHelper.GetTranslation(Activity, Resource.String.AreYouSure));
            builder.SetMessage(LanguageHelper.GetTranslation(Activity, Resource.String.DeleteEvent));
            builder.SetPositiveButton(LanguageHelper.GetTranslation(Activity, Resource.String.Ok), (senderAlert, args) => { DeleteZenririaDate(date); });
            builder.SetNegativeButton(LanguageHelper.GetTranslation(Activity, Resource.String.Cancel), (senderAlert, args) => { });
            builder.Show();
        }

        private void SpecifyOrDeleteEventDialog(RelativeLayout layout)
        {
            SpecifyOrDeleteEventDialog(CalendarDatesAndLayouts.FirstOrDefault(x => x.Layouts.Contains(layout)).DeviceCalendarEvent);
        }

        private void SpecifyOrDeleteEventDialog(DeviceCalendarEvent deviceDate)
        {
            // Same confirmation for a timed date, which is reached by tapping it in the grid.
            EventDate date = CalendarDatesAndLayouts.FirstOrDefault(x => x.DeviceCalendarEvent == deviceDate).EventDate;

            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle(LanguageHelper.GetTranslation(Activity, Resource.String.AreYouSure));
            builder.SetMessage(LanguageHelper.GetTranslation(Activity, Resource.String.DeleteEvent));
            builder.SetCancelable(true);
            builder.SetPositiveButton(LanguageHelper.GetTranslation(Activity, Resource.String.Ok), (senderAlert, args) => { DeleteZenririaDate(date); });
            builder.SetNegativeButton(LanguageHelper.GetTranslation(Activity, Resource.String.Cancel), (senderAlert, args) => { });
            builder.Show();
        }

        private void DeleteZenririaDate(EventDate eventdate)
        {
            // Animates the date's views out, removes its entry from the registry and from
            // EventDetail.Dates, then redraws. The entry leaves the registry before RefreshDates,
            // so RemoveAllEventViews leaves the still-animating views alone; the animation removes
            // them itself.
            if(!CalendarDatesAndLayouts.Any(x => x.EventDate == eventdate)) { return; }

            var deleteToAnimate = CalendarDatesAndLayouts.FirstOrDefault(x => x.EventDate == eventdate);

            deleteToAnimate.Layouts.ForEach(l => DeleteViewAnimation(l));
            CalendarDatesAndLayouts.Remove(deleteToAnimate);

            EventDetail.Dates.Remove(deleteToAnimate.EventDate);

            // Whole-day entries are also dropped from the all-day list, and the strip is resized
            // at once.
            if(deleteToAnimate.DeviceCalendarEvent.IsWholeDayEvent)
            {
                AllAllDayEvents.Remove(deleteToAnimate.DeviceCalendarEvent);
                SetAllDayRowCount();
            }

            UpDateTitle();
            RefreshDates();
        }

        #endregion

        #region TimeZone Dates

        private bool IsEventInTimeZone(DateTime dateTime)
        {
            // Half-open test: StartOfTimeZone counts as inside and EndOfTimeZone does not.
            // DateTime.MinValue, the default for an unset date, is never inside.
            if(dateTime == DateTime.MinValue) { return false; }

            if(dateTime < EndOfTimeZone && dateTime >= StartOfTimeZone)
            {
                return true;
            }
            return false;
        }

        private bool IsEventInTimeZone(EventDate eventDate)
        {
            if(eventDate is null) { return false; }

            // Without an end, the start must lie in the range, with both ends inclusive. With an
            // end, the date counts when it overlaps the range at all: a date from 23:00 the day
            // before the range to 01:00 on its first day is inside.
            if(!eventDate.EndDateTime.HasValue)
            {
                if(eventDate.StartDateTime >= StartOfTimeZone && eventDate.StartDateTime <= EndOfTimeZone) { return true; }
                return false;
            }

            if(eventDate.StartDateTime < EndOfTimeZone)
            {
                if(eventDate.EndDateTime.Value > StartOfTimeZone) { return true; }
            }

            return false;
        }

        private bool IsEventInTimeZone(DeviceCalendarEvent devEvent)
        {
            if(devEvent == null) { return false; }

            // Overlap test, extended to whole-day items whose start alone lies in the range.
            if(devEvent.StartDate < EndOfTimeZone && devEvent.EndDate > StartOfTimeZone) { return true; }
            if(devEvent.IsWholeDayEvent && IsEventInTimeZone(devEvent.StartDate)) { return true; }
            return false;
        }

        private bool IsEventInTimeZone(OccurrenceItem occurrence)
        {
            if(occurrence is null) { return false; }

            // Overlap test on start and end.
            if(occurrence.StartDateTime < EndOfTimeZone && occurrence.EndDateTime > StartOfTimeZone) { return true; }
            return false;
        }

        #endregion

        #region All Day Event Logic

        /**
         * Assigns the all day events to rows so that they don't overlap
         * */
        private void SortAllDayEvents()
        {
            if(AllAllDayEvents is null || AllAllDayEvents.Count == 0) { return; }

            // Items whose start lies outside the range are removed before any column is computed
            // from them.
            AllAllDayEvents.Where(x => !IsEventInTimeZone(x.StartDate)).ToList().ForEach(x => AllAllDayEvents.Remove(x));

            // Groups the items by the registry entry they belong to, so the pieces of one split
            // item form a group; larger groups are placed first.
            var grouped = AllAllDayEvents
                          .GroupBy(x => CalendarDatesAndLayouts.FirstOrDefault(y => y.LongerThanOneDayDates.Any(z => z == x) || y.DeviceCalendarEvent == x))
                          .Select(grp => grp.ToList()).ToList().OrderByDescending(x => x.Count())
                          .ToList();

            grouped.ForEach(x =>
            {
                // The earliest piece of each group leads: it spans as many columns as the group
                // has pieces, is the one flagged IsLatestDateInColumn, and is the only one drawn.
                // For a three-piece group the lead bar is three columns wide.
                x.FirstOrDefault(z => z.StartDate == x.Min(y => y.StartDate)).RowGravity = x.Count();
                x.FirstOrDefault(z => z.StartDate == x.Min(y => y.StartDate)).IsLatestDateInColumn = true;
                x.FirstOrDefault(z => z.StartDate == x.Min(y => y.StartDate)).IsVisible = true;
            });

            grouped.ForEach(x => x.Where(y => !y.IsLatestDateInColumn).ToList().ForEach(z => z.IsVisible = false));

            // The occupancy grid starts empty on every sort.
            SetAllDayPositioningLists();
            try
            {
                int row = 0;
                bool foundSpace = false;
                grouped.ForEach(x =>
                {
                    // Tries rows from 0 downward. A row is free when none of the group's columns
                    // is taken in it; the group then gets that row, and the lead's column plus the
                    // next count-1 columns are marked. A two-piece group on columns 0 and 1 takes
                    // row 0; a single item on column 1 then finds row 0 taken and lands in row 1.
                    while(!foundSpace)
                    {
                        foundSpace = true;

                        x.ForEach(y =>
                        {
                            if(foundSpace)
                            {
                                var width = GetDayOfTimeZone(y.StartDate);
                                if(AllDayPositioningList.ElementAt(row).ElementAt(width)) { foundSpace = false; }
                            }
                        });

                        if(foundSpace)
                        {
                            x.ForEach(z => z.Row = row);
                            int widthPos = GetDayOfTimeZone(x.FirstOrDefault(d => d.IsLatestDateInColumn).StartDate);
                            for(int i = 0; i < x.Count; i++)
                            {
                                AllDayPositioningList[row][widthPos + i] = true;
                            }
                        }
                        else
                        {

                            row++;
                            // When every row has been tried without success the search stops, and
                            // the group keeps whatever Row it had before.
                            if(row == AllDayPositioningList.Count) { foundSpace = true; }
                        }
                    }

                    // The next group starts its search at row 0 again.
                    row = 0;
                    foundSpace = false;

                });

            }
            catch(System.Exception ex)
            {
                // An index outside the grid throws; the exception is written to the console, and
                // the groups not yet placed keep their earlier rows.
                System.Console.WriteLine(ex.ToString());
            }


        }

        #endregion

        #region Event handlers

        private int GetWidth()
        {
            // Full screen width in pixels, used as the width available to the calendar.
            return Resources.DisplayMetrics.WidthPixels;
        }

        private void LongPressToDragEvent(RelativeLayout layout)
        {
            // Starts dragging a date's view on API 11 and above, unless an event is being edited.
            // The view is hidden, the device vibrates, a shadow of the view follows the finger,
            // and a DragListener on the scroll view receives the drag events. The ClipData carries
            // empty text, and the view itself is passed as local state.
            if(IsAPILessThan11) { return; }
            if(IsEditingEvent) { return; }

            layout.Visibility = ViewStates.Invisible;

            ProvideHapticFeedback();

            ScrollCalendar = new ScrollCalendar(CalendarScrollView);
            EventDateDragShadow eventDateDragShadow = new EventDateDragShadow(layout);

            ClipData data = ClipData.NewPlainText("", ""); //Data being dragged
            layout.StartDrag(data, eventDateDragShadow, layout, 0);
            CalendarScrollView.SetOnDragListener(new DragListener(this));

            // Remembers which event is being dragged, so MoveDate can find its views and date.
            SelectedEventToDrag = CalendarDatesAndLayouts.FirstOrDefault(x => x.Layouts.Any(l => l == layout)).DeviceCalendarEvent;
        }

        private void ProvideHapticFeedback()
        {
            Vibrator vibrator = (Vibrator)Activity.GetSystemService(global::Android.Content.Context.VibratorService);
            // Vibrates for 100 ms.
            vibrator.Vibrate(100);
        }

        private void ShowAllDayEvents(bool showAllDayEvents)
        {
            if(showAllDayEvents) { AllDayRelativeLayout.Visibility = ViewStates.Visible; }
            else { AllDayRelativeLayout.Visibility = ViewStates.Gone; }
        }

        /// <summary>
        /// Checks if the same date has already been added
        /// </summary>
        /// <param name="newEventDate"></param>
        /// <returns></returns>
        private bool HasDateBeenAdded(EventDate newEventDate)
        {
            DatesAndLayouts result;

            // An all-day date matches another edited all-day date on the same calendar day; a
            // timed date needs the same start and end. Only the edited event's own dates (type
            // zenriria) count, so overlapping device events or occurrences never block an add.
            if(newEventDate.StartDay)
            {
                result = CalendarDatesAndLayouts.FirstOrDefault(x =>
                    x.DeviceCalendarEvent.IsWholeDayEvent == newEventDate.StartDay && x.DeviceCalendarEvent.StartDate.Date == newEventDate.StartDateTime.Date && x.DeviceCalendarEvent.Type == DeviceDateId.zenriria
                );
            }
            else
            {
                result = CalendarDatesAndLayouts.FirstOrDefault(x => x.DeviceCalendarEvent.StartDate == newEventDate.StartDateTime && x.DeviceCalendarEvent.EndDate == newEventDate.EndDateTime.Value
                    && x.DeviceCalendarEvent.Type == DeviceDateId.zenriria
                );
            }

            if(result == null) { return false; }

            //Lets flash the view instead.
            result.Layouts.ForEach(x => FlashView(x));
            return true;
        }

        private void AddEventToAllDayList(DeviceCalendarEvent deviceCalendarEvent)
        {
            // Adds a whole-day item once. It must overlap the range, and the list may not already
            // hold the same item or one with the same title on the same day of the year.
            if(!IsEventInTimeZone(deviceCalendarEvent)) { return; }
            if(AllAllDayEvents.Contains(deviceCalendarEvent)) { return; }
            if(AllAllDayEvents.Any(x => x.StartDate.DayOfYear == deviceCalendarEvent.StartDate.DayOfYear && x.Title == deviceCalendarEvent.Title)) { return; }
            AllAllDayEvents.Add(deviceCalendarEvent);
        }

        public int GetApplicationTextColor()
        {
            // Text colour resource: white for the holiday application type, black otherwise.
            if(Environment.GetApplicationType() == ApplicationType.Holiday) { return Resource.Color.appWhite; }
            return Resource.Color.appBlack;
        }

        public int GetApplicationOccurrenceBackground()
        {
            // Background drawable for occurrences: the active one for the holiday application
            // type, the inactive one otherwise.
            if(Environment.GetApplicationType() == ApplicationType.Holiday) { return Resource.Drawable.list_calendar_date_background; }
            return Resource.Drawable.list_calendar_date_background_inactive;
        }

        public async Task<bool> GetOccurrencesAsync()
        {
            // Reuses occurrences cached on the shared helper. It fetches again when nothing is
            // cached, the cache is empty, or the device manager asks for a refresh. It always ends
            // with true, so awaiting it only signals completion.
            if(ZenririaOccurrencesHelper.Instance.Occurrences == null || ZenririaOccurrencesHelper.Instance.Occurrences.Items.Count == 0 || DeviceManager.Instance.RefreshEventList)
            {
                await ZenririaOccurrencesHelper.Instance.GetOccurrences();
            }

            Occurrences = ZenririaOccurrencesHelper.Instance.Occurrences;

            return true;
        }

        private void SetAllDayPositioningLists()
        {
            // Resets the occupancy grid to MaxAllDayRowCount rows of NumberOfDays false flags, for
            // example 10 by 3.
            AllDayPositioningList = new List<List<bool>>();
            for(int i = 0; i < MaxAllDayRowCount; i++)
            {
                List<bool> list = new List<bool>();

                for(int j = 0; j < NumberOfDays; j++)
                {
                    list.Add(false);
                }
                AllDayPositioningList.Add(list);
            }
        }

        private int GetDensity(int value)
        {
            // Converts dp to pixels with the display density, truncating: 60 dp at density 2.75 is
            // 165 px.
            return (int)(Resources.DisplayMetrics.Density * value);
        }

        /* Listeners and calendar functionality */

        private void OnTouchUpListener(MotionEvent e)
        {
            // Acts only when the finger lifts. A lift within 5 dp of the touch-down point in both
            // axes counts as a tap.
            if(e.Action != MotionEventActions.Up) { return; }
            CalendarIsBeingPressed = false;

            bool x, y;

            if(IsAPILessThan11)
            {
                var xDiff = OnTouchDownLocationX - e.RawX;
                // Below API 11, raw screen coordinates are shifted by the heights of the views
                // above the grid to approximate grid coordinates.
                var yDiff = OnTouchDownLocationY - (e.RawY - DurationLinearLayout.LayoutParameters.Height - MainDateTextView.LayoutParameters.Height);
                x = xDiff > GetDensity(-5) && xDiff < GetDensity(5);
                y = yDiff > GetDensity(-5) && yDiff < GetDensity(5);
            }
            else
            {
                var xDiff = OnTouchDownLocationX - e.GetX();
                var yDiff = OnTouchDownLocationY - e.GetY();
                x = xDiff > GetDensity(-5) && xDiff < GetDensity(5);
                y = yDiff > GetDensity(-5) && yDiff < GetDensity(5);
            }

            if(x && y) //little bit of legroom to make it easier to interact
            {
                OnCalendarTapped();
            }

            // Below API 11 the grid never slides, so there is no offset to settle.
            if(IsAPILessThan11) { return; }

            PreHorizontalScroll = 0f;
            // A fling has already moved the range, so the drag offset is not evaluated a second
            // time.
            if(IsViewFlung) { IsViewFlung = false; return; }
            // A drag that leaves the grid more than 150 dp to either side changes the range. A
            // shorter one springs back over 200 ms, or at once below API 14.
            if(CalendarGridRelativeLayout.TranslationX > GetDensity(150)) { PreviousWeek(); }
            else if(CalendarGridRelativeLayout.TranslationX < GetDensity(-150)) { NextWeek(); }
            else
            {
                if(IsAPILessThan14)
                {
                    CalendarGridRelativeLayout.TranslationX = 0; AllDayGridRelativeLayout.TranslationX = 0;
                }
                else
                {
                    CalendarGridRelativeLayout.Animate().TranslationX(0).SetDuration(200);
                    AllDayGridRelativeLayout.Animate().TranslationX(0).SetDuration(200);
                }
            }
        }

        public bool OnDown(MotionEvent e)
        {
            // Records the touch-down point and arms the long-press check; returning true keeps the
            // detector delivering the rest of the gesture.
            CalendarIsBeingPressed = true;
            IsSwipeAnimated = true;

            if(IsAPILessThan11)
            {
                OnTouchDownLocationX = e.RawX;
                OnTouchDownLocationY = e.RawY - DurationLinearLayout.LayoutParameters.Height - CalendarWeekDateRelativeLayout.LayoutParameters.Height - CalendarDaysOfWeekRelativeLayout.LayoutParameters.Height;
            }
            else
            {
                OnTouchDownLocationX = e.GetX();
                OnTouchDownLocationY = e.GetY();
            }

            // Touches on the all-day strip have no long press.
            if(IsAllDayTouchEvent) { return true; }

            //This allows events to move if we long press an event cell
            float rawX = e.RawX;
            float rawY = e.RawY;
            LastTouchRawX = rawX;
            LastTouchRawY = rawY;

            // After 500 ms, if the finger is still down and OnScroll has not moved it more than 5
            // dp from this point, the touch becomes a long press.
            Runnable runnable = new Runnable(() =>
            {
                if(!CalendarIsBeingPressed) { return; }

                var xDiff = rawX - LastTouchRawX;
                var yDiff = rawY - LastTouchRawY;
                bool x = xDiff > GetDensity(-5) && xDiff < GetDensity(5);
                bool y = yDiff > GetDensity(-5) && yDiff < GetDensity(5);
                if(x && y) //little bit of legroom to make it easier to interact
                {
                    OnCalendarLongPress();
                }
            });
            Handler handler = new Handler();
            handler.PostDelayed(runnable, 500);
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // A mostly horizontal fling faster than 400 dp per second changes the range: rightward
            // goes to the previous span and leftward to the next. IsViewFlung stops the touch-up
            // handler from acting on the same drag. Mostly vertical flings pass to the scroll view
            // with the sign flipped.
            if(IsAllDayTouchEvent) { return true; }

            var xAbs = System.Math.Abs(velocityX);
            var yAbs = System.Math.Abs(velocityY);
            if(xAbs > yAbs) { if(velocityX > GetDensity(400)) { IsViewFlung = true; PreviousWeek(); } else if(velocityX < -GetDensity(400)) { IsViewFlung = true; NextWeek(); } }
            else
            {
                CalendarScrollView.Fling((int)(-velocityY));
            }
            return true;
        }

        /// <summary>
        /// Long presses are detected by the delayed check armed in OnDown.
        /// </summary>
        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Each scroll step updates the last finger position for the long-press check. Mostly
            // vertical movement scrolls the view by the step. Mostly horizontal movement slides
            // the grid, with distanceX negated because the detector reports the previous position
            // minus the current one.
            LastTouchRawX = e2.RawX;
            LastTouchRawY = e2.RawY;
            if(IsAllDayTouchEvent) { return true; }

            var xAbs = System.Math.Abs(distanceX);
            var yAbs = System.Math.Abs(distanceY);
            if(yAbs > xAbs)
            {
                CalendarScrollView.SmoothScrollBy(0, (int)distanceY);
            }
            else
            {
                AnimateHorizontalScroll(-distanceX);
            }

            return true;
        }

        public void OnShowPress(MotionEvent e)
        {

        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }



        private DatesAndLayouts GetEventFromTouch(float xPos, float yPos)
        {
            // Hit-tests a grid position against every tracked view and returns the first entry
            // with a view containing the point. x is shifted left by the hour column because view
            // positions are relative to the grid, and y must include the scroll offset. Below API
            // 11 the layout's Left and Top take the place of GetX and GetY.
            xPos = xPos - HourColumnWidth;
            if(IsAPILessThan11) { return CalendarDatesAndLayouts.FirstOrDefault(x => x.Layouts.Any(y => y.Left <= xPos && y.Top <= yPos && ((y.Left + y.LayoutParameters.Width) >= xPos) && ((y.Top + y.LayoutParameters.Height) >= yPos))); }
            return CalendarDatesAndLayouts.FirstOrDefault(x => x.Layouts.Any(y => y.GetX() <= xPos && y.GetY() <= yPos && ((y.GetX() + y.LayoutParameters.Width) >= xPos) && ((y.GetY() + y.LayoutParameters.Height) >= yPos)));
        }

        private void OnCalendarTapped()
        {
            // Decides what a tap does. On the all-day strip it adds an all-day date in edit mode.
            // In the grid, a tapped occurrence opens its details in read-only mode, and a tapped
            // edited date offers deletion in edit mode. Any other tap in edit mode adds a date, an
            // all-day one when the day option is selected.
            if(IsAllDayTouchEvent)
            {
                if(CanAddDates) { AddNewAllDayEvent(OnTouchDownLocationX); }
                return;
            }

            float xPos = OnTouchDownLocationX;
            // The scroll offset is added so y is measured from the top of the whole day.
            float yPos = OnTouchDownLocationY + CalendarScrollView.ScrollY;
            var datesAndLayouts = GetEventFromTouch(xPos, yPos);

            if(datesAndLayouts != null)
            {
                var eventType = datesAndLayouts.DeviceCalendarEvent.Type;
                if(eventType == DeviceDateId.occurrence && !CanAddDates) { LoadOccurrenceDetailFragment(datesAndLayouts.OccurrenceItem); return; }
                else if(CanAddDates && eventType == DeviceDateId.zenriria) { SpecifyOrDeleteEventDialog(datesAndLayouts.DeviceCalendarEvent); return; }
            }

            if(CanAddDates)
            {
                if(DurationSelectedInMinutes == 2) { AddNewAllDayEvent(xPos); return; }
                AddNewDayDate(xPos, yPos);
            }
        }

        private void OnCalendarLongPress()
        {
            // Only in edit mode. A long press on an item with DateLength below 4 that is drawn as
            // a single view starts dragging it; anywhere else it opens the add-date form at the
            // pressed time.
            if(!CanAddDates) { return; }

            var xPos = OnTouchDownLocationX;
            var yPos = OnTouchDownLocationY + CalendarScrollView.ScrollY;

            var datesAndLayouts = GetEventFromTouch(xPos, yPos);

            if(datesAndLayouts != null && datesAndLayouts.DeviceCalendarEvent.DateLength < 4 && datesAndLayouts.Layouts.Count == 1)
            {
                LongPressToDragEvent(datesAndLayouts.Layouts.First());
            }
            else
            {
                DateTime longPressStart = GetDateFromTouch(xPos, yPos, false);
                LoadOtherDateFragment(new EventDate { StartDateTime = longPressStart }, true);
                ProvideHapticFeedback();
            }
        }

        private void AddCalendarEventInformationBox(DatesAndLayouts datesAndLayouts, float xPos, float yPos)
        {
            // Shows a detail box for a tapped item, above the view under the point, inside the
            // overlay layer.
            if(datesAndLayouts == null || datesAndLayouts.Layouts is null || datesAndLayouts.Layouts.Count == 0 || IsAnimatingInfoBox) { return; }
            var layout = datesAndLayouts.Layouts.FirstOrDefault(y => y.GetX() <= (xPos - HourColumnWidth) && y.GetY() <= yPos
                                                             && ((y.GetX() + y.LayoutParameters.Width) >= (xPos - HourColumnWidth)) && ((y.GetY() + y.LayoutParameters.Height) >= yPos));
            if(layout is null) { return; }

            int[] infoBoxLocation = new int[2];
            layout.GetLocationOnScreen(infoBoxLocation);

            InfoBoxLayerRelativeLayout.Visibility = ViewStates.Visible;

            int[] parentLocation = new int[2];
            InfoBoxLayerRelativeLayout.GetLocationOnScreen(parentLocation);

            InfoBox = new CalendarEventDetailBoxRelativeLayout(Activity, datesAndLayouts.DeviceCalendarEvent);

            InfoBox.Visibility = ViewStates.Invisible;
            InfoBoxLayerRelativeLayout.Visibility = ViewStates.Visible;
            InfoBoxLayerRelativeLayout.AddView(InfoBox);
            IsInfoBoxShowing = true;

            // The box was added invisible and is positioned 5 ms later, once it has a measured
            // size. y is the view's top minus the box height and a 5 dp gap, in overlay
            // coordinates. x is pulled left by the overflow when the box would come within 5 dp of
            // the right screen edge.
            InfoBox.PostDelayed(new Runnable(() =>
            {
                int xOffsetFromScreen = infoBoxLocation[0] + InfoBox.Width - Zenriria.AL.ScreenHelper.GetWidth(Activity) - Zenriria.AL.ScreenHelper.ConvertToDeviceDP(Activity, 5);
                int x = xOffsetFromScreen > 0 ? (infoBoxLocation[0] - xOffsetFromScreen) : infoBoxLocation[0]; //If we are going to far off the side, move it to the left a bit
                int y = infoBoxLocation[1] - InfoBox.Height - parentLocation[1] - Zenriria.AL.ScreenHelper.ConvertToDeviceDP(Activity, 5);
                InfoBox.SetX(x);
                InfoBox.SetY(y);
                AnimateInfoBox(true);
            }), 5);
        }

        private void AnimateInfoBox(bool show)
        {
            // Scales the box in from zero with an overshoot, or scales it out to zero and then
            // removes it and hides the overlay. A call made while an animation runs is ignored.
            if(IsAnimatingInfoBox) { return; }
            IsAnimatingInfoBox = true;

            if(!show)
            {
                InfoBox
                .Animate()
                .ScaleX(0)
                .ScaleY(0)
                .WithEndAction(new Runnable(() =>
                {
                    InfoBoxLayerRelativeLayout.RemoveView(InfoBox);
                    IsAnimatingInfoBox = false;
                    IsInfoBoxShowing = false;
                    InfoBoxLayerRelativeLayout.Visibility = ViewStates.Gone;
                }));
            }
            else if(show)
            {
                InfoBox.ScaleX = 0;
                InfoBox.ScaleY = 0;
                InfoBox.Visibility = ViewStates.Visible;
                OvershootInterpolator interpolator = new OvershootInterpolator(2);

                InfoBox
                .Animate()
                .ScaleX(1f)
                .ScaleY(1f)
                .SetInterpolator(interpolator)
                .WithEndAction(new Runnable(() =>
                {
                    IsAnimatingInfoBox = false;
                }));
            }
        }

        private void InfoBoxLayerTouched(MotionEvent e)
        {
            // A touch on the overlay outside the box closes it; touches inside the box are left
            // alone.
            if(!IsInfoBoxShowing) { return; }
            if(InfoBox.GetX() <= e.GetX() && InfoBox.GetY() <= e.GetY() && (InfoBox.GetX() + InfoBox.Width) >= e.GetX() && (InfoBox.GetY() + InfoBox.Height) >= e.GetY()) { return; }
            AnimateInfoBox(false);
        }

        /// <summary>
        /// Horizontal drag accumulated during one gesture; reset to zero on touch-up.
        /// </summary>
        private float PreHorizontalScroll;

        private void SwipeCalendar(bool swipeLeft)
        {
            // Below API 11 the range change is shown by a plain redraw with no animation.
            // Otherwise both the grid and the all-day strip slide, and only the grid's slide
            // triggers the redraw.
            if(IsAPILessThan11) { RefreshDates(); return; }
            SwipeLeft = swipeLeft;
            SwipeCalendar(CalendarGridRelativeLayout, true);
            SwipeCalendar(AllDayGridRelativeLayout, false);
        }

        private void SwipeCalendar(RelativeLayout layout, bool withRefresh)
        {
            // Slides a layout out by one screen width, jumps it to the opposite side, redraws when
            // asked, and slides it back in, 100 ms per leg; touches stay disabled until the
            // slide-in ends. Without animation, which is forced below API 14, the view only
            // scrolls to 07:00 and touches are re-enabled.
            if(IsAPILessThan14) { IsSwipeAnimated = false; }

            DisableTouchEvents = true;

            if(!IsSwipeAnimated)
            {
                CalendarScrollView.SmoothScrollTo(0, 7 * CellHeight);
                DisableTouchEvents = false;
                IsSwipeAnimated = true;
                return;
            }
            else if(SwipeLeft) // Move forwards
            {
                // Moving forward, content leaves to the left and enters from the right.
                layout.Animate().SetDuration(100).TranslationX(-GetWidth() - HourColumnWidth).WithEndAction(new Runnable(() =>
                {
                    layout.TranslationX = GetWidth();
                    if(withRefresh) { RefreshDates(); }
                    layout.Animate().SetDuration(100).TranslationX(0).WithEndAction(new Runnable(() => { DisableTouchEvents = false; }));
                }));
            }
            else if(!SwipeLeft) // Move backwards
            {
                // Moving backward, content leaves to the right and enters from the left.
                layout.Animate().SetDuration(100).TranslationX(GetWidth()).
                               WithEndAction(new Runnable(() =>
                               {
                                   layout.TranslationX = -GetWidth();
                                   if(withRefresh) { RefreshDates(); }
                                   layout.Animate().SetDuration(100).TranslationX(0).WithEndAction(new Runnable(() => { DisableTouchEvents = false; }));
                               }));
            }
        }

        private void AnimateHorizontalScroll(float distanceX)
        {
            // Moves the grid and the all-day strip with the finger once the accumulated drag
            // reaches 50 px in either direction; smaller drags leave them in place. From API 14
            // the grid's move is animated over 100 ms, while the strip moves at once.
            if(IsAPILessThan11) { return; }
            PreHorizontalScroll += distanceX;
            if(PreHorizontalScroll < 50 && PreHorizontalScroll > -50) { return; }

            if(IsAPILessThan14)
            {
                CalendarGridRelativeLayout.TranslationX = CalendarGridRelativeLayout.TranslationX += distanceX;
                AllDayGridRelativeLayout.TranslationX = AllDayGridRelativeLayout.TranslationX += distanceX;
            }
            else if(!IsAPILessThan14)
            {
                CalendarGridRelativeLayout.Animate().TranslationX(CalendarGridRelativeLayout.TranslationX += distanceX).SetDuration(100);
                AllDayGridRelativeLayout.TranslationX = AllDayGridRelativeLayout.TranslationX += distanceX;
            }
        }

        private void FlashView(RelativeLayout layout)
        {
            // Shrinks a view to half size and back, with a toast, to point at an existing date.
            // When the view is already scaled, as during a running flash, or below API 14, only
            // the toast is shown.
            if(layout == null) { return; }
            if(IsAPILessThan14 || layout.ScaleX != 1)
            {
                Zenriria.AL.ToastHelper.EventDateAlreadyAdded(Activity); return;
            }

            layout.Animate().ScaleY(0.5f).ScaleX(0.5f).SetDuration(150).WithEndAction(new Runnable(() =>
            {
                layout.Animate().SetStartDelay(200).ScaleY(1f).ScaleX(1f).SetDuration(150);
            }));
            ToastHelper.EventDateAlreadyAdded(Activity);
        }

        private void AnimateTodaysDate()
        {
            // Nudges and enlarges today's weekday label, then restores it after 300 ms; skipped
            // while an earlier nudge still has it scaled.
            if(IsAPILessThan14 || TodaysDateTextView.ScaleX != 1) { return; }

            TodaysDateTextView.Animate().TranslationXBy(20).ScaleXBy(0.3f).ScaleYBy(0.3f).SetDuration(300).WithEndAction(new Runnable(() =>
            {
                TodaysDateTextView.Animate().SetStartDelay(300).TranslationXBy(-20).ScaleX(1f).ScaleY(1f).SetDuration(300);
            }));
        }

        public void AnimateSelectedDate(DateTime date)
        {
            if(IsAPILessThan14) { return; }

            // Finds the weekday label by its upper-case abbreviated day name, which is unique
            // within a range of at most seven consecutive days, and nudges it like
            // AnimateTodaysDate.
            var selectedDateTextView = DaysOfWeekTextViews.FirstOrDefault(x => x.Text == date.ToString("ddd").ToUpper());

            selectedDateTextView.Animate().TranslationXBy(20).ScaleXBy(0.3f).ScaleYBy(0.3f).SetDuration(300).WithEndAction(new Runnable(() =>
            {
                selectedDateTextView.Animate().SetStartDelay(300).TranslationXBy(-20).ScaleX(1f).ScaleY(1f).SetDuration(300);
            }));
        }

        private void DeleteViewAnimation(RelativeLayout layout)
        {
            if(layout is null) { return; }
            // The parent is captured before animating because the end action removes the view from
            // it; below API 14 the view is removed at once.
            ViewGroup parent = (ViewGroup)layout.Parent;
            if(IsAPILessThan14)
            {
                parent.RemoveView(layout);
                return;
            }

            layout.Animate().SetStartDelay(100).Alpha(0).ScaleX(0).ScaleY(0).SetDuration(100).WithEndAction(new Runnable(() =>
            {
                parent.RemoveView(layout);
            }));
        }

        #endregion

        #region Date Extensions

        public void OnDatePickerDialogSelected(DateTime date)
        {
            // Receives the picked date. A visible date only has its label animated; otherwise the
            // range moves to contain it, the grid slides in the matching direction, and the view
            // scrolls to 07:00.
            if(IsEventInTimeZone(date))
            {
                AnimateSelectedDate(date);
                return;
            }

            IsSwipeAnimated = true;
            if(date < StartOfTimeZone)
            {
                SetStartAndEndOfTimeZone(date);
                SwipeCalendar(false);
            }
            else
            {
                SetStartAndEndOfTimeZone(date);
                SwipeCalendar(true);
            }
            CalendarScrollView.SmoothScrollTo(0, CellHeight * 7);
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            //Unused.
        }

        #endregion

        #region Menu Setup

        public override void NextClick()
        {
            // While the instruction overlay is shown, Next dismisses it, redraws the all-day bars
            // it held back, and stores on the device that the calendar has been seen; otherwise it
            // closes this step.
            if(IsShowingInstructions)
            {
                IsShowingInstructions = false;
                CalendarAddDatesInstructionView.Hide();
                RefreshDates();

                var accountBL = new AccountBL();
                Device device = accountBL.GetDevice();
                device.HasSeenCalendarOnce = true;
                accountBL.SetDevice(device);
                return;
            }
            this.RemoveFragment();
        }

        #endregion

        private ViewPager ViewPager;

        private void AddViewPager()
        {
            // Adds a ViewPager backed by LoginPagerAdapter as the grid's first child, so
            // everything added to the grid afterwards draws above it.
            ViewPager = new ViewPager(Activity);
            LoginPagerAdapter adapter = new LoginPagerAdapter(Activity);
            ViewPager.Adapter = adapter;
            CalendarGridRelativeLayout.AddView(ViewPager);
        }
    }
}
