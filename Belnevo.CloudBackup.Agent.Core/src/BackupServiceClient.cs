/*
 * Forwards each backup-service operation to a remote service by wrapping the call in a lambda and
 * handing it to ExecuteWithClient. That helper builds the binding, factory and channel, runs the
 * lambda on the channel, closes channel and factory on success, and aborts both in its finally
 * block in every case. The only state shared between calls is the endpoint set in the constructor,
 * so the operations need no particular order and each one stands on its own connection.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Belnevo.CloudBackup.Agent.Core.Interfaces;
using Belnevo.CloudBackup.Agent.Core.Model;
using Belnevo.CloudBackup.Agent.Core.Responses;

namespace Belnevo.CloudBackup.Agent.Core
{
    /// <summary>
    /// SOAP client for the backup service; every call opens a fresh channel to the stored endpoint
    /// with the default BasicHttpBinding.
    /// </summary>
    internal class BackupServiceClient : IBackupService
	{
		/// <summary>
		/// Set once in the constructor. Every call builds its EndpointAddress from this value, so
		/// all operations go to the same service.
		/// </summary>
		private readonly Uri endpoint;

		public BackupServiceClient(Uri endpoint)
		{
			this.endpoint = endpoint;
		}

		public GetBackupsResponse GetBackups(string token, BackupType type)
		{
		    return ExecuteWithClient(c => c.GetBackups(token, type));
		}

        public ResponseBase WarmUp(string token, string bucketId)
		{
            return ExecuteWithClient(c => c.WarmUp(token, bucketId));
        }

		public BackupOperationsResponse CreateBackup(string token, BackupType type)
		{
            return ExecuteWithClient(c => c.CreateBackup(token, type));
        }

	    public BackupOperationsResponse CreateChildBackup(string token, BackupType type, AgentInfo mainAgent, string backupTaskId)
	    {
            return ExecuteWithClient(c => c.CreateChildBackup(token, type, mainAgent, backupTaskId));
        }

		public BackupOperationsResponse RestoreBackup(string token, BackupInfo backup)
		{
            return ExecuteWithClient(c => c.RestoreBackup(token, backup));
        }

        public BackupOperationsResponse RestoreMainBackup(string token, BackupInfo backup, Dictionary<BackupType, AgentInfo> agents)
        {
            return ExecuteWithClient(c => c.RestoreMainBackup(token, backup, agents));
        }

        public BackupOperationsResponse RestoreChildBackup(string token, BackupType type, AgentInfo mainAgent, string backupTaskId)
        {
            return ExecuteWithClient(c => c.RestoreChildBackup(token, type, mainAgent, backupTaskId));
        }

        /// <summary>
        /// Unlike the other operations, this one sends no token. Its two arguments go to the
        /// service unchanged.
        /// </summary>
        public ResponseBase RestoreChildBackupFinished(BackupType backupType, string backupTaskId)
        {
            return ExecuteWithClient(c => c.RestoreChildBackupFinished(backupType, backupTaskId));
        }

        public GetTasksResponse GetTasks(string token, string[] taskIds, bool addPending)
		{
            return ExecuteWithClient(c => c.GetTasks(token, taskIds, addPending));
        }

        public ResponseBase ChangeSettings(string token, Settings newSettings)
        {
            return ExecuteWithClient(c => c.ChangeSettings(token, newSettings));
        }

        public ResponseBase UpdateScheduler(string token, IList<SchedulerTask> tasks)
        {
            return ExecuteWithClient(c => c.UpdateScheduler(token, tasks));
        }

        public GetRolesResponse GetRoles(string token)
        {
            return ExecuteWithClient(c => c.GetRoles(token));
        }

        public GetEncryptionConfigResponse GetEncryptionConfig(string token)
        {
            return ExecuteWithClient(c => c.GetEncryptionConfig(token));
        }
        
        public ResponseBase Disconnect(string token)
        {
            return ExecuteWithClient(c => c.Disconnect(token));
        }

        /// <summary>
        /// Each call builds a new ChannelFactory, which is closed or aborted before returning.
        /// </summary>
        private T ExecuteWithClient<T>(Func<IBackupService, T> action)
        {
            // A default binding keeps buffered transfer and the stock timeouts and message size
            // limits. Unlike the streamed upload client, it therefore suits small request and
            // response messages.
            var binding = new BasicHttpBinding();
            var address = new EndpointAddress(endpoint);

            // Starting at null matters if CreateChannel throws. The cast in the finally block then
            // yields null, and only the factory is aborted.
            IBackupService channel = null;
            var factory = new ChannelFactory<IBackupService>(binding, address);
            try
            {
                channel = factory.CreateChannel();
                // Exceptions from the service call propagate to the caller after the finally block
                // has aborted the channel.
                var retVal = action(channel);
                var communicationObj = channel as ICommunicationObject;
                if (communicationObj != null)
                {
                    // Close is placed before the return so a failure in Close still reaches the
                    // caller, and the channel is then aborted.
                    communicationObj.Close();
                }

                factory.Close();
                return retVal;
            }
            finally
            {
                // This also runs after a successful Close, where Abort on the already closed
                // objects does nothing more. It only takes effect when an exception left the
                // channel or factory open.
                var communicationObj = channel as ICommunicationObject;
                if (communicationObj != null)
                {
                    communicationObj.Abort();
                }

                // The factory is aborted even when channel creation failed, so no factory outlives
                // the call.
                factory.Abort();
            }
        }
	}
}
