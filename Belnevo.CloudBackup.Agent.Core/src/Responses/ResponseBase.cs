/*
 * Base of the operation responses, each of which can carry a replacement token in NewToken.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [Serializable]
    [DataContract]
    public class ResponseBase
    {
        [DataMember]
        public string NewToken { get; set; }
    }
}
