/*
 * Builds TableCaption contract units from stored table caption entities. TableCache resolves table
 * ids to info area ids and field ids to CRM field ids, and TextTools turns text group and id pairs
 * into text entries. GetAllTableCaptionFields gathers each distinct table and field referenced by
 * any caption in scope into a FieldList. It uses the nested DataModelReferenceCollection,
 * TableReference and FieldReference types as a deduplicating index. CreateDefaultTableCaption
 * makes a one-field caption for an info area without a stored entity, and GetDependentUnits
 * reports the fields and texts a caption refers to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Units;
using TableCaption = update.Configuration.Contracts.TableCaption;
using TableCaptionField = update.Configuration.Contracts.TableCaptionField;

namespace update.Configuration.UnitServices
{
	[UnitService(typeof(ITableCaptionService), typeof(TableCaption), UnitType.TableCaption)]
	internal sealed class TableCaptionService : UnitServiceBase<TableCaption>, ITableCaptionService
	{
		public TableCaptionService() : base(UnitType.TableCaption) { }

		/// <summary>
		/// The public entry points delegate to the static helpers with this service's
		/// configuration.
		/// </summary>
		public TableCaption CreateDefaultTableCaption (string infoAreaId)
		{
			return CreateDefaultTableCaption(Configuration, infoAreaId);
		}

		public FieldList GetTableCaptionFields(Contracts.UnitLookupOptions scope)
		{
			return GetAllTableCaptionFields(Configuration, scope);
		}

		public override IEnumerable<IUnitUid> GetUnitUids (UnitLookupOptions lookupOptions)
		{
			IEnumerable<Entities.TableCaption> entities = Configuration.GetEntities<Entities.TableCaption>(lookupOptions.ToEntityLookupOptions<Entities.TableCaption>());
			return NamesToUids(from e in entities select e.Name);
		}

		/// <summary>
		/// Returns null when no caption of that name exists in scope.
		/// </summary>
		public override TableCaption GetUnit (IUnitName unitName, UnitLookupOptions scope)
		{
			return BuildTableCaption(Configuration, unitName.UnitName, scope);
		}

		/// <summary>
		/// Each caption field becomes a dependent field by info area and field id. The format text
		/// and each alternate's format text become dependent texts. The unit is expected to be a
		/// TableCaption.
		/// </summary>
		public override IEnumerable<IUnitName> GetDependentUnits (UnitBase unit)
		{
			var unitDef = unit as TableCaption;

			var dependentNames = new UnitNameCollection();

			// Dependency: Fields
			if (unitDef.Fields != null)
			{
				foreach (TableCaptionField field in unitDef.Fields)
					dependentNames.AddDependentField(field.InfoAreaId, field.FieldId);
			}

			// Dependency: Texts
			IConfiguration config = Configuration;
			if (unitDef.FormatText != null)
				UnitServiceTools.AddDependentText(config, dependentNames, unitDef.FormatText);
			if (unitDef.Alternates != null)
			{
				foreach (TableCaptionAlternates alternate in unitDef.Alternates)
				{
					if (alternate.FormatText != null)
						UnitServiceTools.AddDependentText(config, dependentNames, alternate.FormatText);
				}
			}

			return dependentNames;
		}


		private static TableCaption BuildTableCaption (IConfiguration config, string name, UnitLookupOptions scope)
		{
			// config must be the concrete Configuration type, since the cast throws otherwise.
			var internalConfig = (Configuration) config;

			Entities.TableCaption entity;
			if (!internalConfig.TryGetByName(name, scope.ToEntityLookupOptions<Entities.TableCaption>(), out entity))
				return null;
			return BuildTableCaption(internalConfig, entity);
		}

		/// <summary>
		/// Works in two passes. The first records each distinct table id and field id referenced by
		/// any caption, and the second sizes and fills the result arrays from those counts.
		/// Example: captions with fields (table 5, field 2), (5, 3) and (5, 2), (7, 1) give two
		/// info area entries, table 5 with fields 2 and 3 and table 7 with field 1.
		/// </summary>
		private static FieldList GetAllTableCaptionFields (IConfiguration config, UnitLookupOptions scope)
		{
			IEnumerable<Entities.TableCaption> entities = config.GetEntities<Entities.TableCaption>(scope.ToEntityLookupOptions<Entities.TableCaption>());
			var tables = new DataModelReferenceCollection();
			foreach (Entities.TableCaption tableCaption in entities)
			{
				if (tableCaption.Fields != null)
				{
					foreach (Entities.TableCaptionField field in tableCaption.Fields)
						tables[field.TableId].InsertField(field.FieldId);
				}
			}

			// Arrays are sized from the collected counts, so the index counters below fill each
			// slot exactly once.
			var result = new FieldList { InfoAreas = new InfoAreaFieldList[tables.Count] };

			int resultTableIndex = 0;
			TableCache tableCache = TableCache.Current;
			foreach (TableReference table in tables)
			{
				// tableEntity may be null. Then both the info area entry and each field get a null
				// info area id, and the raw field id is kept.
				Entities.Table tableEntity = tableCache[table.TableId];
				var infoArea = new InfoAreaFieldList
				{
					InfoAreaId = (tableEntity != null ?  tableEntity.InfoAreaId : null),
					Fields = new Contracts.Field[table.GetFieldCount]
				};
				result.InfoAreas[resultTableIndex++] = infoArea;

				int resultFieldIndex = 0;
				foreach (FieldReference field in table.Fields)
				{
					var contractField = new Contracts.Field();
					if (tableEntity != null)
					{
						contractField.InfoAreaId = tableEntity.InfoAreaId;

						// For a known table the stored field id is translated to its CRM field id,
						// or to -1 when the table has no such field.
						Entities.Field fieldEntity = tableEntity.Fields.FromId(field.FieldId);
						contractField.FieldId = (fieldEntity != null ? fieldEntity.CrmFieldId : -1);
					}
					else
					{
						contractField.InfoAreaId = null;
						contractField.FieldId = field.FieldId;
					}
					infoArea.Fields[resultFieldIndex++] = contractField;
				}
			}

			return result;
		}

		/// <summary>
		/// Builds a caption with format text "%1" and a single field with index 1 and FieldId -1 on
		/// the given info area. The caption is named after the info area id, and its image name is
		/// formed from it, e.g. FI gives INFOAREA_FI.
		/// </summary>
		private static TableCaption CreateDefaultTableCaption (IConfiguration config, string infoAreaId)
		{
			TextEntry formatText = new TextEntry
			{
				Meaning = string.Empty,
				Text = "%1",
				LanguageTexts = null
			};
			TableCaptionField field = new TableCaptionField
			{
				Index = 1,
				FieldId = -1,
				InfoAreaId = infoAreaId
			};
			return new TableCaption
			{
				Image = ImageService.BuildImage(config, string.Format(CultureInfo.InvariantCulture, "INFOAREA_{0}", infoAreaId)),
				Alternates = null,
				PrefixText = null,
				FormatText = formatText,
				InfoAreaId = infoAreaId,
				Name = infoAreaId,
				Fields = new TableCaptionField[] { field },
			};
		}

		/// <summary>
		/// Read-only collection of table references keyed by table id. Entries are only created by
		/// the indexer, while Add, Clear and Remove throw NotSupportedException.
		/// </summary>
		private class DataModelReferenceCollection : ICollection<TableReference>
		{
			public DataModelReferenceCollection ()
			{
				_tables = new Dictionary<int, TableReference>();
			}

			public TableReference this [int tableId]
			{
				get
				{
					TableReference table;
					if (!_tables.TryGetValue(tableId, out table))
					{
						table = new TableReference(tableId);
						_tables.Add(tableId, table);
					}
					return table;
				}
			}

			public IEnumerator<TableReference> GetEnumerator ()
			{
				return _tables.Values.GetEnumerator();
			}

			IEnumerator IEnumerable.GetEnumerator ()
			{
				return _tables.Values.GetEnumerator();
			}

			public void Add (TableReference item)
			{
				throw new NotSupportedException();
			}

			public void Clear ()
			{
				throw new NotSupportedException();
			}

			public bool Contains (TableReference item)
			{
				return _tables.Values.Contains(item);
			}

			public void CopyTo (TableReference[] array, int arrayIndex)
			{
				_tables.Values.CopyTo(array, arrayIndex);
			}

			public bool Remove (TableReference item)
			{
				throw new NotSupportedException();
			}

			public int Count
			{
				get { return _tables.Count; }
			}

			public bool IsReadOnly
			{
				get { return true; }
			}


			private readonly IDictionary<int, TableReference> _tables;
		}

		/// <summary>
		/// Holds a table id with its distinct referenced field ids; GetFieldCount is the number of
		/// distinct ids inserted.
		/// </summary>
		private class TableReference
		{
			public TableReference (int tableId)
			{
				TableId = tableId;
				_fields = new Dictionary<int, FieldReference>();
			}

			public int TableId { get; private set; }

			public IEnumerable<FieldReference> Fields
			{
				get { return _fields.Values; }
			}

			public int GetFieldCount
			{
				get { return _fields.Count; }
			}

			/// <summary>
			/// Inserting an id that is already present does nothing.
			/// </summary>
			public void InsertField (int fieldId)
			{
				FieldReference field;
				if (_fields.TryGetValue(fieldId, out field))
					return;

				field = new FieldReference(fieldId);
				_fields.Add(fieldId, field);
			}


			private readonly IDictionary<int, FieldReference> _fields;
		}

		private class FieldReference
		{
			public FieldReference (int fieldId)
			{
				FieldId = fieldId;
			}

			public int FieldId { get; private set; }
		}

		/// <summary>
		/// Resolves the caption's own table to an info area once and reuses it for fields on that
		/// table, while fields on other tables get their own lookup. An empty or missing field or
		/// special collection gives a null array rather than an empty one.
		/// </summary>
		private static TableCaption BuildTableCaption (IConfiguration config, Entities.TableCaption entity)
		{
			int tableId = entity.TableId;
			TableCache tableCache = TableCache.Current;
			string infoAreaId = tableCache.TableIdToInfoAreaId(tableId);

			var result = new TableCaption
			{
				Name = entity.Name,
				PrefixText = TextTools.BuildTextEntry(config, entity.PrefixTextGroupId, entity.PrefixTextId),
				FormatText = TextTools.BuildTextEntry(config, entity.FormatTextGroupId, entity.FormatTextId),
				Image = ImageService.BuildImage(config, entity.ImageName),
				InfoAreaId = infoAreaId,
				Description = entity.Description,
			};
			result.Init(config, UnitType.TableCaption, entity);

			IEntityCollection<Entities.TableCaptionField> fields = entity.Fields;
			if (fields != null && fields.Count > 0)
			{
				result.Fields = new TableCaptionField[fields.Count];
				for (int i = 0; i < result.Fields.Length; i++)
				{
					Entities.TableCaptionField source = fields[i];
					string fieldInfoAreaId;
					if (source.TableId == tableId)
						fieldInfoAreaId = infoAreaId;
					else
						fieldInfoAreaId = tableCache.TableIdToInfoAreaId(source.TableId);
					// The entity's TableCaptionFieldId becomes the contract Index, and the stored
					// field id is converted to a CRM field id for the field's own table.
					result.Fields[i] = BuildTableCaptionField(source.TableCaptionFieldId, tableCache.GetCrmFieldId(source.TableId, source.FieldId), fieldInfoAreaId, source.LinkId);
				}
			}
			else
				result.Fields = null;

			IEntityCollection<TableCaptionSpecial> specials = entity.Specials;
			if (specials != null && specials.Count > 0)
			{
				result.Alternates = new TableCaptionAlternates[specials.Count];
				for (int i = 0; i < result.Alternates.Length; i++)
				{
					TableCaptionSpecial source = specials[i];
					var alternate = new TableCaptionAlternates
					{
						FormatText = TextTools.BuildTextEntry(config, source.FormatTextGroupId, source.FormatTextId),
						EmptyFieldNrs = (source.Positions == null ? null : (from p in source.Positions select p.Position).ToArray())
					};
					result.Alternates[i] = alternate;
				}
			}
			else
				result.Alternates = null;

			return result;
		}

		/// <summary>
		/// nr is stored as Index and fieldIndex as FieldId, unchanged.
		/// </summary>
		private static TableCaptionField BuildTableCaptionField (int nr, int fieldIndex, string infoAreaId, int linkId)
		{
			return new TableCaptionField
			{
				Index = nr,
				FieldId = fieldIndex,
				InfoAreaId = infoAreaId,
				LinkId = linkId,
			};
		}
	}
}
