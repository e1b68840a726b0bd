/*
 * Runs CRM queries as a web service. Each operation checks its request and enters a session scope
 * for the given session id. It then turns the request into a query command, runs it against the
 * current session and maps the result into transport objects. QueryCommandBuilder converts
 * incoming statements, query node trees and filter trees into the CRM data model and applies
 * execution parameters: row limits, catalog encoding and a business object link.
 * QueryResultSetBuilder flattens a result set into business objects with their field values, rows
 * of business object uids, and column descriptions. The XML entry point dispatches only
 * ExecuteRequest elements, and it dispatches them to Execute.
 */
namespace update.Crm.WebServices.Queries {
    using System;
    using System.Linq;
    using System.ServiceModel.Activation;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using System.Runtime.Serialization;
    using update.Crm.Data;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Exceptions;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Links;
    using update.Crm.Contracts.Services;
    using update.Crm.Extensions;
    using update.Crm.Links;
    using update.Crm.WebServices.Filters;
    using update.Crm.WebServices.Links;
    using update.Lib.ComponentModel;
    using update.Lib.Contracts.Xml;
    using IXmlProcessor = update.Lib.Contracts.Xml.IXmlProcessor;
    using FieldAndValue = update.Crm.WebServices.FieldAndValue;
    using update.Crm.Contracts.Collections;
    using update.Crm.Contracts.BusinessObjects;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class QueryWebService : IQueryWebService, IXmlProcessor {
        /// <summary>
        /// The statement is handed to QueryCommand as it arrives, unlike ExecuteByStatement, which
        /// rebuilds it node by node.
        /// </summary>
        public virtual ExecuteResponse Execute(string sessionId, ExecuteRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }
            if (request.Statement == null) {
                throw new InvalidOperationException("Property 'Statement' must not be null.");
            }

            // The using block disposes the scope when the block ends, including when the query
            // throws, so Session.Current is only relied on inside it.
            using (Session.EnsureScope(sessionId)) {
                var serviceLocator = Session.Current;
                if (serviceLocator == null) {
                    throw new InvalidOperationException("Queries must not be executed without a valid session.");
                }

                var queryCommand = new QueryCommand(request.Statement);

                // Execution parameters are copied onto the command only when they are not null;
                // otherwise the command keeps its own defaults.
                QueryCommandBuilder.Build(queryCommand, request.ExecutionParameters);

                var rs = queryCommand.Execute(serviceLocator);

                return new ExecuteResponse {
                    ResultSet = QueryResultSetBuilder.Build(rs)
                };
            }
        }

        public virtual ExecuteByStatementResponse ExecuteByStatement(string sessionId, ExecuteByStatementRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }
            if (request.Statement == null) {
                throw new InvalidOperationException("Property 'Statement' must not be null.");
            }

            using (Session.EnsureScope(sessionId)) {
                var serviceLocator = Session.Current;
                if (serviceLocator == null) {
                    throw new InvalidOperationException("Queries must not be executed without a valid session.");
                }
                // This overload converts the statement into the CRM model and normalises the row
                // limits before execution.
                var rs = QueryCommandBuilder.Build(request).Execute(serviceLocator);
                return new ExecuteByStatementResponse {
                    ResultSet = QueryResultSetBuilder.Build(rs)
                };
            }
        }

        public virtual ExecuteByStatementResponse ExecuteByName(string sessionId, ExecuteByNameRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }

            using (Session.EnsureScope(sessionId)) {
                var serviceLocator = Session.Current;
                // Stored queries are resolved through the session's IQueryService.
                var queryService = serviceLocator.Get<IQueryService>();

                var query = queryService.Read(new Uri(request.Uri));
                if (query == null) {
                    throw new CrmException(ErrorUids.Default.NotFound, string.Format(CultureInfo.InvariantCulture, "Failed to load query '{0}'.", request.Uri));
                }

                // The loaded query is used directly as the command, so the request's execution
                // parameters are written onto it before it runs.
                QueryCommandBuilder.Build(query, request.ExecutionParameters);

                var rs = query.Execute(serviceLocator);

                return new ExecuteByStatementResponse {
                    ResultSet = QueryResultSetBuilder.Build(rs)
                };
            }
        }

        public virtual GetStatementResponse GetStatementByName(string sessionId, GetStatementByNameRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }
            if (request.Uri == null) {
                throw new ArgumentException("request.Uri is null");
            }

            using (Session.EnsureScope(sessionId)) {
                var serviceLocator = Session.Current;
                var queryService = serviceLocator.Get<IQueryService>();

                // Loading only serves to confirm the query exists; a missing query raises a
                // NotFound CrmException carrying the URI.
                var query = queryService.Read(new Uri(request.Uri));
                if (query == null) {
                    throw new CrmException(ErrorUids.Default.NotFound, string.Format(CultureInfo.InvariantCulture, "Failed to load query '{0}'.", request.Uri));
                }

                return new GetStatementResponse {
                    Statement = null
                };
            }
        }

        public virtual GetSavedQueriesListResponse GetSavedQueriesList(string sessionId, GetSavedQueriesListRequest request) {
            if (request == null) {
                throw new ArgumentNullException("request");
            }

            using (Session.EnsureScope(sessionId)) {
                return new GetSavedQueriesListResponse();
            }
        }

        /// <summary>
        /// Reads one root element and handles each child element in turn. ExecuteRequest children
        /// are deserialized, executed and answered with one response each; every other child is
        /// skipped. Each response is written under the incoming root's name and namespace. For
        /// example, a root named Batch containing two ExecuteRequest elements produces two
        /// ExecuteResponse payloads, each wrapped in an element named Batch.
        /// </summary>
        public void Process(XmlReader reader, XmlWriter writer) {
            var incomingRootElementName = reader.LocalName;
            var incomingRootElementNs = reader.NamespaceURI;
            // Captured before ReadStartElement, which moves the reader past the root. An empty
            // root has no end tag, so the loop and ReadEndElement are skipped.
            bool isEmpty = reader.IsEmptyElement;

            reader.ReadStartElement();
            if (!isEmpty) {
                while (reader.IsStartElement()) {
                    // This method only supports calls to 'Execute'. Adjust this behavior if you need more complex calls.
                    string elName = reader.LocalName;
                    if (elName == "ExecuteRequest") {
                        // ReadObject consumes the whole request element, so the loop continues
                        // without calling Skip.
                        var request = (ExecuteRequest)new DataContractSerializer(typeof(ExecuteRequest), reader.LocalName, reader.NamespaceURI).ReadObject(reader);
                        // No session id is passed, so the call depends on a current session being
                        // present; Execute rejects it otherwise.
                        var response = Execute(null, request);
                        new DataContractSerializer(typeof(ExecuteResponse), incomingRootElementName, incomingRootElementNs).WriteObject(writer, response);
                        continue;
                    }
                    reader.Skip();
                }
                reader.ReadEndElement();
            }
        }

        public void Process(Stream stream, XmlWriter writer) {
            throw new NotSupportedException("Not implemented.");
        }

        private static class QueryCommandBuilder {
            /// <summary>
            /// Applies execution parameters to an existing command. MaxRows and SkipRows are copied
            /// as given, with no range checks, unlike the request overload below. A null parameter
            /// object leaves the command unchanged.
            /// </summary>
            public static void Build(IQueryCommand queryCommand, QueryExecutionParameters execution) {
                if (queryCommand == null) {
                    throw new ArgumentNullException("queryCommand");
                }
                if (execution != null) {
                    queryCommand.MaxRows = execution.MaxRows;
                    queryCommand.SkipRows = execution.SkipRows;
                    // OutputCatalogsAsText true returns catalog values as text; false returns only
                    // their keys.
                    queryCommand.CatalogValueEncoding = execution.OutputCatalogsAsText ? CatalogValueEncoding.Text : CatalogValueEncoding.KeyOnly;

                    var boLink = execution.Link;
                    if (boLink != null) {
                        // The link list is replaced by a single entry built from the given uid and
                        // link name.
                        queryCommand.Links = new IBusinessObjectLink[] {
                            LinkTools.TryCreateLink(boLink.Uid, boLink.LinkName)
                        };
                    }
                }
            }

            /// <summary>
            /// Builds a new command from a statement request. MaxRows keeps -1 unless the request
            /// asks for more than zero rows, and SkipRows keeps 0 unless the request asks for more
            /// than zero. For example, MaxRows 0 and SkipRows -5 give -1 and 0, while MaxRows 50
            /// and SkipRows 10 are kept as they are.
            /// </summary>
            public static QueryCommand Build(ExecuteByStatementRequest request) {
                if (request == null) {
                    throw new ArgumentNullException("request");
                }

                var queryCommand = new QueryCommand {
                    Statement = BuildStatement(request.Statement)
                };

                int maxRows = -1;
                int skipRows = 0;

                var execution = request.ExecutionParameters;
                if (execution != null) {
                    queryCommand.CatalogValueEncoding = execution.OutputCatalogsAsText ? CatalogValueEncoding.Text : CatalogValueEncoding.KeyOnly;

                    var boLink = execution.Link;
                    if (boLink != null) {
                        var recordUid = boLink.Uid;
                        // A link is attached only for a valid record uid; otherwise the command
                        // runs without links.
                        if (recordUid.IsValid) {
                            var businessLink = recordUid.AsLink(boLink.LinkName);
                            queryCommand.Links = new IBusinessObjectLink[] {
                                businessLink
                            };
                        }
                    }

                    if (execution.MaxRows > 0) {
                        maxRows = execution.MaxRows;
                    }
                    if (execution.SkipRows > 0) {
                        skipRows = execution.SkipRows;
                    }
                }

                queryCommand.MaxRows = maxRows;
                queryCommand.SkipRows = skipRows;

                return queryCommand;
            }

            /// <summary>
            /// Each output field is keyed by its alias. When FieldName is null or empty, the field
            /// is added by FieldId instead. A null OutputFields list adds no fields. The root node
            /// tree is then converted recursively.
            /// </summary>
            private static IQueryStatement BuildStatement(QueryStatement statementIn) {
                if (statementIn == null) {
                    throw new ArgumentNullException("statementIn");
                }

                IQueryStatement statementOut = new Crm.Data.QueryStatement();

                if (statementIn.OutputFields != null) {
                    foreach (var fieldIn in statementIn.OutputFields) {
                        if (!string.IsNullOrEmpty(fieldIn.FieldName)) {
                            statementOut.OutputFields.Add(fieldIn.Alias, fieldIn.FieldName);
                        } else {
                            statementOut.OutputFields.Add(fieldIn.Alias, fieldIn.FieldId);
                        }
                    }
                }

                statementOut.Root = BuildQueryNode(statementIn.Root);

                return statementOut;
            }

            /// <summary>
            /// Copies one node's settings and converts its filter. Each child is converted
            /// recursively and joined with the child's own link type, so the output tree has the
            /// same shape as the input tree.
            /// </summary>
            private static IQueryNode BuildQueryNode(QueryNode nodeIn) {
                var nodeOut = new Crm.Data.QueryNode {
                    InfoAreaId = nodeIn.InfoAreaId,
                    MaxRows = nodeIn.MaxRows,
                    Alias = nodeIn.Alias,
                    LinkId = nodeIn.LinkId,
                    Filter = BuildFilterNode(nodeIn.Filter)
                };

                if (nodeIn.Children != null) {
                    foreach (var childIn in nodeIn.Children) {
                        nodeOut.Join(childIn.LinkType, BuildQueryNode(childIn));
                    }
                }

                return nodeOut;
            }

            /// <summary>
            /// Dispatches on the runtime type. Null means no filter and returns null. Leaf and
            /// operator nodes are converted, and any other node type raises NotSupportedException.
            /// </summary>
            private static Crm.Filters.FilterNodeBase BuildFilterNode(FilterNode nodeIn) {
                if (nodeIn == null) {
                    return null;
                }

                var leafNodeIn = nodeIn as FilterLeafNode;
                if (leafNodeIn != null) {
                    // Because leafNodeIn is typed FilterLeafNode, overload resolution calls the
                    // leaf overload here, not this method again.
                    return BuildFilterNode(leafNodeIn);
                }

                var operatorNodeIn = nodeIn as FilterOperatorNode;
                if (operatorNodeIn == null) {
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter nodes of type '{0}' are not supported.", nodeIn.GetType().FullName));
                }

                var operatorNodeOut = new Crm.Filters.FilterOperatorNode {
                    Operator = operatorNodeIn.Operator
                };

                // Children are converted recursively in their original order, so nested AND/OR
                // structures are preserved.
                if (operatorNodeIn.Children != null) {
                    foreach (var childIn in operatorNodeIn.Children) {
                        operatorNodeOut.Children.Add(BuildFilterNode(childIn));
                    }
                }

                return operatorNodeOut;
            }

            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "schema")]
            private static Crm.Filters.FilterNodeBase BuildFilterNode(FilterLeafNode leafNodeIn) {
                return new Crm.Filters.FilterLeafNode {
                    Operator = leafNodeIn.Operator,
                    LValue = BuildFilterValue(leafNodeIn.LValue),
                    RValue = BuildFilterValue(leafNodeIn.RValue)
                };
            }

            /// <summary>
            /// Maps a constant, a field given by id or a field given by name to the matching CRM
            /// filter value; any other value type raises NotSupportedException.
            /// </summary>
            private static IFilterValue BuildFilterValue(FilterValue valueIn) {
                var constantIn = valueIn as ConstantFilterValue;
                if (constantIn != null) {
                    return Crm.Filters.Filter.Value(constantIn.Value);
                }

                var fieldIdIn = valueIn as FieldIdFilterValue;
                if (fieldIdIn != null) {
                    return Crm.Filters.Filter.Field(fieldIdIn.FieldId);
                }

                var fieldNameIn = valueIn as NamedFieldFilterValue;
                if (fieldNameIn != null) {
                    return Crm.Filters.Filter.Field(fieldNameIn.FieldName);
                }

                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter values of type '{0}' are not supported.", valueIn.GetType().FullName));
            }
        }

        private static class QueryResultSetBuilder {
            [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "execution")]
            public static QueryResultSet Build(IResultSet rs) {
                var resultSet = new QueryResultSet();
                if (rs == null) {
                    return resultSet;
                }

                if (rs.Rows.Count > 0) {
                    resultSet.BusinessObjects = BuildBusinessObjects(rs);

                    // build rows
                    var rowList = new System.Collections.Generic.List<ResultSetRow>();

                    foreach (var rowOut in rs.Rows) {
                        var rowIn = new ResultSetRow {
                            Items = rowOut.Select(bo => bo.Uid).ToArray()
                        };
                        rowList.Add(rowIn);
                    }
                    resultSet.Rows = rowList.ToArray();

                    // build columns
                    var columns = new System.Collections.Generic.List<ResultSetColumn>();
                    // Column metadata is carried over one to one, keeping each column's index,
                    // alias, info area and field ids.
                    foreach (var colIn in rs.Columns) {
                        var colOut = new ResultSetColumn {
                            Alias = colIn.Alias,
                            ColumnIndex = colIn.ColumnIndex,
                            InfoAreaId = colIn.InfoAreaId,
                            FieldIds = colIn.FieldIds
                        };

                        columns.Add(colOut);
                    }
                    resultSet.Columns = columns.ToArray();
                }

                return resultSet;
            }

            /// <summary>
            /// Returns null when the source has no business object collection. Otherwise it
            /// converts the Value of each entry in enumeration order.
            /// </summary>
            private static ResultSetBusinessObject[] BuildBusinessObjects(IResultSet rs) {
                if (rs.BusinessObjects == null) {
                    return null;
                }

                var boList = new System.Collections.Generic.List<ResultSetBusinessObject>();
                foreach (var item in rs.BusinessObjects) {
                    boList.Add(BuildResultSetBusinessObject(item.Value));
                }
                return boList.ToArray();
            }

            private static ResultSetBusinessObject BuildResultSetBusinessObject(IBusinessObject boIn) {
                var boOut = new ResultSetBusinessObject {
                    Uid = boIn.Uid,
                    Values = BuildValues(boIn)
                };

                return boOut;
            }

            private static FieldAndValue[] BuildValues(IBusinessObject bo) {
                // Produces one field/value pair per id in bo.FieldIds, in that order, reading each
                // value through bo.Get.
                return bo.FieldIds.Select(fid => new FieldAndValue {
                    FieldId = fid,
                    Value = bo.Get(fid)
                }).ToArray();
            }
        }
    }
}
