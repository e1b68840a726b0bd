/*
 * WCF service contract for managing test environments. It lists versions and environments, and
 * creates, starts, stops and deletes an environment by its id. OnDemandServiceClient implements it
 * by forwarding each call over a fresh channel.
 */
using System.ServiceModel;
using Belnevo.CloudBackup.OnDemand.Contracts.Model;

namespace Belnevo.CloudBackup.OnDemand.Contracts
{
    [ServiceContract]
    public interface IOnDemandService
    {
        [OperationContract]
        string[] GetVersions();

        [OperationContract]
        TestEnvironment[] GetAll(string token);

        [OperationContract]
        void Create(CreateModel model, EncryptionModel encryption, string token, bool async = true);

        [OperationContract]
        bool Start(long id, string token);

        [OperationContract]
        bool Stop(long id, string token);

        [OperationContract]
        bool Delete(long id, string token);
    }
}
