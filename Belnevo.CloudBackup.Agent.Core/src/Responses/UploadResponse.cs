/*
 * The reply to an upload, whose only body member reports whether the upload succeeded.
 */
using System.ServiceModel;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [MessageContract]
    public class UploadResponse
    {
        [MessageBodyMember(Order = 1)]
        public bool UploadSucceeded { get; set; }
    }
}
