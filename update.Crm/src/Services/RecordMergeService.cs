/*
 * Creates record merges through the session and keeps each one under a process id built from the
 * caller's merge id, so callers can fetch or end it later through IProcessService. Before
 * creation, the requested info area is mapped from a virtual info area to its base one when a
 * virtual schema is active. GetConflicts trims each conflict's field list to fields a user could
 * change, dropping technical fields, flagged fields and non-user binary fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema.Virtual;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	[Export(typeof(IRecordMergeService), Scope = "update/Session/CrmBase")]
	sealed class RecordMergeService : IRecordMergeService, IInitAndDisposableService
	{
		IServiceLocator _services;

		#region IInitAndDisposableService Members

		public void Init(IServiceLocator services)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			_services = services;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IRecordMergeService members

		public IRecordMerge TryGetRecordMerge(string recordMergeId)
		{
			if (recordMergeId == null)
				throw new ArgumentNullException("recordMergeId");

			// Merge id 42 maps to process id /RecordMerge/42, the same form StoreMergeObject
			// registers, which is how lookups find stored merges.
			var processId = String.Format(System.Globalization.CultureInfo.CurrentCulture
				, "/RecordMerge/{0}", recordMergeId);
			return _services.Get<IProcessService>()
				.TryGetProcess<IRecordMerge>(processId);
		}

		public void DisposeRecordMerge(string recordMergeId)
		{
			if (recordMergeId == null)
				throw new ArgumentNullException("recordMergeId");

			var processId = String.Format(System.Globalization.CultureInfo.CurrentCulture
				, "/RecordMerge/{0}", recordMergeId);
			_services.Get<IProcessService>()
				.EndProcess(processId);
		}

		public ICollection<RecordMergeConflict> GetConflicts(IRecordMerge recordMerge)
		{
			var conflicts = recordMerge.GetConflicts();
			var filteredConflicts = new List<RecordMergeConflict>();
			// Conflicts without a field list are left out of the result entirely.
			var realConflicts = conflicts.Where(c => c.Fields != null);
			foreach (var conflict in realConflicts)
			{
				// A new business object for the conflict's child info area is built only to read
				// that area's field schema.
				var bo0 = new BusinessObjects.BusinessObject(_services
					, conflict.ChildInfoAreaId, null);

				var fields = new List<RecordMergeConflictField>();
				foreach (var field in conflict.Fields)
				{
					var fieldSchema = bo0.InfoArea.Schema[field.FieldId];
					// Keeps a field only if it is not technical, carries none of the three flags,
					// and is either non-binary or a user binary field.
					if (fieldSchema.Category != FieldCategory.TechnicalField
						&& !HasAttribute(fieldSchema.Attributes, FieldAttributes.NoDmsField)
						&& !HasAttribute(fieldSchema.Attributes, FieldAttributes.NoLogging)
						&& !HasAttribute(fieldSchema.Attributes, FieldAttributes.NoUserUpdate)
						&& (fieldSchema.DataType != FieldDataType.Binary
						|| fieldSchema.Category == FieldCategory.UserBinary))
					{
						fields.Add(field);
					}
				}
				// The conflict instance returned by the merge is overwritten in place rather than
				// copied.
				conflict.Fields = fields.ToArray();
				filteredConflicts.Add(conflict);
			}
			return filteredConflicts;
		}

		private static bool HasAttribute(FieldAttributes fieldAttributes, FieldAttributes testAttributes)
		{
			// True only when every bit of testAttributes is set. Attributes 0b101 tested with
			// 0b100 give 0b100, so true; tested with 0b110 they give 0b100, so false.
			return (fieldAttributes & testAttributes) == testAttributes;
		}

		public IRecordMerge CreateRecordMerge(string recordMergeId, RecordMergeOptions options)
		{
			if (options == null)
				throw new ArgumentNullException("options");

			// Must run before the session call, because it rewrites options.InfoAreaId on the
			// caller's own object.
			ConvertVirtualToBaseInfoAreas(options);

			var recordMerge = _services.Get<ISession>()
				.CreateRecordMerge(options);
			// A null merge id skips registration, so such a merge is returned but cannot be found
			// later by id.
			StoreMergeObject(recordMergeId, recordMerge);

			return recordMerge;
		}

		private void StoreMergeObject(string recordMergeId, IRecordMerge recordMerge)
		{
			if (recordMergeId == null)
				return;

			var processId = String.Format(System.Globalization.CultureInfo.CurrentCulture
				, "/RecordMerge/{0}", recordMergeId);
			// Registered under the PreLogout session scope rather than the service's own scope.
			_services.Get<IProcessService>()
				.CreateProcess(processId, recordMerge, (ServiceScope)"update/Session/CrmBase/PreLogout");
		}

		private static void ConvertVirtualToBaseInfoAreas(RecordMergeOptions options)
		{
			var schema = DatabaseService.CurrentVirtualDatabaseSchema;
			// Without a virtual schema the options stay unchanged.
			if (schema == null)
				return;

			var baseInfoArea = schema.GetBaseInfoAreaOrDefault(options.InfoAreaId);
			// An info area that has no base area keeps its id.
			if (baseInfoArea != null)
			{
				options.InfoAreaId = baseInfoArea.InfoAreaId;
			}
		}

		#endregion

		#region private members

		private void Dispose(Boolean isDisposing)
		{
			if (isDisposing)
			{
				_services = null;
			}
		}

		#endregion

		#region Destructor

		~RecordMergeService()
		{
			Dispose(false);
		}

		#endregion
	}
}
