/*
 * Turns a query format XML definition into a QueryCommand whose statement root is a tree of query
 * nodes with output fields, sum fields, sort fields and filters. A public Deserialize entry point
 * finds the element that holds the tables, reads the header properties and association mode, and
 * hands the single root <Table> to BuildQueryNode. BuildQueryNode recurses through nested <Table>
 * elements and calls the field and filter builders for each level. Simple conditions become
 * LinkOp/Field trees. Complex filters are first read into a flat list of ComplexFilterNode entries
 * and then folded into a tree by their bracket markers. The database schema taken from the service
 * locator is used only when a catalog parameter needs a parent-catalog suffix.
 */
namespace update.Crm.Formats
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Xml;

    using update.Lib;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Lib.Xml;

    using update.Crm.Contracts;
    using update.Crm.Contracts.Collections;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Schema;
    using update.Crm.Core.Contracts;
    using update.Crm.Data;
    using update.Crm.Extensions;
    using update.Crm.Filters;

    #endregion

    /// <summary>
    /// Imports a query format from a XML file.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Deserializer", Justification = "The name 'QueryFormatXmlDeserializer' is spelled correctly! What's wrong with you!?")]
    public class QueryFormatXmlDeserializer : QueryFormatXmlSerializerBase
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryFormatXmlDeserializer"/> class.
        /// </summary>
        /// <param name="services">The service locator.</param>
        public QueryFormatXmlDeserializer(IServiceLocator services)
        {
            // A null locator is rejected at once, so _schema is never read through a missing
            // locator later.
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            // The schema is fetched once here and kept for the deserializer's lifetime;
            // BuildFilterLeafNode reads it for parent-catalog checks.
            _schema = services.Get<IDatabaseSchema>();
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// Deserializes the specified query format definition document.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>The Create-Statement.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "One day we will used 'this', therefore we keep this method non-static!")]
        public QueryCommand Deserialize(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The whole input is loaded into an in-memory document, because the builders below
            // navigate with XPath and need the owner document for the <Query> form.
            XmlDocument document = new XmlDocument();
            document.Load(reader);

            // Only the document element is passed on, so that element must be <FormatDefinition>
            // or <Query>, or the overload throws NotSupportedException.
            return Deserialize(document.DocumentElement);
        }

        /// <summary>
        /// Deserializes the specified query format definition node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>The Create-Statement.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "One day we will used 'this', therefore we keep this method non-static!")]
        public QueryCommand Deserialize(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            // Both checks matter later: the <FormatDefinition> form reads the name attribute, and
            // the <Query> form reads properties from the owner document's root element.
            if (node.Attributes == null)
            {
                throw new ArgumentException("Attributes must not be null.", "node");
            }
            if (node.OwnerDocument == null)
            {
                throw new ArgumentException("OwnerDocument must not be null.", "node");
            }

            XmlNode nodeMain;
            QueryCommand query;
            // Two root shapes are accepted and compared ordinally, so letter case must match. For
            // <FormatDefinition>, the properties come from that element and the association mode
            // from its named child. For <Query>, the properties come from the document root and
            // the association mode from the <Query> element itself.
            if (string.CompareOrdinal(node.LocalName, "FormatDefinition") == 0)
            {
                query = new QueryCommand
                {
                    Properties = BuildQueryProperties(node)
                };
                // The name attribute chooses the child element that holds the tables; with
                // name="X" the child <X> is selected. A missing or empty attribute is an error.
                XmlNode nodeType = node.Attributes.GetNamedItem("name");
                if (nodeType == null || string.IsNullOrEmpty(nodeType.Value))
                {
                    throw new ArgumentException("Missing or invalid XML element <FormatDefinition />. Missing attribute name !");
                }

                String name = nodeType.Value;
                // SelectSingleNode treats the attribute value as an XPath expression relative to
                // the definition element.
                nodeMain = node.SelectSingleNode(name);
                if (nodeMain == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Missing child node <{0} /> in query format xml.", name), "node");
                }

                query.AssociationMode = BuildAssociationMode(nodeMain);
            }
            else if (string.CompareOrdinal(node.LocalName, "Query") == 0)
            {
                // Here the header and id are taken from the document root rather than from the
                // <Query> node, so a <Query> nested in a larger document still finds its
                // FormatHeader.
                query = new QueryCommand
                {
                    Properties = BuildQueryProperties(node.OwnerDocument.DocumentElement),
                    AssociationMode = BuildAssociationMode(node)
                };
                nodeMain = node;
            }
            else
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "'QueryFormatXmlDeserializer.Deserialize' only support <FormatDefinition /> or <Query /> as a root node, but not <{0} />!", node.LocalName));
            }

            // A fresh root node is created before the tables are read; if no Tables/Table element
            // exists, the command is returned with this empty root.
            query.Statement.Root = new QueryNode();

            XmlNodeList nodesRootTable = nodeMain.SelectNodes("Tables/Table");
            if (nodesRootTable != null)
            {
                // doOnce allows exactly one root table. A second Tables/Table element throws, but
                // only after the first one has already been built into the root.
                bool doOnce = true;
                foreach (XmlElement nodeRootTable in nodesRootTable)
                {
                    if (!doOnce)
                    {
                        throw new NotSupportedException("Query formats with multiple root tables are not supported!");
                    }
                    doOnce = false;

                    BuildQueryNode(query.Statement.Root, nodeRootTable);
                }
            }
            return query;
        }

        #endregion Methods

        #region Building helper

        private static QueryAssociationMode BuildAssociationMode(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }
            // The text of the <UseAssociations> child is converted by QueryFormatTools; the node
            // itself must not be null.
            return QueryFormatTools.ToAssociationMode(node.GetElementText("UseAssociations"));
        }

        /// <summary>
        /// Reads the &lt;FormatHeader&gt; child through FormatHeader.Load and copies its name,
        /// private flag, user and timestamps into a new QueryProperties. The Uri comes from the
        /// element's own id attribute.
        /// </summary>
        private static QueryProperties BuildQueryProperties(XmlNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            FormatHeader formatHeader = new FormatHeader();
            formatHeader.Load(node.SelectSingleNode("FormatHeader"));

            var info = new QueryProperties
            {
                Name = formatHeader.Name,
                Private = formatHeader.Local,
                User = formatHeader.User,
                CreationTime = formatHeader.CreationTime,
                LastWriteTime = formatHeader.LastWriteTime
            };

            // A missing id attribute, or one with an empty value, gives a Uri built from
            // RecordId.Invalid; any other value is parsed with RecordId.FromString, whose failure
            // behavior is not handled here.
            XmlAttribute attr = node.Attributes != null ? node.Attributes["id"] : null;
            if (attr == null || attr.Value.Length <= 0)
            {
                info.Uri = QueryFormatTools.CreateUri(RecordId.Invalid);
            }
            else
            {
                info.Uri = QueryFormatTools.CreateUri(RecordId.FromString(attr.Value));
            }

            return info;
        }

        /// <summary>
        /// Fills one query node from a &lt;Table&gt; element and then recurses into its direct
        /// &lt;Table&gt; children, so the recursion depth follows the XML nesting. The steps run in
        /// order: info area, alias, link type and link id, max rows (the node's current value is
        /// the fallback text), data fields, sum fields, sort fields, filters, then children. Unlike
        /// the root, which is read from Tables/Table, children are read from plain Table child
        /// elements.
        /// </summary>
        private void BuildQueryNode(IQueryNode queryNode, XmlNode nodeTable)
        {
            if (queryNode == null)
            {
                throw new ArgumentNullException("queryNode");
            }
            if (nodeTable == null)
            {
                throw new ArgumentNullException("nodeTable");
            }
            if (nodeTable.Attributes == null)
            {
                throw new ArgumentException("Attributes must not be null.", "nodeTable");
            }

            // Infoarea:
            XmlAttribute attrShort = nodeTable.Attributes["short"];
            if (attrShort == null)
            {
                throw new ArgumentException("Missing attribute 'short' on element <table>.");
            }
            // The short attribute is mandatory and becomes the info area id; BuildFilter later
            // compares condition tables against this value.
            queryNode.InfoAreaId = attrShort.Value;

            // Prefix:
            string prefix = nodeTable.GetElementText("Prefix");
            // A prefix attribute is consulted only while the node has no alias yet. A non-empty
            // attribute then wins over the <Prefix> element text; otherwise the element text is
            // used as it was read.
            if (string.IsNullOrEmpty(queryNode.Alias))
            {
                attrShort = nodeTable.Attributes["prefix"];
                if (attrShort != null && 0 < attrShort.Value.Length)
                {
                    prefix = attrShort.Value;
                }
            }
            queryNode.Alias = prefix;

            // Link type and link:
            QueryFormatTableFlags tableFlags = (QueryFormatTableFlags)FormatXmlTools.ReadEnumFlags(nodeTable.SelectSingleNode("Flags"), typeof(QueryFormatTableFlags), 0);
            // The <Flags> element is read as QueryFormatTableFlags with 0 as the default and
            // mapped to the node's link type.
            queryNode.LinkType = QueryFormatTools.FlagsToQueryLinkType(tableFlags);
            // The <IndexRel> text becomes the link id, with -1 as the fallback when it cannot be
            // read as an integer.
            queryNode.LinkId = nodeTable.GetElementText("IndexRel").TryParseInt32(-1);

            // Max rows:
            queryNode.MaxRows = int.Parse(nodeTable.GetElementText("MaxRecords", queryNode.MaxRows.ToString(CultureInfo.InvariantCulture)), CultureInfo.CurrentCulture);

            // Add output fields:
            XmlNode nodeOutputFields = nodeTable.SelectSingleNode("DataFields");
            // Data fields are selected before sum fields, so in the node's selection list the
            // plain output fields come before the summed ones.
            if (nodeOutputFields != null)
            {
                BuildOutputFields(queryNode, nodeOutputFields);
            }

            // Add sum fields:
            nodeOutputFields = nodeTable.SelectSingleNode("SumFields");
            // The same variable is reused for <SumFields>; BuildSumFields marks each of these
            // fields as summed.
            if (nodeOutputFields != null)
            {
                BuildSumFields(queryNode, nodeOutputFields);
            }

            // Add sort fields:
            XmlNode nodeSortFields = nodeTable.SelectSingleNode("SortFields");
            // Sort fields are written into the statement's sort collection, not into the node
            // itself.
            if (nodeSortFields != null)
            {
                BuildSortFields(queryNode, nodeSortFields);
            }

            // Add table condition:
            IFilterNode tableConditionNode = null;
            // A <TableCondition> produces a LinkOp/Field tree; it stays null when the element is
            // absent.
            XmlNode nodeTableCondition = nodeTable.SelectSingleNode("TableCondition");
            if (nodeTableCondition != null)
            {
                tableConditionNode = BuildFilter(queryNode, nodeTableCondition);
            }

            // Add complex filter node:
            IFilterNode complexFilterNode = null;
            // <ComplexFilters> produces a bracketed tree; it stays null when the element is absent
            // or has no entries.
            XmlNode nodeComplexFilters = nodeTable.SelectSingleNode("ComplexFilters");
            if (nodeComplexFilters != null)
            {
                complexFilterNode = BuildComplexFilters(queryNode, nodeComplexFilters);
            }

            // Both filter sources are ANDed into the node's single filter; either side may be null
            // when its element was missing.
            queryNode.Filter = Filter.Combine(BooleanOperator.And, tableConditionNode, complexFilterNode);

            // Nested <Table> elements are direct children here; with none present the method ends
            // after the filter step.
            XmlNodeList nodesSubField = nodeTable.SelectNodes("Table");
            if (nodesSubField == null)
            {
                return;
            }
            foreach (XmlElement nodeSubField in nodesSubField)
            {
                // The children list is created only when at least one nested table exists, so leaf
                // nodes can keep a null Children.
                if (queryNode.Children == null)
                {
                    queryNode.Children = new List<IQueryNode>();
                }

                QueryNode queryNodeNewConnection = new QueryNode();
                // The child is attached to the parent before it is filled. The recursive call then
                // sets its own info area, alias, link type and link id from the nested element.
                queryNode.Join(QueryLinkType.Inner, queryNodeNewConnection);

                BuildQueryNode(queryNodeNewConnection, nodeSubField);
            }
        }

        /// <summary>
        /// Builds the filter for a &lt;TableCondition&gt;. The condition must carry a &lt;Table&gt;
        /// whose short attribute names the same info area as the node, compared ordinal and
        /// case-insensitive, so "fi" matches "FI". The first &lt;LinkOp&gt; or &lt;Field&gt; found
        /// directly under the condition, in document order, becomes the filter root.
        /// </summary>
        private IFilterNode BuildFilter(IQueryNode queryNode, XmlNode nodeCondition)
        {
            if (queryNode == null)
            {
                throw new ArgumentNullException("queryNode");
            }
            if (nodeCondition == null)
            {
                throw new ArgumentNullException("nodeCondition");
            }
            XmlElement nodeTable = nodeCondition.SelectSingleNode("Table") as XmlElement;
            if (nodeTable == null)
            {
                throw new ArgumentException("Missing element <Table> from <TableCondition>.");
            }
            XmlAttribute attrShort = nodeTable.Attributes["short"];
            if (attrShort == null)
            {
                throw new ArgumentException("Missing attribute 'short' from element <Table>.");
            }
            string shortInfoArea = attrShort.Value;
            if (string.Compare(shortInfoArea, queryNode.InfoAreaId, StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A filter defined for infoarea '{0}' must not have its attribute 'short' set to a different info area '{1}'.", shortInfoArea, queryNode.InfoAreaId));
            }

            // The XPath union is evaluated on the condition element, not on its <Table> child, so
            // the operator or field must be a sibling of <Table>.
            XmlElement nodeOpField = (nodeCondition.SelectSingleNode("LinkOp|Field") as XmlElement);
            if (nodeOpField == null)
            {
                throw new ArgumentException("Missing required element <LinkOp> or <Field>.");
            }
            IFilterNode node;
            // A LinkOp root recurses into nested operators and fields; a Field root becomes a
            // single leaf comparison.
            if ("LinkOp" == nodeOpField.LocalName)
            {
                node = BuildFilterOperatorNode(nodeOpField);
            }
            else
            {
                node = BuildFilterLeafNode(nodeOpField);
            }
            return node;
        }

        /// <summary>
        /// Builds a boolean operator node from the required op attribute and appends its LinkOp and
        /// Field children in document order. Nested LinkOp elements recurse, so the result mirrors
        /// the XML nesting.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Op")]
        private FilterOperatorNode BuildFilterOperatorNode(XmlNode nodeLinkOp)
        {
            FilterOperatorNode filterOperator = new FilterOperatorNode
            {
                Operator = ToBooleanOperator(nodeLinkOp.RequireAttributeValue("op")),
            };

            XmlNodeList childNodes = nodeLinkOp.SelectNodes("LinkOp|Field");
            if (childNodes == null)
            {
                return filterOperator;
            }

            foreach (XmlElement childNode in childNodes)
            {
                IFilterNode childRoot;
                if ("LinkOp" == childNode.LocalName)
                {
                    childRoot = BuildFilterOperatorNode(childNode);
                }
                else if ("Field" == childNode.LocalName)
                {
                    childRoot = BuildFilterLeafNode(childNode);
                }
                else
                {
                    continue;
                }
                filterOperator.Children.Add(childRoot);
            }
            return filterOperator;
        }

        /// <summary>
        /// Builds one comparison leaf whose left side is the field named by fid. The right side is
        /// another field when the condition holds a &lt;Field&gt;, an empty constant when no value
        /// is given, an expression kept as text, or a value shaped by the field's type code.
        /// Parsing exceptions from int.Parse, a missing &lt;Condition&gt; or a missing
        /// &lt;CompOp&gt; propagate to the caller.
        /// </summary>
        private IFilterNode BuildFilterLeafNode(XmlNode nodeField)
        {
            // Find infoarea short:
            FilterLeafNode fieldNode = new FilterLeafNode();

            XmlAttribute attrShort = nodeField.Attributes["short"];
            if (attrShort == null)
            {
                throw new ArgumentException("missing attribute 'short' from element <Table>");
            }
            string shortInfoArea = attrShort.Value;

            // Find field id:
            XmlAttribute attrFid = nodeField.Attributes["fid"];
            if (attrFid == null)
            {
                throw new ArgumentException("missing attribute 'fid' on element <Field>");
            }
            // fid is parsed with the current culture; non-numeric text throws FormatException.
            int fieldId = int.Parse(attrFid.Value, CultureInfo.CurrentCulture);
            FieldIdFilterValue fieldLValue = new FieldIdFilterValue
            {
                FieldId = fieldId
            };
            fieldNode.LValue = fieldLValue;

            // Find condition:
            XmlNode nodeCondition = nodeField.RequireNode("Condition");

            // <CompOp> is mandatory and is turned into the leaf's comparison operator by
            // Filter.ParseComparisonOperator.
            string strOperator = nodeCondition.RequireElementText("CompOp");
            fieldNode.Operator = Filter.ParseComparisonOperator(strOperator);

            // An optional <Function> is parsed numerically; non-numeric text leaves the function
            // as None.
            string function = nodeCondition.GetElementText("Function");
            if (!string.IsNullOrEmpty(function))
            {
                fieldLValue.Function = TryParseFilterValueFunction(function);
            }

            /* Ultralight-Applications only! */
            XmlElement nodeComparisonField = (nodeCondition.SelectSingleNode("Field") as XmlElement);
            // When the condition holds a <Field>, the right side is that field's fid and the
            // method returns early, so no value or type handling runs for this case.
            if (nodeComparisonField != null)
            {
                if (string.Compare(nodeField.RequireAttributeValue("short"), shortInfoArea, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    throw new ArgumentException("Field comparisons are only allowed between field of the same info area node.");
                }
                fieldNode.RValue = new FieldIdFilterValue
                {
                    FieldId = int.Parse(nodeComparisonField.RequireAttributeValue("fid"), CultureInfo.CurrentCulture),
                };
                return fieldNode;
            }
            /* End of Ultralight-Applications only! */
            string value = null;

            // The value is read from the value attribute, with the element's inner text passed as
            // the fallback.
            XmlElement nodeValue = (nodeCondition.SelectSingleNode("Value") as XmlElement);
            if (nodeValue != null)
            {
                value = nodeValue.GetAttributeValue("value", nodeValue.InnerText);
            }

            // An empty or absent value returns an empty-string constant before the type attribute
            // is read, so type is only required when a value exists.
            if (String.IsNullOrEmpty(value))
            {
                fieldNode.RValue = new ConstantFilterValue { Value = string.Empty };
                return fieldNode;
            }

            // The single-letter type code selects the value conversion below; an unknown code
            // keeps the raw text.
            string nType = nodeField.RequireAttributeValue("type");

            // Manipulate Filter Value if we have a function
            if ((int)fieldLValue.Function != 0)
            {
                // With a function set, the function's XmlToValue hook gets the field element and
                // the left value before the right side is built.
                FilterValueFunctions.GetFunction(fieldLValue.Function).XmlToValue(nodeField, fieldLValue);
            }

            // A non-zero expression type means the text is an expression; it is stored as a string
            // constant and skips all type-specific conversion.
            ExpressionType expressionType = Expressions.GetExpressionType(value);
            if ((int)expressionType != 0)
            {
                // A user-defined parameter on a K field may gain a parent suffix. With a
                // <ParentValue> whose value is P, the value V becomes "V~#P"; without the element,
                // a schema field that has a parent catalog gets "V~$parValue".
                if (expressionType == ExpressionType.UserDefinedParameter && "K" == nType)
                {
                    XmlElement nodeParentValue = (nodeCondition.SelectSingleNode("ParentValue") as XmlElement);
                    if (nodeParentValue != null)
                    {
                        XmlAttribute valueAttribute = nodeParentValue.Attributes["value"];
                        if (valueAttribute != null && !string.IsNullOrEmpty(valueAttribute.Value))
                        {
                            value = string.Format(CultureInfo.InvariantCulture, "{0}~#{1}", value, valueAttribute.Value);
                        }
                    }
                    else
                    {
                        // Hint: There is a feature in the rangefinder where we have an additional parameter if the catalog contains dependent entries.
                        if (_schema[shortInfoArea][fieldId].HasParentCatalog())
                        {
                            // This path reads the schema by info area and field id, so both must
                            // exist in the schema for a parameter on a K field without
                            // <ParentValue>.
                            value = string.Format(CultureInfo.InvariantCulture, "{0}~{1}", value, "$parValue");
                        }
                    }
                }

                // Expressions are stored unchanged apart from any parent suffix added above.
                fieldNode.RValue = new ConstantFilterValue { Value = value };
            }
            else if ("D" == nType)
            {
                // For D fields the text "0" becomes an empty constant; any other value has its
                // hyphens removed, so 1-2-3 becomes 123.
                if (string.CompareOrdinal(value, "0") == 0)
                {
                    fieldNode.RValue = new ConstantFilterValue { Value = string.Empty };
                }
                else
                {
                    fieldNode.RValue = new ConstantFilterValue { Value = value.Replace("-", string.Empty) };
                }
            }
            else if ("T" == nType)
            {
                try
                {
                    // For T fields colons and dots are removed, so "12:30" becomes "1230".
                    fieldNode.RValue = new ConstantFilterValue { Value = value.Replace(":", string.Empty).Replace(".", string.Empty) };
                }
                catch (FormatException)
                {
                    fieldNode.RValue = new ConstantFilterValue { Value = value };
                }
            }
            else if ("B" == nType)
            {
                // For B fields the constant is a bool rather than text: only the exact,
                // case-sensitive "false" gives false, and anything else, such as "False" or "0",
                // gives true.
                fieldNode.RValue = new ConstantFilterValue { Value = string.Compare(value, "false", StringComparison.Ordinal) != 0 };
            }
            else if ("K" == nType)
            {
                // K fields become catalog values, with the parent value passed along only when
                // <ParentValue> has a non-empty value attribute.
                XmlElement nodeParentValue = (nodeCondition.SelectSingleNode("ParentValue") as XmlElement);
                if (nodeParentValue != null)
                {
                    XmlAttribute valueAttribute = nodeParentValue.Attributes["value"];
                    if (valueAttribute != null && !string.IsNullOrEmpty(valueAttribute.Value))
                    {
                        fieldNode.RValue = Filter.CatalogValue(value, valueAttribute.Value);
                    }
                    else
                    {
                        fieldNode.RValue = Filter.CatalogValue(value);
                    }
                }
                else
                {
                    fieldNode.RValue = Filter.CatalogValue(value);
                }
            }
            else if ("X" == nType)
            {
                // X fields become catalog values without any parent value.
                fieldNode.RValue = Filter.CatalogValue(value);
            }
            else if ("F" == nType)
            {
                // For F fields percent signs are stripped, so "50%" becomes "50".
                fieldNode.RValue = new ConstantFilterValue { Value = value.Replace("%", string.Empty) };
            }
            else
            {
                // Any other type code keeps the value text unchanged.
                fieldNode.RValue = new ConstantFilterValue { Value = value };
            }
            return fieldNode;
        }

        /// <summary>
        /// Converts the children of &lt;ComplexFilters&gt; into a flat list of entries and folds
        /// them into one tree; enumerating the XmlNode walks its child nodes.
        /// </summary>
        private static IFilterNode BuildComplexFilters(IQueryNode queryNode, IEnumerable nodeCondition)
        {
            if (queryNode == null)
            {
                throw new ArgumentNullException("queryNode");
            }
            if (nodeCondition == null)
            {
                throw new ArgumentNullException("nodeCondition");
            }
            // The selected children are converted in document order, since the bracket folding
            // depends on that order.
            List<ComplexFilterNode> complexFilters = nodeCondition.Cast<XmlNode>().Where(childNode => childNode.NodeType == XmlNodeType.Element || childNode.Name == "ComplexFilter").Select(BuildComplexFilterNode).ToList();

            // An empty list returns null, which the caller ANDs with the table condition as a
            // missing side.
            if (complexFilters.Count <= 0)
            {
                return null;
            }

            // The position is shared through ref so that nested calls for bracket groups advance
            // the same cursor.
            int i = 0;
            return BuildComplexFilterTree(complexFilters, ref i);
        }

        /// <summary>
        /// Reads one complex filter entry from its child elements; children with other names are
        /// ignored and a repeated element overwrites the earlier one.
        /// </summary>
        private static ComplexFilterNode BuildComplexFilterNode(IEnumerable node)
        {
            XmlNode nodeLValue = null;
            XmlNode nodeRValue = null;
            BooleanOperator booleanOp = BooleanOperator.None;
            ComparisonOperator comparisonOp = ComparisonOperator.Equal;
            BracketType bracket = BracketType.None;

            // Defaults: no joining operator, Equal comparison, no bracket.
            foreach (XmlNode childNode in node)
            {
                string childNodeName = childNode.Name;

                switch (childNodeName)
                {
                    // VOp 1 maps to And and 2 to Or; any other number leaves None, and non-numeric
                    // text throws from Convert.ToInt32.
                    case "VOp":
                        switch (Convert.ToInt32(childNode.InnerText, CultureInfo.CurrentCulture))
                        {
                            case 1:
                                booleanOp = BooleanOperator.And;
                                break;

                            case 2:
                                booleanOp = BooleanOperator.Or;
                                break;
                        }
                        break;

                    // FOp text "18" marks an opening bracket and "19" a closing bracket; other
                    // values leave the entry unbracketed.
                    case "FOp":
                        switch (childNode.InnerText)
                        {
                            case "18":
                                bracket = BracketType.Open;
                                break;

                            case "19":
                                bracket = BracketType.Close;
                                break;
                        }
                        break;

                    case "CompOp":
                        comparisonOp = Filter.ParseComparisonOperator(childNode.InnerText);
                        break;

                    case "Lvalue":
                        nodeLValue = childNode;
                        break;

                    case "Rvalue":
                        nodeRValue = childNode;
                        break;
                }
            }

            // Both sides are mandatory; a missing side throws before any value is built.
            if (nodeLValue == null)
            {
                throw new ArgumentException("Element <Lvalue> is missing from complex filter.");
            }

            if (nodeRValue == null)
            {
                throw new ArgumentException("Element <RValue> is missing from complex filter.");
            }

            // The leaf pairs an aggregate field on the left with a constant on the right.
            FilterLeafNode filterNode = new FilterLeafNode
            {
                LValue = BuildComplexLValue(nodeLValue),
                RValue = BuildComplexRValue(nodeRValue),
                Operator = comparisonOp
            };

            // The operator is the one joining this entry to what precedes it, and the bracket
            // tells the tree builder where groups start or end.
            return new ComplexFilterNode { Bracket = bracket, Filter = filterNode, Operator = booleanOp };
        }

        /// <summary>
        /// Folds the flat list strictly left to right without operator precedence. Each entry is
        /// combined with the running result by its own operator. An Open entry starts a recursive
        /// group that ends at the next Close entry. For A, (Or, Open B), (And, Close C), (And D),
        /// the result is ((A Or (B And C)) And D). The list must have an entry at position, or
        /// indexing throws.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "1#")]
        private static IFilterNode BuildComplexFilterTree(IList<ComplexFilterNode> filters, ref int position)
        {
            if (filters == null)
            {
                throw new ArgumentNullException("filters");
            }
            // The first entry of a group seeds the result, so its own operator is not used here;
            // the caller combines the whole group with it.
            IFilterNode filter = filters[position].Filter;
            ++position;

            while (position < filters.Count)
            {
                ComplexFilterNode filterNode = filters[position];
                IFilterNode node;
                // For an opening entry the recursion starts at this same position, so that entry's
                // filter becomes the group's first operand.
                if (filterNode.Bracket == BracketType.Open)
                {
                    node = BuildComplexFilterTree(filters, ref position);
                }
                else
                {
                    node = filterNode.Filter;
                }

                // The group, or the single leaf, is joined to the running result by the entry's
                // operator.
                filter = Filter.Combine(filterNode.Operator, filter, node);

                // On a closing entry position is left pointing at it; the caller's increment then
                // steps past the end of the group.
                if (filterNode.Bracket == BracketType.Close)
                {
                    return filter;
                }

                ++position;
            }

            return filter;
        }

        /// <summary>
        /// Builds the left side of a complex filter as an aggregate over a field. FOp 12 gives Sum
        /// and 13 gives Count; any other value throws. Count requires a &lt;Table&gt; and gives
        /// field id -1, meaning no single field. Sum requires a &lt;Field&gt; with a numeric fid.
        /// </summary>
        [SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
        [SuppressMessage("update.FxCop.NamingRules", "NC1008:ParameterNaming")]
        private static IFilterValue BuildComplexLValue(XmlNode nodeLValue)
        {
            if (nodeLValue == null)
            {
                throw new ArgumentNullException("nodeLValue");
            }
            XmlNode nodeFilterPart = nodeLValue.SelectSingleNode("ComplexFilterPart");
            if (nodeFilterPart == null)
            {
                throw new ArgumentException("Missing element 'ComplexFilterPart' in complex filter.");
            }

            FilterValueFunction function = FilterValueFunction.None;
            XmlElement nodeField = null;
            XmlElement nodeTable = null;
            foreach (XmlNode childNode in nodeFilterPart.ChildNodes)
            {
                // The as cast leaves element null for a non-element child, so a Table or Field
                // entry is only recorded when it is an element.
                XmlElement element = childNode as XmlElement;

                switch (childNode.Name)
                {
                    case "FOp":
                        switch (childNode.InnerText.TryParseInt32())
                        {
                            case 12:
                                function = FilterValueFunction.Sum;
                                break;

                            case 13:
                                function = FilterValueFunction.Count;
                                break;

                            default:
                                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Value '{0}' for <FOp> is not supported.", childNode.InnerText));
                        }
                        break;

                    case "Table":
                        nodeTable = element;
                        break;

                    case "Field":
                        nodeField = element;
                        break;
                }
            }

            // This check catches a missing <FOp>, because the function is then still None.
            if ((int)function == 0)
            {
                throw new ArgumentException("<FOp> is missing or value is not supported.");
            }

            if (function == FilterValueFunction.Count)
            {
                if (nodeTable == null)
                {
                    throw new ArgumentException("<Table> element is missing or invalid");
                }

                // Count returns before the Field checks, so a Count filter needs no <Field>
                // element.
                return new FieldIdFilterValue
                {
                    Function = function,
                    FieldId = -1
                };
            }

            // For Sum the field element and its fid attribute are mandatory; fid is parsed with
            // the current culture.
            if (nodeField == null)
            {
                throw new ArgumentException("<Field> element is missing or invalid");
            }

            XmlAttribute attrFid = nodeField.Attributes["fid"];
            if (attrFid == null)
            {
                throw new ArgumentException("missing attribute 'fid' on element <Field>");
            }
            return new FieldIdFilterValue
            {
                FieldId = int.Parse(attrFid.Value, CultureInfo.CurrentCulture),
                Function = function,
            };
        }

        /// <summary>
        /// Builds the right side of a complex filter as a string constant. The text comes from a
        /// &lt;Value&gt; value attribute or from a &lt;DoubleVal&gt; number. &lt;FOp&gt;, when
        /// present, must be -5. If neither value element exists, the constant's value is null.
        /// </summary>
        [SuppressMessage("update.FxCop.NamingRules", "NC1005:MethodNaming")]
        [SuppressMessage("update.FxCop.NamingRules", "NC1008:ParameterNaming")]
        private static IFilterValue BuildComplexRValue(XmlNode nodeRValue)
        {
            if (nodeRValue == null)
            {
                throw new ArgumentNullException("nodeRValue");
            }
            XmlNode nodeFilterPart = nodeRValue.SelectSingleNode("ComplexFilterPart");
            if (nodeFilterPart == null)
            {
                throw new ArgumentException("missing argument 'ComplexFilterPart'");
            }

            // When both <Value> and <DoubleVal> appear, the one that comes later in the document
            // wins.
            string strValue = null;

            foreach (XmlNode childNode in nodeFilterPart.ChildNodes)
            {
                if (childNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                switch (childNode.Name)
                {
#pragma warning disable 1570
                    // The needed attribute:
                    // <Value value="dddd-dd-dd" />
#pragma warning restore 1570
                    case "Value":
                        strValue = ((XmlElement)childNode).GetAttribute("value");
                        break;

                    case "FOp":
                        // Any FOp other than -5 throws, and non-numeric text throws
                        // FormatException from Convert.ToInt32.
                        if (Convert.ToInt32(childNode.InnerText, CultureInfo.CurrentCulture) != -5)
                        {
                            throw new ArgumentException("Unsupported value for <FOp> in the r-value of a complex filter. (only -5 for value is supported).");
                        }
                        break;

                    case "DoubleVal":
                        // XmlConvert reads the number in the culture-independent XML format, so
                        // "2.5" always has a dot.
                        double dVal = XmlConvert.ToDouble(childNode.InnerText);
                        // When ceiling and floor match, the number is whole and is written as a
                        // long without decimals: 3.0 becomes "3", while 2.5 stays "2.5".
                        if (Math.Abs(Math.Ceiling(dVal) - Math.Floor(dVal)) < Double.Epsilon)
                        {
                            strValue = ((long)dVal).ToString(NumberFormatInfo.InvariantInfo);
                        }
                        else
                        {
                            strValue = dVal.ToString(NumberFormatInfo.InvariantInfo);
                        }
                        break;
                }
            }
            return new ConstantFilterValue { Value = strValue };
        }

        /// <summary>
        /// Adds each &lt;Field&gt; element child as a selected output field under the node's alias;
        /// other children are skipped.
        /// </summary>
        private static void BuildOutputFields(IQueryNode queryNode, IEnumerable nodeDataFields)
        {
            if (queryNode == null)
            {
                throw new ArgumentNullException("queryNode");
            }
            if (nodeDataFields == null)
            {
                throw new ArgumentNullException("nodeDataFields");
            }

            foreach (XmlNode childNode in nodeDataFields)
            {
                if (childNode.NodeType != XmlNodeType.Element || childNode.LocalName != "Field")
                {
                    continue;
                }

                int fieldId = int.Parse(childNode.RequireAttributeValue("fid"), CultureInfo.CurrentCulture);
                // The field is qualified by the node's current alias, so the alias must be set
                // before this runs, as BuildQueryNode does.
                var query = new QueryField(queryNode.Alias, fieldId);

                // FormatFlag1 and FormatFlag2 default to "0" and are stored as invariant strings
                // only when non-zero, so zero flags leave no attribute.
                int flags = int.Parse(childNode.GetElementText("FormatFlag1", "0"), CultureInfo.CurrentCulture);
                if (flags != 0)
                {
                    query.Attributes["FormatFlag1"] = flags.ToString(CultureInfo.InvariantCulture);
                }

                flags = int.Parse(childNode.GetElementText("FormatFlag2", "0"), CultureInfo.CurrentCulture);
                if (flags != 0)
                {
                    query.Attributes["FormatFlag2"] = flags.ToString(CultureInfo.InvariantCulture);
                }

                // Fields are selected in document order.
                queryNode.Select(query);
            }
        }

        /// <summary>
        /// Works like BuildOutputFields but walks the element's ChildNodes and marks each field
        /// with a "summed" attribute that has a null value.
        /// </summary>
        private static void BuildSumFields(IQueryNode queryNode, XmlNode nodeSumFields)
        {
            if (queryNode == null)
            {
                throw new ArgumentNullException("queryNode");
            }
            if (nodeSumFields == null)
            {
                throw new ArgumentNullException("nodeSumFields");
            }

            foreach (XmlNode childNode in nodeSumFields.ChildNodes)
            {
                if (childNode.NodeType != XmlNodeType.Element || childNode.LocalName != "Field")
                {
                    continue;
                }

                int fieldId = int.Parse(childNode.RequireAttributeValue("fid"), CultureInfo.CurrentCulture);
                var query = new QueryField(queryNode.Alias, fieldId);
                query.Attributes.Add("summed", null);

                int flags = int.Parse(childNode.GetElementText("FormatFlag1", "0"), CultureInfo.CurrentCulture);
                if (flags != 0)
                {
                    query.Attributes["FormatFlag1"] = flags.ToString(CultureInfo.InvariantCulture);
                }

                flags = int.Parse(childNode.GetElementText("FormatFlag2", "0"), CultureInfo.CurrentCulture);
                if (flags != 0)
                {
                    query.Attributes["FormatFlag2"] = flags.ToString(CultureInfo.InvariantCulture);
                }

                queryNode.Select(query);
            }
        }

        /// <summary>
        /// Appends each &lt;Field&gt; element child to the statement's sort collection, building
        /// direction and flags from FormatFlag2.
        /// </summary>
        private static void BuildSortFields(IQueryNode queryNode, IEnumerable nodeSortFields)
        {
            if (queryNode == null)
            {
                throw new ArgumentNullException("queryNode");
            }
            if (nodeSortFields == null)
            {
                throw new ArgumentNullException("nodeSortFields");
            }

            // The collection is created on the statement the first time any node has sort fields,
            // and later nodes append to it.
            IQuerySortFieldCollection sortFields = queryNode.Statement.SortFields ?? (queryNode.Statement.SortFields = new QuerySortFieldCollection());

            foreach (XmlNode childNode in nodeSortFields)
            {
                if (childNode.NodeType != XmlNodeType.Element || childNode.LocalName != "Field")
                {
                    continue;
                }

                int fieldId = int.Parse(childNode.RequireAttributeValue("fid"), CultureInfo.CurrentCulture);
                var query = new QuerySortField(queryNode.Alias, fieldId);

                int flags = int.Parse(childNode.GetElementText("FormatFlag1", "0"), CultureInfo.CurrentCulture);
                if (flags != 0)
                {
                    query.Attributes["FormatFlag1"] = flags.ToString(CultureInfo.InvariantCulture);
                }

                SortFieldFlags sortFlags = SortFieldFlags.None;
                SortOrder sortOrder = SortOrder.Ascending;

                // FormatFlag2 bits: 1 sorts descending, 2 adds CaseInsensitve and 4 adds
                // IgnoreValue; for example 5 means descending plus IgnoreValue. The raw value is
                // also kept as an attribute.
                flags = int.Parse(childNode.GetElementText("FormatFlag2", "0"), CultureInfo.CurrentCulture);
                if (flags != 0)
                {
                    if (1 == (flags & 1))
                    {
                        sortOrder = SortOrder.Descending;
                    }

                    query.Attributes["FormatFlag2"] = flags.ToString(CultureInfo.InvariantCulture);
                    if (2 == (flags & 2))
                    {
                        sortFlags |= SortFieldFlags.CaseInsensitve;
                    }
                    if (4 == (flags & 4))
                    {
                        sortFlags |= SortFieldFlags.IgnoreValue;
                    }
                }

                // With no FormatFlag2, or a zero one, the field sorts ascending with no flags.
                query.SortOrder = sortOrder;
                query.Flags = sortFlags;

                sortFields.Add(query);
            }
        }

        /// <summary>
        /// Numeric text is cast straight to FilterValueFunction without checking that a member
        /// exists; non-numeric text gives None.
        /// </summary>
        private static FilterValueFunction TryParseFilterValueFunction(string functionText)
        {
            int function;
            if (!int.TryParse(functionText, out function))
            {
                return FilterValueFunction.None;
            }

            return (FilterValueFunction)function;
        }

        #endregion Building helper

        #region Inner types

        #region ComplexFilterNode

        /// <summary>
        /// One entry of the flat complex filter list: a leaf comparison, the boolean operator
        /// joining it to the preceding result, and an optional bracket marker used by
        /// BuildComplexFilterTree.
        /// </summary>
        private class ComplexFilterNode
        {
            public BooleanOperator Operator { get; set; }

            public FilterLeafNode Filter { get; set; }

            public BracketType Bracket { get; set; }
        }

        #endregion ComplexFilterNode

        #endregion Inner types

        /// <summary>
        /// Assigned once in the constructor and read only in BuildFilterLeafNode.
        /// </summary>
        private readonly IDatabaseSchema _schema;
    }
}
