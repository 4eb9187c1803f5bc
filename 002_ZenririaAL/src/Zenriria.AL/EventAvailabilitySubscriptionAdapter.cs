/*
 * Prepares a subscription event for editing and stores the user's response for every unpicked date
 * in DeviceManager. Picked dates are locked, and so are full dates the user has not joined.
 */
using System.Linq;
using Android.App;
using Zenriria.BL;
using Zenriria.Model;

namespace Zenriria.AL
{
    public class EventAvailabilitySubscriptionAdapter : BaseEventAvailabilityAdapter
    {
        public EventAvailabilitySubscriptionAdapter(Activity activity, EventDetail eventDetail)
            : base(activity, eventDetail)
        {
            //filter unpicked dates
            foreach (var date in eventDetail.Dates.Where(eventDate => eventDate.Picked))
                date.HideEditAvailability = true;
            foreach (var date in eventDetail.Dates.Where(eventDate => !eventDate.Picked).ToList())
            {
				if (eventDetail.MaxPerDate.HasValue)
				{
					// Example: MaxPerDate is 10, the date has ten Yes responses and none of them
					// is from this participant. The date is full, so its edit control is hidden.
					if (date.Responses.Count(dateResponse => dateResponse.Score == (int) Constants.Scores.Yes) == eventDetail.MaxPerDate.Value && date.Responses.FirstOrDefault(ownResponse => ownResponse.ParticipantId == Event.Participant.Id && ownResponse.Score == (int) Constants.Scores.Yes) == null)
					{
						date.HideEditAvailability = true;
					}
				}

                var response = date.Responses.FirstOrDefault(response1 => response1.ParticipantId == Event.Participant.Id);
                // Without an answer, the user starts as not registered (No).
                if (response == null)
                    response = new Response {ParticipantId = eventDetail.Participant.Id, Score = (int) Constants.Scores.No};
                DeviceManager.Instance.CurrentEventResponses.Add(date, response);
            }
        }
    }
}
