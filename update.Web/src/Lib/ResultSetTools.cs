/*
 * Rebuilds a query result set from flat result set data. First, each record slot of a row gets a
 * template business object. Next, a query statement is built, or for uploaded data optionally
 * parsed, with the root info area and the other areas as nodes and the columns as output fields.
 * Finally, each row becomes an array of business objects, one per slot, filled from the positional
 * column values. The uploaded variant also skips hidden columns, applies per-column schema to
 * volatile records and replaces invalid uids with synthetic record ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Contracts;

namespace update.Web.Lib
{
	public static class ResultSetTools
	{
		/// <summary>
		/// Creates a <see cref="QueryResultSet"/> representation of the given <see cref="ResultSet"/>
		/// </summary>
		/// <param name="services">service locator which is required to create business objects</param>
		/// <param name="resultSet">result set to create the result set from</param>
		/// <returns>representation of the <see cref="ResultSet"/></returns>
		public static IQueryResultSet CreateQueryResultSet(IServiceLocator services, ResultSet resultSet)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			if (resultSet == null)
				throw new ArgumentNullException("resultSet");

			// This stays a default pair only when RecordsPerRow is empty; then its null Key is
			// dereferenced when the query is built.
			var rootPair = new KeyValuePair<IBusinessObject, ResultSetRecord>();
			// Maps a record alias to its slot position in a row, so each column is routed to its
			// record's business object; a repeated alias keeps the last position.
			var workaroundIndexLookup = new Dictionary<string, int>();
			var workaroundTemplates = new List<IBusinessObject>();

			int index = 0;
			foreach (var record in resultSet.RecordsPerRow)
			{
				ResultSetRecord recordTemp = record;
				IBusinessObject template;
				// A record without an info area id gets a volatile business object whose schema is
				// made from the columns carrying that record's alias.
				if (String.IsNullOrEmpty(record.InfoAreaId))
				{
					var schemaFields = resultSet.Columns
						.Where(column => column.Alias == recordTemp.Alias)
						.Select(column => new VolatileFieldSchema(column.Label) { FieldId = column.FieldId });

					template = VolatileBusinessObject.Create(services, record.Alias, record.Label, schemaFields);
				}
				else
					template = new BusinessObject(services.GetInfoAreaService(record.InfoAreaId));

				// The first record is the root unless a later record has the alias 'Root' (ordinal
				// compare), which then replaces it; with several 'Root' aliases the last one wins.
				if (index == 0 || String.CompareOrdinal(record.Alias, "Root") == 0)
					rootPair = new KeyValuePair<IBusinessObject, ResultSetRecord>(template, record);
				workaroundTemplates.Add(template);
				workaroundIndexLookup[record.Alias] = index++;
			}

			var queryStatement = new QueryStatement();
			var queryNode = queryStatement.From(rootPair.Key.InfoArea.InfoAreaId);
			if (!string.IsNullOrEmpty(rootPair.Value.Alias))
				queryNode.Alias = rootPair.Value.Alias;
			// The second pass pairs records with templates by position, and every non-root
			// template is added with With directly under the query root, not under one another.
			index = 0;
			foreach (var record in resultSet.RecordsPerRow)
			{
				var template = workaroundTemplates[index++];
				if (template != rootPair.Key)
				{
					queryNode = queryStatement.Root.With(template.InfoArea.InfoAreaId);
					if (!string.IsNullOrEmpty(record.Alias))
						queryNode.Alias = record.Alias;
				}
			}

			foreach (var column in resultSet.Columns)
				queryStatement.OutputFields.Add(column.Alias, column.FieldId);

			// Slots without a uid get record ids counted down from RecordId.Max across the whole
			// result set, so the first two synthetic ids are Max and Max-1 and none repeat.
			RecordId invalidRecordIdFiller = RecordId.Max;
			long invalidRecordId = invalidRecordIdFiller.ToInt64();
			IBusinessObject[] boArray;
			var result = new QueryResultSet(queryStatement);
			foreach (var row in resultSet.Rows)
			{
				boArray = new IBusinessObject[workaroundTemplates.Count];

				index = 0;
				foreach (var template in workaroundTemplates)
				{
					IBusinessObject businessObject;
					// If a row has fewer uids than templates, the trailing slots fall through to
					// synthetic ids.
					if (row.Uids != null && index < row.Uids.Length)
					{
						var uid = row.Uids[index];
						// An object already registered in result.BusinessObjects under this uid is
						// reused instead of a new one being created.
						if (!result.BusinessObjects.TryGetValue(uid, out businessObject))
						{
							businessObject = new BusinessObject(template.InfoArea)
							{
								Uid = uid,
								CatalogValueEncoding = resultSet.CatalogValueEncoding
							};
						}
					}
					else
					{
						businessObject = new BusinessObject(template.InfoArea)
						{
							RecordId = RecordId.FromInt64(invalidRecordId--),
							CatalogValueEncoding = resultSet.CatalogValueEncoding
						};
					}
					boArray[index++] = businessObject;
				}

				if (row.Values != null)
				{
					// Values are positional: the i-th value belongs to the i-th column, and that
					// column's alias picks the slot; an alias with no matching record throws
					// KeyNotFoundException.
					int i = 0;
					foreach (var column in resultSet.Columns)
					{
						index = workaroundIndexLookup[column.Alias];
						var businessObject = boArray[index];
						businessObject.Set(column.FieldId, row.Values[i++]);
					}
				}

				result.Rows.Add(boArray);
			}
			return result;
		}

		/// <summary>
		/// Creates a <see cref="QueryResultSet"/> representation of the given <see cref="UploadedResultSet"/>
		/// </summary>
		/// <param name="services">service locator which is required to create business objects</param>
		/// <param name="resultSet">result set to create the result set from</param>
		/// <returns>representation of the <see cref="UploadedResultSet"/></returns>
		public static IQueryResultSet CreateQueryResultSet(IServiceLocator services, UploadedResultSet resultSet)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			if (resultSet == null)
				throw new ArgumentNullException("resultSet");

			var rootPair = new KeyValuePair<IBusinessObject, ResultSetRecord>();
			var workaroundIndexLookup = new Dictionary<string, int>();
			var workaroundTemplates = new List<IBusinessObject>();

			int index = 0;
			foreach (var record in resultSet.RecordsPerRow)
			{
				ResultSetRecord recordTemp = record;
				IBusinessObject template;
				if (String.IsNullOrEmpty(record.InfoAreaId))
				{
					// Only visible columns contribute fields to a volatile record's schema, each
					// converted from its uploaded schema by ToVolatileSchema.
					var schemaFields = resultSet.Columns
						.Where(column => column.Alias == recordTemp.Alias && column.Visible)
						.Select(column => ToVolatileSchema(column));

					template = VolatileBusinessObject.Create(services, record.Alias, record.Label, schemaFields);
				}
				else
					template = new BusinessObject(services.GetInfoAreaService(record.InfoAreaId));

				if (index == 0 || String.CompareOrdinal(record.Alias, "Root") == 0)
					rootPair = new KeyValuePair<IBusinessObject, ResultSetRecord>(template, record);
				workaroundTemplates.Add(template);
				workaroundIndexLookup[record.Alias] = index++;
			}

			IQueryStatement queryStatement;
			// A supplied serialized statement is parsed and prepared, and the record and column
			// layout is then not used to build the query.
			if (resultSet.QueryStatement != null)
			{
				queryStatement = QueryStatementParser.Parse(resultSet.QueryStatement);
				queryStatement.Prepare(services, ExpressionEvaluationPolicies.ContainsRecursively);
			}
			else
			{
				queryStatement = new QueryStatement();
				var queryNode = queryStatement.From(rootPair.Key.InfoArea.InfoAreaId);
				if (!string.IsNullOrEmpty(rootPair.Value.Alias))
					queryNode.Alias = rootPair.Value.Alias;
				index = 0;
				foreach (var record in resultSet.RecordsPerRow)
				{
					var template = workaroundTemplates[index++];
					if (template != rootPair.Key)
					{
						queryNode = queryStatement.Root.With(template.InfoArea.InfoAreaId);
						if (!string.IsNullOrEmpty(record.Alias))
							queryNode.Alias = record.Alias;
					}
				}

				foreach (var column in resultSet.Columns)
				{
					if (IsColumnHidden(column))
						continue;

					var queryField = new QueryField(column.Alias, column.FieldId);
					if(column.ColumnAttributes != null)
						queryField.Attributes.Extend(column.ColumnAttributes);
					queryStatement.OutputFields.Add(queryField);
				}
			}

			RecordId invalidRecordIdFiller = RecordId.Max;
			long invalidRecordId = invalidRecordIdFiller.ToInt64();
			IBusinessObject[] boArray;
			var result = new QueryResultSet(queryStatement);
			foreach (var row in resultSet.Rows)
			{
				boArray = new IBusinessObject[workaroundTemplates.Count];

				index = 0;
				foreach (var template in workaroundTemplates)
				{
					IBusinessObject businessObject;
					if (row.Uids != null && index < row.Uids.Length)
					{
						var uid = row.Uids[index];
						if (!result.BusinessObjects.TryGetValue(uid, out businessObject))
						{
							// The lookup above used the original uid; an invalid record id is then
							// replaced by the next synthetic id, keeping the uid's info area.
							if (uid.RecordId.IsInvalid)
								uid = RecordUid.From(uid.InfoAreaId, RecordId.FromInt64(invalidRecordId--));
							businessObject = new BusinessObject(template.InfoArea)
							{
								Uid = uid,
								CatalogValueEncoding = resultSet.CatalogValueEncoding
							};
						}
					}
					else
					{
						businessObject = new BusinessObject(template.InfoArea)
						{
							RecordId = RecordId.FromInt64(invalidRecordId--),
							CatalogValueEncoding = resultSet.CatalogValueEncoding
						};
					}
					boArray[index++] = businessObject;
				}

				if (row.Values != null)
				{
					// i is advanced before the hidden check, so it stays aligned with column
					// positions; with columns [visible, hidden, visible], the third column reads
					// Values[2].
					int i = -1;
					foreach (var column in resultSet.Columns)
					{
						i++;

						if (IsColumnHidden(column))
							continue;

						index = workaroundIndexLookup[column.Alias];
						var businessObject = boArray[index];
						var value = row.Values[i];
						// A null value is not written, so the field keeps whatever the new or
						// reused business object already holds.
						if (value != null)
							businessObject.Set(column.FieldId, value);
					}
				}

				result.Rows.Add(boArray);
			}
			return result;
		}

		/// <summary>
		/// Without an uploaded schema, or with more than 7 decimal digits, only label and field id
		/// are kept. Otherwise the data type, a positive length, a digit format for decimals and
		/// NoDigitGrouping for long and short integers are applied.
		/// </summary>
		private static VolatileFieldSchema ToVolatileSchema(UploadedResultSetColumn column)
		{
			var schema = column.VolatileSchema;
			if (schema == null)
				return new VolatileFieldSchema(column.Label) { FieldId = column.FieldId };
			else if (schema.DecimalDigits > 7)
			{
				//the SQL lib is not able to handle more digits correctly, so we cannot handle those
				return new VolatileFieldSchema(column.Label) { FieldId = column.FieldId };
			}
			var result = new VolatileFieldSchema(column.Label, schema.DataType) { FieldId = column.FieldId };
			if (schema.Length > 0)
				result.Length = schema.Length;
			if (schema.DataType == FieldDataType.Decimal && schema.DecimalDigits >= 0)
				result.Format = SchemaTools.GetFieldFormatDigitFlag(schema.DecimalDigits);
			if (schema.DataType == FieldDataType.Long || schema.DataType == FieldDataType.Short)
				result.Format |= FieldFormats.NoDigitGrouping;
			return result;
		}

		private static bool IsColumnHidden(UploadedResultSetColumn column)
		{
			// Hidden means invisible and without an 'AutoAdded' attribute key; invisible AutoAdded
			// columns are still output and filled, though the volatile schema filter drops them.
			return !column.Visible && (column.ColumnAttributes == null || !column.ColumnAttributes.ContainsKey("AutoAdded"));
		}
	}

	/// <summary>
	/// Data read by the uploaded overload: Columns, RecordsPerRow and each row's Uids and Values
	/// are matched by position, and QueryStatement, when set, is parsed instead of building a
	/// query.
	/// </summary>
	public class UploadedResultSet
	{
		public bool MoreRowsExist
		{
			get;
			set;
		}

		public int SkipRows
		{
			get;
			set;
		}

		public CatalogValueEncoding CatalogValueEncoding
		{
			get;
			set;
		}

		public UploadedResultSetColumn[] Columns
		{
			get;
			set;
		}

		public ResultSetRecord[] RecordsPerRow
		{
			get;
			set;
		}

		public ResultSetRow[] Rows
		{
			get;
			set;
		}

		public string QueryStatement
		{
			get;
			set;
		}
	}

	public class UploadedResultSetColumn
	{
		public UploadedResultSetColumn()
		{
			// A column whose Visible is never set stays visible.
			Visible = true;
		}

		public string Alias
		{
			get;
			set;
		}

		public string InfoAreaId
		{
			get;
			set;
		}
		public int FieldId
		{
			get;
			set;
		}
		public string Label
		{
			get;
			set;
		}

		public bool Visible
		{
			get;
			set;
		}

		public UploadedResultSetColumnSchema VolatileSchema
		{
			get;
			set;
		}

		/// <summary>
		/// An 'AutoAdded' key keeps an invisible column in the output, and when the query is built
		/// from records these attributes also extend the column's query field.
		/// </summary>
		public IDictionary<string, string> ColumnAttributes
		{
			get;
			set;
		}

		public update.Configuration.Contracts.FieldAttribute[] Attributes
		{
			get;
			set;
		}
	}
}
