namespace update.Crm.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using update.Configuration.Contracts;
    using update.Configuration.Extensions;
    using update.Crm.Base.Queries;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Filters;
    using update.Crm.Contracts.Schema;
    using update.Crm.Core.Contracts;
    using update.Crm.Data;
    using update.Crm.Extensions;
    using update.Crm.Filters;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using Filter = update.Crm.Filters.Filter;
    using FilterNode = update.Configuration.Contracts.FilterNode;
    using FilterValue = update.Configuration.Contracts.FilterValue;
    using QueryNode = update.Configuration.Contracts.QueryNode;
    using QuerySortField = update.Configuration.Contracts.QuerySortField;
    using QueryTools = update.Crm.Base.Queries.QueryTools;

    /// <summary>
    ///     Helper functions that convert CRM.designer query- and filter units into update Enterprise objects and vice
    ///     versa.
    /// </summary>
    public static class QueryDefinitionAdapter
    {
        /// <summary>
        ///     Attribute which contains the restriction flags (private/custom/normal).
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public const string QueryOutputFieldAttributeFlags = "ConfigurationFlags";

        /// <summary>
        ///     Turns a query unit into a query command.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryUnit">Serialized query definition.</param>
        /// <returns>
        ///     A query command which represents the specified
        ///     <paramref name="queryUnit"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="queryUnit"/> is null.</exception>
        /// <exception cref="NotSupportedException">
        ///     Thrown if the query unit uses features which are not supported.
        /// </exception>
        public static IQueryCommand ToQueryCommand(IServiceLocator services, QueryDefinition queryUnit)
        {
            if (queryUnit == null)
            {
                throw new ArgumentNullException("queryUnit");
            }

            var queryCommand =
                new QueryCommand
                {
                    Properties =
                        new QueryProperties
                        {
                            Name = queryUnit.Name,
                            User = queryUnit.UserName,
                            LastWriteTime = queryUnit.LastWriteTime,
                            CreationTime = queryUnit.CreationTime,
                            Label = queryUnit.Label.GetText(),
                            UsedByMailMerge = (queryUnit.Options & QueryDefinitionOptions.UsedByMailMerge) != 0
                        }
                };
            BuildQueryStatement(services, queryCommand.Statement, queryUnit);
            OptionsToHintMode(queryCommand, queryUnit.Options);
            OptionsToAssociationMode(queryCommand, queryUnit.Options);
            return queryCommand;
        }

        /// <summary>
        ///     Builds a query statement from the specified serialized query unit.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="statement">Statement to build.</param>
        /// <param name="queryUnit">Serialized query unit to build the statement from.</param>
        private static void BuildQueryStatement
            (IServiceLocator services, IQueryStatement statement, QueryDefinition queryUnit)
        {
            statement.Root = BuildQueryNode(services, statement, queryUnit.RootNode);

            var outputFields = queryUnit.OutputFields;
            if (outputFields != null)
            {
                foreach (var output in outputFields)
                {
                    var outputField = new QueryField(output.Alias, output.FieldId);
                    var flags = output.Flags;
                    // Restriction flags are stored as an invariant-culture attribute only when
                    // non-zero, so unrestricted fields carry no attribute.
                    if (flags != 0)
                    {
                        var restrictionFlagsText = flags
                            .ToString(CultureInfo.InvariantCulture);
                        outputField.Attributes
                            .Add(QueryOutputFieldAttributeFlags, restrictionFlagsText);
                    }
                    statement.OutputFields.Add(outputField);
                }
            }

            var sortFields = queryUnit.SortFields;
            if (sortFields == null)
            {
                return;
            }

            foreach (var sfUnit in sortFields)
            {
                // Safely map sortOrder values.
                var sortOrder = (SortOrder) Enum.Parse(
                    typeof(SortOrder), sfUnit.SortOrder.ToString());

                var sortField = new update.Crm.Data.QuerySortField(sfUnit.Alias, sfUnit.FieldId)
                {
                    SortOrder = sortOrder,
                    Flags = (SortFieldFlags) sfUnit.Flags
                };

                statement.SortFields.Add(sortField);
            }
        }

        /// <summary>
        ///     Builds a query node from the specified query node unit and links it to the specified parent
        ///     query node.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="statement">Statement into which to insert the created query node.</param>
        /// <param name="node">Query node unit to build the query node from.</param>
        /// <returns>A query node which represents the specified <paramref name="node"/>.</returns>
        private static IQueryNode BuildQueryNode(IServiceLocator services, IQueryStatement statement, QueryNode node)
        {
            if (node == null)
            {
                return null;
            }

            var linkType = QueryTools.ParseQueryLinkType(node.LinkType);
            var queryUnitNode =
                new update.Crm.Data.QueryNode
                {
                    Statement = statement,
                    InfoAreaId = node.InfoAreaId,
                    Alias = node.Alias,
                    LinkType = linkType,
                    LinkId = node.LinkId
                };

            // Zero or negative MaxRows leaves the node's default limit in place.
            if (node.MaxRows > 0)
            {
                queryUnitNode.MaxRows = node.MaxRows;
            }

            if (node.Filter != null)
            {
                queryUnitNode.Filter = BuildFilterNode(services, queryUnitNode, node);
            }

            if (node.Children != null)
            {
                foreach (var child in node.Children)
                {
                    // The child list is created only when there is a child, so nodes without
                    // children keep null Children.
                    if (queryUnitNode.Children == null)
                    {
                        queryUnitNode.Children = new List<IQueryNode>();
                    }

                    var childQueryNode = BuildQueryNode(services, statement, child);
                    // Every entry in Children is expected to be non-null, because the child's
                    // Parent is set right after it is built.
                    childQueryNode.Parent = queryUnitNode;
                    queryUnitNode.Children.Add(childQueryNode);
                }
            }

            return queryUnitNode;
        }

        /// <summary>
        ///     Transforms a serialized filter (as contained in a transformation sequence) into a filter node
        ///     which represents the same filter.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">The query node which the filter is based on.</param>
        /// <param name="node">Query node unit to build the filter tree from.</param>
        /// <returns>A filter which represents the serialized <paramref name="node"/>'s filter.</returns>
        private static IFilterNode BuildFilterNode
            (IServiceLocator services, IQueryNode queryNode, QueryNode node)
        {
            if (node == null || node.Filter == null)
            {
                return null;
            }

            return BuildFilterNode(services, queryNode, node, node.Filter);
        }

        /// <summary>
        ///     Transforms a serialized filter (as contained in a transformation sequence) into a filter node
        ///     which represents the same filter.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">The query node which the filter is based on.</param>
        /// <param name="node">Query node unit to build the filter tree from.</param>
        /// <param name="filterNode">Filter definition unit to build the filter tree from.</param>
        /// <returns>A filter which represents the serialized <paramref name="node"/>'s filter.</returns>
        /// <exception cref="ArgumentException">Thrown if <paramref name="filterNode"/> is null.</exception>
        private static IFilterNode BuildFilterNode
            (IServiceLocator services, IQueryNode queryNode, QueryNode node, FilterNode filterNode)
        {
            if (filterNode == null)
            {
                throw new ArgumentException("The filter node must not be null.", "filterNode");
            }

            var filterLeafNode = filterNode as FilterExpressionNode;
            if (filterLeafNode != null)
            {
                return BuildFilterLeafNode(services, queryNode, filterLeafNode);
            }

            var filterBranchNode = filterNode as FilterLinkNode;
            if (filterBranchNode != null)
            {
                return BuildFilterOperatorNode(services, queryNode, node, filterBranchNode);
            }

            throw
                new NotSupportedException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Filter nodes of type '{0}' are not supported.",
                        filterNode.GetType().FullName));
        }

        /// <summary>
        ///     Transforms a filter from a filter definition which represents a filter operator (and, or) into a
        ///     filter representation.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">The query node which the filter is based on.</param>
        /// <param name="node">Query node unit to build the filter tree from.</param>
        /// <param name="linkNode">Filter definition unit to build the filter tree from.</param>
        /// <returns>
        ///     A filter node which represents the <paramref name="linkNode"/> definition.
        /// </returns>
        private static IFilterOperatorNode BuildFilterOperatorNode
            (IServiceLocator services, IQueryNode queryNode, QueryNode node, FilterLinkNode linkNode)
        {
            var booleanOperator =
                Filter.ParseBooleanOperator(linkNode.LinkOperator);
            var result =
                new FilterOperatorNode
                {
                    Operator = booleanOperator
                };

            foreach (var child in linkNode.Children)
            {
                var childFilter = BuildFilterNode(services, queryNode, node, child);
                // Null child filters are skipped, so a link node can end up with fewer children
                // than its definition.
                if (childFilter != null)
                {
                    result.Children.Add(childFilter);
                }
            }

            return result;
        }

        /// <summary>
        ///     Transforms a filter from a filter definition which represents an expression (item == value) into a
        ///     filter representation.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">The query node which the filter is based on.</param>
        /// <param name="expressionNode">Filter definition unit which contains the expression definition.</param>
        /// <returns>
        ///     A filter node which represents the <paramref name="expressionNode"/> definition.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="expressionNode"/> is null.</exception>
        /// <exception cref="NotSupportedException">
        ///     Thrown if <paramref name="expressionNode"/>'s comparison operator is to
        ///     be mapped to a <see cref="ComparisonOperator.Range"/> but its value definitions don't contain exactly
        ///     2 values (lower, upper).
        /// </exception>
        private static IFilterNode BuildFilterLeafNode(
            IServiceLocator services, IQueryNode queryNode, FilterExpressionNode expressionNode)
        {
            if (expressionNode == null)
            {
                throw new ArgumentNullException("expressionNode");
            }

            var rangeUsed = false;

            ComparisonOperator ceeOperator;
            var valueNodes = expressionNode.FilterValues;

            // The designer's "><" operator becomes a range only with exactly two values; with any
            // other count it falls through to ParseComparisonOperator like any other operator
            // text.
            if (expressionNode.ComparisonOperator == "><" && valueNodes != null && valueNodes.Length == 2)
            {
                rangeUsed = true;
                ceeOperator = ComparisonOperator.Range;
            }
            else
            {
                ceeOperator = Filter.ParseComparisonOperator(expressionNode.ComparisonOperator);
            }

            FieldIdFilterValue fieldIdFilterValue;

            var fieldId = expressionNode.FieldId;

            if (!string.IsNullOrEmpty(expressionNode.FunctionName))
            {
                fieldIdFilterValue = ParseFunction(expressionNode.FunctionName);

                // For the IdNumber function the parsed field id replaces the expression's own
                // field id, so the schema lookup below uses the field the function names.
                if (fieldIdFilterValue.Function == FilterValueFunction.IdNumber)
                {
                    fieldId = fieldIdFilterValue.FieldId;
                }
            }
            else
            {
                fieldIdFilterValue = Filter.Field(expressionNode.FieldId);
            }

            // The schema lookup fixes the field id on the left value, so the id the filter uses is
            // the one the schema returns.
            var fieldSchema = services.Get<IDatabaseSchema>()[queryNode.InfoAreaId][fieldId];

            fieldIdFilterValue.FieldId = fieldSchema.FieldId;

            if (rangeUsed)
            {
                // Unreachable once rangeUsed is set, since rangeUsed requires exactly two values;
                // it keeps the range branch safe if that condition changes.
                if (valueNodes.Length != 2)
                {
                    throw new NotSupportedException(
                        "When a range operator is used the filter MUST contain exactly 2 values (the lower and the upper boundary of the range).");
                }

                // A range of values "a" and "b" becomes field >= a AND field <= b, so both
                // boundaries are inclusive.
                var greaterEqual =
                    Filter.GreaterEqual(
                        fieldIdFilterValue,
                        BuildFilterValue(services, fieldSchema, valueNodes[0]));
                var lessEqual =
                    Filter.LessEqual(
                        fieldIdFilterValue, BuildFilterValue(services, fieldSchema, valueNodes[1]));

                return Filter.And(greaterEqual, lessEqual);
            }

            // Several values for one field combine with OR, so a record matches any of them; for
            // Unequal they combine with AND, so "field <> x" with values 1 and 2 means "neither 1
            // nor 2".
            var valueLeafBooleanOperator =
                ceeOperator == ComparisonOperator.Unequal
                    ? BooleanOperator.And
                    : BooleanOperator.Or;

            // Build a filter expression for each filter value.
            if (valueNodes == null || valueNodes.Length == 0)
            {
                return Filter.Create(fieldIdFilterValue, ceeOperator, Filter.Value(string.Empty));
            }

            FilterValue cvPreviousFilterValue = null;

            IFilterNode nodeFilter = null;

            for (var iValueNode = 0; iValueNode < valueNodes.Length; iValueNode++)
            {
                var valueNode = valueNodes[iValueNode];

                // Build expression node.
                var leafNode =
                    new FilterLeafNode
                    {
                        Operator = ceeOperator,
                        LValue = fieldIdFilterValue
                    };

                // A value that carries a field id (0 or more) compares against another field
                // instead of a constant; -1 marks a constant value.
                if (valueNode.FieldId >= 0)
                {
                    leafNode.RValue = Filter.Field(valueNode.FieldId);
                    nodeFilter = Filter.Combine(valueLeafBooleanOperator, nodeFilter, leafNode);
                    continue;
                }

                // For a catalog with a parent catalog, the first value is the parent code and is
                // only remembered here; the following values are child codes that pair with it.
                if (iValueNode == 0 && fieldSchema.IsCatalog() && fieldSchema.HasParentCatalog())
                {
                    cvPreviousFilterValue = valueNode;

                    // With more values to come, the parent value produces no leaf of its own and
                    // is consumed by the later child values.
                    if (valueNodes.Length > 1)
                    {
                        continue;
                    }

                    // A single value for a catalog with a parent catalog is treated as the child
                    // value under parent "#0", unless it is a function call, which passes through
                    // unchanged.
                    leafNode.RValue =
                        Expressions.GetExpressionType(cvPreviousFilterValue.Value) == ExpressionType.FunctionCall
                            ? Filter.CatalogValue(cvPreviousFilterValue.Value)
                            : Filter.CatalogValue(cvPreviousFilterValue.Value, "#0");
                    nodeFilter = leafNode;
                    continue;
                }

                // Catalog fields need Filter.CatalogValue because BuildFilterValue rejects catalog
                // fields.
                if (fieldSchema.IsCatalog())
                {
                    leafNode.RValue = cvPreviousFilterValue == null
                        ? Filter.CatalogValue(valueNode.Value)
                        : Filter.CatalogValue(valueNode.Value, cvPreviousFilterValue.Value);
                }
                else
                {
                    leafNode.RValue = BuildFilterValue(services, fieldSchema, valueNode);
                }

                nodeFilter = Filter.Combine(valueLeafBooleanOperator, nodeFilter, leafNode);
            }

            // Stays null only if the loop adds nothing, which cannot happen once valueNodes holds
            // at least one entry.
            return nodeFilter;
        }

        /// <summary>
        ///     Builds a filter value out of the specified filter definition value unit.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="fieldSchema">Field schema which is the target of the filter.</param>
        /// <param name="filterValue">Filter definition value unit.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="filterValue"/> is null.</exception>
        private static IFilterValue BuildFilterValue
            (IServiceLocator services, IFieldSchema fieldSchema, FilterValue filterValue)
        {
            if (filterValue == null)
            {
                throw new ArgumentNullException("filterValue");
            }
            if (fieldSchema.IsCatalog())
            {
                throw new NotSupportedException(
                    "Function 'BuildFilterValue' does not support catalog fields.");
            }

            var valueText = filterValue.Value;

            var expressionType = Expressions.GetExpressionType(valueText);
            object value = valueText;
            // Only constant values are converted; for Boolean and Date fields, expressions such as
            // functions pass through as raw text.
            if (fieldSchema.DataType == FieldDataType.Boolean)
            {
                // Wrapping hackalong: turn Boolean values into filter items.
                if (expressionType == ExpressionType.Constant)
                {
                    value = BooleanToFilterValue(services, valueText, fieldSchema);
                }
            }
            else if (fieldSchema.DataType == FieldDataType.Date &&
                expressionType == ExpressionType.Constant)
            {
                value = DateToFilterValue(services, valueText);
            }

            return Filter.Value(value);
        }

        /// <summary>
        ///     Tries turning the specified filter definition value (only applicable on Boolean fields) into
        ///     an actual boolean value.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="valueText">Raw value text "as seen in CRM.designer"</param>
        /// <param name="fieldSchema">Field schema which is the target of the filter.</param>
        /// <returns>
        ///     Either true or false (in case <paramref name="valueText"/> equals to "true" or "false") or the
        ///     parsed filter value of the specified <paramref name="valueText"/>.
        /// </returns>
        private static object BooleanToFilterValue
            (IServiceLocator services, string valueText, IFieldSchema fieldSchema)
        {
            // "true" and "false" match case-insensitively; any other text goes through the general
            // filter-string parsing for the field.
            if (string.Compare(valueText, "true", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            if (string.Compare(valueText, "false", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return false;
            }
            return FilterTools.FilterStringToValue(services, valueText, fieldSchema);
        }

        /// <summary>
        ///     Converts dates as seen in CRM.designer into filter date values.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="valueText">Raw value text "as seen in CRM.designer".</param>
        /// <returns>
        ///     Converts the specified value into a YYYY-MM-DD string (with optional wildcards).
        /// </returns>
        private static string DateToFilterValue(IServiceLocator services, string valueText)
        {
            return DateTools.ToYYYYMMDDWithWildcards(valueText,
                 services.Get<ITypeConverter>().DateTimeFormat);
        }
        #region FROM Enterprise to CRM.designer

        /// <summary>
        ///     Turns a <see cref="QueryCommand"/> into a <see cref="QueryDefinition"/>.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryCommand">Query command to convert.</param>
        /// <returns>A query definition which represents the specified <paramref name="queryCommand"/>.</returns>
        public static QueryDefinition ToQueryDefinition
            (IServiceLocator services, IQueryCommand queryCommand)
        {
            var queryUnit = new QueryDefinition();
            ToQueryDefinition(queryUnit, services, queryCommand);
            // -1 is used as the unit id of every unit created here.
            queryUnit.UnitId = -1;
            queryUnit.UnitType = UnitType.Query;
            queryUnit.UnitName = queryUnit.Name;
            if (queryCommand.Properties != null)
            {
                // The quick-query kind is added to the hint and association bits set in the
                // shared conversion above.
                queryUnit.Options |= queryCommand.Properties.QuickQuery
                    ? (queryCommand.Properties.Private
                           ? QueryDefinitionOptions.PrivateQuickQuery
                           : QueryDefinitionOptions.CustomQuickQuery)
                    : QueryDefinitionOptions.NormalQuery;
                if (queryCommand.Properties.UsedByMailMerge)
                {
                    queryUnit.Options |= QueryDefinitionOptions.UsedByMailMerge;
                }
            }
            return queryUnit;
        }

        /// <summary>
        ///     Turns a <see cref="QueryCommand"/> into a filter unit.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryCommand">Query command to convert.</param>
        /// <returns>
        ///     A filter which represents the root node of the specified query command <paramref name="queryCommand"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="queryCommand"/> is null.</exception>
        /// <exception cref="ArgumentException">Thrown if <paramref name="queryCommand"/> has no statement.</exception>
        /// <exception cref="NotSupportedException">
        ///     Thrown if <paramref name="queryCommand"/> cannot be converted into a transformation sequence.
        /// </exception>
        public static update.Configuration.Contracts.Filter ToFilter(IServiceLocator services, IQueryCommand queryCommand)
        {
            if (queryCommand == null)
            {
                throw new ArgumentNullException("queryCommand");
            }
            if (queryCommand.Statement == null)
            {
                throw new ArgumentException("Property 'Statement' must not be null.", "queryCommand");
            }

            var filterUnit = new update.Configuration.Contracts.Filter();
            ToQueryDefinition(filterUnit, services, queryCommand);
            filterUnit.UnitId = -1;
            filterUnit.UnitType = UnitType.Filter;
            // The filter unit is named after the root node's info area, and its sub-name adds the
            // filter name, as in "area.name".
            filterUnit.UnitName = filterUnit.InfoAreaId = queryCommand.Statement.Root.InfoAreaId;
            filterUnit.UnitSubName = filterUnit.InfoAreaId + "." + filterUnit.Name;
            return filterUnit;
        }

        /// <summary>
        ///     Turns a query command into a query definition unit via <paramref name="queryUnit"/> (generic
        ///     implementation).
        /// </summary>
        /// <param name="queryUnit">Query definition unit to manipulate/use.</param>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryCommand">Query command to convert.</param>
        /// <exception cref="ArgumentNullException">
        ///     Thrown if <paramref name="queryUnit"/> or <paramref name="queryCommand"/> are null.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        ///     Thrown if <paramref name="queryCommand"/>'s statement is not prepared, i.e. the statement has not been
        ///     validated.
        /// </exception>
        private static void ToQueryDefinition
            (QueryDefinition queryUnit, IServiceLocator services, IQueryCommand queryCommand)
        {
            if (queryUnit == null)
            {
                throw new ArgumentNullException("queryUnit");
            }
            if (queryCommand == null)
            {
                throw new ArgumentNullException("queryCommand");
            }
            // The statement is dereferenced without a null check, so ToQueryDefinition requires a
            // statement; only ToFilter checks for it explicitly.
            if (!queryCommand.Statement.IsPrepared)
            {
                throw new InvalidOperationException(
                    "The statement associated with the query command must be prepared before turning it into a 'QueryDefinition' object.");
            }
            if (queryCommand.Properties != null)
            {
                queryUnit.Name = queryCommand.Properties.Name;
                queryUnit.UserName = queryCommand.Properties.User;
                queryUnit.CreationTime = queryCommand.Properties.CreationTime;
                queryUnit.LastWriteTime = queryCommand.Properties.LastWriteTime;
            }

            HintModeToOptions(queryUnit, queryCommand);
            AssociationModeToOptions(queryUnit, queryCommand.AssociationMode);

            var statement = queryCommand.Statement;
            if (statement.OutputFields != null)
            {
                queryUnit.OutputFields = statement.OutputFields
                    .Select(outputField => new QueryOutputField { FieldId = outputField.FieldId, Alias = outputField.Alias })
                    .ToArray();
            }

            var sortFields = statement.SortFields;

            if (sortFields != null)
            {
                // The designer format cannot hold sort flags, so any set flag rejects the whole
                // conversion instead of dropping the flags quietly.
                if (sortFields.Any(sf => sf.Flags != SortFieldFlags.None))
                {
                    throw new InvalidOperationException(
                        "One or more sort fields contain flags which cannot be stored in CRM.designer!");
                }

                queryUnit.SortFields = sortFields
                        .Select(
                            sortField =>
                                new QuerySortField
                                    {
                                        FieldId = sortField.FieldId,
                                        Alias = sortField.Alias,
                                        Flags = (int)sortField.Flags,
                                        SortOrder =
                            sortField.SortOrder == SortOrder.Ascending
                                ? QuerySortOrder.Ascending
                                : QuerySortOrder.Descending
                                    })
                        .ToArray();
            }

            queryUnit.RootNode = BuildQueryNode(services, queryCommand.Statement.Root);
        }

        /// <summary>
        ///     Builds a query node unit from the given <see cref="IQueryNode"/> object.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">Query node for which to create a query node unit.</param>
        /// <returns>
        ///     A query node unit which represents the specified query node <paramref name="queryNode"/>.
        /// </returns>
        private static QueryNode BuildQueryNode(IServiceLocator services, IQueryNode queryNode)
        {
            var nodeUnit =
                new QueryNode
                {
                    InfoAreaId = queryNode.InfoAreaId,
                    LinkId = queryNode.LinkId,
                    MaxRows = queryNode.MaxRows,
                    LinkType = QueryLinkTypeToString(queryNode.LinkType),
                    Alias = queryNode.Alias,
                    Filter =
                        queryNode.Filter != null
                            ? BuildFilter(services, queryNode)
                            : null
                };
            if (queryNode.Children != null)
            {
                nodeUnit.Children = queryNode.Children.Select(child => BuildQueryNode(services, child)).
                        ToArray();
            }
            return nodeUnit;
        }

        /// <summary>
        ///     Builds a filter node unit from the query node filter of the specified query node.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">Query node, whose filter to build.</param>
        /// <returns>A filter node unit which represents the specified query node filter.</returns>
        /// <exception cref="NotSupportedException">
        ///     Thrown if the filter of the specified query node uses an unsupported feature, e.g. a boolean
        ///     operator.
        /// </exception>
        private static FilterNode BuildFilter(IServiceLocator services, IQueryNode queryNode)
        {
            return BuildFilter(services, queryNode, queryNode.Filter);
        }

        /// <summary>
        ///     Builds a filter node unit from the query node filter of the specified query node.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">Query node, whose filter to build.</param>
        /// <param name="filterNode">Filter node to build filter node unit from.</param>
        /// <returns>A filter node unit which represents the specified query node filter.</returns>
        /// <exception cref="NotSupportedException">
        ///     Thrown if the filter of the specified query node uses an unsupported feature, e.g. a boolean
        ///     operator.
        /// </exception>
        private static FilterNode BuildFilter(
            IServiceLocator services, IQueryNode queryNode, IFilterNode filterNode)
        {
            var filterOperatorNode = filterNode as IFilterOperatorNode;
            if (filterOperatorNode != null)
            {
                return
                    new FilterLinkNode
                        {
                            LinkOperator = FormatBooleanOperator(filterOperatorNode.Operator),
                            Children = filterOperatorNode
                                .Children.Select(child => BuildFilter(
                                    services, queryNode, child)).ToArray()
                        };
            }

            var fln = filterNode as FilterLeafNode;

            if (fln == null)
            {
                throw
                    new NotSupportedException(
                        string.Format(
                        CultureInfo.InvariantCulture,
                        "Filter nodes of type '{0}' are not supported.", filterNode));
            }

            var expressionNode =
                new FilterExpressionNode();
            var fivLValue = fln.LValue as FieldIdFilterValue;

            if (fivLValue == null)
            {
                throw
                    new NotSupportedException(
                        "The lValue of filter values is expected to contain field ids.");
            }

            expressionNode.FieldId = FormatFieldId(fivLValue);
            expressionNode.FunctionName = FormatFunctionName(fivLValue);
            expressionNode.ComparisonOperator = FormatComparisonOperator(fln.Operator);
            expressionNode.FilterValues = BuildFilterValues(services, queryNode, fln);
            return expressionNode;
        }

        /// <summary>
        ///     Builds filter value unit from the right-hand side expression represented in the
        ///     <paramref name="leafNode"/>.
        /// </summary>
        /// <param name="services">Locator for various services.</param>
        /// <param name="queryNode">Query node, whose filter's node to build the filter values of.</param>
        /// <param name="leafNode">Filter node to build filter node unit from.</param>
        /// <returns>
        ///     Filter value units for the expression representend by the specified filter node.
        /// </returns>
        /// <exception cref="NotSupportedException">
        ///     Thrown if the left-hand side of the filter node does not contain a field id.
        /// </exception>
        private static FilterValue[] BuildFilterValues
            (IServiceLocator services, IQueryNode queryNode, FilterLeafNode leafNode)
        {
            var leftFilterValue = leafNode.LValue as FieldIdFilterValue;

            if (leftFilterValue == null)
            {
                throw new NotSupportedException(
                    "The lValue of filter values is expected to contain field ids.");
            }

            var fieldSchema =
                services.Get<IDatabaseSchema>()[queryNode.InfoAreaId][leftFilterValue.FieldId];

            var filterValues = new List<FilterValue>();

            var rightFilterValue = leafNode.RValue as FieldIdFilterValue;

            if (rightFilterValue == null)
            {
                var cfvRValue = leafNode.RValue as ConstantFilterValue;
                // A right value that is neither a field id nor a constant leaves the text null.
                var filterValueText = cfvRValue == null
                    ? null
                    : FilterTools.ValueToFilterString(services, cfvRValue.Value, fieldSchema);

                if (fieldSchema.IsCatalog())
                {
                    // Each parsed catalog part becomes a constant value (field id -1) written as
                    // "#" plus its code, unless the code is an expression, which is kept as is.
                    Action<ParsedCatalogFilterValue> iFilterValue = pv =>
                        {
                            var fvNew =
                                new FilterValue
                                    {
                                        FieldId = -1,

                                        // We cannot store catalog references in CRM.designer after all.
                                        Value = "#" + pv.Code
                                    };
                            if (Expressions.GetExpressionType(pv.Code) != ExpressionType.Constant)
                            {
                                fvNew.Value = pv.Code;
                            }
                            // An empty code leaves only "#", so the catalog text is stored
                            // instead.
                            if (fvNew.Value == "#")
                            {
                                fvNew.Value = pv.Text;
                            }
                            filterValues.Add(fvNew);
                        };

                    var pfvChild = FilterTools.ParseCatalogFilterValue(
                        services, fieldSchema, filterValueText, false);

                    // The parent value comes first so the reading side treats value 0 as the
                    // parent code, matching the order in BuildFilterLeafNode.
                    var pfvParent = pfvChild.Parent;
                    if (pfvParent != null && pfvParent.HasCodeOrText())
                    {
                        iFilterValue(pfvParent);
                    }

                    iFilterValue(pfvChild);
                }
                else
                {
                    // Build filter value node.
                    var fvNew =
                        new FilterValue
                            {
                                FieldId = -1,
                                Value = filterValueText
                            };
                    filterValues.Add(fvNew);
                }
            }
            else
            {
                var fvNew =
                    new FilterValue
                        {
                            FieldId = rightFilterValue.FieldId
                        };
                filterValues.Add(fvNew);
            }
            return filterValues.ToArray();
        }

        /// <summary>
        ///     Transforms a given query link type into a textual representation which is understandable by
        ///     CRM.designer.
        /// </summary>
        /// <param name="linkType">Query link type to transform.</param>
        /// <returns>A string which represents the specified query link type.</returns>
        /// <exception cref="NotSupportedException">
        ///     Thrown if <paramref name="linkType"/> uses an unsupported type.
        /// </exception>
        private static string QueryLinkTypeToString(QueryLinkType linkType)
        {
            switch (linkType)
            {
                case QueryLinkType.PlusFilter:
                    return "PLUS";
                case QueryLinkType.With:
                    return "WITH";
                case QueryLinkType.WithOptional:
                    return "WITHOPTIONAL";
                case QueryLinkType.Without:
                    return "WITHOUT";
                case QueryLinkType.WithoutOptional:
                    return "WITHOUTOPTIONAL";
                case QueryLinkType.WithSummed:
                    return "WITHSUMMED";
                case QueryLinkType.WithSummedOptional:
                    return "WITHSUMMEDOPTIONAL";
                case QueryLinkType.PlusFilterSummed:
                    return "PLUSSUMMED";
                case QueryLinkType.Root:
                    return "ROOT";
                case QueryLinkType.Having:
                    return "HAVING";
                case QueryLinkType.HavingOptional:
                    return "HAVINGOPTIONAL";
                // Any other link type throws, so a command with a new link type cannot be saved in
                // the designer format.
                default:
                    throw new NotSupportedException(string.Format(
                        CultureInfo.InvariantCulture,
                        "The query link type '{0}' is not supported.", linkType));
            }
        }

        /// <summary>
        ///     Transforms a given boolean operator into a textual representation which is understandable by
        ///     CRM.designer.
        /// </summary>
        /// <param name="booleanOperator">Boolean operator to transform.</param>
        /// <returns>A string which represents the specified boolean operator.</returns>
        /// <exception cref="NotSupportedException">
        ///     Thrown if <paramref name="booleanOperator"/> uses an unsupported type.
        /// </exception>
        private static string FormatBooleanOperator(BooleanOperator booleanOperator)
        {
            switch (booleanOperator)
            {
                case BooleanOperator.And:
                    return "AND";
                case BooleanOperator.Or:
                    return "OR";
            }

            throw
                new NotSupportedException(
                    string.Format(
                    CultureInfo.InvariantCulture,
                    "The boolean operator '{0}' is not supported", booleanOperator));
        }

        /// <summary>
        ///     Formats the <see cref="FieldIdFilterValue"/> instance's field id value part.
        /// </summary>
        /// <param name="value">Filter value to format.</param>
        /// <returns>The field id value of the <paramref name="value"/> object.</returns>
        private static int FormatFieldId(FieldIdFilterValue value)
        {
            // An IdNumber function on field 4230 is written with field id -1, which pairs with
            // BuildFilterLeafNode taking the field id from the function when reading it back.
            if (value.Function == FilterValueFunction.IdNumber && value.FieldId == 4230)
            {
                return -1;
            }
            return value.FieldId;
        }

        /// <summary>
        ///     Formats the <see cref="FieldIdFilterValue"/> instance's function name.
        /// </summary>
        /// <param name="value">Filter value to format.</param>
        /// <returns>The function name of the <paramref name="value"/> object.</returns>
        private static string FormatFunctionName(FieldIdFilterValue value)
        {
            var function = value.Function;
            if (function == FilterValueFunction.None)
            {
                return null;
            }
            if (FilterTools.IsAggregationFunction(function))
            {
                // Aggregation function names simply map to their enum's names.
                return function.ToString().ToUpperInvariant();
            }
            // "$Field" is the same placeholder that ParseFunction turns back into the node's
            // field.
            return FilterValueFunctions.GetFunction(value.Function).Format(value, "$Field");
        }

        /// <summary>
        ///     Turns the given textual <paramref name="functionName"/> representation into a
        ///     <see cref="FieldIdFilterValue"/>.
        /// </summary>
        /// <param name="functionName">Function name to parse</param>
        /// <returns>
        ///     A <see cref="FieldIdFilterValue"/> if <paramref name="functionName"/> is text representation of a
        ///     valid function name; otherwise the resulting value will be a
        ///     <see cref="NamedFieldFilterValue"/> object.
        /// </returns>
        /// <exception cref="NotSupportedException">
        ///     Thrown if <paramref name="functionName"/> uses unsupported features (f.e. nested function calls).
        /// </exception>
        private static FieldIdFilterValue ParseFunction(string functionName)
        {
            // COUNT is written without parentheses, so "COUNT" becomes "COUNT()" before parsing.
            if (string.Compare(functionName, "COUNT", StringComparison.OrdinalIgnoreCase) == 0)
            {
                // Small bit of magic: CRM.designer always omits the parentheses in aggregation function
                // call expressions. Silently ignore an unexpected non-existent parentheses pair in expressions
                // like COUNT
                functionName +=  "()";
            }
            else if (functionName.IndexOf('(') < 0)
            {
                // Also, if the function at hand is a non-aggregate function it may well omit the target field
                // e.g. RND() instead of RND($Field)
                functionName += "($Field)";
            }
            var ffv = (FieldIdFilterValue)FilterParser.ParseFunction(functionName);
            var nfv = ffv as NamedFieldFilterValue;
            // "$Field" is the placeholder for the node's own field; the result is turned back into
            // a plain FieldIdFilterValue so callers see one type and can set the real field id.
            if (nfv != null && string.CompareOrdinal(nfv.FieldName, "$Field") == 0)
            {
                ffv =
                    new FieldIdFilterValue
                        {
                            FieldId = nfv.FieldId,
                            Function = nfv.Function,
                            FunctionArguments = nfv.FunctionArguments
                        };
            }
            return ffv;
        }

        /// <summary>
        ///     Transforms a given comparison operator into a textual representation which is understandable by
        ///     CRM.designer.
        /// </summary>
        /// <param name="comparisonOperator">Comparison operator to transform.</param>
        /// <returns>
        ///     A string which represents the specified comparison operator.
        /// </returns>
        private static string FormatComparisonOperator(ComparisonOperator comparisonOperator)
        {
            return Filter.ToString(comparisonOperator);
        }

        /// <summary>
        ///     Transforms the association mode into related query definition options.
        /// </summary>
        /// <param name="queryUnit">The query definition unit to modify.</param>
        /// <param name="associationMode">The association mode.</param>
        private static void AssociationModeToOptions
            (QueryDefinition queryUnit, QueryAssociationMode associationMode)
        {
            // Both association bits are cleared first, so a mode other than the two handled here
            // leaves neither bit set.
            const QueryDefinitionOptions ExcludeFlags =
                unchecked(~(QueryDefinitionOptions.NoResetStep | QueryDefinitionOptions.MandatoryStep));

            var options = queryUnit.Options & ExcludeFlags;
            if (associationMode == QueryAssociationMode.ReplaceResults)
            {
                options |= QueryDefinitionOptions.NoResetStep;
            }
            else if (associationMode == QueryAssociationMode.ResetAndReload)
            {
                options |= QueryDefinitionOptions.MandatoryStep;
            }
            queryUnit.Options = options;
        }


        /// <summary>
        ///     Tries mapping the association mode-bits out of the <paramref name="options"/> into the query
        ///     command's <paramref name="command"/>'s association mode.
        /// </summary>
        /// <param name="command">The query command to set the association mode for.</param>
        /// <param name="options">The options to map the association state from.</param>
        private static void OptionsToAssociationMode(IQueryCommand command, QueryDefinitionOptions options)
        {
            options &= QueryDefinitionOptions.NoResetStep | QueryDefinitionOptions.MandatoryStep;
            // Only one bit set on its own maps to a mode; with both or neither set, the command
            // keeps its current association mode.
            if (options == QueryDefinitionOptions.NoResetStep)
            {
                command.AssociationMode = QueryAssociationMode.ReplaceResults;
            }
            else if (options == QueryDefinitionOptions.MandatoryStep)
            {
                command.AssociationMode = QueryAssociationMode.ResetAndReload;
            }
        }


        /// <summary>
        ///     Generates query option values out of a query's hint mode setting.
        /// </summary>
        /// <param name="queryUnit">The query definition unit to modify.</param>
        /// <param name="command">The query command to read the hint mode from.</param>
        private static void HintModeToOptions(QueryDefinition queryUnit, IQueryCommand command)
        {
            var mode = command.GetHintMode();
            // These flags are only ever added, so view bits already in Options stay set.
            if (mode == QueryHintMode.List)
            {
                queryUnit.Options |= QueryDefinitionOptions.DefaultListView;
            }
            else if (mode == QueryHintMode.Tree)
            {
                queryUnit.Options |= QueryDefinitionOptions.DefaultListTreeView;
            }
        }

        /// <summary>
        ///     Maps the query option's hint gestures into the given query's hint mode setting.
        /// </summary>
        /// <param name="command">Command to set hint mode for.</param>
        /// <param name="options">Options to generate hint mode values off of.</param>
        private static void OptionsToHintMode(IQueryCommand command, QueryDefinitionOptions options)
        {
            // Figure out hint mode.
            var hintMode = QueryHintMode.None;
            if ((options & QueryDefinitionOptions.DefaultListView) != 0)
            {
                hintMode = QueryHintMode.List;
            }
            // This check runs after the list check, so Tree wins when both view flags are set.
            if ((options & QueryDefinitionOptions.DefaultListTreeView) != 0)
            {
                hintMode = QueryHintMode.Tree;
            }
            command.SetHintMode(hintMode);
        }
        #endregion
    }
}
