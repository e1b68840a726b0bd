/*
 * Reports the state of a background operation to a channel client, looked up by process id through
 * IProcessService. FeedAsyncResult writes straight to the writer, while AsyncResult<T> returns the
 * matching feed object or the typed result. Both follow the same decision path: an unknown id
 * yields nothing, a running operation is aborted or reported as pending, and a finished one is
 * reported as aborted or complete. Each small private class writes one answer shape.
 */
using System;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Threading;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Lib;

namespace update.Web.Channels
{
    /// <summary>
    /// Provides channel methods for asynchronous server operations.
    /// </summary>
    [Channel]
    public class AsyncProcessChannel : Channel
    {
        /// <summary>
        /// A single shared instance serves every call, since it holds no state.
        /// </summary>
        private static readonly AsyncAborted _asyncAborted = new AsyncAborted();

        private class AsyncAborted : IChannelFeed
        {
            #region IChannelFeed Members

            public void Feed(IChannelWriter writer)
            {
                writer.Write("aborted", true);
            }

            #endregion IChannelFeed Members
        }

        private class AsyncProcess : IChannelFeed
        {
            private readonly string _processId;

            public AsyncProcess(string processId)
            {
                _processId = processId;
            }

            #region IChannelFeed Members

            public void Feed(IChannelWriter writer)
            {
                // The id is nested inside a "$process" element rather than written as a top-level
                // value.
                writer.WriteElementStart("$process");
                writer.Write("id", _processId);
                writer.WriteElementEnd();
            }

            #endregion
        }

        private class AsyncPending : IChannelFeed
        {
            private readonly double _percentComplete;

            public AsyncPending(double percentComplete)
            {
                _percentComplete = percentComplete;
            }

            #region IChannelFeed Members

            public void Feed(IChannelWriter writer)
            {
                writer.Write("pending", true);
                // Zero or negative progress is omitted: 0.0 writes only pending, while 42.5 also
                // writes percentComplete 42.5.
                if (_percentComplete > 0) writer.Write("percentComplete", _percentComplete);
            }

            #endregion IChannelFeed Members
        }

        private class AsyncComplete : IChannelFeed
        {
            #region IChannelFeed Members

            public void Feed(IChannelWriter writer)
            {
                writer.Write("complete", true);
            }

            #endregion IChannelFeed Members
        }

        /// <summary>
        /// Writes results for the process to the specified channel writer.
        /// </summary>
        /// <param name="writer">The channel writer.</param>
        /// <param name="process">The background process.</param>
        public static void Feed(IChannelWriter writer, IAsyncProcess process)
        {
            // Only the process id is taken, so the output matches what ProcessResult yields for
            // the same id.
            var result = new AsyncProcess(process.Id);
            result.Feed(writer);
        }

        /// <summary>
        /// Gets the results of an asynchronous operation.
        /// </summary>
        /// <param name="processId">The process ID.</param>
        /// <param name="abort">Whether to abort the running operation.</param>
        /// <param name="writer">The channel writer.</param>
        [ChannelMethod]
        public void GetAsyncResult(IChannelWriter writer, string processId, bool abort)
        {
            FeedAsyncResult(Services, writer, processId, abort);
        }

        /// <summary>
        /// Gets the results of an asynchronous operation.
        /// </summary>
        [Obsolete("Use 'FeedAsyncResult' instead.")]
        public static void GetAsyncResult(IServiceLocator services, IChannelWriter writer, string processId, bool abort)
        {
            FeedAsyncResult(services, writer, processId, abort);
        }

        /// <summary>
        /// Gets the results of an asynchronous operation.
        /// </summary>
        public static void FeedAsyncResult(IServiceLocator services, IChannelWriter writer, string processId, bool abort = false)
        {
            // The as-cast turns a process that is not an IAsyncProcess into null, which is handled
            // like an unknown id.
            var proc = services.Get<IProcessService>().TryGetProcess(processId) as IAsyncProcess;

            // For an unknown id nothing is written, so the client receives an empty answer.
            if (proc == null) return;

            IAsyncOperation aop = proc.AsyncOperation;

            if (!aop.IsCompleted)
            {
                if (abort)
                {
                    // The abort is requested first, and then only the aborted flag is written,
                    // without any progress.
                    aop.Abort();
                    _asyncAborted.Feed(writer);
                }
                else
                {
                    var result = new AsyncPending(aop.PercentComplete);
                    result.Feed(writer);
                }

                // This return keeps a running operation from reaching the completion branches
                // below.
                return;
            }

            // For a finished operation, abort does not call Abort; it only replaces the result
            // with the aborted flag.
            if (abort)
            {
                _asyncAborted.Feed(writer);
                return;
            }

            // An ExecuteAsyncTag writes the completion output itself; any other tag, or none,
            // yields only complete=true.
            var tag = proc.Tag as ExecuteAsyncTag;
            if (tag != null)
            {
                Assumes.NotNull(tag);
                tag.Complete(writer);
            }
            else
            {
                var result = new AsyncComplete();
                result.Feed(writer);
            }
        }

        /// <summary>
        /// Creates a channel feed from the result of a certain process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        public static object ProcessResult(string processId)
        {
            // Returned as object so it can be handed back from a channel method, where it writes
            // the process element.
            return new AsyncProcess(processId);
        }

        /// <summary>
        /// Collects incoming results for an specified process id.
        /// </summary>
        public static object AsyncResult<T>(IServiceLocator services, string processId, bool abort)
        {
            var proc = services.Get<IProcessService>().TryGetProcess(processId) as IAsyncProcess;

            // Unknown ids give null here, in contrast to FeedAsyncResult, which writes nothing.
            if (proc == null) return null;

            // The direct cast throws InvalidCastException when the operation was not created for
            // type T.
            IAsyncOperation<T> aop = (IAsyncOperation<T>)proc.AsyncOperation;

            if (!aop.IsCompleted)
            {
                if (abort)
                {
                    aop.Abort();
                    return _asyncAborted;
                }

                return new AsyncPending(aop.PercentComplete);
            }

            if (abort) return _asyncAborted;

            // Once completed without abort, the typed result itself is returned instead of a feed.
            return aop.Result;
        }
    }
}
