/*
 * Serialisable participant reference whose Clone copies it memberwise, so the copy is fully
 * independent.
 */
using System.Runtime.Serialization;
using System;

namespace Zenriria.Model
{
    [DataContract]
    public class Availability : System.ICloneable
    {
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        [DataMember (Name = "ParticipantId")]
		public int ParticipantId { get; set; }
    }
}
