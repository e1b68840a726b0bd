/*
 * Defines the upload message. The file name, task id, backup type and operation travel as headers
 * that the receiver must understand. The file content is the only body member, a stream, as a
 * streamed WCF binding requires.
 */
using System.IO;
using System.ServiceModel;

using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [MessageContract]
    public class UploadRequest
    {
        [MessageHeader(MustUnderstand = true)]
        public string FileName { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public string TaskId { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public BackupType BackupType { get; set; }

        [MessageHeader(MustUnderstand = true)]
        public BackupOperation Operation { get; set; }

        [MessageBodyMember(Order = 4)]
        public Stream Stream { get; set; }
    }
}
