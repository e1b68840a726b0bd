using System;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Extensions;
using ExportAttribute=update.Lib.Contracts.ExportAttribute;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
	/// <summary>
	/// Resets the session's default field values for the base info area, bracketed by the
	/// PreExecute and PostExecute events.
	/// </summary>
	[Export(typeof(IResetDefaultValuesCommand))]
	internal class ResetDefaultValuesCommand : IResetDefaultValuesCommand
	{
		private IInfoAreaService _infoArea;
		private bool _isDisposed;

		/// <summary> @see IResetDefaultValuesCommand#InfoArea </summary>
		public IInfoAreaService InfoArea
		{
			get { return _infoArea; }
		}

		/// <summary> @see IResetDefaultValuesCommand#Init </summary>
		public virtual void Init(IInfoAreaService infoArea)
		{
			if (infoArea == null)
				throw new ArgumentNullException("infoArea");
			if (_infoArea != null)
				throw new InvalidOperationException("This command has already been initialized.");

			_infoArea = infoArea;
		}

		#region IDisposable Members

		/// <summary> @see IDisposable#Dispose </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IResetDefaultValuesCommand Members

		/// <summary> @see IResetDefaultValuesCommand#Execute </summary>
		public virtual void Execute()
		{
			OnPreExecute();

			ISession session = _infoArea.Services.Get<ISession>();
			// The base info area index is used, so a derived info area resets the defaults of its
			// base.
			int infoAreaId = InfoArea.Schema.BaseInfoAreaIndex();
			// No try/catch here: a failure propagates unwrapped and PostExecute is not raised.
			session.ResetDefaultValues(infoAreaId);

			OnPostExecute();
		}

		#endregion

		/// <summary> Disposes the instance. </summary>
		/// <param name="isDisposing"> Whether the object is being disposed, in which case not only unmanaged but also managed resources will be disposed of. </param>
		protected virtual void Dispose(bool isDisposing)
		{
			if (_isDisposed || !isDisposing)
				return;

			_infoArea = null;
			_isDisposed = true;
		}

		#region ICommand Members

		/// <summary> @see ICommand#PreExecute </summary>
		public event EventHandler PreExecute;

		/// <summary> @see ICommand#PostExecute </summary>
		public event EventHandler PostExecute;

		/// <summary>
		///   Called before the input is actually read allowing the command to be aborted or an alternative result to be returned.
		/// </summary>
		protected virtual void OnPreExecute()
		{
			if (PreExecute != null)
				PreExecute(this, EventArgs.Empty);
		}

		/// <summary>
		///   Called after the input has been read.
		/// </summary>
		protected virtual void OnPostExecute()
		{
			if (PostExecute != null)
				PostExecute(this, EventArgs.Empty);
		}

		#endregion
	}
}
