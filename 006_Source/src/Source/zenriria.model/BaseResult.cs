/*
 * An empty data contract base for server results, a static IEnvironment that BaseModel shares
 * across the whole process, and a token value with its expiry.
 */
using System;
using System.Runtime.Serialization;

namespace Zenriria.Model
{
    [DataContract]
    public class BaseResult
    {
    }

    public class BaseModel
    {
        public static IEnvironment Environment { get; set; }
    }

    [DataContract]
    public class Token
    {
        [DataMember(Name = "Value")]
        public string Value { get; set; }

        [DataMember(Name = "Expires")]
        public DateTime Expires { get; set; }
    }
}
