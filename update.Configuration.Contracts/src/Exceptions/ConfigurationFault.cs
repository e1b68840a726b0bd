/*
 * Carries an error identifier and a message as a data contract, so that a service fault can be
 * serialized.
 */
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Exceptions {
  [DataContract( Namespace = "http://schema.vendor.example/configuration/services" )]
  public class ConfigurationFault {
    [DataMember]
    public ErrorUid ErrorUid {
      get; set;
    }

    [DataMember]
    public string Message {
      get; set;
    }
  }
}
