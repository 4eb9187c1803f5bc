/*
 * Placeholder row for a section with no content. It is made of ordered text pieces, each flagged
 * as plain or action text, plus an optional command.
 */
using System.Collections.Generic;
using Zenriria.Core.Models.Sections;
using MvvmCross.Commands;

namespace Zenriria.Core.Models.View.Event
{
    public class EventEmptySectionModel : Row
    {
        public IEnumerable<EventEmptySectionModelText> Texts { get; set; }
        public IMvxCommand Command { get; set; }
        /// <summary>
        /// Without an assigned command, the row is display-only.
        /// </summary>
        public bool ClickEnabled => Command != null;
    }

    public class EventEmptySectionModelText
    {

        public EventEmptySectionModelText(string value, bool isAction = false)
        {
            Value = value;
            IsAction = isAction;
        }

        public string Value { get; set; }

        public bool IsAction { get; set; }
    }

}
