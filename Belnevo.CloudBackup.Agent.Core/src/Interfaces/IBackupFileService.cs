/*
 * WCF contract with a single operation that takes an UploadRequest and returns an UploadResponse.
 */
using System.ServiceModel;
using Belnevo.CloudBackup.Agent.Core.Responses;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    [ServiceContract]
    public interface IBackupFileService
    {
        [OperationContract]
        UploadResponse Upload(UploadRequest uploadRequest);
    }
}
