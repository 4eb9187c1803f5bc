using System;
using System.Runtime.Serialization;
using SQLite;

namespace Zenriria.Model
{
    /// <summary>
    /// The keys and address of the app at the Drarofen registration service; ApiUrl ends with '/'.
    /// </summary>
    public class DrarofenApplication
    {
        public string PublicKey { get; set; }

        public string PrivateKey { get; set; }

        public string ApiUrl { get; set; }
    }

    /// <summary>
    /// The client identifier that Drarofen gave this install, and the day of the last heartbeat.
    /// </summary>
    public class DrarofenRegistration
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Identifier { get; set; }

        public DateTime DayLastSync { get; set; }
    }

    [DataContract]
    public class IpInformation
    {
    }
}
