/*
 * Serializes a query command into a channel writer as nested elements and arrays. The public Feed
 * on IQueryCommand writes the command-level settings, then hands the statement to the statement
 * Feed, which writes output fields, sort fields and the tree of query nodes. Each query node
 * resolves the info area service for its own info area and passes it down to the filter writer.
 * The filter writer recurses through operator and leaf nodes and uses that area's schema to
 * resolve field ids. Many values are written only when they differ from a default, so a reader
 * must treat a missing key as that default.
 */
using System;
using System.Globalization;

using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
    public static class QueryCommandExtensions
    {
        /// <summary>
        /// Writes the command's keys directly into whatever element the writer currently has open.
        /// </summary>
        public static void Feed(this IQueryCommand query, IServiceLocator services, IChannelWriter writer)
        {
            Feed(query, services, writer, null);
        }

        /// <summary>
        /// A non-null namespace wraps all output in an element of that name. The start call here
        /// and the end call at the bottom must stay paired.
        /// </summary>
        public static void Feed(this IQueryCommand query, IServiceLocator services, IChannelWriter writer, string @namespace)
        {
            if (@namespace != null)
            {
                writer.WriteElementStart(@namespace);
            }

            var properties = query.Properties;
            if (properties != null)
            {
                // Properties are written flat beside the other command keys, not inside a child
                // element.
                Feed(properties, writer);
            }

            // Zero means no limit here, so each row setting is omitted when it is zero. For
            // example, MaxRows 50 with SkipRows 0 writes only maxRows.
            if (query.MaxRows != 0)
            {
                writer.Write("maxRows", query.MaxRows);
            }

            if (query.SkipRows != 0)
            {
                writer.Write("skipRows", query.SkipRows);
            }

            // default value may differ depending on channel
            var associationMode = query.AssociationMode;
            if (associationMode != QueryAssociationMode.FullArea)
            {
                writer.Write("associationMode", associationMode.ToString());
            }

            // Always written, as the enum member name.
            writer.Write("catalogValueEncoding", query.CatalogValueEncoding.ToString());

            // A null Links collection omits the array, while an empty one writes an empty links
            // array.
            if (query.Links != null)
            {
                writer.WriteArrayStart("links");

                foreach (var link in query.Links)
                {
                    writer.WriteElementStart("link");
                    writer.Write("infoAreaId", link.Uid.InfoAreaId);
                    // The record id is sent as its string form, not as a number.
                    writer.Write("recordId", link.Uid.RecordId.ToString());
                    writer.Write("linkName", link.LinkName);
                    writer.WriteElementEnd();
                }

                writer.WriteArrayEnd();
            }

            // An invalid selection record id counts as no selection and is left out.
            if (!query.SelectionRecordId.IsInvalid)
            {
                writer.Write("selectionRecordId", query.SelectionRecordId.ToString());
            }

            // The statement is required: the statement Feed throws ArgumentNullException when it
            // is null.
            Feed(query.Statement, services, writer);

            if (@namespace != null)
            {
                writer.WriteElementEnd();
            }
        }

        /// <summary>
        /// Throws on null properties. Name, user and label go through WriteIfNotNull, while the
        /// boolean flags and the description are written unconditionally.
        /// </summary>
        public static void Feed(this QueryProperties properties, IChannelWriter writer)
        {
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            writer.WriteIfNotNull("name", properties.Name);
            writer.WriteIfNotNull("user", properties.User);
            writer.WriteIfNotNull("label", properties.Label);
            writer.Write("isPrivate", properties.Private);
            writer.WriteIfNotMin("lastWriteTime", properties.LastWriteTime);
            writer.WriteIfNotMin("creationTime", properties.CreationTime);
            writer.Write("isUsedByMailMerge", properties.UsedByMailMerge);
            // The sharedWith array is always present. It is empty when SharedToAll is set or
            // SharedWith is blank. Otherwise the semicolon-separated list is split with empty
            // parts dropped, so "A;;B;" yields A and B, while a part made only of spaces is kept.
            writer.WriteArrayStart("sharedWith");
            var sharedWithText = properties.SharedToAll || string.IsNullOrWhiteSpace(properties.SharedWith) ? string.Empty : properties.SharedWith;
            foreach (var sharedWith in sharedWithText.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                writer.Write(sharedWith);
            }
            writer.WriteArrayEnd();
            writer.Write("sharedToAll", properties.SharedToAll);
            writer.Write("isReadOnly", properties.IsReadOnly);
            writer.Write("description", properties.Description);
            writer.Write("isPrivateQuerySharedViaQ5", properties.IsPrivateQuerySharedViaQ5);

            // Uri is written as its string form, and only when it is set.
            if (properties.Uri != null)
            {
                writer.Write("uri", properties.Uri.ToString());
            }
        }

        /// <summary>
        /// Checks the statement and the writer before writing anything, then writes output fields,
        /// sort fields and the root inside one statement element.
        /// </summary>
        public static void Feed(this IQueryStatement statement, IServiceLocator services, IChannelWriter writer)
        {
            if (statement == null)
            {
                throw new ArgumentNullException("statement");
            }

            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            writer.WriteElementStart("statement");
            Feed(writer, statement.OutputFields);
            Feed(writer, statement.SortFields);

            // A missing root is written as an explicit null root key rather than left out.
            if (statement.Root == null)
            {
                writer.WriteNull("root");
            }
            else
            {
                Feed(services, writer, statement.Root);
            }

            writer.WriteElementEnd();
        }

        /// <summary>
        /// Writes nothing, not even an empty array, when there are no sort fields.
        /// </summary>
        private static void Feed(IChannelWriter writer, IResultSetSortFieldCollection<IQuerySortField> fields)
        {
            if (fields == null || fields.Count <= 0)
            {
                return;
            }

            writer.WriteArrayStart("sortFields");
            foreach (var sortField in fields)
            {
                writer.WriteElementStart("sortField");
                writer.Write("alias", sortField.Alias);
                writer.Write("fieldId", sortField.FieldId);
                writer.Write("sortOrder", sortField.SortOrder.ToString());
                // Flags are written as their integer value, and only when some flag is set.
                // Attributes are written only when the collection is non-null and non-empty, with
                // each pair becoming a key of the attributes element.
                if (sortField.Flags != SortFieldFlags.None)
                {
                    writer.Write("flags", (int)sortField.Flags);
                }
                if (sortField.Attributes != null && sortField.Attributes.Count > 0)
                {
                    writer.WriteElementStart("attributes");
                    foreach (var kvp in sortField.Attributes)
                    {
                        writer.Write(kvp.Key, kvp.Value);
                    }
                    writer.WriteElementEnd();
                }
                writer.WriteElementEnd();
            }

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Like the sort fields, writes nothing when there are no output fields.
        /// </summary>
        private static void Feed(IChannelWriter writer, IQueryOutputFieldCollection fields)
        {
            if (fields == null || fields.Count <= 0)
            {
                return;
            }

            writer.WriteArrayStart("outputFields");
            foreach (var field in fields)
            {
                writer.WriteElementStart("outputField");
                writer.Write("alias", field.Alias);
                writer.Write("fieldId", field.FieldId);
                // Attributes is read without a null check, so every output field needs a non-null
                // collection here.
                if (field.Attributes.Count > 0)
                {
                    writer.WriteElementStart("attributes");
                    foreach (var kvp in field.Attributes)
                    {
                        writer.Write(kvp.Key, kvp.Value);
                    }
                    writer.WriteElementEnd();
                }
                writer.WriteElementEnd();
            }

            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Recursively writes one query node and its subtree. The node without a parent is named
        /// root, and every other node is named queryNode.
        /// </summary>
        private static void Feed(IServiceLocator services, IChannelWriter writer, IQueryNode node)
        {
            writer.WriteElementStart(node.Parent == null ? "root" : "queryNode");
            writer.Write("alias", node.Alias);
            writer.Write("infoAreaId", node.InfoAreaId);
            // Inner is the link type that is left out. Any other type is written as its
            // upper-cased member name.
            if (node.LinkType != QueryLinkType.Inner)
            {
                writer.Write("linkType", QueryLinkTypeToString(node.LinkType));
            }
            if (node.MaxRows != 0)
            {
                writer.Write("maxRows", node.MaxRows);
            }
            // Automatic link ids are left out, and only an explicit link id is written.
            if (!LinkIds.IsAuto(node.LinkId))
            {
                writer.Write("linkId", node.LinkId);
            }
            // Both cursor flag sets are written as integers, and only when non-zero.
            if (node.CursorFlags != 0)
            {
                writer.Write("cursorFlags", (int)node.CursorFlags);
            }
            if (node.CursorFlags2 != 0)
            {
                writer.Write("cursorFlags2", (int)node.CursorFlags2);
            }
            if (node.Filter != null)
            {
                // The filter is resolved against this node's own info area, so each child node's
                // filter uses the schema of the child's info area.
                var infoArea = services.GetInfoAreaService(node.InfoAreaId);
                Feed(node.Filter, infoArea, writer);
            }
            // A null child collection omits the array, while an empty one writes an empty children
            // array.
            if (node.Children != null)
            {
                writer.WriteArrayStart("children");
                foreach (var child in node.Children)
                {
                    Feed(services, writer, child);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Wraps the filter tree of one query node in a filter element.
        /// </summary>
        private static void Feed(this IFilterNode filter, IInfoAreaService infoArea, IChannelWriter writer)
        {
            writer.WriteElementStart("filter");
            Feed(infoArea, writer, filter);
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Dispatches on the runtime node type. Leaves are written by FeedLeaf, operator nodes
        /// recurse into their children with the same info area, and any other type throws
        /// NotSupportedException.
        /// </summary>
        private static void Feed(IInfoAreaService infoArea, IChannelWriter writer, IFilterNode filter)
        {
            var leafNode = filter as FilterLeafNode;
            if (leafNode != null)
            {
                FeedLeaf(infoArea, writer, leafNode);
                return;
            }

            var operatorNode = filter as FilterOperatorNode;
            if (operatorNode != null)
            {
                writer.WriteElementStart("filterNode");
                writer.Write("nodeType", "FilterOperatorNode");
                // Operator nodes map through the BooleanOperator converter, giving AND, OR or an
                // empty string.
                writer.Write("operator", ToFilterOperator(operatorNode.Operator));
                if (operatorNode.Children != null)
                {
                    writer.WriteArrayStart("children");
                    foreach (var child in operatorNode.Children)
                    {
                        Feed(infoArea, writer, child);
                    }
                    writer.WriteArrayEnd();
                }
                writer.WriteElementEnd();
                return;
            }

            throw new NotSupportedException("Unsupported filter node type");
        }

        /// <summary>
        /// Writes a comparison leaf with its operator token and both sides, each side in its own
        /// lValue or rValue element.
        /// </summary>
        private static void FeedLeaf(IInfoAreaService infoArea, IChannelWriter writer, FilterLeafNode filter)
        {
            if (infoArea == null)
            {
                throw new ArgumentNullException("infoArea");
            }
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            writer.WriteElementStart("filterNode");
            writer.Write("nodeType", "FilterLeafNode");
            writer.Write("operator", ToFilterOperator(filter.Operator));
            FeedValue(infoArea, writer, "lValue", filter.LValue);
            FeedValue(infoArea, writer, "rValue", filter.RValue);
            writer.WriteElementEnd();
        }

        /// <summary>
        /// A null side becomes an explicit null. A field reference writes its function and
        /// arguments, and writes fieldId only when the schema resolves the id. A constant writes
        /// its value, and any other value type throws.
        /// </summary>
        private static void FeedValue(IInfoAreaService infoArea, IChannelWriter writer, string @namespace, IFilterValue value)
        {
            if (value == null)
            {
                writer.WriteNull(@namespace);
                return;
            }

            writer.WriteElementStart(@namespace);
            IFieldSchema field = null;
            var fieldId = value as FieldIdFilterValue;
            // A negative id skips the schema lookup, so fieldId is left out. For example, id -1
            // with a function set writes only the function and its arguments.
            if (fieldId != null && fieldId.FieldId >= 0)
            {
                field = infoArea.Schema[fieldId.FieldId];
            }
            if (field != null)
            {
                writer.Write("fieldId", field.FieldId);
            }
            if (fieldId != null)
            {
                if (fieldId.Function != FilterValueFunction.None)
                {
                    writer.Write("function", FilterValueFunctionToString(fieldId.Function));
                }
                if (fieldId.FunctionArguments != null)
                {
                    FeedFunctionArguments(writer, fieldId);
                }
            }
            else
            {
                var constant = value as ConstantFilterValue;
                if (constant != null)
                {
                    // The value is formatted with the invariant culture rather than the current
                    // one.
                    writer.WriteObject("value", constant.Value, CultureInfo.InvariantCulture);
                }
                else
                {
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Filter nodes of type '{0}' are not supported!", value.GetType().Name));
                }
            }
            writer.WriteElementEnd();
        }

        private static void FeedFunctionArguments(IChannelWriter writer, FieldIdFilterValue fieldIdValue)
        {
            // Arguments are sent as raw JSON rather than a quoted string. The function's Format is
            // then given the literal text {Field} as its field argument to build the expression
            // string.
            writer.WriteRaw("functionArguments", fieldIdValue.FunctionArguments.ToJson());
            var function = FilterValueFunctions.GetFunction(fieldIdValue.Function);
            var expression = function.Format(fieldIdValue, "{Field}");
            writer.Write("functionExpression", expression);
        }

        /// <summary>
        /// Upper-cases the enum member name using the current culture.
        /// </summary>
        private static string QueryLinkTypeToString(QueryLinkType linkType)
        {
            return linkType.ToString().ToUpper(CultureInfo.CurrentCulture);
        }

        private static string ToFilterOperator(BooleanOperator @operator)
        {
            switch (@operator)
            {
                case BooleanOperator.And:
                    return "AND";
                case BooleanOperator.Or:
                    return "OR";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps comparison operators to fixed tokens. Like and NotLike use the bracket pairs () and
        /// )(, and None or any unmapped value gives an empty string.
        /// </summary>
        private static string ToFilterOperator(ComparisonOperator @operator)
        {
            switch (@operator)
            {
                case ComparisonOperator.None:
                    return string.Empty;
                case ComparisonOperator.LessThan:
                    return "<";
                case ComparisonOperator.GreaterThan:
                    return ">";
                case ComparisonOperator.Equal:
                    return "=";
                case ComparisonOperator.LessThanOrEqual:
                    return "<=";
                case ComparisonOperator.GreaterThanOrEqual:
                    return ">=";
                case ComparisonOperator.NotEqual:
                    return "<>";
                case ComparisonOperator.Like:
                    return "()";
                case ComparisonOperator.NotLike:
                    return ")(";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same upper-casing as link types: the function's member name in current-culture
        /// upper case.
        /// </summary>
        private static string FilterValueFunctionToString(FilterValueFunction function)
        {
            return function.ToString().ToUpper(CultureInfo.CurrentCulture);
        }
    }
}
