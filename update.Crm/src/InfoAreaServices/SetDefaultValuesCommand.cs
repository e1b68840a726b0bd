using System;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Extensions;
using ExportAttribute=update.Lib.Contracts.ExportAttribute;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
	/// <summary>
	/// Sets default field values in the session for the base info area. Catalog values are read as
	/// text only when CatalogValueEncoding is Text.
	/// </summary>
	[Export(typeof(ISetDefaultValuesCommand))]
	internal class SetDefaultValuesCommand : ISetDefaultValuesCommand
	{
		private IInfoAreaService _infoArea;
		private bool _isDisposed;

		/// <summary> @see ISetDefaultValuesCommand#InfoArea </summary>
		public IInfoAreaService InfoArea
		{
			get { return _infoArea; }
		}

		/// <summary> @see ISetDefaultValuesCommand#FieldsAndValues </summary>
		public FieldAndValue[] FieldsAndValues { get; set; }

		public CatalogValueEncoding CatalogValueEncoding { get; set; }

		/// <summary> @see ISetDefaultValuesCommand#Init </summary>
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

		#region ISetDefaultValuesCommand Members

		/// <summary> @see ISetDefaultValuesCommand#Execute </summary>
		public virtual void Execute()
		{
			OnPreExecute();

			ISession session = _infoArea.Services.Get<ISession>();
			// Every encoding other than Text, including Key, is passed on as non-text.
			bool catalogValuesAreText = CatalogValueEncoding == CatalogValueEncoding.Text;
			int infoAreaId = InfoArea.Schema.BaseInfoAreaIndex();
			// FieldsAndValues is passed as is. Whether null is accepted is up to the session.
			session.SetDefaultValues(infoAreaId, FieldsAndValues, catalogValuesAreText);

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
