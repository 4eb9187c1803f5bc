/*
 * Serialisable participant answer to one date, holding an integer score and remark, plus UI-only
 * state that is not serialised.
 */
using System.Runtime.Serialization;
using Zenriria.Core.Constants;

namespace Zenriria.Model
{
    [DataContract]
    public class Response : System.ICloneable
    {
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public Response()
        {
            RemarkFieldVisible = false;
        }

        #region Properties

        [DataMember(Name = "ParticipantId")]
        public int ParticipantId { get; set; }

        [DataMember(Name = "Score")]
        public int Score { get; set; }

        /// <summary>
        /// Typed view over Score without its own DataMember, so only the integer is serialised; the
        /// cast does not check that the value is a defined Scores member.
        /// </summary>
        public Scores ScoreEnum 
        {
            get
            {
                return (Scores)Score;
            }
            set
            {
                Score = (int)value;
            }
        }

        [DataMember(Name = "Remark")]
        public string Remark { get; set; }

        public bool RemarkFieldVisible { get; set; }

        public bool HasFocus { get; set; }

        #endregion
    }
}
