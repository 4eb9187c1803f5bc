/*
 * Data contract for a token's claim set, serialised under the short names iss, scope, aud, exp and
 * iat, with both time values held as doubles.
 */
using System.Runtime.Serialization;

namespace Syretia.Authorization.Api.Models
{
  [DataContract(Name = "ClaimSet")]
  public class AuthorisationClaimSet
  {
    [DataMember(Name = "iss")]
    public string Issuer { get; set; }

    [DataMember(Name = "scope")]
    public string Scope { get; set; }

    [DataMember(Name = "aud")]
    public string Audience { get; set; }

    [DataMember(Name = "exp")]
    public double Expires { get; set; }

    [DataMember(Name = "iat")]
    public double IssuedAt { get; set; }
  }
}
