/*
 * Serializes a query result set into XML. Write emits the optional version, locale, field list and
 * statement sections. It then walks a QueryResultTreeView of the result set, recursing through
 * WriteXml so that each business object's table element encloses a tables element of its children,
 * and ends with the optional catalogs. The field list and the record fields both go through
 * GetFieldIds, which drops fields the statement marked as auto-added unless the settings ask for
 * them. Flags on ResultSetXmlWriterSettings switch the optional parts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Data.Views;
using update.Crm.Extensions;
using update.Lib.Collections;
using update.Lib.Contracts.Exceptions;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Exceptions;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using update.Lib.Contracts.Collections;
using System.Xml;

namespace update.Crm.Xml
{
    /// <summary>
    /// Writes a query result set as XML: optional header sections, then a tables element holding
    /// one nested table element per business object in tree order, then the optional catalogs.
    /// </summary>
    public class ResultSetXmlWriter : XmlWriterBase
    {
        /// <summary>
        /// Raised once per written business object while its table element is still open, so
        /// handlers can add content inside it through the passed writer.
        /// </summary>
        public event EventHandler<XmlWriterBusinessObjectEventArgs> PostWriteBusinessObject;

        /// <summary>
        /// Null settings fall back to a new default ResultSetXmlWriterSettings instance.
        /// </summary>
        public ResultSetXmlWriter(XmlWriter writer, ResultSetXmlWriterSettings settings)
            : base(writer, settings ?? new ResultSetXmlWriterSettings())
        {
        }

        public new ResultSetXmlWriterSettings Settings { get { return (ResultSetXmlWriterSettings)base.Settings; } }

        /// <summary>
        /// The tables element is written in every case and stays empty when the tree has no root
        /// nodes.
        /// </summary>
        public virtual void Write(IQueryResultSet resultSet)
        {
            if (resultSet == null)
                throw new ArgumentNullException("resultSet");

            if (Settings.EmitVersionInfo)
                WriteVersion();

            if (Settings.EmitLocaleSettings)
                this.Write(Session.BuildLocaleSettings());

            if (Settings.EmitFieldList)
                WriteFields(resultSet);

            if (Settings.EmitQueryStatement)
                Write(resultSet.Statement);

            WriteStartElement(XmlNames.TablesTag);

            var tree = new QueryResultTreeView(resultSet);

            if (tree.RootNodes != null)
            {
                foreach (var node in tree.RootNodes)
                {
                    WriteXml(tree, node);
                }
            }

            WriteEndElement();

            // The catalogs are written after the tables element is closed, so they stand beside it.
            if (Settings.EmitCatalogs)
                WriteCatalogs(resultSet);
        }

        public virtual void WriteCatalogs(IResultSet resultSet)
        {
            if (resultSet == null)
                throw new ArgumentNullException("resultSet");

            WriteCatalogs(resultSet.BusinessObjects.Values);
        }

        protected virtual void WriteFields(IResultSet resultSet)
        {
            if (resultSet == null)
                throw new ArgumentNullException("resultSet");

            var names = XmlNames;
            WriteStartElement(names.FieldsTag);

            foreach (var column in resultSet.Columns)
            {
                // A volatile info area (index -1, e.g. a list built from rows of its own) is not in the database
                // schema: its records carry the schema.
                var first = resultSet.Rows.Count > 0 ? resultSet.Rows[0][column.ColumnIndex] : null;
                // Only the first row is examined. If there are no rows, or that row's cell for
                // this column is null, or its info area index is not negative, schema stays null
                // and WriteField looks the area up in the database schema by id.
                var schema = first != null && first.InfoArea.Schema.InfoAreaIndex < 0 ? first.InfoArea.Schema : null;
                foreach (var fieldId in GetFieldIds(resultSet, column))
                {
                    WriteField(column, fieldId, schema);
                }
            }

            WriteEndElement();
        }

        protected void WriteField(IResultSetColumn column, int fieldId, IInfoAreaSchema areaSchema = null)
        {
            areaSchema = areaSchema ?? DatabaseSchema[column.InfoAreaId];
            var fieldSchema = areaSchema[fieldId];

            if (fieldSchema == null)
                throw new SchemaException(string.Format(CultureInfo.InvariantCulture, "Invalid or unknown field id {0} in info area '{1}'", fieldId, column.InfoAreaId));

            // With EmitOnlyBaseFields set, a field whose base id is not positive is skipped before
            // any element is started, so it leaves nothing in the output.
            if (Settings.EmitOnlyBaseFields && fieldSchema.FieldIdBase <= 0)
                return;

            var names = XmlNames;

            WriteStartElement(names.FieldTag);
            WriteAttributeString(names.TableShortAttribute, column.InfoAreaId);
            WriteAttributeString(names.TableNameAttribute, areaSchema.InfoAreaName);
            // The field number and fid attributes both carry the same FieldId.
            WriteAttributeString(names.FieldNoAttribute, XmlConvert.ToString(fieldSchema.FieldId));
            WriteAttributeString(names.FidAttribute, XmlConvert.ToString(fieldSchema.FieldId));
            WriteAttributeString(names.PrefixAttribute, column.Alias);
            WriteAttributeString(names.FieldNameAttribute, fieldSchema.Name);
            WriteAttributeString(names.FieldLabelAttribute, fieldSchema.Label);
            WriteAttributeString(names.TableLabelAttribute, areaSchema.InfoAreaLabel);

            if (Settings.EmitBaseFieldIds && fieldSchema.FieldIdBase > 0)
                WriteAttributeString(names.FidCoreAttribute, XmlConvert.ToString(fieldSchema.FieldIdBase));

            WriteAttributeString(names.FieldLengthAttribute, XmlConvert.ToString(fieldSchema.Length));
            WriteAttributeString(names.FieldFormatAttribute, fieldSchema.Format.ToString());
            WriteAttributeString(names.FieldTypeAttribute, DataTypeToString(fieldSchema.DataType));
            
            WriteEndElement();
        }

        /// <summary>
        /// Casts the enum value to a char, so a data type whose underlying value is 65 is written
        /// as "A".
        /// </summary>
        private static string DataTypeToString(FieldDataType dataType)
        {
            return ((char)dataType).ToString(CultureInfo.InvariantCulture);
        }

        protected virtual void OnWroteBusinessObject(Contracts.BusinessObjects.IBusinessObject bo)
        {
            if (PostWriteBusinessObject != null)
                PostWriteBusinessObject(this, new XmlWriterBusinessObjectEventArgs { XmlWriter = this, BusinessObject = bo });
        }

        /// <summary>
        /// Recursive step. It writes a table element for the node's business object with its
        /// filtered fields, optional links and the post-write event, or an itemless table start for
        /// a node without an item, followed by its children.
        /// </summary>
        private void WriteXml(QueryResultTreeView tree, update.Lib.Contracts.Collections.ITreeNode<IResultSetTreeItem> node)
        {
            var names = XmlNames;
            var item = node.Item;

            if (item != null)
            {
                var bo = item.BusinessObject;

                WriteTableStartElement(bo, item.Column.Alias);

                foreach (var fieldId in GetFieldIds(tree.ResultSet, item.Column))
                {
                    // Calls the base class overload that takes a business object, not this class's
                    // WriteField, which describes schema.
                    base.WriteField(bo, fieldId);
                }

                if (Settings.EmitLinks)
                    WriteUrls(bo.Uid);

                OnWroteBusinessObject(bo);
            }
            else
            {
                WriteTableStartElement();
            }

            // The nested tables element is opened lazily on the first child, so leaf objects get
            // no empty tables element. The flag also records whether that element must be closed.
            var getTablesTag = true;

            foreach (var child in node.Children)
            {
                if (getTablesTag)
                {
                    getTablesTag = false;
                    WriteStartElement(names.TablesTag);
                }

                WriteXml(tree, child);
            }

            if (!getTablesTag)
                WriteEndElement();

            // Closes the table element opened at the top of this call.
            WriteEndElement();
        }

        private IEnumerable<int> GetFieldIds(IResultSet resultSet, IResultSetColumn column)
        {
            var qResultSet = resultSet as IQueryResultSet;

            // A result set that is not a query result set has no statement to consult, so all
            // column fields are kept, as they are when EmitAutoAddedFields is set.
            if (qResultSet == null || Settings.EmitAutoAddedFields)
                return column.FieldIds;

            var outputFields = qResultSet.Statement.OutputFields;

            // Filtered lazily. A field id with no matching output field under this alias is kept.
            return column.FieldIds.Where(fieldId => !IsAutoAdded(outputFields.Get(column.Alias, fieldId)));
        }

        private static bool IsAutoAdded(IQueryField field)
        {
            // A field counts as auto-added only if it exists, has attributes and carries an
            // AutoAdded key. The key's value is not checked.
            return field != null && field.HasAttributes && field.Attributes.ContainsKey("AutoAdded");
        }
    }
}
