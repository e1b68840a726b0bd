using System;
using System.Threading;
using System.Threading.Tasks;
using update.Lib.Contracts;
using update.Lib.Contracts.Threading;

namespace update.Lib.Threading
{
    /// <summary>
    /// Runs a function on the thread pool once <see cref="Execute"/> is called. The function gets the
    /// operation to report progress and to see an abort.
    /// </summary>
    public class AsyncOperation<T> : AsyncOperation, IAsyncOperation<T>, IDisposable
    {
        private readonly Func<AsyncOperation<T>, T> _work;
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly ManualResetEventSlim _completed = new ManualResetEventSlim();
        private T _result;
        private Exception _error;

        public AsyncOperation(Func<AsyncOperation<T>, T> work)
        {
            if (work == null) throw new ArgumentNullException(nameof(work));

            _work = work;
            PercentComplete = -1;
        }

        public bool IsCompleted
        {
            get { return _completed.IsSet; }
        }

        public override bool IsAborted
        {
            get { return _cancellation.IsCancellationRequested; }
        }

        public double PercentComplete { get; set; }

        public CancellationToken CancellationToken
        {
            get { return _cancellation.Token; }
        }

        /// <summary>
        /// The result; rethrows the error of a failed operation. Waits until the operation is done.
        /// </summary>
        public T Result
        {
            get
            {
                _completed.Wait();
                if (_error != null) throw new AggregateException(_error);
                return _result;
            }
        }

        public void Execute()
        {
            Task.Run(() =>
            {
                try
                {
                    _result = _work(this);
                    PercentComplete = 100;
                }
                catch (Exception ex)
                {
                    _error = ex;
                }
                finally
                {
                    _completed.Set();
                }
            });
        }

        public bool Wait(TimeSpan timeout)
        {
            return _completed.Wait(timeout);
        }

        public void Abort()
        {
            _cancellation.Cancel();
            AbortHandler?.Invoke();
        }

        /// <summary>
        /// Frees the cancellation source of a dropped operation.
        /// </summary>
        public void Dispose()
        {
            _cancellation.Dispose();
        }
    }

    /// <summary>
    /// The untyped side of an <see cref="AsyncOperation{T}"/> that the running work sees: the abort
    /// state, and a handler that Abort also calls (e.g. to abort a database job in progress).
    /// </summary>
    public abstract class AsyncOperation
    {
        public Action AbortHandler { get; set; }

        public abstract bool IsAborted { get; }

        public void AssertNotAborted()
        {
            if (IsAborted) throw new update.Lib.Contracts.Exceptions.OperationAbortedException("The operation has been aborted.");
        }
    }

    /// <summary>
    /// An <see cref="IAsyncOperation{T}"/> kept by the process service under an id.
    /// </summary>
    public class AsyncProcess<T> : IAsyncProcess
    {
        public string Id { get; set; }

        public IAsyncOperation<T> AsyncOperation { get; set; }

        public object Tag { get; set; }

        IAsyncOperation IAsyncProcess.AsyncOperation
        {
            get { return AsyncOperation; }
        }
    }
}
