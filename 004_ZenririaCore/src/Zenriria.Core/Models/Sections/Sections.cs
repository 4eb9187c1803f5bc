// The sections and rows that the view models fill and their views show (missing from the first commit).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Input;
using Zenriria.Core.Models.View.Interfaces;

namespace Zenriria.Core.Models.Sections
{
    /// <summary>
    /// Base of every row. Clickable is derived from whether a ClickCommand is set, and changes to
    /// Selected are reported to bindings.
    /// </summary>
    public class Row : IClickable, ISelectable, INotifyPropertyChanged
    {
        private bool _selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Identifier { get; set; }
        public object Data { get; set; }
        public ICommand ClickCommand { get; set; }
        /// <summary>
        /// Virtual, so a derived row can override when it counts as clickable.
        /// </summary>
        public virtual bool Clickable => ClickCommand != null;
        public bool Selectable { get; set; }

        public bool Selected
        {
            get => _selected;
            // Raises PropertyChanged on every assignment, including one that sets the same value.
            set
            {
                _selected = value;
                OnPropertyChanged(nameof(Selected));
            }
        }

        public void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Rows starts out as an empty list, so a new section can be filled straight away.
    /// </summary>
    public class Section : ISection
    {
        public string Identifier { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public ICommand FooterCommand { get; set; }
        public List<Row> Rows { get; set; } = new List<Row>();
    }

    public class EventSection : Section
    {
        public bool HasFooterLine { get; set; }
        public bool HasOptions { get; set; }
        public ICommand SettingsCommand { get; set; }
        public bool IsBannerSection { get; set; }
    }

    public class FinalizeRosterEventSection : EventSection
    {
        public Color HeaderTextColor { get; set; }
    }

    /// <summary>
    /// Groups rows under one date that is fixed at construction. The row list is named Row and
    /// starts out empty.
    /// </summary>
    public class AgendaSection : IAgendaSection
    {
        public AgendaSection(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        public DateTime DateTime { get; }
        public List<Row> Row { get; set; } = new List<Row>();
    }
}
