// Stand-in for the cloud on-demand service (WCF BasicHttp IOnDemandService) that builds test environments from
// backups or distributions. Keeps each customer's environments in memory; the token must come from the auth stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Belnevo.CloudBackup.OnDemand.Contracts;
using Belnevo.CloudBackup.OnDemand.Contracts.Model;

namespace Belnevo.CloudBackup.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class OnDemandService : IOnDemandService
    {
        private readonly Dictionary<long, Tuple<long, TestEnvironment>> environments = new Dictionary<long, Tuple<long, TestEnvironment>>();
        private readonly AuthService auth;
        private readonly string[] versions;
        private long lastId;

        /// <param name="versions">The product versions this service can start environments of.</param>
        public OnDemandService(AuthService auth, params string[] versions)
        {
            this.auth = auth;
            this.versions = versions;
        }

        public string[] GetVersions()
        {
            return versions;
        }

        public TestEnvironment[] GetAll(string token)
        {
            var client = Client(token);
            lock (environments) return environments.Values.Where(e => e.Item1 == client && e.Item2.Deleted == null).Select(e => e.Item2).ToArray();
        }

        public void Create(CreateModel model, EncryptionModel encryption, string token, bool async = true)
        {
            var client = Client(token);
            var environment = (TestEnvironment)model;
            if (environment.AppSource == AppSource.Backup && environment.BackupId == null) throw new FaultException("A backup id is needed.");
            lock (environments)
            {
                environment.Id = ++lastId;
                environment.ClientId = client;
                environment.Created = DateTimeOffset.Now;
                environment.ContainerId = Guid.NewGuid().ToString("N");
                environment.Status = TestEnvironmentStatus.Initialized;
                environments.Add(environment.Id, Tuple.Create(client, environment));
            }
        }

        public bool Start(long id, string token)
        {
            return Change(id, token, s => s != TestEnvironmentStatus.Up, TestEnvironmentStatus.Up);
        }

        public bool Stop(long id, string token)
        {
            return Change(id, token, s => s == TestEnvironmentStatus.Up, TestEnvironmentStatus.Exited);
        }

        public bool Delete(long id, string token)
        {
            return Change(id, token, s => true, TestEnvironmentStatus.Deleted);
        }

        private bool Change(long id, string token, Func<TestEnvironmentStatus, bool> allowed, TestEnvironmentStatus status)
        {
            var client = Client(token);
            lock (environments)
            {
                Tuple<long, TestEnvironment> e;
                if (!environments.TryGetValue(id, out e) || e.Item1 != client || e.Item2.Deleted != null || !allowed(e.Item2.Status)) return false;
                e.Item2.Status = status;
                if (status == TestEnvironmentStatus.Deleted) e.Item2.Deleted = DateTimeOffset.Now;
                return true;
            }
        }

        private long Client(string token)
        {
            var client = auth.ClientOf(token);
            if (client == null) throw new FaultException("The security token is not valid.");
            return client.Value;
        }
    }
}
