/*
 * Runs one or more record queries sent by a mobile client and writes their rows or row counts to
 * the request output. For each query, ProcessRequest reads the request parameters and parses the
 * JSON query definition into nested arrays. CreateQueryStatementFromQueryDef turns those arrays
 * into a query statement by recursing through CreateQueryNodeFromTreeNodeDef, which joins info
 * areas, registers output fields and builds filters through CreateFilterNode and
 * CreateLeafFilterNode. While the tree is built, a shared list receives one entry of field writers
 * per node, or null for restricting joins, in pre-order. FeedResultSet and FeedResultRow later
 * index that list by each item's position in a result row, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Contracts.Channels;
using System.Linq;

namespace update.Mobile.Services
{
    /// <summary>
    /// A service the allows to execute and process data queries against the server.
    /// </summary>
    [Export(Name = "MobileService/RecordData", Scope = "update/Application")]
    public sealed class RecordDataService : IMobileService, IVersionedService
    {
        #region IMobileService Members

        /// <summary>
        /// Processes a request.
        /// </summary>
        /// <param name="context">The request context.</param>
        public void ProcessRequest(RequestContext context)
        {
            // All queries of the request share this writer, and everything written below is nested
            // inside the one outer element that is opened before the loop and closed after it.
            var writer = new Services.Lib.MobileJsonWriter(context.Output);

            // Declared outside the loop, so a LinkId read for one query stays in effect for later
            // queries of the same request that send none; -1 is what AsLink receives when no
            // LinkId was sent.
            int linkId = -1;

            var session = context.Services.Get<ICrmBaseSession>();
            string user = string.Empty;
            if (session != null)
            {
                if (session.User != null)
                {
                    user = session.User.UserName;
                }
            }

            int queryNumber = 1;
            bool isMulti = false;

            // Without QueryCount the request holds one query whose parameters have no suffix, and
            // no per-query wrapper elements are written. With QueryCount=2 the parameters are read
            // as QueryDef0, QueryDef1 and so on, and the results go under Result0/Result1 or
            // Count0/Count1. Int32.Parse throws on a non-numeric count.
            string queryCountParam = context["QueryCount"];
            if (string.IsNullOrEmpty(queryCountParam))
            {
                queryNumber = 1;
            }
            else
            {
                queryNumber = Int32.Parse(queryCountParam);
                isMulti = true;
            }

            writer.WriteElementStart(null);

            for (int i = 0; i < queryNumber; i++)
            {
                // In multi mode the suffix is the zero-based query index, formatted with the
                // invariant culture so it matches the parameter names whatever the server locale
                // is.
                string queryNumberPostfix = isMulti ? i.ToString(CultureInfo.InvariantCulture) : String.Empty;

                string jsonQuery = context[String.Concat("QueryDef", queryNumberPostfix)];
                string recordIdentification = context[String.Concat("RecordIdentification", queryNumberPostfix)];
                // A direct RecordIdentification takes precedence; LinkRecordIdentification and
                // LinkId are read only when it is missing or empty.
                if (string.IsNullOrEmpty(recordIdentification))
                {
                    // link
                    recordIdentification = context[String.Concat("LinkRecordIdentification", queryNumberPostfix)];

                    string linkIdParam = context[String.Concat("LinkId", queryNumberPostfix)];
                    if (!string.IsNullOrEmpty(linkIdParam))
                    {
                        linkId = Int32.Parse(linkIdParam);
                    }
                }

                // 1B = 1073741823 see Id.MaxValue
                string maxResultsParam = context[String.Concat("MaxResults", queryNumberPostfix)];
                int maxResults;
                if (!string.IsNullOrEmpty(maxResultsParam))
                {
                    // A non-numeric MaxResults throws here; missing and empty values take the
                    // default below instead.
                    maxResults = Convert.ToInt32(maxResultsParam);
                }
                else
                {
                    maxResults = 1073741823;
                }

                string countOnlyParam = context[String.Concat("CountOnly", queryNumberPostfix)];
                bool isCountOnly;
                if (!string.IsNullOrEmpty(countOnlyParam))
                {
                    // Only the exact string "1" turns count mode on, so values such as "true"
                    // leave it off.
                    isCountOnly = "1".Equals(countOnlyParam);
                }
                else
                {
                    isCountOnly = false;
                }

                // The definition is read as an untyped array, so the builder methods below receive
                // nested arrays and cast their elements by position.
                var serializer = new DataContractJsonSerializer(typeof(Array));

                Log.Current.Debug(LogFacilities.Query, "Client sent query: " + jsonQuery);

                var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonQuery));
                var arrayObject = serializer.ReadObject(stream);

                // Filled while the node tree is built, with one entry per query node in creation
                // order; the row writer later uses an item's position in a result row as the index
                // into this list.
                var outputFieldList = new List<OutputField[]>();
                IQueryStatement stm = CreateQueryStatementFromQueryDef(context, arrayObject, outputFieldList);
                QueryCommand cmd = new QueryCommand(stm)
                {
                    MaxRows = maxResults,
                    Flags = CursorFlags.LeanRequest | CursorFlags.ForWrite,
                    CatalogValueEncoding = CatalogValueEncoding.CodedCatalogValue
                };

                Log.Current.Debug(LogFacilities.Query, "Executing query: " + stm.ToString());

                if (!string.IsNullOrEmpty(recordIdentification))
                {
                    string infoAreaId;
                    // Splitting on '.' turns "ADR.123" into info area "ADR" and id "123". A value
                    // with no dot, or with more than one, is used whole as the id of a record in
                    // the root node's info area.
                    string[] tmp = recordIdentification.Split(new[] { '.' });
                    if (tmp.Length == 2)
                    {
                        infoAreaId = tmp[0];
                        recordIdentification = tmp[1];
                    }
                    else
                    {
                        infoAreaId = cmd.Statement.Root.InfoAreaId;
                    }
                    // The record becomes the command's only link, using the link id read above, or
                    // -1 when none was read.
                    cmd.Links = new List<Crm.Contracts.Links.IBusinessObjectLink> { RecordUid.From(infoAreaId, RecordId.FromString(recordIdentification)).AsLink(linkId) };
                }

                // Count mode executes the same command but writes only the number of rows; a null
                // result or a null row collection counts as 0.
                if (isCountOnly)
                {
                    var eventSite = new QueryEventScopeOptions { DisabledTweaks = false };
                    int cnt;
                    using (cmd.BuildQueryEventScope(eventSite))
                    {
                        cnt = cmd.Execute(context.Services)?.Rows?.Count ?? 0;
                    }

                    if (isMulti)
                    {
                        // In multi mode each count is wrapped in its own Count{i} element so the
                        // client can match it to its query; in single mode CountRows sits directly
                        // inside the outer element.
                        writer.WriteElementStart(String.Concat("Count", queryNumberPostfix));
                    }
                    writer.WriteArrayStart("CountRows");
                    writer.WriteArrayValue(cnt);
                    writer.WriteArrayEnd();
                    if (isMulti)
                    {
                        writer.WriteElementEnd();
                    }
                }
                else
                {
                    IResultSet resultSet;
                    var eventSite = new QueryEventScopeOptions { DisabledTweaks = false };
                    using (cmd.BuildQueryEventScope(eventSite))
                    {
                        // The query runs inside the event scope built from the options above, and
                        // that scope is disposed before the rows are logged and written.
                        resultSet = cmd.Execute(context.Services);
                    }

                    Log.Current.Debug(LogFacilities.Query, string.Format(CultureInfo.InvariantCulture, "Query returned {0} rows", resultSet.Rows.Count));

                    // FeedResultSet takes the writers as a jagged array, so the list is copied
                    // over in the same order.
                    var outputFields =
                        new OutputField[outputFieldList.Count][];
                    outputFieldList.CopyTo(outputFields, 0);

                    // In multi mode results are named Result{i}, matching the Count{i} naming; the
                    // rows array inside is always named resultRows.
                    if (isMulti)
                    {
                        writer.WriteElementStart(String.Concat("Result", queryNumberPostfix));
                    }
                    FeedResultSet(writer, "resultRows", outputFields, resultSet);
                    if (isMulti)
                    {
                        writer.WriteElementEnd();
                    }
                }
            }

            writer.WriteElementEnd();
        }

        public bool SupportsAsynchronousExecution => true;

        /// <summary>
        /// Gets the source code version of the service.
        /// </summary>
        /// <value>
        /// The version number in '#.##' format.
        /// </value>
        public string Version => "1.1";

        /// <summary>
        /// Gets a string with infos about the service like versions, authors, etc.
        /// </summary>
        /// <value>
        /// The version info.
        /// </value>
        public string VersionInfo => string.Empty;

        #endregion IMobileService Members

        #region Query creation

        /// <summary>
        /// Builds a filter tree for the given node from a definition of the form ["AND"|"OR",
        /// [children...]] or ["LEAF", fieldId, operator, values]. A null definition, an unknown
        /// tag, or a group whose second element is not an array yields null, which callers treat as
        /// no filter.
        /// </summary>
        private IFilterNode CreateFilterNode(RequestContext context, IQueryNode queryNode, object def)
        {
            object[] arr = (object[])def;
            if (arr == null)
            {
                return null;
            }

            // The first element is the tag and is cast to string.
            var tag = (string)arr[0];
            switch (tag)
            {
                case "OR":
                case "AND":
                    object[] innerArr = arr[1] as object[];
                    if (innerArr != null)
                    {
                        IFilterNode rootNode = null;
                        foreach (object innerNode in innerArr)
                        {
                            // Children are folded left to right, so [A, B, C] under "AND" becomes
                            // And(And(A, B), C). Children that yield null are skipped: a group
                            // with no usable child returns null, and a group with one usable child
                            // returns that child unchanged.
                            IFilterNode innerFilterNode = CreateFilterNode(context, queryNode, innerNode);
                            if (innerFilterNode == null)
                            {
                                continue;
                            }
                            if (rootNode != null)
                            {
                                if (tag == "AND")
                                {
                                    rootNode = Filter.And(rootNode, innerFilterNode);
                                }
                                else
                                {
                                    rootNode = Filter.Or(rootNode, innerFilterNode);
                                }
                            }
                            else
                            {
                                rootNode = innerFilterNode;
                            }
                        }

                        return rootNode;
                    }
                    break;
                case "LEAF":
                    // The leaf's second to fourth elements are the field id, the operator text and
                    // the list of values.
                    return CreateLeafFilterNode(context, queryNode, (int)arr[1], ComparisonOperatorFromString((string)arr[2]), (object[])arr[3]);
            }

            return null;
        }

        // examples:
        //	1) undefined
        //	2) ["GAS",           1,      ["!WITHOUT","DOCUMENT",   1,      0[,undefined, ...]]]
        //	3) ["ADR",           1,      ["!PLUS",   "GRO ADR",    $empty, 0[,["AND"...]]]]
        //	4) ["DOCUMENT",      2618,   ["WITHOUT", "GAS",        4286,   0[,["OR", ...], ...]]]
        // like ApplicationNodeDefinition.FromTreeNodeDefinition (#58075)
        private IQueryNode CreateQueryNodeFromTreeNodeDef(RequestContext context, IQueryStatement queryStatement, IQueryNode parentNode, object treeNodeDefinition, ICollection<OutputField[]> outputFieldList)
        {
            // The definition is read by position: [0] link type, [1] info area id, [2] relation
            // id, [3] output field ids, [4] filter definition and [5] child definitions. Elements
            // after [2] are read only when the array is long enough, and for the root [0] and [2]
            // are not read at all.
            var arr = (object[])treeNodeDefinition;
            object[] outputFields = arr.Length > 3 ? arr[3] as object[] : null;
            bool isOwnNode = false;
            string infoAreaId = (string)arr[1];
            // The info area schema is looked up once and used to resolve the data type and catalog
            // parent of each output field.
            IInfoAreaSchema infoAreaSchema = context.Services.Get<ICrmBaseSession>().DatabaseSchema[infoAreaId];

            IQueryNode node;

            // A null parent marks the root, which starts the statement's FROM; any link type or
            // relation id in its definition is ignored.
            if (parentNode == null)
            {
                // root node; there must not be a relation definition for root node
                node = queryStatement.From(infoAreaId);
                isOwnNode = true;
            }
            else
            {
                // WITHOUT, WITHOUTOPTIONAL, OPTIONAL, HAVINGOPTIONAL and HAVING create virtual
                // joins whose output-list entry is null, so their fields are written as empty
                // arrays in each row. WITH, PLUS and any other or missing tag create nodes that
                // keep their field writers.
                switch (arr[0] as string)
                {
                    case "WITHOUT":
                        node = parentNode.Join(QueryLinkType.InnerVirtualNegative, infoAreaId);
                        // The null entry is added now, before this node's children recurse, so it
                        // takes the same position in the list as the node has in creation order.
                        outputFieldList.Add(null);
                        break;
                    case "WITHOUTOPTIONAL":
                        node = parentNode.Join(QueryLinkType.OuterVirtualNegative, infoAreaId);
                        outputFieldList.Add(null);
                        break;
                    case "OPTIONAL":
                    case "HAVINGOPTIONAL":
                        node = parentNode.Join(QueryLinkType.OuterVirtualForProjection, infoAreaId);
                        outputFieldList.Add(null);
                        break;
                    case "HAVING":
                        node = parentNode.Join(QueryLinkType.InnerVirtualForProjection, infoAreaId);
                        outputFieldList.Add(null);
                        break;
                    case "WITH":
                        node = parentNode.Join(QueryLinkType.Normal, infoAreaId);
                        isOwnNode = true;
                        break;
                    case "PLUS":
                    default:
                        node = parentNode.Plus(infoAreaId);
                        isOwnNode = true;
                        break;
                }

                // The relation id must be an integer; a value of 0 or less leaves the node's
                // LinkId unassigned.
                var relationId = (int)arr[2];
                if (relationId > 0)
                {
                    node.LinkId = relationId;
                }
            }

            OutputField[] fieldWriters;
            if (outputFields != null)
            {
                // One OutputField per requested field id, in the order the client listed them,
                // which is also the order the values are written for each row.
                fieldWriters = new OutputField[outputFields.Length];

                for (int i = 0; i < outputFields.Length; i++)
                {
                    var fieldId = (int)outputFields[i];
                    FieldDataType fieldDataType = infoAreaSchema[fieldId].DataType;

                    int selfOrParentFieldId = -1;
                    // For catalog fields the catalog parent field id is kept as well; every other
                    // type uses -1 to mean no parent.
                    if (fieldDataType == FieldDataType.Catalog)
                    {
                        selfOrParentFieldId = infoAreaSchema[fieldId].CatalogParentFieldId;
                    }
                    fieldWriters[i] = new OutputField(fieldId, selfOrParentFieldId, fieldDataType);

                    // Fields are registered under the node's alias. A catalog field with a parent
                    // also registers that parent, so one requested catalog field can add two
                    // output columns.
                    queryStatement.OutputFields.Add(node.Alias, fieldId);
                    if (selfOrParentFieldId >= 0)
                    {
                        queryStatement.OutputFields.Add(node.Alias, selfOrParentFieldId);
                    }
                }
            }
            else
            {
                fieldWriters = new OutputField[0];
            }

            // Own nodes add their writers here, after their fields are registered and before their
            // children recurse. This keeps the list in pre-order: the parent first, then each
            // child subtree in turn.
            if (isOwnNode)
            {
                outputFieldList.Add(fieldWriters);
            }

            // A filter definition that yields null leaves node.Filter unassigned.
            if (arr.Length > 4)
            {
                IFilterNode filter = CreateFilterNode(context, node, arr[4]);
                if (filter != null)
                {
                    node.Filter = filter;
                }
            }

            // Children are attached under this node in array order, and each recursive call
            // appends its own entries to the shared output list.
            var innerNodes = arr.Length > 5 ? (object[])arr[5] : null;
            if (innerNodes != null && innerNodes.Length > 0)
            {
                foreach (object innerNode in innerNodes)
                {
                    CreateQueryNodeFromTreeNodeDef(context, queryStatement, node, innerNode, outputFieldList);
                }
            }

            return node;
        }

        /// <summary>
        /// Writes one result row as an array holding two parallel arrays. The first gives each
        /// item's "INFOAREA.recordId" identification, or null where the row has no record. The
        /// second gives the raw field values of each item. Both loops walk the same row, so the
        /// i-th identification and the i-th value array belong together.
        /// </summary>
        private static void FeedResultRow(IChannelWriter writer, string name, IReadOnlyList<OutputField[]> fieldIdArray, IEnumerable<IBusinessObject> row)
        {
            writer.WriteArrayStart(name);

            writer.WriteArrayStart(null);
            foreach (IBusinessObject item in row)
            {
                if (item == null)
                {
                    writer.WriteNull();
                    continue;
                }

                writer.Write(string.Format(CultureInfo.InvariantCulture, "{0}.{1}", item.Uid.InfoAreaId, item.RecordId));
            }

            writer.WriteArrayEnd();

            writer.WriteArrayStart(null);
            int index = 0;
            foreach (IBusinessObject item in row)
            {
                if (item == null)
                {
                    writer.WriteNull();
                    index++;
                    continue;
                }

                // The item's position selects its writers, so the list needs at least as many
                // entries as the row has items. A null entry, from a restricting join, produces an
                // empty value array.
                OutputField[] fieldWritersForInfoArea = fieldIdArray[index];
                writer.WriteArrayStart(null);
                if (fieldWritersForInfoArea != null)
                {
                    foreach (OutputField fieldWriter in fieldWritersForInfoArea)
                    {
                        writer.Write(fieldWriter.GetRawValue(item));
                    }
                }
                writer.WriteArrayEnd();
                index++;
            }
            writer.WriteArrayEnd();

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes the contents of a <see cref="IResultSet"/> to a <see cref="IChannelWriter"/>.
        /// </summary>
        private static void FeedResultSet(IChannelWriter writer, string name, OutputField[][] fieldIds, IResultSet resultSet)
        {
            // Each row is written as an unnamed array inside the named array, in the order the
            // result set yields the rows.
            writer.WriteArrayStart(name);

            foreach (IResultSetRow item in resultSet.Rows)
            {
                FeedResultRow(writer, null, fieldIds, item);
            }

            writer.WriteArrayEnd();
        }

        // examples:
        //  1) [[["GAS",1,["!WITHOUT","DOCUMENT",1,0,undefined]]]]
        //  1) [[["GAS",1,["!WITHOUT","DOCUMENT",1,0,undefined]]],[               ]]
        //  2) [[["ADR",1,["!PLUS",   "GRO ADR",undefined,0]]],                   ]
        //  3) [[["ADR",1,["!PLUS",   "ADR ADM",24787,0]]],     [[161,false,"ADR"]]]
        //  4) [[["ADR",1,["!PLUS",   "GRO ADR",undefined,0]]], [[161,false,"ADR"]]]
        private IQueryStatement CreateQueryStatementFromQueryDef(RequestContext context, object queryDefinition, List<OutputField[]> outputFieldList)
        {
            // The top-level array holds the node definitions at [0] and an optional sort
            // definition at [1]. If the second element is missing or is not an array, the
            // statement is returned unsorted.
            var arr = (Array)queryDefinition;

            var mainQuery = (Array)arr.GetValue(0);
            Array sortDefArray = arr.Length > 1 ? arr.GetValue(1) as Array : null;

            var addedInfoAreaIds = new Dictionary<string, IQueryNode>();

            var queryStatement = new QueryStatement();
            // The first node definition becomes the root, and this call builds its whole subtree.
            CreateQueryNodeFromTreeNodeDef(context, queryStatement, null, mainQuery.GetValue(0), outputFieldList);
            string firstInfoAreaId = queryStatement.Root.InfoAreaId;
            queryStatement.Root.VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.MainRecordOnly;

            addedInfoAreaIds.Add(queryStatement.Root.InfoAreaId, queryStatement.Root);
            // Info areas are registered for sort lookup by their first node: the root first, then
            // the other nodes in the order AllNodes yields them. A later node in an info area that
            // is already registered is never used for sorting.
            foreach (IQueryNode aNode in queryStatement.AllNodes())
            {
                if (!addedInfoAreaIds.ContainsKey(aNode.InfoAreaId))
                {
                    addedInfoAreaIds.Add(aNode.InfoAreaId, aNode);
                }
            }

            // Any further node definitions are joined directly to the root. Only the top node each
            // call returns is registered, not its children, so sorting on an info area that
            // appears only in such a child is skipped unless that area is already registered.
            for (int i = 1; i < mainQuery.Length; i++)
            {
                IQueryNode node = CreateQueryNodeFromTreeNodeDef(context, queryStatement, queryStatement.Root, mainQuery.GetValue(i), outputFieldList);
                if (!addedInfoAreaIds.ContainsKey(node.InfoAreaId))
                {
                    addedInfoAreaIds.Add(node.InfoAreaId, node);
                }
            }

            if (sortDefArray == null)
            {
                return queryStatement;
            }

            var sortFieldIdInfoArea = new Dictionary<string, List<int>>();
            {
                var sortOrderInfoArea = new Dictionary<string, List<bool>>();
                foreach (Array anItem in sortDefArray)
                {
                    List<int> sortFieldIds;
                    List<bool> sortIsDesc;
                    // Each sort item is [fieldId, descending, infoAreaId?], and without a third
                    // element the root's info area is used. Items are grouped per info area in two
                    // parallel lists that keep the client's order; for example, [161,false,"ADR"]
                    // puts field 161 ascending into the ADR group.
                    string infoAreaId = anItem.Length > 2 ? (string)anItem.GetValue(2) : firstInfoAreaId;
                    if (!sortFieldIdInfoArea.TryGetValue(infoAreaId, out sortFieldIds))
                    {
                        sortFieldIds = new List<int>();
                        sortIsDesc = new List<bool>();
                        sortFieldIdInfoArea.Add(infoAreaId, sortFieldIds);
                        sortOrderInfoArea.Add(infoAreaId, sortIsDesc);
                    }
                    else
                    {
                        sortIsDesc = sortOrderInfoArea[infoAreaId];
                    }

                    sortFieldIds.Add((int)anItem.GetValue(0));
                    sortIsDesc.Add((bool)anItem.GetValue(1));
                }

                // Groups for info areas with no registered node are dropped. Sort fields are
                // appended group by group in the order the dictionary yields its keys, and in the
                // client's order within each group.
                foreach (string infoArea in sortFieldIdInfoArea.Keys)
                {
                    IQueryNode data;
                    if (!addedInfoAreaIds.TryGetValue(infoArea, out data))
                    {
                        continue;
                    }

                    IList<int> tmpFieldIds = sortFieldIdInfoArea[infoArea];
                    // false maps to ascending and true to descending, one per field id at the same
                    // index.
                    IList<SortOrder> tmpIsDesc = sortOrderInfoArea[infoArea].Select(b => b ? SortOrder.Descending : SortOrder.Ascending).ToList();
                    for (int i = 0; i < tmpFieldIds.Count; i++)
                    {
                        data.Statement.SortFields.Add(new QuerySortField(data.Alias, tmpFieldIds[i])
                        {
                            SortOrder = tmpIsDesc[i]
                        });
                    }
                }

                return queryStatement;
            }
        }

        #endregion Query creation

        #region Filter creation

        // 1), 2), 4):      undefined
        //          ComparisonType        CatalogType       FieldId Comparison Values[]
        // 3):     ["AND",  ["LEAF",     1,                0x0000009E, ">",       [3054]]]
        // 4):     ["AND",  ["LEAF",     4,                0x0003006A, "<>",      [4286,4286]]]

        //          ComparisonType  GroupOp
        // 1):     ["AND",  undefined]

        // 4):     ["OR",   [["LEAF",1,0x00070111,"",[268370911]],["LEAF",1,0x00070111,"",[268437999]]]]

        private static ComparisonOperator ComparisonOperatorFromString(string op)
        {
            // "LIKE", the empty string used in some definitions and any unrecognised operator all
            // map to Equal, so a leaf's operator text never causes a failure.
            switch (op)
            {
                default:
                case "=":
                case "LIKE": return ComparisonOperator.Equal;
                case ">=": return ComparisonOperator.GreaterEqual;
                case "<=": return ComparisonOperator.LessEqual;
                case "<": return ComparisonOperator.LessThan;
                case ">": return ComparisonOperator.GreaterThan;
                case "<>": return ComparisonOperator.NotEqual;
            }
        }

        // like JsonFilterSerializer.LeafFromDef (tws\Services\Lib\ApplicationNodeDefinition.cs)
        private static IFilterNode CreateLeafFilterNode(RequestContext context, IQueryNode queryNode, int fieldId, ComparisonOperator comparison, IReadOnlyCollection<object> values)
        {
            // A field id unknown to the node's info area yields no filter, so CreateFilterNode
            // skips this leaf within its group.
            IFieldSchema fieldSchema = context.Services.Get<ICrmBaseSession>().DatabaseSchema[queryNode.InfoAreaId][fieldId];
            if (fieldSchema == null)
            {
                return null;
            }

            // Catalog-like fields support only Equal and NotEqual; any other operator returns null
            // and the leaf is dropped.
            if (fieldSchema.DataType == FieldDataType.DynamicMultiRef || fieldSchema.DataType == FieldDataType.Catalog || fieldSchema.DataType == FieldDataType.DynamicMultiCatalog)
            {
                IFilterNode rootNode = null;
                if (comparison == ComparisonOperator.Equal || comparison == ComparisonOperator.NotEqual)
                {
                    bool added = false;
                    // Fields with a parent catalog first try one comparison per value. Numeric
                    // values are split into their low 16 bits and the remaining high bits, so
                    // 131077 (0x20005) gives CatalogValue(5, 2). Non-numeric values get the prefix
                    // below unless they start with "$" or contain "~#"; those values produce no
                    // node in this pass.
                    if (fieldSchema.HasParentCatalog() && values != null && values.Count > 0) // mainly for asks, NotEqual-comparison impossible (or at least not used to now)
                    {
                        foreach (string value in values)
                        {
                            IFilterNode node = null;
                            int number;
                            if (int.TryParse(value, out number))
                            {
                                node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.CatalogValue(number & 0xffff, number >> 16));
                            }
                            else if (!value.StartsWith("$") && !value.Contains("~#"))
                            {
                                node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.Value("$flag=x200;" + value));
                            }

                            if (node != null)
                            {
                                // Several values combine with Or for Equal and with And for
                                // NotEqual, meaning equal to any of them or different from all of
                                // them.
                                if (rootNode == null)
                                {
                                    rootNode = node;
                                }
                                else if (comparison == ComparisonOperator.NotEqual)
                                {
                                    rootNode = Filter.And(rootNode, node);

                                }
                                else
                                {
                                    rootNode = Filter.Or(rootNode, node);
                                }

                                added = true;
                            }
                        }
                    }

                    // If the parent-catalog pass produced any node, or there are no values, the
                    // result is returned as is. Otherwise, which includes every field without a
                    // parent catalog, each value is compared again without the split or the
                    // prefix.
                    if (added || values == null)
                    {
                        return rootNode;
                    }

                    foreach (string value in values)
                    {
                        int number;
                        if (int.TryParse(value, out number))
                        {
                            // Numeric strings are passed as catalog value text and other strings
                            // as plain values, so this pass adds one node for each value.
                            IFilterNode node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.CatalogValue(value));
                            if (node != null)
                            {
                                if (rootNode == null)
                                {
                                    rootNode = node;
                                }
                                else if (comparison == ComparisonOperator.NotEqual)
                                {
                                    rootNode = Filter.And(rootNode, node);
                                }
                                else
                                {
                                    rootNode = Filter.Or(rootNode, node);
                                }
                            }
                        }
                        else
                        {
                            IFilterNode node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.Value(value));
                            if (rootNode == null)
                            {
                                rootNode = node;
                            }
                            else if (comparison == ComparisonOperator.NotEqual)
                            {
                                rootNode = Filter.And(rootNode, node);
                            }
                            else
                            {
                                rootNode = Filter.Or(rootNode, node);
                            }
                        }
                    }
                }

                // With an empty value list, or an operator other than Equal or NotEqual, no node
                // is built and this is null.
                return rootNode;
            }
            else
            {
                // Other data types build one comparison per value, converting it first for
                // booleans, percent decimals and rep fields. Values combine as above, so "<>" with
                // [a, b] gives field≠a AND field≠b.
                IFilterNode rootNode = null;
                foreach (string value in values)
                {
                    IFilterNode node;
                    if (fieldSchema.DataType == FieldDataType.Boolean)
                    {
                        // Only "true" or "*true*", in any letter case, counts as true; anything
                        // else, including an empty value, is compared against the false character.
                        bool booleanValue = false;
                        if (!string.IsNullOrEmpty(value))
                        {
                            if (value.ToUpperInvariant() == "TRUE" || value.ToUpperInvariant() == "*TRUE*")
                            {
                                booleanValue = true;
                            }
                        }

                        ITypeConverter typeConverter = context.Services.Get<ICrmBaseSession>().TypeConverter;
                        // The boolean is sent as a single character taken from the session's type
                        // converter.
                        var booleanValueStr = new string(booleanValue ? typeConverter.BooleanTrue : typeConverter.BooleanFalse, 1);
                        node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.Value(booleanValueStr));
                    }
                    else if (fieldSchema.DataType == FieldDataType.Decimal && ((fieldSchema.Format & FieldFormat.Percentile) == FieldFormat.Percentile))
                    {
                        string valueStr = value;
                        double valueDouble;
                        // Percent decimals are parsed with the invariant culture and multiplied by
                        // 100, so "0.25" becomes 25; values that do not parse are passed through
                        // unchanged.
                        if (!string.IsNullOrEmpty(valueStr) && double.TryParse(valueStr, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out valueDouble))
                        {
                            valueStr = (valueDouble*100).ToString();
                        }

                        node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.Value(valueStr));
                    }
                    else if (fieldSchema.DataType == FieldDataType.LongString && fieldSchema.IsRepField())
                    {
                        string valueStr = value;
                        // A 10-character rep value starting with "10" has those two characters
                        // replaced by "U", so "1000012345" becomes "U00012345"; other values pass
                        // through unchanged.
                        if (!string.IsNullOrEmpty(valueStr) && valueStr.Length == 10 && valueStr.StartsWith("10"))
                        {
                            valueStr = "U" + valueStr.Substring(2);
                        }

                        node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.Value(valueStr));
                    }
                    else
                    {
                        node = Filter.Compare(Filter.Field(fieldId), comparison, Filter.Value(value));
                    }

                    if (rootNode == null)
                    {
                        rootNode = node;
                    }
                    else if (comparison == ComparisonOperator.NotEqual)
                    {
                        rootNode = Filter.And(rootNode, node);
                    }
                    else
                    {
                        rootNode = Filter.Or(rootNode, node);
                    }
                }

                // Null when the value list is empty.
                return rootNode;
            }
        }

        #endregion Filter creation
    }
}
