/*
 * Carries the event, participant and position through the availability steps; IsLast is true only
 * on the final step, for example CurrentIndex 2 with MaxDates 3.
 */
using Shared.Models.Common;
using Shared.Models.Event.Date;
using Shared.Models.Event.Detail;
using System.Collections.Generic;

namespace Zenriria.Core.ViewModels.Event.Actions.Availability.Parameters
{
    public class SetAvailabilityParameter
    {
        public EventDetail EventDetail { get; set; }
        public EventParticipant EventParticipant { get; set; }
        public int CurrentIndex { get; set; }
        public int MaxDates { get; set; }
        public bool IsLast => CurrentIndex == MaxDates - 1;
        public List<EventDate> Dates { get; set; } // If null, then set them in the VM
    }
}
