/*
 * Wraps the event service for the app. Methods build request objects from an EventDetail and its
 * Organizer or Participant keys, apply client-side checks that throw a ZenririaException with a
 * specific code, then call the service. Most methods that change an event fetch it again and
 * return the fresh detail. The GetEvent and RefreshEvent paths pass results through FormatEvent,
 * which reorders the dates and locations of closed schedule events. EditEvent chains the
 * Validate*Step methods, each of which either throws or returns true.
 */
using Zenriria.Core;
using Zenriria.Core.Constants;
using Zenriria.Core.Enumeration;
using Zenriria.Model;
using Zenriria.SAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zenriria.BL
{
    public class EventBL : BaseBL
    {
        private EventSAL EventSAL { get; set; }

        public EventBL()
        {
            // Like AccountBL, this reads the static Environment and the stored device's token
            // once, at construction.
            EventSAL = new EventSAL(Environment.GetPublicKey(), Environment.GetLanguage(), this.UserToken);
        }

        public async Task<EventCategories> GetEventCategories(CategorySize size)
        {
            return await EventSAL.GetCategories(size);
        }

        /// <summary>
        /// Carries both keys of the occurrence into the EventKeys overload, so the result is
        /// formatted the same way.
        /// </summary>
        public async Task<EventDetail> GetEvent(OccurrenceItem occuranceItem)
        {         
            var eventKeys = new EventKeys()
            {
                OrganizerKey = occuranceItem.OrganizerKey,
                ParticipantKey = occuranceItem.ParticipantKey,
            };

            return await GetEvent(eventKeys);
        }

        public async Task<EventDetail> GetEvent(EventKeys keys)
        {
            var detail = await EventSAL.GetEvent(keys);
            return FormatEvent(detail);
        }

        public async Task<EventDetail> GetEvent(EventListItem item)
        {
            var detail = await this.EventSAL.GetEvent(item);
            return FormatEvent(detail);
        }

        public async Task<EventDetail> RefreshEvent(EventDetail detail)
        {
            var newDetail = await this.EventSAL.GetEvent(detail);
            return FormatEvent(newDetail);
        }

        public EventDetail FormatEvent(EventDetail eventDetail)
        {
            // Only closed schedule events are reordered; anything else comes back unchanged. The
            // lists are replaced by new sorted lists on the same object, which is also the one
            // returned.
            if (eventDetail.Type == EventTypes.Schedule && eventDetail.Status == EventStatus.Closed)
            {
                // Picked dates come first; within each group, later start times come before
                // earlier ones.
                eventDetail.Dates = eventDetail.Dates.OrderByDescending(dateItem => dateItem.Picked).ThenByDescending(dateItem => dateItem.StartDateTime).ToList();
                // Picked locations come first, then those with more responses scoring exactly 1.
                // Example: A unpicked with 3 such responses, B picked with 1, and C unpicked with
                // 5 are ordered B, C, A.
                eventDetail.Locations = eventDetail.Locations.OrderByDescending(locationItem => locationItem.Picked).ThenByDescending(locationItem => locationItem.Responses.Count<EventLocationResponse>(responseItem => responseItem.Score == 1)).ToList();
            }

            return eventDetail;
        }

        public async Task<EventDetail> SetAvailability(EventDetail eventDetail, List<AvailabilityEditResponse> responses, List<AvailabilityEditLocationResponse> locationResonses)
        {
            // Location responses are sent only for schedule events that have at least one
            // location. Otherwise they are set to null, whatever the caller passed.
            if (eventDetail.Type != EventTypes.Schedule || eventDetail.Locations.Count <= 0)
            {
                locationResonses = null;
            }

            var availability = new AvailabilityEdit
            {
                ParticipantKey = eventDetail.Participant.Key,
                Responses = responses,
                LocationResponses = locationResonses
            };

            await EventSAL.SetAvailability(availability);

            // The event is fetched again so the caller sees the saved availability. This result is
            // returned without passing through FormatEvent.
            return await EventSAL.GetEvent(eventDetail);
        }

        public async Task<EventDetail> SetEvent(EventDetail eventDetail, string remark)
        {
            var setEvent = new SetEvent(eventDetail, remark);

            if (eventDetail.Type == EventTypes.Schedule)
            {              
                // A schedule event needs exactly one picked date, so both none and two picked
                // throw. The request object above is built first, but nothing is sent until these
                // checks pass.
                if (eventDetail.Dates.Count(item => item.Picked) != 1)
                {
                    throw new ZenririaException()
                    {
                        Code = ZenririaExceptionCode.enpickScheduleDateEvent,
                    };
                }
            }

            // A location pick is required only when a schedule event has more than one location;
            // with zero or one location, no pick is checked.
            if (eventDetail.Locations.Count > 1 &&  eventDetail.Type == EventTypes.Schedule)
            {
                if (eventDetail.Locations.Count(item => item.Picked) != 1)
                {
                    throw new ZenririaException()
                    {
                        Code = ZenririaExceptionCode.enpickLocationEvent,
                    };
                }
            }

            return await this.EventSAL.SetEvent(setEvent);
        }

        public async Task<BaseResult> ArchiveEvent(EventDetail eventDetail)
        {
            var archiveItem = new ArchiveEvent()
            {
                Archive = true,
                ParticipantKey = eventDetail.Participant.Key
            };

            return await this.EventSAL.ArchiveEvent(archiveItem);
        }

        public async Task<BaseResult> DeleteEvent(EventDetail eventDetail)
        {
            var deleteItem = new DeleteEvent()
            {
                OrganizerKey = eventDetail.Organizer.OrganizerKey,
            };

            return await this.EventSAL.DeleteEvent(deleteItem);
        }

        public async Task<EventDetail> CancelEvent(EventDetail eventDetail, string message)
        {
            var cancelItem = new CancelEvent()
            {
                OrganizerKey = eventDetail.Organizer.OrganizerKey,
                Message = message,
            };

            await this.EventSAL.CancelEvent(cancelItem);
            return await EventSAL.GetEvent(eventDetail);
        }

        public async Task<BaseResult> ExtraMessage(EventDetail eventDetail, ExtraMessage extraMessage)
        {
            extraMessage.OrganizerKey = eventDetail.Organizer.OrganizerKey;

            // The message type decides which participant Ids are appended to
            // extraMessage.Participants. Ids are added to whatever the list already holds, and any
            // other type adds none.
            if (extraMessage.Type == ExtraMessageType.responded)
            {               
                foreach (var participant in eventDetail.Participants)
                {
                    extraMessage.Participants.Add(participant.Id);
                }
            }
            else if(extraMessage.Type == ExtraMessageType.notResponded)
            {
                foreach (var participant in eventDetail.NotRespondedParticipants())
                {
                    extraMessage.Participants.Add(participant.Id);
                }
            }
            else if (extraMessage.Type == ExtraMessageType.never)
            {
                foreach (var participant in eventDetail.RespondedParticipants())
                {
                    extraMessage.Participants.Add(participant.Id);
                }
            }

            var result = await EventSAL.ExtraMessage(extraMessage);
            return result;
        }

        public async Task<EventDetail> EditMessage(EventDetail eventDetail, EventMessage message)
        {
            // Whitespace-only bodies are rejected here, while RemoveMessage rejects only null or
            // empty ones.
            if (String.IsNullOrWhiteSpace(message.Body))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enemptyCommentdMessage,
                };
            }

            var item = new EditMessage(eventDetail, message);
            await EventSAL.EditMessage(item);
            return await EventSAL.GetEvent(eventDetail);
        }

        public async Task<EventDetail> RemoveMessage(EventDetail eventDetail, EventMessage message)
        {
            if (String.IsNullOrEmpty(message.Body))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enemptyCommentdMessage,
                };
            }

            var item = new EditMessage(eventDetail, message);
            await EventSAL.DeleteMessage(item);
            return await EventSAL.GetEvent(eventDetail);
        }

        /// <summary>
        /// Validation runs step by step, general step first. Each validator here throws a
        /// ZenririaException on failure and otherwise returns true.
        /// </summary>
        public async Task<EventDetail> EditEvent(EventDetail eventDetail, bool saveAsConcept = false)
        {
            var editEventDetail = new EditEvent(eventDetail, !saveAsConcept);

            if (!ValidateEventGeneralStep(eventDetail))
            {
                return null;
            }

            // When the status is one of these three and saveAsConcept is true, only the general
            // step is checked and the date, participant and location steps are skipped before
            // saving.
            if (((eventDetail.Status == EventStatus.Versturen)
                || (eventDetail.Status == EventStatus.Verzonden)
                || (eventDetail.Status == EventStatus.Gesloten)) 
                && (saveAsConcept))
            {
                return await EventSAL.EditEvent(editEventDetail);
            }

            if (!ValidateEventDateStep(eventDetail))
            {
                return null;
            }

            if (!ValidateParticipantsStep(eventDetail))
            {
                return null;
            }

            if (!ValidateLocationsStep(eventDetail))
            {
                return null;
            }

            return await EventSAL.EditEvent(editEventDetail);
        }

        public bool ValidateEventGeneralStep(EventDetail eventDetail)
        {
            if (String.IsNullOrWhiteSpace(eventDetail.Title))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enemptyTitleEvent
                };
            }

            if (String.IsNullOrWhiteSpace(eventDetail.Organizer.Name))
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enemptyOrganizerNameEvent
                };
            }

            return true;
        }

        public bool ValidateEventDateStep(EventDetail eventDetail)
        {
            if (eventDetail.Dates.Count == 0)
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingDateEvent
                };
            }

            return true;
        }

        public bool ValidateParticipantsStep(EventDetail eventDetail)
        {
            // At least one participant is needed unless open registration is on; with it on, an
            // empty list passes.
            if (!eventDetail.OptionUseOpenRegistration && eventDetail.Participants.Count < 1)
            {
                throw new ZenririaException()
                {
                    Code = ZenririaExceptionCode.enmissingParticipantEvent
                };
            }

            return true;
        }

        /// <summary>
        /// Returns true for every event, so the last step in EditEvent never blocks a save.
        /// </summary>
        public bool ValidateLocationsStep(EventDetail eventDetail)
        {
            return true;
        }

        /// <summary>
        /// Enables open registration through the organizer key, then reloads the event by that key
        /// alone and returns the formatted detail.
        /// </summary>
        public async Task<EventDetail> SetOpenRegistration(EventDetail item)
        {
            var result = await this.EventSAL.SetOpenRegistration(new EnableOpenRegistration()
            {
                OrganizerKey = item.Organizer.OrganizerKey
            });

            var detail = await GetEvent(new EventKeys() { OrganizerKey = item.Organizer.OrganizerKey });
            return FormatEvent(detail);
        }
    }
}
