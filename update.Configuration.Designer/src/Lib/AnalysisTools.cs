/*
 * Builds an Analysis entity from posted form fields and saves it through AnalysisDao.Update with
 * the given history info. Table definitions are read first from the indexed "table_N" entries.
 * Each field definition listed in "fieldids" is then attached to the table with the matching
 * index. Extra values and default values follow from their own counted, indexed entries. Composite
 * entries are semicolon-separated strings parsed by position with the current culture, so a
 * missing part or non-numeric text throws before the DAO is reached.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Contracts.Services;
using update.Lib;

namespace update.Configuration.Designer.Lib {

	public static class AnalysisTools {

		public static void Save(NameValueCollection form, IDatabaseConnection connection, UnitHistoryInfo historyInfo) {

			Analysis entity = new Analysis {
				Id = form.GetInt32("statid"),
				QueryName = form.GetString("selQuery"),
				MaxBars = form.GetInt32("maxbars", -1),
				DefaultType = form.GetString("selType"),
				Options = form.GetInt32("options", -1),
				Flags = form.GetInt32("flags", -1),
				ProcessId = form.GetInt32("processid", -1),
				Description = form.GetString("description", String.Empty),
				MigrationVersion = form.GetInt32("migrationVersion"),
				Tables = EntityCollection.Create<AnalysisTable>(),
				Values = EntityCollection.Create<AnalysisValue>(),
				DefaultValues = EntityCollection.Create<AnalysisDefaultValue>()
			};

			// Each table's AnalysisTableId is its loop index, from 0 to tabledefs-1, and field
			// definitions refer to tables by that index. For example, "table_0" = "12;1" gives
			// TableId 12 and Occurrence 1. A count of 0 or less adds no tables. An absent entry
			// splits into a single empty part, which Convert.ToInt32 rejects.
			int tabledefs = form.GetInt32("tabledefs");
			string[] values;
			for(int i = 0; i <= tabledefs - 1; i++) {
				values = form.GetString("table_" + Convert.ToString(i, CultureInfo.CurrentCulture), String.Empty).Split(';');
				AnalysisTable tbl = new AnalysisTable {
					AnalysisId = entity.Id,
					AnalysisTableId = i,
					TableId = Convert.ToInt32(values[0], CultureInfo.CurrentCulture),
					Occurrence = Convert.ToInt32(values[1], CultureInfo.CurrentCulture),
					Fields = EntityCollection.Create<AnalysisField>()
				};
				entity.Tables.Add(tbl);
			}

			// Each field id is the suffix shared by a group of form entries. The "fielddef_" entry
			// holds "tableIndex;fieldId;flags" and needs all three parts.
			string[] fieldids = form.GetArray("fieldids");
			for(int i = 0; i < fieldids.Length; i++) {
				values = form.GetString("fielddef_" + fieldids[i], String.Empty).Split(';');
				AnalysisField field = new AnalysisField {
					AnalysisId = entity.Id,
					AnalysisTableId = Convert.ToInt32(values[0], CultureInfo.CurrentCulture),
					FieldId = Convert.ToInt32(values[1], CultureInfo.CurrentCulture),
					Flags = Convert.ToInt32(values[2], CultureInfo.CurrentCulture),
					DefaultStart = form.GetString("defstart_" + fieldids[i]),
					DefaultEnd = form.GetString("defend_" + fieldids[i]),
					Slices = form.GetInt32("slice_" + fieldids[i], -1),
					ListColumnNo = form.GetInt32("listnr_" + fieldids[i], -1),
					ListWidth = form.GetInt32("listwidth_" + fieldids[i], -1),
					AnalysisCategoryName = form.GetTrimmedString("category_" + fieldids[i])
				};
				// A field goes only into the first table whose index matches. A field naming a
				// table index that was not posted ends up in no collection, so it is dropped
				// without an error.
				foreach(AnalysisTable tbl in entity.Tables) {
					if(tbl.AnalysisTableId == field.AnalysisTableId) {
						tbl.Fields.Add(field);
						break;
					}
				}
			}

			// "ExtraValueN" holds "type;textGroupId;textId;fixedType" and must have four parts. An
			// empty fourth part becomes a null FixedAnalysisType.
			int extravalues = form.GetInt32("ExtraValueCount");
			for(int i = 0; i <= extravalues - 1; i++) {
				values = form.GetString("ExtraValue" + Convert.ToString(i, CultureInfo.CurrentCulture), String.Empty).Split(';');
				AnalysisValue value = new AnalysisValue {
					AnalysisId = entity.Id,
					AnalysisValueId = i,
					ValueName = form.GetString("ExtraValueName" + Convert.ToString(i, CultureInfo.CurrentCulture)),
					ValueType = values[0],
					Formula = form.GetTrimmedString("ExtraValueParameter" + Convert.ToString(i, CultureInfo.CurrentCulture)),
					TextGroupId = Convert.ToInt32(values[1], CultureInfo.CurrentCulture),
					TextId = Convert.ToInt32(values[2], CultureInfo.CurrentCulture),
					FixedAnalysisType = String.IsNullOrEmpty(values[3]) ? null : values[3],
					Options = form.GetTrimmedString("ExtraValueOptions" + Convert.ToString(i)),
				};
				entity.Values.Add(value);
			}

			// "DefaultValueN" holds "analysisType;tableIndex" plus a field id when one is needed.
			int defaultvalues = form.GetInt32("DefaultValueCount");
			for(int i = 0; i <= defaultvalues - 1; i++) {
				values = form.GetString("DefaultValue" + Convert.ToString(i, CultureInfo.CurrentCulture), String.Empty).Split(';');
				AnalysisDefaultValue value = new AnalysisDefaultValue {
					AnalysisId = entity.Id,
					AnalysisDefaultValueId = i,
					AnalysisType = values[0],
					ValueName = form.GetString("DefaultValueName" + Convert.ToString(i, CultureInfo.CurrentCulture))
				};
				// For "count", only the table index is read, FieldId is 0 and the posted name is
				// kept. For other types, a non-negative table index means a field-based default:
				// "sum;2;7" gives table 2 and field 7, and ValueName is cleared. A negative index,
				// as in "sum;-1", keeps the name with FieldId 0 and never reads a third part.
				if(value.AnalysisType == "count") {
					value.AnalysisTableId = Convert.ToInt32(values[1], CultureInfo.CurrentCulture);
					value.FieldId = 0;
				} else {
					value.AnalysisTableId = Convert.ToInt32(values[1], CultureInfo.CurrentCulture);
					if(value.AnalysisTableId >= 0) {
						value.FieldId = Convert.ToInt32(values[2], CultureInfo.CurrentCulture);
						value.ValueName = null;
					} else {
						value.FieldId = 0;
					}
				}
				entity.DefaultValues.Add(value);
			}

			// Save opens and commits no transaction itself, so any transaction has to be managed
			// around the call by whoever owns the connection.
			AnalysisDao dao = new AnalysisDao {
				Connection = connection
			};

			dao.Update(entity, historyInfo);
		}
	}
}
