/*
 * Seeds the shared DeviceManager response stores for an appointment or registration event. Each
 * date gets a response, and appointment votes with several locations also get one response per
 * location. The user's existing answer is reused where there is one; otherwise a default is
 * created.
 */
using System.Linq;
using Android.App;
using Android.Views;
using Zenriria.BL;
using Zenriria.Core;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class EventAvailabilityAppointmentAndRegistrationAdapter : BaseEventAvailabilityAdapter
    {
        public EventAvailabilityAppointmentAndRegistrationAdapter(Activity activity, EventDetail item)
            : base(activity, item)
        {
            foreach (var date in item.Dates)
            {
                // The participant's own answer is looked up through the base class Event. A
                // missing answer defaults to Yes.
                var response = date.Responses.FirstOrDefault(
                    response1 => response1.ParticipantId == Event.Participant.Id);
                if (response == null)
                    response = new Response
                    {
                        ParticipantId = item.Participant.Id,
                        Score = (int) Constants.Scores.Yes
                    };
                // A saved remark makes its input field start visible.
                if (!string.IsNullOrEmpty(response.Remark))
                {
                    response.RemarkFieldVisible = true;
                }
                DeviceManager.Instance.CurrentEventResponses.Add(date, response);
            }

            // Locations are offered only when voting on an appointment with two or more places,
            // since a single location needs no choice.
            if (item.Type == Constants.EventTypes.AppointmentVote && item.Locations.Count > 1)
            {
                HasLocationsSection = true;
                foreach (var location in item.Locations)
                {
                    // A missing location answer defaults to score 0 with an empty remark.
                    EventLocationResponse response =
                        location.Responses.FirstOrDefault(
                            response1 => response1.ParticipantId == Event.Participant.Id) ??
                        new EventLocationResponse
                        {
                            ParticipantId = item.Participant.Id,
                            LocationId = location.Id,
                            Remark = "",
                            Score = 0
                        };
                    DeviceManager.Instance.CurrentEventLocationResponses.Add(location, response);
                }
            }
            else
            {
                HasLocationsSection = false;
            }
        }        
    }
}
