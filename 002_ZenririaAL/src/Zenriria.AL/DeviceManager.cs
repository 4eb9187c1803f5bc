/*
 * Holds the app's shared state in one lazily created singleton: the loaded categories, the event
 * being viewed or edited, the user's answers per date and per location, and a few flags.
 * SaveResponses turns the two answer dictionaries into edit lists and sends them, with
 * CurrentEventDetail, through EventBL.SetAvailability. Both saved flags are raised only after that
 * call returns.
 */
using Zenriria.BL;
using Zenriria.Model;
using System;
using System.Collections.Generic;

namespace Zenriria.AL
{
	public class DeviceManager
	{   
        private static DeviceManager _instance { get; set; }
        public static DeviceManager Instance {
            get
            {
                if(_instance == null)
                {
                    _instance = new DeviceManager();
                }
                return _instance;
            }
        }


        public EventKeys EventKeys { get; set; }
        public List<Model.EventCategory> Categories { get; set; }
        public EventListItem CurrentListItemEvent { get; set; }
        public EventDetail CurrentEventDetail { get; set; }

        public EventDate CurrentEventDate { get; set; }
        public EventLocation CurrentEventLocation { get; set; }
        /// <summary>
        /// Keyed by the event's dates and locations. SaveResponses sends one edit entry per pair,
        /// and a null dictionary sends an empty list.
        /// </summary>
        public Dictionary<Model.EventDate, Model.Response> CurrentEventResponses { get; set; }
        public Dictionary<Model.EventLocation, Model.EventLocationResponse> CurrentEventLocationResponses { get; set; }
        public bool HasAvailabilityBeenSet = false;
        public bool HasBeenSaved = false;
        public bool ShowAllMenuButtons;

        /// <summary>
        /// Returns false on any exception from SetAvailability and leaves both flags unchanged. It
        /// reads the singleton Instance rather than this object, so calling it on another instance
        /// still sends the shared state.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> SaveResponses()
        {

          
            List<AvailabilityEditResponse> dateResponses = new List<AvailabilityEditResponse>();
            List<AvailabilityEditLocationResponse> locationResponses = new List<AvailabilityEditLocationResponse>();

            if (Instance.CurrentEventResponses != null)
            {
                foreach (KeyValuePair<EventDate, Response> pair in Instance.CurrentEventResponses)
                {
                    AvailabilityEditResponse editResponse = new AvailabilityEditResponse(pair.Key, pair.Value);
                    dateResponses.Add(editResponse);
                }
            }

            if (Instance.CurrentEventLocationResponses != null)
            {
                foreach (KeyValuePair<EventLocation, EventLocationResponse> locPair in Instance.CurrentEventLocationResponses)
                {
                    AvailabilityEditLocationResponse editResponse = new AvailabilityEditLocationResponse(locPair.Key, locPair.Value);
                    locationResponses.Add(editResponse);
                }
            }

            try
            {
                Model.EventDetail eventDetail = await new EventBL().SetAvailability(
                                            Instance.CurrentEventDetail, dateResponses, locationResponses);
                HasAvailabilityBeenSet = true;
                HasBeenSaved = true;
            }
            catch (Exception ex)
            {
                return false;
            }

            return true;
        }

        public bool RefreshEventList { get; set; }
        public Model.AddressBook CurrentAddressBook { get; set; }
        public string DeviceId { get; set; }
	}
}
