/*
 * Data contract for an issued token reply; expires_in is a short, so it can only hold values up to
 * 32767.
 */
using System.Runtime.Serialization;

namespace Syretia.Authorization.Api.Models
{
  [DataContract]
  public class ResponseToken
  {
    [DataMember(Name = "access_token")]
    public string Token { get; set; }

    [DataMember(Name = "token_type")]
    public string Type { get; set; }

    [DataMember(Name = "expires_in")]
    public short Expires { get; set; }
  }
}
