using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Logging;
using ExportAttribute=update.Lib.Contracts.ExportAttribute;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
	/// <summary>
	/// Evaluates condition-dependent access rights for the selected fields, either of a stored
	/// record or of unsaved values when RecordId is invalid.
	/// </summary>
	[Export(typeof(ICheckConditionalRightsCommand))]
	internal class CheckConditionalRightsCommand : ICheckConditionalRightsCommand
	{
		#region Construction

		#endregion

		#region Events

		#endregion

		#region Properties

		/// <summary>
		///   The result of the check for conditional rights.
		/// </summary>
		public ConditionalRight[] Results { get; set; }

		/// <summary> @see ICheckConditionalRightsCommand#InfoArea </summary>
		public IInfoAreaService InfoArea
		{
			get { return _infoArea; }
		}

		/// <summary> @see ICheckConditionalRightsCommand#FieldsToCheck </summary>
		public IOutputFieldsCollection FieldsToCheck
		{
			// Created lazily against the bound info area, so reading it before Init binds the
			// collection to a null area.
			get { return _fieldsToCheck ?? (_fieldsToCheck = new OutputFieldsCollection(_infoArea)); }
			set { _fieldsToCheck = value; }
		}

		public FieldAndValue[] ValuesToCheck { get; set; }

		#endregion

		#region Methods

		/// <summary> @see ICheckConditionalRightsCommand#Init </summary>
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

		/// <summary> @see ICheckConditionalRightsCommand#Execute </summary>
		public virtual IList<ConditionalRight> Execute()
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

		private void ExecuteInternal()
		{
			try
			{
				using (IReadCursor cursor = CreateCursor())
				{
					Log log = Log.Current;
					if (log.IsLogged(LogFacilities.Database, LogLevel.Debug))
					{
						StringBuilder sb = new StringBuilder();
						sb.Append("CheckConditionalRightsCommand(");
						sb.Append(InfoArea.InfoAreaId);
						sb.Append(",RecordId='");
						sb.Append(RecordId.ToString());
						sb.Append("'");
						sb.Append(")");
						log.Info(LogFacilities.Database, sb.ToString());
					}

					cursor.Open();

					try
					{
						// A valid RecordId checks the stored record together with ValuesToCheck.
						// Otherwise only the supplied values count, and null becomes an empty
						// array.
						if (!RecordId.IsInvalid)
							Results = cursor.CheckConditionalRights(RecordId.ToInt64(), ValuesToCheck, Options);
						else
							Results = cursor.CheckConditionalRights(ValuesToCheck ?? new FieldAndValue[0], Options);
					}
					finally
					{
						// The close sits in finally so the cursor is closed even when the check
						// throws, before the outer handler wraps the exception.
						cursor.Close();
					}
				}
			}
			catch (Exception ex)
			{
				string message = String.Format(CultureInfo.CurrentCulture,
					"Failed to check conditional rights for info area '{0}'.", InfoArea);

				ExceptionTools.ThrowIfTransformed(ex, message, this);
				throw;
			}
		}

		private IReadCursor CreateCursor()
		{
			IReadCursor cursor = InfoArea.Services.Get<ISession>().CreateReadCursor(InfoArea.Schema.BaseInfoAreaIndex());
			cursor.Flags |= CursorFlags.EvaluateRights;
			cursor.Flags = CursorTools.SecureFlags(cursor.Flags);
			// At most one record is needed, matching the single record id.
			cursor.MaxRecords = 1;
			cursor.LinkRecordReferences = LinkTools.BuildLinks(InfoArea, Links);

			// Parameter fields are not query columns of the cursor, so they are left out of
			// FieldIds.
			IEnumerable<int> queryFieldIds = from fid in FieldsToCheck
											 where fid.ToFieldCategory() != FieldCategory.Parameter
											 select fid;

			cursor.FieldIds = queryFieldIds.ToArray();

			return cursor;
		}

		#endregion

		#region Fields

		private IOutputFieldsCollection _fieldsToCheck;
		private IInfoAreaService _infoArea;
		private bool _isDisposed;

		#endregion

		#region ICheckConditionalRightsCommand Members

		public RecordId RecordId { get; set; }

		public CheckConditionalRightsOptions Options { get; set; }

		/// <summary> @see ICheckConditionalRightsCommand#Links </summary>
		public System.Collections.Generic.IList<IBusinessObjectLink> Links { get; set; }

		#endregion

		#region ICommand Members

		/// <summary> @see ICommand#PreExecute </summary>
		public event EventHandler PreExecute;

		/// <summary> @see ICommand#PostExecute </summary>
		public event EventHandler PostExecute;

		#endregion
	}
}
