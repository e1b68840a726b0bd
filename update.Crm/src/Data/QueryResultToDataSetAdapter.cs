using System;
using System.Data;
using System.Globalization;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Data.Views;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;

namespace update.Crm.Data
{
	/// <summary>
	/// Converts a <see cref="IQueryResultSet"/> into a <see cref="DataSet"/>.
	/// </summary>
	public class QueryResultToDataSetAdapter
	{
		readonly IQueryResultSet _resultSet;
		IServiceLocator _services;
		DataSet _dataSet;

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryResultToDataSetAdapter"/> class.
		/// </summary>
		/// <param name="resultSet">The result set.</param>
		public QueryResultToDataSetAdapter(IQueryResultSet resultSet)
		{
			_resultSet = resultSet;
			DataSetName = "QueryResultSet";
		}

		/// <summary>
		/// Gets or sets the name of the <see cref="DataSet"/> created.
		/// </summary>
		/// <value>The name of the <see cref="DataSet"/> created.</value>
		public string DataSetName { get; set; }

		/// <summary>
		/// Converts the current result set to a <see cref="DataSet"/>.
		/// </summary>
		/// <param name="services">The services.</param>
		/// <returns>A new <see cref="DataSet"/> object with a relative tabular representation of the current result set.</returns>
		public DataSet ToDataSet([NotNull] IServiceLocator services)
		{
			_services = services;
			// Constraints are off so rows can be added parent-first without every relation being
			// satisfied at insert time; invariant culture keeps comparisons stable.
			_dataSet = new DataSet(DataSetName) { EnforceConstraints = false, Locale = CultureInfo.InvariantCulture };
			foreach (var column in _resultSet.Columns)
			{
				// Every result column gets its own table, named by its alias, before any relation
				// refers to those names.
				CreateTable(column);
			}
			// Relations are built after all tables exist, because CreateRelation looks up both
			// parent and child tables by alias.
			CreateRelations(_resultSet.Statement.Root);
			var treeView = new QueryResultTreeView(_resultSet);
			foreach (var rootNode in treeView.RootNodes)
			{
				CreateData(rootNode);
			}
			return _dataSet;
		}

		void CreateTable(IResultSetColumn column)
		{
			var infoArea = _services.GetInfoAreaService(column.InfoAreaId);
			var fieldIds = column.FieldIds ?? infoArea.Schema.FieldIds;
			// The extra RecordId column holds the record identifier; CreateData fills it
			// separately instead of reading a field.
			DataSetTools.CreateTable(_dataSet, column.Alias, infoArea.Schema, fieldIds).Columns.Add("RecordId", typeof(long));
		}

		void CreateRelations(IQueryNode parentNode)
		{
			string parentAlias = parentNode.Alias;
			string parentInfoAreaId = parentNode.InfoAreaId;
			IInfoAreaSchema parentInfoAreaSchema = _services.GetInfoAreaService(parentInfoAreaId).Schema;
			// A leaf node has null Children and ends the recursion; the parent schema is still
			// fetched first.
			if (parentNode.Children == null)
			{
				return;
			}
			foreach (IQueryNode childNode in parentNode.Children)
			{
				string childAlias = childNode.Alias;
				string childInfoAreaId = childNode.InfoAreaId;
				IInfoAreaSchema childInfoAreaSchema = _services.GetInfoAreaService(childInfoAreaId).Schema;
				int linkId = childNode.LinkId;
				ILinkSchema relation = childInfoAreaSchema.GetLinkedInfoArea(parentInfoAreaId, linkId, false);
				DataSetTools.CreateRelation(_dataSet, parentAlias, childAlias, parentInfoAreaSchema, childInfoAreaSchema, relation);
				// Recursion walks the whole node tree depth first, so each child relation is
				// created before the child's own children.
				CreateRelations(childNode);
			}
		}

		void CreateData(ITreeNode<IResultSetTreeItem> treeNode)
		{
			// The table is found by the column alias, which must match a table created in
			// CreateTable.
			var dataTable = _dataSet.Tables[treeNode.Item.Column.Alias];
			// ReSharper disable once AssignNullToNotNullAttribute
			// ReSharper disable once PossibleNullReferenceException
			var row = dataTable.NewRow();
			var bo = treeNode.Item.BusinessObject;
			foreach (DataColumn column in dataTable.Columns)
			{
				if (column.ColumnName == "RecordId")
				{
					row[column] = bo.Uid.RecordId.ToInt64();
					continue;
				}
				int fieldId;
				// When the column name is not a known field, the result of TryGetFieldId is
				// ignored and fieldId stays as set by that call.
				bo.InfoArea.Schema.TryGetFieldId(column.ColumnName, out fieldId);
				var value = GetFromBusinessObjectByType(bo, fieldId, column.DataType);
				row[column] = value;
			}
			// ReSharper disable once PossibleNullReferenceException
			dataTable.Rows.Add(row);
			// Parent rows are added before their children, matching the order the relations
			// expect.
			foreach (var childTreeNode in treeNode.Children)
			{
				CreateData(childTreeNode);
			}
		}

		static object GetFromBusinessObjectByType(IBusinessObject businessObject, int fieldId, Type type)
		{
			// Integer types fall back to zero when no value is present; other types use the
			// business object's own default.
			if (type == typeof(int))
			{
				return businessObject.GetInt32(fieldId, 0);
			}
			if (type == typeof(long))
			{
				return businessObject.GetInt64(fieldId, 0L);
			}
			if (type == typeof(bool))
			{
				return businessObject.GetBoolean(fieldId);
			}
			if (type == typeof(double))
			{
				return businessObject.GetDouble(fieldId);
			}
			if (type == typeof(DateTime))
			{
				return businessObject.GetDate(fieldId);
			}
			if (type == typeof(TimeSpan))
			{
				return businessObject.GetTime(fieldId);
			}
			return businessObject.Get(fieldId);
		}
	}
}
