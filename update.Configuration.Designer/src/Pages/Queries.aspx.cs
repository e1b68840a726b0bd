/*
 * Drives the designer page that lists either filters grouped by info area or plain queries, and
 * applies add, copy and delete requests before the list is built. The querymode query-string value
 * picks the kind: empty means filters and anything else means queries. CreateDao, Create, Copy and
 * Delete all branch on that same flag. OnLoad runs the requested change and stores any failure in
 * _error instead of throwing. WriteScript later reads the database and writes the list, the mode
 * and that error into the response as JSON, calling WriteFilter once per entry it keeps.
 */
using System;
using System.Collections.Specialized;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Data;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Lib.Extensions;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer.Pages
{
    public class Queries : DesignerPage
    {
        private bool _isFilter;
        /// <summary>
        /// Set by a failed Add, Copy or Delete or by an invalid info area; it stays null on success
        /// and is serialized by WriteScript either way.
        /// </summary>
        private WebError _error;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            NameValueCollection queryString = Request.QueryString;
            _isFilter = string.IsNullOrEmpty(queryString.GetString("querymode"));
            string text = queryString.GetString("mode");
            if (!string.IsNullOrEmpty(text))
            {
                try
                {
                    // Only the exact, case-sensitive values Add, Copy and Delete act; any other
                    // mode is ignored without error.
                    switch (text)
                    {
                        case "Add":
                            Create();
                            break;
                        case "Copy":
                            Copy();
                            break;
                        case "Delete":
                            Delete();
                            break;
                    }
                }
                catch (Exception error)
                {
                    // Corrupting-state exceptions are rethrown; all others become a WebError, so
                    // the page still renders with the message.
                    if (error.IsCorruptingState())
                    {
                        throw;
                    }
                    _error = new WebError(error);
                }
            }
            PageTitle = (_isFilter ? "Filter" : "Queries");
        }

        private void Create()
        {
            NameValueCollection queryString = Request.QueryString;
            string name = queryString.GetString("name")?.Trim();
            // A positive copyFromId makes the new entity a copy of that record rather than a blank
            // one.
            int copyFromId = queryString.GetInt32("copyFromId");
            string infoArea = queryString.GetString("InfoArea");
            Entities.Query query;
            if (_isFilter)
            {
                // Filters need a table id resolved from the InfoArea parameter; a negative result
                // records an error and nothing is created.
                int tableId = DataModelTools.InfoAreaIdToTableId(Connection, this, infoArea);
                if (tableId < 0)
                {
                    _error = new WebError {
                        Message = "Invalid info area id '" + infoArea + "'"
                    };
                    return;
                }
                query = new Entities.Filter
                {
                    Name = name,
                    VerticalId = VerticalId,
                    ConfigId = ConfigId,
                    CreationTime = DateTime.Now,
                    TableId = tableId
                };
            }
            else
            {
                query = new Entities.Query
                {
                    Name = name,
                    VerticalId = VerticalId,
                    ConfigId = ConfigId,
                    CreationTime = DateTime.Now
                };
            }
            QueryDaoBase queryDaoBase = CreateDao();
            if (copyFromId > 0)
            {
                queryDaoBase.Copy(query, copyFromId);
            }
            else
            {
                queryDaoBase.Create(query);
            }
        }

        private void Copy()
        {
            int id = Request.QueryString.GetInt32("id");
            Entities.Query query;
            // The copy target carries only the current vertical, configuration and creation time;
            // the DAO is given the source id to copy from.
            if (!_isFilter)
            {
                query = new Entities.Query {
                    VerticalId = VerticalId,
                    ConfigId = ConfigId,
                    CreationTime = DateTime.Now
                };
            }
            else
            {
                Entities.Filter filter = new Entities.Filter();
                filter.VerticalId = VerticalId;
                filter.ConfigId = ConfigId;
                filter.CreationTime = DateTime.Now;
                query = filter;
            }
            Entities.Query source = query;
            CreateDao().Copy(source, id);
        }

        private void Delete()
        {
            int id = Request.QueryString.GetInt32("id");
            Entities.Query query;
            // Only Id is set, and the entity's type matches the DAO that CreateDao picks from the
            // same flag.
            if (!_isFilter)
            {
                query = new Entities.Query();
                query.Id = id;
            }
            else
            {
                Entities.Filter filter = new Entities.Filter();
                filter.Id = id;
                query = filter;
            }
            Entities.Query entity = query;
            CreateDao().Delete(entity);
        }

        /// <summary>
        /// Returns FilterDao in filter mode and QueryDao otherwise; both are QueryDaoBase, so
        /// callers need not branch again.
        /// </summary>
        private QueryDaoBase CreateDao()
        {
            if (_isFilter)
            {
                return CreateDao<FilterDao>();
            }
            return CreateDao<QueryDao>();
        }

        protected void WriteScript()
        {
            // The IN list from GetConfigInClause limits both list queries to the configurations it
            // returns.
            string configInClause = GetConfigInClause();
            var jsonWriter = new JsonWriter(Response.Output)
            {
                EmitRootAsVar = true
            };
            using (var webWriter = jsonWriter)
            {
                RecordSet recordSet;
                if (_isFilter)
                {
                    // Reads the info areas of the current vertical and of vertical 0, ordered by
                    // the {InfoAreaId} value, with the statement passed through Sql.VerticalSql
                    // with the vertical id. Each row's nonzero deleted value becomes true.
                    using (recordSet = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT {InfoAreaId} as og, tablename, deleted FROM portal_table WHERE (verticalid = ? OR verticalid = 0) AND NOT {InfoAreaId} IS NULL ORDER BY {InfoAreaId}"), Array(VerticalId)))
                    {
                        webWriter.WriteArrayStart("infoareas");
                        while (!recordSet.EOF)
                        {
                            int @int = recordSet.GetInt("deleted", 0);
                            webWriter.WriteElementStart("area");
                            webWriter.Write("Og", recordSet.GetString("og"));
                            webWriter.Write("TableName", recordSet.GetString("tablename").Replace("'", "\\'"));
                            webWriter.Write("Deleted", @int != 0);
                            webWriter.WriteElementEnd();
                            recordSet.MoveNext();
                        }
                        webWriter.WriteArrayEnd();
                    }
                    // Filter rows are joined to their table and configuration and sorted by info
                    // area, then name, then configid descending. This keeps the rows for one info
                    // area together and puts the highest configid first within a name.
                    recordSet = this.ExecuteQuery(Sql.VerticalSql(VerticalId, "SELECT queryid, {InfoAreaId} as og, portal_query.name, portal_query.configid, portal_config.name As ConfigName, portal_query.verticalid, portal_query.description FROM portal_query, portal_table, portal_config WHERE portal_query.tableid = portal_table.tableid AND portal_query.configid = portal_config.configid AND (portal_query.verticalid = ? OR portal_query.verticalid = 0) AND portal_query.configid IN " + configInClause + " ORDER BY {InfoAreaId}, portal_query.name, portal_query.configid DESC"), Array(VerticalId));
                }
                else
                {
                    // Plain queries are those with no tableid; sorting by name, then configid and
                    // verticalid descending, puts the highest configid, then the highest
                    // verticalid, first for each name.
                    recordSet = this.ExecuteQuery("SELECT queryid, portal_query.name, portal_query.configid, portal_config.name As ConfigName, portal_query.verticalid, portal_query.description FROM portal_query, portal_config WHERE portal_query.configid = portal_config.configid AND (portal_query.verticalid = ? OR portal_query.verticalid = 0) AND portal_query.tableid IS Null AND portal_query.configid IN " + configInClause + " ORDER BY portal_query.name, portal_query.configid DESC, portal_query.verticalid DESC", Array(VerticalId));
                }
                // groupCount, previousName and previousInfoArea carry state across rows, so each
                // info area opens one group and each name is written once per group.
                int groupCount = 0;
                string previousName = string.Empty;
                string previousInfoArea = string.Empty;
                if (_isFilter)
                {
                    webWriter.WriteArrayStart("filters");
                    // Recorded before the loop because a group is left open after the last row and
                    // must be closed only if at least one row started it.
                    bool hasRows = !recordSet.EOF;
                    while (!recordSet.EOF)
                    {
                        string name = recordSet.GetString("name", string.Empty);
                        string infoArea = recordSet.GetString("og");
                        // A new info area closes the previous group's two arrays, if any, then
                        // opens a first array holding the info area with a nested second array for
                        // its entries. For example, rows (A,x),(A,x),(A,y),(B,x) give group A with
                        // x and y, then group B with x; the second (A,x) is skipped because its
                        // name equals the previous one.
                        if (infoArea != previousInfoArea)
                        {
                            if (groupCount > 0)
                            {
                                webWriter.WriteArrayEnd();
                                webWriter.WriteArrayEnd();
                            }
                            webWriter.WriteArrayStart("first");
                            webWriter.Write(infoArea);
                            webWriter.WriteArrayStart("second");
                            WriteFilter(recordSet.GetInt("queryid"), name, recordSet.GetInt("configid"), recordSet.GetString("ConfigName", string.Empty), recordSet.GetInt("verticalid"), recordSet.GetString("description", string.Empty), webWriter);
                            previousInfoArea = infoArea;
                            groupCount++;
                            // previousName is reset here, so within a group later rows are
                            // compared only against names from that group, and the group's first
                            // row is always passed to WriteFilter.
                            previousName = name;
                        }
                        else if (name != previousName)
                        {
                            previousName = name;
                            WriteFilter(recordSet.GetInt("queryid"), name, recordSet.GetInt("configid"), recordSet.GetString("ConfigName", string.Empty), recordSet.GetInt("verticalid"), recordSet.GetString("description", string.Empty), webWriter);
                        }
                        recordSet.MoveNext();
                    }
                    if (hasRows)
                    {
                        webWriter.WriteArrayEnd();
                        webWriter.WriteArrayEnd();
                    }
                    webWriter.WriteArrayEnd();
                }
                else
                {
                    // Queries use the same nested shape as filters, as a single group labelled 0
                    // that is opened even when there are no rows.
                    webWriter.WriteArrayStart("filters");
                    webWriter.WriteArrayStart("first");
                    webWriter.Write("0");
                    webWriter.WriteArrayStart("second");
                    while (!recordSet.EOF)
                    {
                        string name = recordSet.GetString("name", string.Empty);
                        // Only the first row for each name is kept, which, given the sort order,
                        // is the one with the highest configid.
                        if (name != previousName)
                        {
                            WriteFilter(recordSet.GetInt("queryid"), name, recordSet.GetInt("configid"), recordSet.GetString("ConfigName", string.Empty), recordSet.GetInt("verticalid"), recordSet.GetString("description", string.Empty), webWriter);
                            previousName = name;
                        }
                        recordSet.MoveNext();
                    }
                    webWriter.WriteArrayEnd();
                    webWriter.WriteArrayEnd();
                    webWriter.WriteArrayEnd();
                }
                // querymode is echoed back as empty for filters and as query otherwise, matching
                // the parameter OnLoad reads.
                webWriter.Write("querymode", _isFilter ? string.Empty : "query");
                ChannelTools.Serialize(webWriter, "error", _error);
            }
        }

        private void WriteFilter(int id, string name, int configId, string configName, int verticalId, string description, IChannelWriter writer)
        {
            // Names registered as enterprise units for queries are left out unless the application
            // runs as the enterprise version; nothing is written for them.
            if (DaoTools.CreateEnterpriseDifferentiator().IsRegisteredUnit(name, typeof(Entities.Query)) && !update.Lib.ComponentModel.Application.IsEnterpriseVersion)
            {
                return;
            }
            int viewFilter;
            // ViewFilter is 1 when any portal_query_infoarea row references this query id and 0
            // otherwise, at the cost of one extra database query per written entry.
            using (RecordSet recordSet = this.ExecuteQuery("SELECT queryid FROM portal_query_infoarea WHERE queryid = ?", Array(id)))
            {
                viewFilter = (recordSet.EOF ? 0 : 1);
            }
            writer.WriteElementStart("details");
            // Single quotes in the name are escaped with a backslash; the other string fields are
            // written as read.
            writer.Write("Name", name.Replace("'", "\\'"));
            writer.Write("QueryId", id);
            writer.Write("ConfigId", configId);
            writer.Write("ConfigName", configName);
            writer.Write("ViewFilter", viewFilter);
            writer.Write("VerticalId", verticalId);
            writer.Write("Description", description);
            writer.WriteElementEnd();
        }
    }
}
