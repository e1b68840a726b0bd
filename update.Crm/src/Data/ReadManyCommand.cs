/*
 * Reads sets of records in one favorites cursor from the core session and turns each fetched row
 * into an array of business objects, one per template. Templates and RecordIds must be set before
 * Execute, and RecordIds[i] lists the record ids for Templates[i]. CreateCursor builds the
 * per-template settings (output fields, record ids, sort order) and the flags. Execute then
 * fetches rows and builds objects, sharing one instance whenever the same record uid appears
 * again. In virtual sub info area mode, extra identifying fields are requested so that each object
 * can be moved to the virtual sub info area its values match.
 */
namespace update.Crm.Data
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using global::update.Crm.Collections;
	using global::update.Crm.Contracts;
	using global::update.Crm.Contracts.BusinessObjects;
	using global::update.Crm.Contracts.Catalogs;
	using global::update.Crm.Contracts.Data;
	using global::update.Crm.Contracts.InfoAreaServices;
	using global::update.Crm.Contracts.Schema;
	using global::update.Crm.Core.Contracts;
	using global::update.Crm.Extensions;
	using global::update.Crm.Schema;
	using global::update.Crm.Services;
	using global::update.Crm.BusinessObjects;
	using global::update.Lib;
	using global::update.Lib.ComponentModel;
	using global::update.Lib.Contracts;
	using global::update.Lib.Contracts.Services;
	using global::update.Lib.Extensions;
	using BusinessObject = update.Crm.BusinessObjects.BusinessObject;
	using ISession = update.Crm.Core.Contracts.ISession;

	public sealed class ReadManyCommand : ICommand
	{
		private readonly ISession _session;

		public ReadManyCommand(IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");

			// Virtual sub info area matching is on unless a caller changes the mode before
			// Execute.
			VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.VirtualSubInfoArea;
			_session = services.Get<ISession>();
		}

		public IList<BusinessObjectTemplate> Templates { get; set; }
		public RecordId[][] RecordIds { get; set; }
		public CatalogValueEncoding CatalogValueEncoding { get; set; }
		public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

		public IList<IBusinessObject[]> Results { get; private set; }

		void ICommand.Execute()
		{
			Execute();
		}

		public IList<IBusinessObject[]> Execute()
		{
			var resultSets = new List<IBusinessObject[]>();

			var templates = Templates;
			// Every result row yields exactly this many objects, one per template, in template
			// order.
			var arity = templates.Count;

			using (var cursor = CreateCursor())
			{
				cursor.Open();

				// The pool lives for a single Execute. If the same record uid shows up in two
				// rows, for example one company joined with two persons, both arrays refer to one
				// instance built from the first row.
				var instancePool = new Dictionary<RecordUid, IBusinessObject>();
				// A single row buffer is refilled by each Fetch, so its values are copied into
				// business objects before the next call.
				var result = new FavoritesCursorResultRow();
				while (cursor.Fetch(result))
				{
					var rs = new IBusinessObject[arity];
					for (var i = 0; i < arity; i++)
					{
						var resultSet = result.InfoAreaResults[i];

						// The uid always uses the template's info area id, even when the object is
						// later moved to a virtual sub info area.
						var recordUid = RecordUid.From(templates[i].InfoArea.InfoAreaId, RecordId.FromInt64(resultSet.RecordId));
						var bo = default(IBusinessObject);
						if (!instancePool.TryGetValue(recordUid, out bo))
						{
							bo = BuildBusinessObject(recordUid, templates[i], resultSet);
							instancePool.Add(recordUid, bo);
						}
						rs[i] = bo;
					} // for
					resultSets.Add(rs);
				} // while

				cursor.Close();
			}

			// Results is stored as well as returned, so callers going through ICommand.Execute,
			// which discards the return value, can still read it.
			Results = resultSets;
			return Results;
		}

		private IBusinessObject BuildBusinessObject(RecordUid uid, BusinessObjectTemplate template, FavoritesCursorInfoAreaResult result)
		{
			var bo = new BusinessObject(template.InfoArea, null)
			{
				Uid = uid,
				CatalogValueEncoding = CatalogValueEncoding
			};

			// The info area is replaced before the fields are set, so values land on the virtual
			// sub info area when one matches.
			if (VirtualInfoAreaReadMode == VirtualInfoAreaReadMode.VirtualSubInfoArea)
			{
				bo.InfoArea = DetermineVirtualInfoArea(template.InfoArea, result);
			}

			var infoAreaResult = result.InfoAreaSettings;
			var fieldIds = infoAreaResult.FieldIds;
			// Values are matched to FieldIds by position, following the field order requested in
			// BuildInfoAreaSettings.
			for (var fieldIndex = 0; fieldIndex < fieldIds.Length; fieldIndex++)
			{
				var fieldId = fieldIds[fieldIndex];
				var fieldValue = result.Values[fieldIndex];
				bo.Set(fieldId, fieldValue);
			}

			return bo;
		}

		private IInfoAreaService DetermineVirtualInfoArea(IInfoAreaService infoArea, FavoritesCursorInfoAreaResult result)
		{
			var virtualDatabaseSchema = DatabaseService.CurrentVirtualDatabaseSchema;
			// Without a virtual schema, or without a virtual entry for this info area, the object
			// keeps the template's info area.
			if (virtualDatabaseSchema == null) return infoArea;

			var virtualInfoArea = virtualDatabaseSchema.GetBaseInfoAreaOrDefault(infoArea.InfoAreaId);
			if (virtualInfoArea == null) return infoArea;

			var services = infoArea.Services;
			var mapper = new Schema.Virtual.VirtualInfoAreaMapper(virtualInfoArea, result.InfoAreaSettings.FieldIds, this.CatalogValueEncoding, services);
			// The mapper matches on the fetched values; null means no virtual sub info area
			// matched.
			var virtualSubInfoArea = mapper.MatchVirtualInfoArea(result.Values);
			if (virtualSubInfoArea != null)
			{
				return services.GetInfoAreaService(virtualSubInfoArea.InfoAreaId);
			}

			return infoArea;
		}

		private IFavoritesCursor CreateCursor()
		{
			var cursor = _session.CreateFavoritesCursor();

			BuildInfoAreaSettings(cursor);

			// Both requests constant values and ConstantsAndColors requests intermediate values;
			// any other encoding adds no flag.
			if (CatalogValueEncoding == CatalogValueEncoding.Both)
			{
				cursor.Flags |= (int)CursorFlags.ReturnConstantValues;
			}
			else if (CatalogValueEncoding == CatalogValueEncoding.ConstantsAndColors)
			{
				cursor.Flags |= (int)(CursorFlags.ReturnIntermediateValues);
			}

			// SecureFlags is applied last so that it covers every flag set above.
			cursor.Flags = (int)CursorTools.SecureFlags((CursorFlags)cursor.Flags);
			return cursor;
		}

		private void BuildInfoAreaSettings(IFavoritesCursor cursor)
		{
			var templates = Templates;
			var recordIds = RecordIds;

			// build info area settings
			var infoAreaSettings = new FavoritesCursorInfoAreaSettings[templates.Count];

			for (var templateIndex = 0; templateIndex < templates.Count; templateIndex++)
			{
				var template = templates[templateIndex];
				// Hard-coded fields are dropped from the request. Because the query is lazy, it is
				// only evaluated by the ToArray call below.
				var outputFields = template.OutputFields
					.Where((fid) => FieldCategoryTools.ToFieldCategory(fid) != FieldCategory.HardCoded);
				
				if (this.VirtualInfoAreaReadMode == VirtualInfoAreaReadMode.VirtualSubInfoArea)
				{
					var virtualDatabaseSchema = DatabaseService.CurrentVirtualDatabaseSchema;
					if (virtualDatabaseSchema != null)
					{
						var virtualInfoArea = virtualDatabaseSchema.GetBaseInfoAreaOrDefault(template.InfoArea.InfoAreaId);
						if (virtualInfoArea != null)
						{
							// In virtual mode the identifying fields are added, so that
							// DetermineVirtualInfoArea has the values it needs to match a sub info
							// area.
							outputFields = virtualInfoArea.GetOutputFieldIdsIncludingIdentFields(outputFields);
						}
					}
				}

				var infoAreaSetting = new FavoritesCursorInfoAreaSettings
				{
					FieldIds = outputFields.ToArray(),
					InfoAreaIndex = template.InfoArea.Schema.BaseInfoAreaIndex(),
					RecordIds = new long[recordIds[templateIndex].Length]
				};

				// RecordIds must hold an array for every template index, because each entry is
				// read here by the same index.
				for (var recordIndex = 0; recordIndex < recordIds[templateIndex].Length; recordIndex++)
				{
					infoAreaSetting.RecordIds[recordIndex] = recordIds[templateIndex][recordIndex].ToInt64();
				}

				if (template.SortFields != null && template.SortFields.Count > 0)
				{
					// When the application prefers sorting by display value, catalog and
					// fixed-catalog fields get TwoStepCatalog. Otherwise their flags are passed on
					// unchanged.
					var catalogSortType = ApplicationBase<ICrmBaseApplication>.Current.Settings.DefaultCatalogSortType;
					var preferDisplayValue = (catalogSortType.HasValue && catalogSortType == CatalogSortType.DisplayValue);
					var infoAreaSchema = template.InfoArea.Schema;
					var sortFields = new List<SortField>();
					foreach (var sortField in template.SortFields)
					{
						var flags = sortField.Flags;
						if (preferDisplayValue)
						{
							var fieldSchema = infoAreaSchema[sortField.FieldId];
							if (fieldSchema.IsCatalog() || fieldSchema.IsFixedCatalog())
							{
								flags |= SortFieldFlags.TwoStepCatalog;
							}
						}

						var extPbSortField = new SortField
						{
							FieldId = sortField.FieldId,
							Descending = (sortField.SortOrder == SortOrder.Descending),
							Flags = flags
						};

						sortFields.Add(extPbSortField);
					}

					infoAreaSetting.SortFields = sortFields.ToArray();
				}

				infoAreaSettings[templateIndex] = infoAreaSetting;
			}

			cursor.InfoAreas = infoAreaSettings;
		}
	}
}
