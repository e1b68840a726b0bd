/*
 * Sends upload requests to the file service over a new WCF channel for each call. Upload passes
 * its request to ExecuteWithClient. That method builds a streamed MTOM binding with sixty-minute
 * timeouts and opens a channel factory for the stored endpoint. It runs the call, then closes the
 * channel and the factory. A finally block then aborts both, so an exception during the call or
 * the close still tears them down.
 */
using System;

using System.ServiceModel;

using Belnevo.CloudBackup.Agent.Core.Interfaces;
using Belnevo.CloudBackup.Agent.Core.Model;
using Belnevo.CloudBackup.Agent.Core.Responses;

namespace Belnevo.CloudBackup.Agent.Core
{
	internal class BackupFileServiceClient : IBackupFileService
	{
	    private readonly Uri endpoint;
        public BackupFileServiceClient(Uri endpoint)
		{
		    this.endpoint = endpoint;
		}
	
		public UploadResponse Upload(UploadRequest uploadRequest)
		{
			return ExecuteWithClient(c => c.Upload(uploadRequest));
		}

		
		private T ExecuteWithClient<T>(Func<IBackupFileService, T> action)
		{
		    // Streamed transfer lets the Stream body of UploadRequest go out without buffering the
		    // whole file, and the long timeouts give slow large uploads room to finish.
		    var binding = new BasicHttpBinding
		                      {
		                          TransferMode = TransferMode.Streamed,
		                          MessageEncoding = WSMessageEncoding.Mtom,
		                          SendTimeout = TimeSpan.FromMinutes(60),
		                          CloseTimeout = TimeSpan.FromMinutes(60),
		                          OpenTimeout = TimeSpan.FromMinutes(60),
		                          ReceiveTimeout = TimeSpan.FromMinutes(60)
		                      };
		    var address = new EndpointAddress(endpoint);

            IBackupFileService channel = null;
            var factory = new ChannelFactory<IBackupFileService>(binding, address);
            try
            {
                channel = factory.CreateChannel();
                // The result is held until Close has run, so if closing throws, the exception
                // propagates and no value is returned.
                var retVal = action(channel);
                var communicationObj = channel as ICommunicationObject;
                if (communicationObj != null)
                {
                    communicationObj.Close();
                }
                factory.Close();

                return retVal;
            }
            finally
            {
                var communicationObj = channel as ICommunicationObject;
                if (communicationObj != null)
                {
                    communicationObj.Abort();
                }
                factory.Abort();
            }
        }

    }
}
