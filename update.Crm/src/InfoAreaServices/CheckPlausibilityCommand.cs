using System;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Logging;
using ExportAttribute=update.Lib.Contracts.ExportAttribute;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
	/// <summary>
	/// Checks the entries of a business object for plausibility through a write cursor, either for
	/// all fields or only for FieldIds. Nothing is saved.
	/// </summary>
	[Export(typeof(ICheckPlausibilityCommand))]
	internal class CheckPlausibilityCommand : ICheckPlausibilityCommand
	{
		#region Construction

		#endregion

		#region Events

		#endregion

		#region Properties

		/// <summary>
		///   The result of the plausibility check.
		/// </summary>
		public PlausibilityCheckResult Results { get; set; }

		/// <summary> @see ICheckPlausibilityCommand#InfoArea </summary>
		public IInfoAreaService InfoArea
		{
			get { return _infoArea; }
		}

		#endregion

		#region Methods

		/// <summary> @see ICheckPlausibilityCommand#Init </summary>
		public virtual void Init(IInfoAreaService infoArea)
		{
			if (infoArea == null)
				throw new ArgumentNullException("infoArea");
			if (_infoArea != null)
				throw new InvalidOperationException("This command has already been initialized.");

			_infoArea = infoArea;
		}

		/// <summary> @see IDisposable#Dispose </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary> @see ICheckPlausibilityCommand#Execute </summary>
		public virtual PlausibilityCheckResult Execute()
		{
			OnPreExecute();
			ExecuteInternal();
			OnPostExecute();

			return Results;
		}

		void ICommand.Execute()
		{
			Execute();
		}

		/// <summary> Disposes the instance. </summary>
		/// <param name="isDisposing"> Whether the object is being disposed, in which case not only unmanaged but also managed resources will be disposed of. </param>
		protected virtual void Dispose(bool isDisposing)
		{
			if (_isDisposed || !isDisposing)
				return;

			_infoArea = null;
			_isDisposed = true;
		}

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

		protected virtual LinkRecordReference[] BuildLinks()
		{
			// Null Links leaves the cursor without link references, not with an empty set.
			if (Links != null)
				return LinkTools.BuildWriteLinks(BusinessObject, Links);

			return null;
		}

		private void ExecuteInternal()
		{
			try
			{
				PlausibilityCheckResult result;
				using (IWriteCursor cursor = CreateCursor())
				{
					// The record id is logged as invalid regardless of the RecordId property.
					CursorTools.LogCursor("CheckPlausibility", RecordUid.From(InfoArea.InfoAreaId, RecordId.Invalid), cursor);

					cursor.Open();

					// An empty FieldIds array is treated like null and checks every field.
					if (FieldIds == null || FieldIds.Length == 0)
						result = cursor.CheckPlausibility();
					else
						result = cursor.CheckPlausibility(FieldIds);

					cursor.Close();
				}

				Results = result;
			}
			catch (Exception ex)
			{
				// The message mentions conditional rights even though this command checks
				// plausibility.
				string message = string.Format(CultureInfo.CurrentCulture, "Failed to check conditional rights for info area '{0}'.", InfoArea);

				ExceptionTools.ThrowIfTransformed(ex, message, this);
				throw;
			}
		}

		private IWriteCursor CreateCursor()
		{
			IWriteCursor cursor = InfoArea.Services.Get<ISession>().CreateWriteCursor(InfoArea.Schema.BaseInfoAreaIndex(), RecordId.ToInt64());

			cursor.LinkRecordReferences = BuildLinks();
			// BusinessObject must be set before Execute, as it is dereferenced here without a null
			// check.
			cursor.Fields = BusinessObject.ToWriteCursorFields();

			cursor.Flags = CursorFlags.WriteSearchAccess;

			// The old value is paired only with the first field id. Any further ids get no old
			// value.
			if (OldValue != null && FieldIds != null && FieldIds.Any())
				cursor.OldFields = new WriteCursorField[] { new WriteCursorField { FieldId = FieldIds.First(), Value = OldValue } };

			// The catalog flags are chosen before SecureFlags so they pass through the same
			// filtering.
			if (BusinessObject.CatalogValueEncoding == CatalogValueEncoding.Text)
				cursor.Flags |= CursorFlags.TextValues;
			else if (BusinessObject.CatalogValueEncoding == CatalogValueEncoding.Key)
				cursor.Flags |= CursorFlags.Keys;

			cursor.Flags = CursorTools.SecureFlags(cursor.Flags);

			return cursor;
		}

		#endregion

		#region Fields

		private IInfoAreaService _infoArea;
		private bool _isDisposed;

		#endregion

		#region ICheckPlausibilityCommand Members

		/// <summary> @see ICheckPlausibilityCommand#BusinessObject </summary>
		public IBusinessObject BusinessObject { get; set; }

		/// <summary> @see ICheckPlausibilityCommand#RecordId </summary>
		public RecordId RecordId { get; set; }

		/// <summary> @see ICheckPlausibilityCommand#Links </summary>
		public System.Collections.Generic.IList<IBusinessObjectLink> Links { get; set; }

		public int[] FieldIds { get; set; }
		public string OldValue { get; set; }

		#endregion

		#region ICommand Members

		/// <summary> @see ICommand#PreExecute </summary>
		public event EventHandler PreExecute;

		/// <summary> @see ICommand#PostExecute </summary>
		public event EventHandler PostExecute;

		#endregion
	}
}
