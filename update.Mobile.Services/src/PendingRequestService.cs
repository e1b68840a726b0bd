/*
 * Answers a poll for a long-running operation stored in the session under "AsyncOperation". If the
 * operation has completed, the slot is cleared before the final response is written and the
 * request is finished, so the next poll finds nothing. Otherwise only a pending response is
 * written. Polling with no stored operation throws.
 */
using System;
using update.Lib.Contracts;
using update.Mobile.Services.Synchronization;

namespace update.Mobile.Services {
    /// <summary>
    /// Service that handles pending requests
    /// </summary>
    [Export(Name = "MobileService/PendingRequest", Scope = "update/Application")]
    public sealed class PendingRequestService : IMobileService, IVersionedService {
        #region methods

        #region public methods

        /// <summary>
        /// Processes the pending requests
        /// </summary>
        /// <param name="context">context</param>
        public void ProcessRequest(RequestContext context) {
            var asyncRequest = context.Session.Properties["AsyncOperation"] as AsynchronousRequest;
            // A missing entry, or one that is not an AsynchronousRequest, means there is nothing
            // to poll.
            if (asyncRequest == null) {
                throw new NotSupportedException("no active asynchronous operation");
            }
            if (asyncRequest.AsyncOperation.IsCompleted) {
                // Clearing the slot first means that a later poll throws NotSupportedException
                // instead of returning the same result twice.
                context.Session.Properties["AsyncOperation"] = null;
                asyncRequest.CreateResponse(context.Output);
                asyncRequest.Finish(context.Session);
            } else {
                asyncRequest.CreatePendingResponse(context.Output);
            }
        }
        public bool SupportsAsynchronousExecution {
            get { return false; }
        }
        public string Version {
            get { return "1.0"; }
        }
        public string VersionInfo {
            get { return null; }
        }
        #endregion // public methods

        #endregion // methods
    }
}
