/*
 * Calendar-month row built from one date and a date-selection handler. Month, year, starting
 * weekday, day list and week count are all derived from that stored date on every read, through
 * extension methods. The two agenda commands are not set by the constructor and must be assigned
 * by whoever builds the row.
 */
using System;
using System.Collections.Generic;
using Zenriria.Core.ViewModels.Event.Manage.Interface;
using Zenriria.Core.Models.Sections;
using MvvmCross.Commands;
using Shared.Core.Extensions;

namespace Zenriria.Core.Models.View.Event
{

    public class EventAgendaModel: Row
    {

        /// <summary>
        /// Exposed so the bound view can pass day choices to the selection handler given at
        /// construction.
        /// </summary>
        public readonly IDateSelection DateSelection;
        private readonly DateTime _dateTime;

        public EventAgendaModel(DateTime dateTime, IDateSelection dateSelection)
        {
            _dateTime = dateTime;
            DateSelection = dateSelection;
        }

        public int Month => _dateTime.Month;

        public int Year => _dateTime.Year;

        public DayOfWeek FirstDayOfTheMonth => _dateTime.GetFirstDayOfWeekOfMonth();

        /// <summary>
        /// Recomputed on each access rather than cached.
        /// </summary>
        public List<DateTime> DaysInMonth => _dateTime.GetListOfDaysOfMonthIncludingWeeks();

        public int WeeksInMonth => _dateTime.GetAmountOfWeeksOfMonth();

        public IMvxCommand<DateTime> AgendaButtonCommand { get; set; }
        public IMvxCommand<DateTime> DeselectAgendaButtonCommand { get; set; }
    }

}
