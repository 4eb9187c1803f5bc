/*
 * Serialisable candidate date for an event, keeping start and end as strings and exposing them as
 * DateTime values. It looks up participants' responses, and extra flags not marked DataMember stay
 * out of serialisation.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System;
using Zenriria.Core.Constants;
using System.Linq;

namespace Zenriria.Model
{
    [DataContract]
	public class EventDate : ICloneable
    {
        public EventDate()
        {
            SetFinalDateCollapsed = false;
            SetFinalDateSelected = false;
        }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares the same Responses and Availabilities
        /// lists, so changing a list through one object changes it for the other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #region Properties
        
        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "Responses")]
        public List<Response> Responses { get; set; }

        [DataMember(Name = "Availabilities")]
        public List<Availability> Availabilities { get; set; }

        [DataMember(Name = "Score")]
        public int Score { get; set; }

        [DataMember(Name = "ScorePercentage")]
        public int ScorePercentage { get; set; }

        [DataMember(Name = "Picked")]
        public bool Picked { get; set; }

        [DataMember(Name = "Start")]
        public string Start { get; set; }

        [DataMember(Name = "StartDay")]
        public bool StartDay { get; set; }

        [DataMember(Name = "End")]
        public string End { get; set; }

        [DataMember(Name = "EndDay")]
        public bool EndDay { get; set; }

        [DataMember(Name = "DateText")]
        public string Text { get; set; }

        /// <summary>
        /// Counts responses whose integer Score equals the enum value; Responses must be non-null,
        /// because the LINQ Count call throws on a null source.
        /// </summary>
        public int ResponseCount(Scores score)
        {
            return Responses.Count(item => item.Score == (int)score);
        }

        /// <summary>
        /// Parses Start with the current culture. If Start is null or does not parse, TryParse
        /// overwrites the result with DateTime.MinValue. The setter writes seconds precision, so
        /// 14:30:45.500 is stored as T14:30:45.
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                var result = DateTime.Now;
                DateTime.TryParse(Start, out result);

                return result;
            }
            set
            {
                Start = value.ToString("yyyy-MM-ddTHH:mm:ss");
            }
        }

        /// <summary>
        /// A null End maps to null in both directions; otherwise it parses and formats the same way
        /// as StartDateTime.
        /// </summary>
        public DateTime? EndDateTime
        {
            get
            {
                if (End == null)
                {
                    return null;
                }

                var result = DateTime.Now;
                DateTime.TryParse(End, out result);

                return result;
            }
            set
            {
                End = value.HasValue ? value.Value.ToString("yyyy-MM-ddTHH:mm:ss") : null;
            }
        }

        /// <summary>
        /// Returns the first response whose ParticipantId matches the participant's Id, or null
        /// when none matches.
        /// </summary>
        public Response GetParticipantResponse(Participant participant)
        {
            return Responses.FirstOrDefault(item => item.ParticipantId == participant.Id);
        }

        /// <summary>
        /// This and the next three properties have no DataMember, so serialisation skips them and
        /// they keep only client-side state.
        /// </summary>
        public bool SetFinalDateCollapsed { get; set; }

        public bool SetFinalDateSelected { get; set; }

        public int TempId { get; set; }

        public bool HideEditAvailability { get; set; }

        #endregion Properties
    }
}
