/*
 * Data contract for a token header, serialising its algorithm and type under the names alg and
 * typ.
 */
using System.Runtime.Serialization;

namespace Syretia.Authorization.Api.Models
{
  [DataContract]
  public class AuthorisationHeader
  {
    [DataMember(Name = "alg")]
    public string Algorithm { get; set; }

    [DataMember(Name = "typ")]
    public string Type { get; set; }
  }
}
