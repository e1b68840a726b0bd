/*
 * Carries the encryption settings handed to the agent, the algorithm and the password string,
 * along with the shared new token.
 */
using System;
using System.Runtime.Serialization;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [Serializable]
    [DataContract]
    public class GetEncryptionConfigResponse : ResponseBase
    {
        [DataMember]
        public CryptographicAlgorithm CryptographicAlgorithm { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
