/*
 * Writes a list view as one element, named by Namespace or else "list", that holds view counts,
 * query metadata, the result set, sort fields, conditional rights, triggers, custom data and field
 * control attributes. ListFeedBase holds the view and services, the database schema, and a
 * FieldInfos list that is built once from the view's field control. ListFeed wraps the result set
 * in a grid view and groups its columns by the record alias they belong to. It then writes columns
 * labelled from field infos or the schema, a recordsPerRow table, the query, and rows of record
 * uids plus values. Both the column table and the rows read the record table built just before
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Crm.Configuration.Extensions;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Views;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Crm.Data.Views;
using update.Lib;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Extensions;
using update.Crm.Contracts;

namespace update.Web.Channels.Feeds
{
    public class ListFeed : ListFeedBase, IChannelFeed
    {
        public ListFeed(IServiceLocator services, ListView view)
            : base(services, view)
        {
            // Diagnostic unit info is on by default, but it is still written only when the view
            // has a field control.
            IncludeDiagnosticInformation = true;
        }

        public bool IncludeDiagnosticInformation { get; set; }

        public void Feed(IChannelWriter writer)
        {
            ListView view = View;
            writer.WriteElementStart(Namespace ?? "list");

            writer.WriteIfNotNull("infoAreaId", view.InfoAreaId);
            // Skip count and the two row flags are written only when non-zero or true, while
            // numberOfRows is always written.
            writer.WriteIfNotZero("skipRows", view.SkipRows);
            writer.WriteIfTrue("moreRowsExist", view.MoreRowsExist);
            writer.WriteIfTrue("tooManyRowsExist", view.TooManyRowsExist);
            writer.Write("numberOfRows", view.NumberOfRows);

            IQueryCommand query = view.Query;
            // With a query, its catalog value encoding and root alias are written; without one,
            // the result set's encoding is written only when the set is non-empty and not Default.
            if (query != null)
            {
                writer.Write("catalogValueEncoding", query.CatalogValueEncoding.ToString());
                writer.Write("rootAlias", query.Statement.Root.Alias);
            }
            else if (view.ResultSet != null && !view.ResultSet.IsEmpty() &&
                     view.ResultSet.CatalogValueEncoding != CatalogValueEncoding.Default)
            {
                writer.Write("catalogValueEncoding", view.ResultSet.CatalogValueEncoding.ToString());
            }

            // Columns, recordsPerRow, query and rows are all written here, ahead of the sort
            // fields.
            WriteResultSet(writer);
            IQuerySortFieldCollection sortFields = (query == null) ? null : query.Statement.SortFields;
            if (sortFields != null)
            {
                sortFields.Feed(writer);
            }

            IQueryResultSet rs = view.ResultSet;
            // Conditional rights and triggers are written only for a non-empty result set.
            if (rs != null && !rs.IsEmpty())
            {
                if (view.ConditionalRights != null)
                {
                    view.ConditionalRights.Feed(writer);
                }
                if (view.Triggers != null)
                {
                    view.Triggers.Feed(writer);
                }
            }

            if (view.CustomData != null)
            {
                view.CustomData.Feed(writer, "customData");
            }

            // HeaderGroupName falls back to view.InfoAreaId, so headerGroupName is written
            // whenever either of them is set.
            if (HeaderGroupName != null)
            {
                writer.Write("headerGroupName", HeaderGroupName);
            }

            if (view.FieldControl != null)
            {
                view.FieldControl.FeedAttributes(writer, "attributes");
            }

            writer.WriteElementEnd();
        }

        #region Private

        /// <summary>
        /// One entry per result set column (one record alias) in result set order, filled by
        /// OnPreFeed and read by WriteColumns and WriteRow.
        /// </summary>
        private IList<Record> _recordsPerRow;

        // ReSharper disable MemberHidesStaticFromOuterClass

        private class Record
        {
            public string Alias { get; set; }

            public IQueryNode QueryNode { get; set; }

            public IInfoAreaSchema InfoAreaSchema { get; set; }

            /// <summary>
            /// The grid columns whose RecordColumnIndex points at this record; they become its
            /// fieldIds.
            /// </summary>
            public IList<IResultSetGridViewColumn> Columns { get; set; }

            /// <summary>
            /// Position of this record's business object in each result row; WriteRow reads
            /// row.ResultRow at this index.
            /// </summary>
            public int RecordColumnIndex { get; set; }
        }

        // ReSharper restore MemberHidesStaticFromOuterClass

        private void OnPreFeed(IQueryResultGridView view)
        {
            // Builds one Record per result set column, then attaches each grid column to the
            // record it belongs to.
            var recordsPerRow = new List<Record>();
            IResultSetGridViewColumnCollection columns = view.Columns;
            IQueryStatement statement = view.ResultSet.Statement;
            foreach (IResultSetColumn rowColumn in view.ResultSet.Columns)
            {
                var record = new Record
                             {
                                     Alias = rowColumn.Alias,
                                     InfoAreaSchema = GetInfoAreaSchema(rowColumn.InfoAreaId),
                                     QueryNode = statement.At(rowColumn.Alias),
                                     Columns = new List<IResultSetGridViewColumn>(),
                                     RecordColumnIndex = rowColumn.ColumnIndex
                             };
                recordsPerRow.Add(record);
            }
            foreach (IResultSetGridViewColumn column in columns)
            {
                // Indexes by list position, so a grid column with RecordColumnIndex 1 joins the
                // second Record built above.
                recordsPerRow[column.RecordColumnIndex].Columns.Add(column);
            }
            // The field is assigned only after the list is complete.
            _recordsPerRow = recordsPerRow;
        }

        private void WriteResultSet(IChannelWriter writer)
        {
            // Without a result set, no columns, recordsPerRow, query or rows are written.
            IQueryResultSet resultSet = View.ResultSet;
            if (resultSet == null)
            {
                return;
            }

            var view = new QueryResultGridView(resultSet);
            // OnPreFeed must run first, because WriteColumns and WriteRow both read
            // _recordsPerRow.
            OnPreFeed(view);

            WriteColumns(writer, view);
            WriteRows(writer, view);
        }

        private void WriteColumns(IChannelWriter writer, IResultSetGridView resultSet)
        {
            bool includeFieldControl = View.FieldControl != null;
            IList<FieldInfo> fieldInfoReferences = new List<FieldInfo>(FieldInfos);
            IResultSetGridViewColumnCollection columns = resultSet.Columns;
            IQueryCommand query = View.Query;
            writer.WriteArrayStart("columns");
            FieldInfo fieldInfo = null;
            foreach (IResultSetGridViewColumn column in columns)
            {
                if (fieldInfoReferences != null)
                {
                    IResultSetGridViewColumn column1 = column;
                    fieldInfo = fieldInfoReferences.FirstOrDefault(
                        f => f.FieldId == column1.FieldId && f.InfoAreaId == column1.InfoAreaId);
                    // Each matched FieldInfo is removed from a local copy of FieldInfos, so two
                    // columns with the same field id and info area take consecutive field infos,
                    // while the cached FieldInfos list stays whole.
                    fieldInfoReferences.Remove(fieldInfo);
                }

                // The label comes from the FieldInfo's label text, else from the info area
                // schema's field label, and stays null when the schema is unknown.
                string label = (fieldInfo == null || fieldInfo.Label == null) ? null : fieldInfo.Label.GetText();
                if (label == null)
                {
                    IInfoAreaSchema schema = GetInfoAreaSchema(column.InfoAreaId);
                    if (schema != null)
                    {
                        label = schema[column.FieldId].Label;
                    }
                }

                writer.WriteElementStart("Column");
                writer.Write("alias", column.Alias);
                writer.Write("infoAreaId", column.InfoAreaId);
                writer.Write("fieldId", column.FieldId);
                writer.Write("label", label);
                // Column attributes go into a nested element as plain key/value pairs.
                if (column.HasAttributes)
                {
                    writer.WriteElementStart("columnAttributes");
                    foreach (KeyValuePair<string, string> attribute in column.Attributes)
                    {
                        writer.Write(attribute.Key, attribute.Value);
                    }
                    writer.WriteElementEnd();
                }
                // With a FieldInfo, this writes width (only if positive), permanent-mode
                // attributes, the tooltip and nr. Without one, the column is marked invisible when
                // a field control exists or when the column has an AutoAdded attribute.
                if (fieldInfo != null)
                {
                    if (fieldInfo.Width > 0)
                    {
                        writer.Write("width", fieldInfo.Width);
                    }
                    // first delays WriteArrayStart until an attribute exists, so no empty
                    // attributes array is written.
                    bool first = true;
                    foreach (FieldAttribute fieldAttribute in fieldInfo.GetFieldAttributes(EditModes.Permanent))
                    {
                        if (first)
                        {
                            writer.WriteArrayStart("attributes");
                            first = false;
                        }
                        fieldAttribute.Feed(writer);
                    }
                    if (!first)
                    {
                        writer.WriteArrayEnd();
                    }

                    if (fieldInfo.ToolTip != null)
                    {
                        writer.Write("toolTip", fieldInfo.ToolTip.GetText(string.Empty));
                    }
                    writer.Write("nr", fieldInfo.Nr);
                }
                else if (includeFieldControl)
                {
                    writer.Write("visible", false);
                }
                else if (column.HasAttributes && column.Attributes.ContainsKey("AutoAdded"))
                {
                    writer.Write("visible", false);
                }
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            writer.WriteArrayStart("recordsPerRow");
            // One record element is written per Record, in _recordsPerRow order; the row uids
            // later follow the same order.
            foreach (Record record in _recordsPerRow)
            {
                writer.WriteElementStart("record");
                writer.Write("infoAreaId", record.InfoAreaSchema.InfoAreaId);
                // linkId is omitted when it is an automatic link id.
                if (!LinkIds.IsAuto(record.QueryNode.LinkId))
                {
                    writer.Write("linkId", record.QueryNode.LinkId);
                }
                writer.Write("alias", record.Alias);
                writer.Write("index", record.RecordColumnIndex);
                // fieldIds is written only when at least one grid column belongs to this record.
                if (record.Columns.Count > 0)
                {
                    writer.WriteArrayStart("fieldIds");
                    foreach (IResultSetGridViewColumn column in record.Columns)
                    {
                        writer.Write(column.FieldId);
                    }
                    writer.WriteArrayEnd();
                }
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            // The query is written after the column and record tables.
            if (query != null)
            {
                query.Feed(Services, writer, "query");
            }

            // Unit info needs both a field control and IncludeDiagnosticInformation.
            if (includeFieldControl && IncludeDiagnosticInformation)
            {
                View.FieldControl.WriteUnitInfo(writer);
            }
        }

        /// <summary>
        /// Each grid row is written in the order the grid view yields it.
        /// </summary>
        private void WriteRows(IChannelWriter writer, IResultSetGridView resultSet)
        {
            writer.WriteArrayStart("rows");
            foreach (IResultSetGridViewRow row in resultSet.Rows)
            {
                WriteRow(writer, row);
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes each row as an array that holds a uids array, with one entry per Record, and a
        /// values array with the row's values as strings.
        /// </summary>
        private void WriteRow(IChannelWriter writer, IResultSetGridViewRow row)
        {
            if (row == null)
            {
                throw new ArgumentNullException("row");
            }
            writer.WriteArrayStart("row");
            writer.WriteArrayStart("uids");
            foreach (Record record in _recordsPerRow)
            {
                var businessObject = row.ResultRow[record.RecordColumnIndex];
                // A missing business object or an invalid uid becomes null, so the uids array
                // keeps one slot per record.
                if (businessObject == null || !businessObject.Uid.IsValid)
                {
                    writer.WriteNull();
                }
                else
                {
                    businessObject.Uid.Feed(writer);
                }
            }
            writer.WriteArrayEnd();
            writer.WriteArrayStart("values");
            foreach (object value in row)
            {
                // Null values are written as null and all others through ToString.
                writer.Write((value == null) ? null : value.ToString());
            }
            writer.WriteArrayEnd();
            writer.WriteArrayEnd();
        }

        #endregion
    }
    // ListFeedBase

    public class ListFeedBase
    {
        /// <summary>
        /// Both arguments must be non-null; the schema and configuration session are fetched once
        /// here and reused.
        /// </summary>
        public ListFeedBase(IServiceLocator services, ListView view)
        {
            Requires.NotNull(services, "services");
            Requires.NotNull(view, "view");
            _view = view;
            _services = services;

            DatabaseSchema = services.Get<IDatabaseSchema>();
            ConfigSession = services.Get<IConfigurationSession>();
        }

        public IServiceLocator Services {get { return _services; }}

        protected IConfigurationSession ConfigSession { get; private set; }

        protected IDatabaseSchema DatabaseSchema { get; private set; }

        public ListView View
        {
            get { return _view; }
        }

        public string Namespace { get; set; }

        public IDictionary<string, string> CustomData { get; set; }

        protected IList<FieldInfo> FieldInfos
        {
            get
            {
                // Built once and cached; WriteColumns works on a copy, so later reads see every item.
                if (_fieldInfos != null)
                {
                    return _fieldInfos;
                }
                var fieldInfos = new List<FieldInfo>();
                // Without a field control the cached list stays empty, so every column falls back
                // to schema labels and no column gets width, nr or attributes.
                if (View.FieldControl != null)
                {
                    fieldInfos.AddRange(View.FieldControl.GetFieldInfos());
                }
                _fieldInfos = fieldInfos;
                return _fieldInfos;
            }
        }

        public string HeaderGroupName
        {
            get {
                // An explicitly set value wins, and setting null falls back to the view's info
                // area id.
                return _headerGroupName ?? View.InfoAreaId;
            }
            
            set
            {
                _headerGroupName = value;
            }
        }

        public IList<Crm.Data.BusinessObjectTemplate> CreateTemplates()
        {
            // Templates are built from the cached FieldInfos list.
            return FieldInfos.CreateBusinessObjectTemplates(Services);
        }

        protected IInfoAreaSchema GetInfoAreaSchema(string infoAreaId)
        {
            IInfoAreaSchema result;
            // The database schema is asked first; if it lacks the info area, a result set business
            // object of that info area supplies the schema, else null is returned.
            if (DatabaseSchema.TryGetInfoArea(infoAreaId, out result))
            {
                return result;
            }

            IQueryResultSet resultSet = View.ResultSet;
            if (resultSet != null)
            {
                // The first business object whose info area id matches supplies the schema.
                var businessObject = resultSet.BusinessObjects.Values.FirstOrDefault(bo => bo.InfoArea.InfoAreaId == infoAreaId);
                if (businessObject != null)
                {
                    return businessObject.InfoArea.Schema;
                }
            }
            return null;
        }

        #region Private

        private readonly ListView _view;
        private IList<FieldInfo> _fieldInfos;
        private string _headerGroupName;
        private readonly IServiceLocator _services;

        #endregion
    }
}
