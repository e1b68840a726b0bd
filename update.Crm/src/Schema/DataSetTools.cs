namespace update.Crm.Schema
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	using System.Linq;

	using update.Crm.Core.Contracts;
	using update.Crm.Contracts.Schema;
	using update.Crm.Extensions;

	/// <summary>
	/// Database table related utility methods
	/// </summary>
	/// <remarks>
	/// These are schema related utility methods because the schema defines the
	/// database tables and relations.
	/// </remarks>
	public static class DataSetTools
	{
		/// <summary>
		/// Populate the given <see cref="DataSet"/> with tables and columns using
		/// the given <see cref="IDatabaseSchema"/>.
		/// </summary>
		/// <param name="dataSet">
		/// Data set which will be populated with tables and columns.
		/// </param>
		/// <param name="databaseSchema">
		/// Source database schema.
		/// </param>
		/// <param name="checkRights">
		/// Check access rights when creating relations.
		/// </param>
		public static void CreateSchema(DataSet dataSet,
			IDatabaseSchema databaseSchema,
			bool checkRights)
		{
			// All tables are created before any relation, because relations look up both tables by
			// name and need their columns to exist.
			foreach (string infoAreaId in databaseSchema.InfoAreaIds)
			{
				IInfoAreaSchema infoAreaSchema = databaseSchema[infoAreaId];
				CreateTable(dataSet, infoAreaSchema.InfoAreaName, infoAreaSchema, infoAreaSchema.FieldIds);
			}

			foreach (string infoAreaId in databaseSchema.InfoAreaIds)
			{
				foreach (ILinkSchema linkSchema in databaseSchema[infoAreaId].
					GetLinkedInfoAreas(checkRights))
				{
					IInfoAreaSchema parentInfoAreaSchema = databaseSchema[linkSchema.SourceInfoAreaId];
					IInfoAreaSchema childInfoAreaSchema = databaseSchema[linkSchema.DestinationInfoAreaId];
					CreateRelation(dataSet, 
						parentInfoAreaSchema.InfoAreaName, 
						childInfoAreaSchema.InfoAreaName,
						parentInfoAreaSchema,
						childInfoAreaSchema,
						linkSchema);
				}
			}
		}
	
		/// <summary>
		/// Creates data table to the given data set.
		/// </summary>
		/// <param name="dataSet">
		/// Data set for the table.
		/// </param>
		/// <param name="tableName">
		/// Table name of the created table. It is recommended that the name
		/// is the name of the info area but the table name is still decoupled
		/// from the info area name.
		/// </param>
		/// <param name="infoAreaSchema">
		/// Info area this table represents.
		/// </param>
		/// <param name="fieldIds">
		/// Fields to be included to the table.
		/// </param>
		/// <returns>
		/// <see cref="DataTable"/>.
		/// </returns>
		public static DataTable CreateTable(DataSet dataSet, 
			string tableName,
			IInfoAreaSchema infoAreaSchema,
			IEnumerable<int> fieldIds)
		{
			// Throws if a table with this name already exists in the data set.
			DataTable table = dataSet.Tables.Add(tableName);

			foreach (int fieldId in fieldIds)
			{
				IFieldSchema fieldSchema = infoAreaSchema[fieldId];

				// Columns are named by field name, and CreateRelation finds them by that name.
				table.Columns.Add(fieldSchema.Name,
					FieldTypeToType(fieldSchema.DataType));
			}
			return table;
		}


		/// <summary>
		/// Creates a link relation defined by the given parameters to the given
		/// data set.
		/// </summary>
		/// <param name="dataSet">
		/// Target data set.
		/// </param>
		/// <param name="parentTableName">
		/// Name of the parent table.
		/// </param>
		/// <param name="childTableName">
		/// Name of the child table.
		/// </param>
		/// <param name="parentInfoAreaSchema">
		/// Parent info area schema.
		/// </param>
		/// <param name="childInfoAreaSchema">
		/// Child info area schema.
		/// </param>
		/// <param name="linkSchema">
		/// Link info area schema ie. metadata.
		/// </param>
		/// <returns>
		/// Data relation.
		/// </returns>
		public static DataRelation CreateRelation(DataSet dataSet,
			string parentTableName,
			string childTableName,
			IInfoAreaSchema parentInfoAreaSchema,
			IInfoAreaSchema childInfoAreaSchema,
			ILinkSchema linkSchema)
		{
			if (linkSchema.RelationType == InfoAreaRelationType.Extension ||
				linkSchema.LinkType == InfoAreaLinkType.Mapped ||
				((linkSchema.Flags & LinkSchemaFlags.IsSemanticMetaModel) != 0))
			{
				return null; // unsupported type
			}

			// Links 1000 to 1999 are compared with the standard link of id minus 1000, e.g. 1003
			// with 3; if both join the same keys, only the standard one is kept.
			if (linkSchema.LinkId >= 1000 && linkSchema.LinkId <= 1999
				&& linkSchema.SourceKeyId != 0 && linkSchema.DestinationKeyId != 0)
			{
				int linkId = linkSchema.LinkId - 1000;

				ILinkSchema innerLinkSchema = parentInfoAreaSchema.GetLinkedInfoArea(
					linkSchema.DestinationInfoAreaId, linkId, false);
				// We want to avoid the situation where we tried to have both Generic 1000
				// -1 link and a standard link with exactly the same source and destination indexes. In this case we
				// prefer to use the standard link and abort building the generic/multi-format link
				if (innerLinkSchema != null &&
					innerLinkSchema.DestinationKeyId == linkSchema.DestinationKeyId &&
					innerLinkSchema.SourceKeyId == linkSchema.SourceKeyId)
				{
					return null;
				}
			}

			// We want to avoid the situation where we have two parallel relations to the exact
			// same fields. That probably does not make sense for app developers (both of them end up in DataRow.ChildRows)
			// and do not match to Generic Links (where the destination hierarchy is skipped).
			if (linkSchema.DestinationInfoAreaId == linkSchema.SourceInfoAreaId &&
				linkSchema.DestinationKeyId == linkSchema.SourceKeyId &&
				linkSchema.SourceKeyId != 0)
			{
				return null;
			}

			// A field id of -1 marks an unresolved link field, so the whole relation is skipped.
			if (linkSchema.LinkFields.Any(f => f.TargetFieldId == -1 || f.SourceFieldId == -1))
			{
				return null; // filtered
			}

			// normally parent info area is the source in link schema
			IInfoAreaSchema targetInfoArea;
			IInfoAreaSchema sourceInfoArea;
			// When the parent is the link destination, source and target swap so each side's
			// fields are resolved against the right info area.
			if (parentInfoAreaSchema.InfoAreaId == linkSchema.SourceInfoAreaId)
			{
				targetInfoArea = childInfoAreaSchema;
				sourceInfoArea = parentInfoAreaSchema;
			}
			else
			{
				targetInfoArea = parentInfoAreaSchema;
				sourceInfoArea = childInfoAreaSchema;
			}

			DataTable parentTable = dataSet.Tables[parentTableName];
			DataTable childTable = dataSet.Tables[childTableName];

			DataColumn[] parentColumns = linkSchema.LinkFields.Select(f =>
				parentTable.Columns[targetInfoArea[f.TargetFieldId].Name]).ToArray();
			
			DataColumn[] childColumns = linkSchema.LinkFields.Select(f =>
				childTable.Columns[sourceInfoArea[f.SourceFieldId].Name]).ToArray();

			// Columns missing from a table, for instance fields left out of CreateTable, make the
			// relation impossible, so it is skipped.
			if (parentColumns.Any(c => c == null) || childColumns.Any(c => c == null))
			{
				return null; // various columns missing, can not be created
			}

			string namePrefix = string.Format(CultureInfo.InvariantCulture, "{0}=>{1}",
				linkSchema.SourceInfoAreaId, linkSchema.DestinationInfoAreaId);

			// Example: source "FI", destination "KP", link 2 give "FI=>KP:2".
			string name = namePrefix + ":" + linkSchema.LinkId;

			if (dataSet.Relations.Contains(name))
			{
				// this prefix/linkid combination is already defined, do not define again
				return null;
			}

			// A second relation between the same two info areas with identical child columns would
			// duplicate the first, so it is not added.
			foreach (DataRelation rel in dataSet.Relations)
			{
				if (rel.RelationName.StartsWith(namePrefix,
					StringComparison.CurrentCulture))
				{
					if (rel.ChildColumns.SequenceEqual(childColumns))
					{
						// the update.Crm link flags include only the direction
						// of the link...
						return null;
					}
				}
			}

			DataRelation relation = new DataRelation(name,
				parentColumns,
				childColumns);

			dataSet.Relations.Add(relation);
			return relation;
		}

		/// <summary>
		/// Unlisted data types throw ArgumentException, which aborts CreateTable for the whole
		/// table.
		/// </summary>
		private static Type FieldTypeToType(FieldDataType dataType)
		{
			switch (dataType)
			{
				case FieldDataType.Boolean:
					return typeof(bool);
				case FieldDataType.Char:
					return typeof(string);
				case FieldDataType.ABC:
					return typeof(string);
				case FieldDataType.DateTime:
					return typeof(DateTime);
				case FieldDataType.Time:
					return typeof(TimeSpan);
				case FieldDataType.Double:
					return typeof(double);
				case FieldDataType.Integer:
				case FieldDataType.Id:
					return typeof(int);
				case FieldDataType.Word:
				case FieldDataType.SmallBlob:
					return typeof(string);
				default:
					throw new ArgumentException("invalid field type", "dataType");
			}
		}
	}
}
