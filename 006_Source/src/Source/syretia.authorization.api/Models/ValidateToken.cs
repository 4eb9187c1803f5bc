/*
 * Data contract reporting whether a token is valid, with a message serialised as msg.
 */
using System.Runtime.Serialization;

namespace Syretia.Authorization.Api.Models
{
  [DataContract]
  public class ValidateToken
  {
    [DataMember(Name = "is_valid")]
    public bool IsValid { get; set; }

    [DataMember(Name = "msg")]
    public string Message { get; set; }
  }
}
