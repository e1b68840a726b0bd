/*
 * Wraps one overridable unit of work, Action, in an AsyncOperation so a caller can start it and
 * wait a bounded time for it; each instance gets a fresh GUID as its JobId, and disposing it
 * releases the wrapped operation.
 */
namespace update.Mobile.Services
{
	using System;
	
	using update.Lib.Threading;


	public class AsyncMobileServicesOperation : IDisposable
	{
		private AsyncOperation<int> _asyncOperation;

		
		public AsyncMobileServicesOperation()
		{
			this.JobId = Guid.NewGuid().ToString();

			// The delegate calls the virtual Action only when the operation runs, so a derived
			// override runs after its own constructor has finished.
			this._asyncOperation = new AsyncOperation<int>(
				delegate(AsyncOperation<int> asyncOperation)
				{
					return this.Action();
				}
				);
		}

		
		public string JobId
		{
			get;
			protected set;
		}

		
		public virtual int Action()
		{
			return 0;
		}

		
		public AsyncOperation<int> AsyncOperation
		{
			get
			{
				return this._asyncOperation;
			}
		}

		public bool Execute(TimeSpan waitTime)
		{
			this._asyncOperation.Execute();
			return this._asyncOperation.Wait(waitTime);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this._asyncOperation != null)
			{
				this._asyncOperation.Dispose();
				this._asyncOperation = null;
			}
		}
	}
}
