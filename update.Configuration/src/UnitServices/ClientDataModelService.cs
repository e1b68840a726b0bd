/*
 * Turns client data model entities from the configuration into contract data models. The caller
 * picks one of two modes. Without merge, a single entity found by name is converted. With merge,
 * the entities that GetEntities returns for the name are folded into one model. Both paths
 * translate table ids to info area ids and field ids to CRM field ids through the current
 * TableCache. FillDataModelTable does the field and link copying shared by both paths.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Entities;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Units;
using ClientDataModel = update.Configuration.Entities.ClientDataModel;
using ClientDataModelTable = update.Configuration.Entities.ClientDataModelTable;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(IClientDataModelService), typeof(Contracts.ClientDataModel), UnitType.ClientDataModel)]
	internal class ClientDataModelService : UnitServiceBase<Contracts.ClientDataModel>, IClientDataModelService
	{
		public ClientDataModelService() : base(UnitType.ClientDataModel) { }

		// IUnitService

		public override Contracts.ClientDataModel GetUnit(IUnitName unitName, UnitLookupOptions scope)
		{
			// Unit lookups never merge, so a generic unit request yields only the entity resolved
			// by name.
			return GetDataModel(unitName.UnitName, scope, false);
		}

		// IClientDataModelService

		public Contracts.ClientDataModel GetDataModel(string name, UnitLookupOptions scope, bool merge)
		{
			var lookupOptions = scope.ToEntityLookupOptions<ClientDataModel>();
			// The merge path builds from the entities GetEntities returns for the name. With a
			// single entity it gives the same result as the non-merge path.
			if (merge)
			{
				var hierarchy = EntityHierarchy.GetEntities(Configuration, name, lookupOptions).ToArray();
				return BuildDataModelFromHierarchy(hierarchy);
			}

			ClientDataModel entity;
			if (!EntityHierarchy.TryGetByName(Configuration, name, lookupOptions, out entity))
			{
				// A name that cannot be resolved yields null, not an empty model.
				return null;
			}

			return BuildDataModel(entity);
		}

		// Build functions

		private Contracts.ClientDataModel BuildDataModel(ClientDataModel entity)
		{
			var cache = TableCache.Current;
			if (entity == null)
			{
				return null;
			}

			var result = new Contracts.ClientDataModel();
			result.Init(Configuration, UnitType.ClientDataModel, entity);

			// When the entity has no tables, Tables is not assigned here, and the model keeps
			// whatever Init and the contract type leave in it.
			if (entity.Tables != null && entity.Tables.Count > 0)
			{
				result.Tables = new Contracts.ClientDataModelTable[entity.Tables.Count];
				for (var index = 0; index < entity.Tables.Count; index++)
				{
					var tableDef = entity.Tables[index];
					var dmTable = new Contracts.ClientDataModelTable();
					result.Tables[index] = dmTable;

					// Result tables keep the entity's own order and count, one contract table per
					// table definition.
					dmTable.InfoAreaId = cache.TableIdToInfoAreaId(tableDef.TableId);
					FillDataModelTable(dmTable, tableDef);
				}
			}

			return result;
		}


		private Contracts.ClientDataModel BuildDataModelFromHierarchy(ClientDataModel[] entities)
		{
			var cache = TableCache.Current;
			if (entities == null || entities.Length == 0)
			{
				return null;
			}
			if (entities.Length == 1)
			{
				// A single entity skips grouping, so its tables keep source order and are not
				// deduplicated.
				return BuildDataModel(entities[0]);
			}

			var result = new Contracts.ClientDataModel();
			// Name and metadata come from the first entity of the hierarchy only. The other
			// entities contribute only tables.
			result.Init(Configuration, UnitType.ClientDataModel, entities[0]);

			// In order to merge the hierarchy into a single data model, we need to group all tables by
			// the TableId.

			var tables = new SortedDictionary<int, List<ClientDataModelTable>>();
			foreach (var entity in entities)
			{
				if (entity.Tables != null && entity.Tables.Count > 0)
				{
					foreach (var t in entity.Tables)
					{
						List<ClientDataModelTable> tablesWithSameId;
						if (!tables.TryGetValue(t.TableId, out tablesWithSameId))
						{
							tablesWithSameId = new List<ClientDataModelTable>();
							tables.Add(t.TableId, tablesWithSameId);
						}

						tablesWithSameId.Add(t);
					}
				}
			}

			// Build the tables

			result.Tables = new Contracts.ClientDataModelTable[tables.Count];
			var tableIndex = 0;
			foreach (var entity in tables)
			{
				var dmTable = new Contracts.ClientDataModelTable();
				result.Tables[tableIndex++] = dmTable;

				var tableId = entity.Key;
				dmTable.InfoAreaId = cache.TableIdToInfoAreaId(tableId);

				// A table that occurs in only one entity is copied as is, keeping its field and
				// link order and any duplicates.
				if (entity.Value.Count == 1)
				{
					// Only one set of data for this table; just fill it in
					foreach (var tableEntity in entity.Value)
					{
						FillDataModelTable(dmTable, tableEntity);
					}

					continue;
				}

				// Fills in the fields
				var dmFields = new SortedList<int, Contracts.ClientDataModelField>();
				foreach (var tableEntity in entity.Value)
				{
					if (tableEntity.Fields != null)
					{
						foreach (var f in tableEntity.Fields)
						{
							if (!dmFields.ContainsKey(f.FieldId))
							{
								var dmField = new Contracts.ClientDataModelField
												  {
													  FieldId = cache.GetCrmFieldId(tableId, f.FieldId)
												  };
								dmFields.Add(f.FieldId, dmField);
							}
						}
					}
				}
				// Fields stays unassigned when no entity in the group has any field.
				if (dmFields.Count > 0)
				{
					dmTable.Fields = new Contracts.ClientDataModelField[dmFields.Count];
					dmFields.Values.CopyTo(dmTable.Fields, 0);
				}

				// Fills in the relations
				var relations = new SortedList<int, Contracts.ClientDataModelLink>();
				foreach (var tableEntity in entity.Value)
				{
					if (tableEntity.Relations != null)
					{
						foreach (var r in tableEntity.Relations)
						{
							// The link id goes in the upper 16 bits and the related table id is
							// added below it. For example, LinkId 2 and RelatedTableId 5 give
							// 2*65536+5 = 131077, so the same link to the same table is kept once.
							var id = (r.LinkId << 16) + r.RelatedTableId;
							if (!relations.ContainsKey(id))
							{
								var dmLink = new Contracts.ClientDataModelLink
												 {
													 RelatedInfoAreaId = cache.TableIdToInfoAreaId(r.RelatedTableId),
													 LinkId = r.LinkId
												 };
								relations.Add(id, dmLink);
							}
						}
					}
				}
				if (relations.Count > 0)
				{
					dmTable.Links = new Contracts.ClientDataModelLink[relations.Count];
					relations.Values.CopyTo(dmTable.Links, 0);
				}
			}

			return result;
		}

		/// <summary>
		/// Copies fields and relations one to one, in order, into the contract table. Each field id
		/// is mapped with the table's own id, and each related table id becomes an info area id.
		/// Null or empty collections leave the matching array unassigned.
		/// </summary>
		private static void FillDataModelTable(Contracts.ClientDataModelTable table, ClientDataModelTable tableEntity)
		{
			var cache = TableCache.Current;
			var tableId = tableEntity.TableId;
			if (tableEntity.Fields != null && tableEntity.Fields.Count > 0)
			{
				table.Fields = new Contracts.ClientDataModelField[tableEntity.Fields.Count];
				for (var i = 0; i < tableEntity.Fields.Count; i++)
				{
					table.Fields[i] = new Contracts.ClientDataModelField
										  {
											  FieldId = cache.GetCrmFieldId(tableId, tableEntity.Fields[i].FieldId)
										  };
				}
			}

			if (tableEntity.Relations != null && tableEntity.Relations.Count > 0)
			{
				table.Links = new Contracts.ClientDataModelLink[tableEntity.Relations.Count];
				for (var i = 0; i < tableEntity.Relations.Count; i++)
				{
					table.Links[i] = new Contracts.ClientDataModelLink
										 {
											 RelatedInfoAreaId = cache.TableIdToInfoAreaId(tableEntity.Relations[i].RelatedTableId),
											 LinkId = tableEntity.Relations[i].LinkId
										 };
				}
			}
		}
	}
}
