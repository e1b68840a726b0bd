using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Crm.Schema.Virtual;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
	/// <summary>
	/// Base for update, create and delete cursors.
	/// </summary>
	internal abstract class CursorBase
	{
		private readonly ISession _session;
		private readonly IPhoneInternationalFormatProvider _phoneInternationalFormatProvider;

		// -----------------------------------------------------------------------------
		// Constructors
		// -----------------------------------------------------------------------------

		/// <summary>
		/// Constructs a <see cref="CursorBase"/> instance.
		/// </summary>
		/// <param name="services">A service provider.</param>
		protected CursorBase(IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");

			_session = services.Get<ISession>();
			_phoneInternationalFormatProvider = services.Get<IPhoneInternationalFormatProvider>();
			// The format provider is initialised once per cursor object, before any field is
			// validated against its Format.
			_phoneInternationalFormatProvider.Init(services);
		}

		// -----------------------------------------------------------------------------
		// Properties
		// -----------------------------------------------------------------------------
		/// <summary>
		/// Gets or sets all foreign keys that will be written during a cursor operation.
		/// </summary>
		public IList<LinkRecordReference> Links { get; set; }

		/// <summary>
		/// Gets or sets a record id.
		/// </summary>
		public RecordId RecordId { get; set; }

		/// <summary>
		/// Gets or sets whether new catalog values shall be auto-created
		/// during the cursor operation.
		/// </summary>
		public bool CreateNewCatalogValues { get; set; }

		/// <summary>
		/// Gets or sets the write flags to apply during a cursor operation.
		/// </summary>
		public WriteFlags Flags { get; set; }

		/// <summary>
		/// Executes a cursor based on information in the given <paramref name="bo"/>.
		/// </summary>
		/// <param name="bo">A business object with information to write.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="bo"/> is <c>null</c>.</exception>
		public void Execute(IBusinessObject bo)
		{
			if (bo == null) throw new ArgumentNullException("bo");

			// The cursor is disposed even when Open, Execute or Close throws.
			using (var cursor = CreateCursor(bo))
			{
				// Log call to cursor
				LogCursor(GetType().Name, bo, cursor);

				try
				{
					cursor.Open();
					Execute(cursor, bo);
					cursor.Close();
				}
				catch (Exception ex)
				{
					// ThrowIfTransformed may throw a wrapped exception carrying the info area and
					// record uid; if it does not, the original exception is rethrown with its
					// stack trace intact.
					ExceptionTools.ThrowIfTransformed(ex, string.Format(CultureInfo.InvariantCulture, "Failed to execute cursor in info area '{0}'.", bo.InfoArea), bo.Uid);
					throw;
				}
			}
		}

		/// <summary>
		/// Implement this to execute the cursor call.
		/// </summary>
		/// <param name="cursor">A write cursor.</param>
		/// <param name="bo">A business object.</param>
		protected abstract void Execute(IWriteCursor cursor, IBusinessObject bo);

		/// <summary>
		/// Creates a write cursor for this operation.
		/// </summary>
		/// <param name="bo">A business object.</param>
		/// <returns>A write cursor (might be <c>null</c>).</returns>
		protected virtual IWriteCursor CreateCursor(IBusinessObject bo)
		{
			if (bo == null) throw new ArgumentNullException("bo");

			var infoArea = bo.InfoArea;
			var infoAreaSchema = infoArea.Schema;
			var cursorId = infoArea.Schema.BaseInfoAreaIndex();

			IWriteCursor cursor;
			try
			{
				// RecordId must be set before this call, because it picks the record the write
				// cursor acts on.
				cursor = _session.CreateWriteCursor(cursorId, RecordId.ToInt64());
			}
			catch (Exception ex)
			{
				ExceptionTools.ThrowIfTransformed(ex, string.Format(CultureInfo.InvariantCulture, "Failed to create write cursor for info area '{0}'.", bo.InfoArea), bo.Uid);
				throw;
			}

			// Identification values are filled only for new records in a virtual info area that
			// has a base schema.
			if (bo.Uid.IsNew && infoAreaSchema.Base != null)
			{
				IVirtualInfoAreaSchema virtualInfoAreaSchema = infoAreaSchema as IVirtualInfoAreaSchema;
				if (virtualInfoAreaSchema != null)
				{
					VirtualInfoArea via = virtualInfoAreaSchema.VirtualInfoArea;
					if (via != null)
						via.SetIdentValues(bo);
				}
			}

			// Fill out the cursor fields and transfer the field data
			var fields = new List<WriteCursorField>();
			foreach (int fieldId in bo.FieldIds)
			{
				FieldCategory fieldCategory = fieldId.ToFieldCategory();
				// Fields of category None or UllscreenCustomExpression are not sent to the cursor.
				if (fieldCategory == FieldCategory.None || fieldCategory == FieldCategory.UllscreenCustomExpression)
				{
					continue;
				}
				var fieldValue = new WriteCursorField
				{
					FieldId = fieldId,
					Value = bo.Get(fieldId)
				};
				IFieldSchema fs = infoAreaSchema[fieldId];
				// For field 4006 or any field with the UniversalLogin format, a value naming a
				// virtual info area is replaced by that area's base info area id.
				if (fieldValue.FieldId == 4006 || ((long)fs.Format & (long)FieldFormats.UniversalLogin) != 0)
				{
					// Login (if the Login field is pointing to containers don't send the container UID)
					VirtualDatabaseSchema vds = DatabaseService.CurrentVirtualDatabaseSchema;
					if (vds != null)
					{
						VirtualInfoArea vi = vds.TryGetInfoArea(fieldValue.Value);
						if (vi != null)
						{
							fieldValue.Value = vi.BaseInfoAreaId;
						}
					}
				}
				// Non-empty date values not already in YYYYMMDD form are converted through the
				// session's type converter, so every date reaches the cursor in YYYYMMDD form.
				if (fs.DataType == FieldDataType.Date && !string.IsNullOrEmpty(fieldValue.Value) && !DateTools.IsYYYYMMDD(fieldValue.Value))
				{
					fieldValue.Value = DateTools.ToYYYYMMDD(bo.Session.TypeConverter.ToDateTime(fieldValue.Value));
				}

				// The phone pattern is applied only when a format is configured, the value is not
				// empty and the field has telephone details. A mismatch throws, so nothing is
				// written for this object.
				if (!string.IsNullOrEmpty(_phoneInternationalFormatProvider.Format) && !string.IsNullOrEmpty(fieldValue.Value) && fs.TelephoneDetails != null
					&& !Regex.IsMatch(fieldValue.Value, _phoneInternationalFormatProvider.Format))
				{
					throw new FormatException(_phoneInternationalFormatProvider.ValidationError);
				}

				fields.Add(fieldValue);
			}
			cursor.Fields = fields.ToArray();

			// Flags
			cursor.Flags = CursorTools.SecureWriteFlags(CreateCursorFlags(bo));
			cursor.Flags2 = CursorTools.SecureWriteFlags(CreateCursorFlags2(bo));

			// Add link references
			cursor.LinkRecordReferences = Links == null ? null : Links.ToArray();
			return cursor;
		}

		/// <summary>
		/// Creates cursor flags for the cursor operation.
		/// </summary>
		/// <param name="bo">A business object instance.</param>
		/// <returns>Cursor flags.</returns>
		protected virtual CursorFlags CreateCursorFlags(IBusinessObject bo)
		{
			// Always add the "Update" mode.
			CursorFlags flags = CursorFlags.Operation_Update;

			if (CreateNewCatalogValues)
			{
				flags |= CursorFlags.Creation_CatalogValues;
			}

			if (bo.CatalogValueEncoding == CatalogValueEncoding.Code)
			{
				// Indicate that data is encoded using codes.
				flags |= CursorFlags.Translation_Code;
			}
			else
				if (bo.CatalogValueEncoding == CatalogValueEncoding.UID)
				{
					// Indicate that data is encoded using UIDs.
					flags |= CursorFlags.Translation_UID;
				}

			// Check user write flags
			if ((Flags & WriteFlags.IgnoreInactiveCardexId) != 0)
			{
				// The IgnoreInactiveCardexId write flag also switches on UID translation, whatever
				// the catalog encoding.
				flags |= CursorFlags.Translation_UID;
			}
			return flags;
		}

		/// <summary>
		/// Creates more cursor flags for the cursor operation.
		/// </summary>
		/// <param name="bo">A business object instance.</param>
		/// <returns>Cursor flags.</returns>
		protected virtual CursorFlags2 CreateCursorFlags2(IBusinessObject bo)
		{
			// Field UID mode is always on; the user write flags can only add to it.
			CursorFlags2 flags = CursorFlags2.FieldUIDMode;

			// Check user write flags
			if ((Flags & WriteFlags.AllowPasswordFieldAccess) != 0)
			{
				flags |= CursorFlags2.FieldMode_AllowPasswordUpdate;
			}
			if ((Flags & WriteFlags.DisableAllowFirstCreatedByBackwardCompatibility) != 0)
			{
				flags |= CursorFlags2.DisableAllowFirstCreatedByBackwardCompatibility;
			}
			return flags;
		}

		/// <summary>
		/// Logs a cursor.
		/// </summary>
		/// <param name="operation">A name of an operation such as "Create".</param>
		/// <param name="bo">The CRM business object being written.</param>
		/// <param name="cursor">A write cursor.</param>
		private static void LogCursor(string operation, IBusinessObject bo, IWriteCursor cursor)
		{
			CursorTools.LogCursor(operation, bo.Uid, cursor);
		}
	}
}
