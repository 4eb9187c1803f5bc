/*
 * Passes event-list and occurrence requests straight to the event-list service, which is built
 * once per instance from the static Environment and the stored device's user token; no checks are
 * applied here.
 */
using Zenriria.Core;
using System;
using System.Threading.Tasks;
using Zenriria.Model;
using Zenriria.Drarofen;
using Zenriria.SAL;

namespace Zenriria.BL
{
    public class EventListBL : BaseBL
    {
        private EventListSAL EventListSAL { get; set; }

        public EventListBL()
        {
            EventListSAL = new EventListSAL(Environment.GetPublicKey(), Environment.GetLanguage(), this.UserToken);
        }

        public async Task<EventList> GetEventList()
        {
            return await EventListSAL.GetEventList();
        }

        public async Task<Occurrences> GetOccurrences()
        {
            return await EventListSAL.GetOccurances();
        }
    }
}
