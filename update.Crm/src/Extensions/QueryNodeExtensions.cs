using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Extensions
{
    /// <summary>
    ///     Extension methods for <see cref="IQueryNode" />s and <see cref="IQueryStatement" />s.
    /// </summary>
    public static class QueryNodeExtensions
    {
        /// <summary>
        ///     The known maximum key length.
        /// </summary>
        private const int CompanyKeyLength = 8;

        /// <summary>
        ///     Execute a predicate for all nodes in a whole query and collect the matching nodes.
        /// </summary>
        /// <param name="node">
        ///     The query node.
        /// </param>
        /// <returns>
        ///     A <see cref="IEnumerable{T}">sequence</see> of <see cref="IQueryNode">query nodes</see>.
        /// </returns>
        public static IEnumerable<IQueryNode> AllNodes(this IQueryNode node)
        {
            // A null node yields an empty sequence rather than throwing, so callers can pass an
            // unset root.
            if (node == null)
                yield break;

            // Pre-order: each node is yielded before its children, so the root always comes first.
            yield return node;
            // A node with a null child collection is treated as a leaf.
            if (node.Children == null)
                yield break;

            foreach (IQueryNode child in node.Children)
            {
                // Recursion nests one iterator per tree level, so cost grows with depth; very deep
                // trees are walked through a chain of iterators.
                foreach (IQueryNode grandChild in AllNodes(child))
                    yield return grandChild;
            }
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode.Alias">alias</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="alias">
        ///     The alias of the surrounding <see cref="IQueryNode" />.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode As(this IQueryNode node, string alias)
        {
            node.Alias = alias;
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode.MaxRows">max rows</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="maxRows">
        ///     The maximum number of retrieved results per query. Use zero or negative a value to retrieve all
        ///     results.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode LimitTo(this IQueryNode node, int maxRows)
        {
            node.MaxRows = maxRows;
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode.LinkId">link id</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="linkId">
        ///     The link id to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode UsingLinkId(this IQueryNode node, int linkId)
        {
            node.LinkId = linkId;
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode.CursorFlags">flags</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="flags">
        ///     The <see cref="InfoAreaCursorFlags" />.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode UsingFlags(this IQueryNode node, InfoAreaCursorFlags flags)
        {
            node.CursorFlags = flags;
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode.CursorFlags2">flags</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="flags">
        ///     The <see cref="InfoAreaCursorFlags2" />.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode UsingFlags2(this IQueryNode node, InfoAreaCursorFlags2 flags)
        {
            node.CursorFlags2 = flags;
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode.MaxRows">max rows</see> of a <see cref="IQueryNode" /> to
        ///     skip when initially reading.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="skipRows">
        ///     The number of rows on the initial read to skip.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode SkipInitial(this IQueryNode node, int skipRows)
        {
            // This writes MaxRows, the same property LimitTo sets, so a later LimitTo overwrites
            // the skip count and vice versa.
            node.MaxRows = skipRows;
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQueryField">output field</see> to a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="field">
        ///     The <see cref="IQueryField">output field</see> to add.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode Select(this IQueryNode node, IQueryField field)
        {
            // Output fields live on the statement, not the node, so a node that is not yet
            // attached cannot take a field and this throws.
            AssertStatement(node).OutputFields.Add(field);
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQueryField">output field</see> to a <see cref="IQueryNode">query node</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The infos of the fields to add.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode Select(this IQueryNode node, params int[] fieldIds)
        {
            // The node's alias ties each field to this node; changing the alias later without
            // ChangeAlias leaves the fields pointing at the old one.
            AssertStatement(node).Select(node.Alias, fieldIds);
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQueryField">output field</see> to a <see cref="IQueryNode">query node</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The infos of the fields to add.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode Select(this IQueryNode node, IEnumerable<int> fieldIds)
        {
            AssertStatement(node).Select(node.Alias, fieldIds);
            return node;
        }
        /// <summary>
        /// Selects by field name, tagged with this node's alias; requires the node to be attached
        /// to a statement.
        /// </summary>
        public static IQueryNode Select(this IQueryNode node, params string[] fieldNames)
        {
            AssertStatement(node).Select(node.Alias, fieldNames);
            return node;
        }

        /// <summary>
        /// Selects the fields of a link schema under this node's alias; requires the node to be
        /// attached to a statement.
        /// </summary>
        public static IQueryNode Select(this IQueryNode node, ILinkSchema link)
        {
            AssertStatement(node).Select(node.Alias,link);
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode" />'s <see cref="IFilterNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filter">
        ///     The filter expression to apply.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode Where(this IQueryNode node, string filter)
        {
            // Replaces any existing filter rather than combining with it; use AndWhere or OrWhere
            // to extend one.
            node.Filter = Filter.Parse(filter);
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode" />'s <see cref="IFilterNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filter">
        ///     The filter expression to apply.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode Where(this IQueryNode node, IFilterNode filter)
        {
            node.Filter = filter;
            return node;
        }

        /// <summary>
        ///     Set the <see cref="IQueryNode" />'s <see cref="IQueryNode.Filter">filter</see>.
        /// </summary>
        /// <typeparam name="T">
        ///     Type of the underlying <see cref="BusinessObjectBase">business object</see>. Must be <see cref="BusinessObjectBase" />.
        /// </typeparam>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="predicate">
        ///     An <see cref="System.Linq.Expressions.Expression{T}">expression tree</see> that represents a predicate.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode Where<T>(this IQueryNode node, System.Linq.Expressions.Expression<Func<T, bool>> predicate)
            where T : BusinessObjectBase
        {
            // Builds the filter from the expression tree and replaces any existing filter.
            node.Filter = Filter.Create(predicate);
            return node;
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean AND operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filter">
        ///     An <see cref="IFilterNode">operand</see> to use.
        /// </param>
        public static void AndWhere(this IQueryNode node, [CanBeNull] IFilterNode filter)
        {
            // A null operand leaves the existing filter untouched instead of combining with null.
            if (filter == null)
                return;

            // The current filter is the left operand, so repeated calls nest as ((f1 AND f2) AND
            // f3).
            node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, filter);
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean AND operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filters">
        ///     The <see cref="IFilterNode">operands</see> to use.
        /// </param>
        public static void AndWhere(this IQueryNode node, params IFilterNode[] filters)
        {
            // An empty params array is a no-op; otherwise the operands are ANDed together first,
            // then ANDed onto the current filter as one group.
            if (filters == null || filters.Length == 0)
                return;

            node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, Filter.Combine(BooleanOperator.And, filters));
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean AND operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filters">
        ///     The <see cref="IFilterNode">operands</see> to use.
        /// </param>
        public static void AndWhere(this IQueryNode node, [CanBeNull] IEnumerable<IFilterNode> filters)
        {
            // Unlike the array and collection overloads, an empty sequence is not caught here and
            // goes on to Filter.Combine.
            if (filters == null)
                return;

            node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, Filter.Combine(BooleanOperator.And, filters));
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean AND operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filters">
        ///     The <see cref="IFilterNode">operands</see> to use.
        /// </param>
        public static void AndWhere(this IQueryNode node, [CanBeNull] ICollection<IFilterNode> filters)
        {
            if (filters == null || filters.Count <= 0)
                return;

            // The cast selects the IEnumerable overload of Combine, so this call does not recurse
            // into itself.
            node.Filter = Filter.Combine(BooleanOperator.And, node.Filter, Filter.Combine(BooleanOperator.And, (IEnumerable<IFilterNode>)filters));
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean OR operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filter">
        ///     An <see cref="IFilterNode">operand</see> to use.
        /// </param>
        public static void OrWhere(this IQueryNode node, [CanBeNull] IFilterNode filter)
        {
            if (filter == null)
                return;

            // The existing filter becomes the left OR operand, so any earlier AND terms stay
            // grouped: (A AND B) OR C.
            node.Filter = Filter.Combine(BooleanOperator.Or, node.Filter, filter);
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean OR operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filters">
        ///     The <see cref="IFilterNode">operands</see> to use.
        /// </param>
        public static void OrWhere(this IQueryNode node, params IFilterNode[] filters)
        {
            if (filters == null || filters.Length == 0)
                return;

            // The new operands are ORed together as one group and then ORed onto the current
            // filter.
            node.Filter = Filter.Combine(BooleanOperator.Or, node.Filter, Filter.Combine(BooleanOperator.Or, filters));
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean OR operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filters">
        ///     The <see cref="IFilterNode">operands</see> to use.
        /// </param>
        public static void OrWhere(this IQueryNode node, [CanBeNull] IEnumerable<IFilterNode> filters)
        {
            if (filters == null)
                return;

            // An empty sequence is not caught here and goes on to Filter.Combine.
            node.Filter = Filter.Combine(BooleanOperator.Or, node.Filter, Filter.Combine(BooleanOperator.Or, filters));
        }

        /// <summary>
        ///     Adds an <see cref="IFilterNode">Boolean OR operator</see> to the
        ///     <see cref="IQueryNode.Filter">filter</see> of a <see cref="IQueryNode" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="filters">
        ///     The <see cref="IFilterNode">operands</see> to use.
        /// </param>
        public static void OrWhere(this IQueryNode node, [CanBeNull] ICollection<IFilterNode> filters)
        {
            if (filters == null || filters.Count <= 0)
                return;

            // The cast selects the IEnumerable overload of Combine, so this call does not recurse
            // into itself.
            node.Filter = Filter.Combine(BooleanOperator.Or, node.Filter, Filter.Combine(BooleanOperator.Or, (IEnumerable<IFilterNode>)filters));
        }

        /// <summary>
        ///     Join with an <code>inner link</code>, i.e. add an "inlink" <see cref="IQueryNode">query node</see> with
        ///     <see cref="IQueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.InnerLink" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="infoAreaId">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode With(this IQueryNode node, string infoAreaId)
        {
            // Returns the new child node, not the receiver, so later chained calls act on the
            // joined node.
            return Join(node, QueryLinkType.InnerLink, infoAreaId);
        }

        /// <summary>
        ///     Join with an <code>inner link</code>, i.e. add an "inlink" <see cref="IQueryNode">query node</see> with
        ///     <see cref="IQueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.InnerLink" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="anotherNode">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode With(this IQueryNode node, IQueryNode anotherNode)
        {
            return node.Join(QueryLinkType.InnerLink, anotherNode);
        }

        /// <summary>
        ///     Join via <code>extension</code>, i.e. add an "extension" <see cref="IQueryNode">query node</see> with
        ///     <see cref="IQueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.Extension" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="infoAreaId">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Plus(this IQueryNode node, string infoAreaId)
        {
            return Join(node, QueryLinkType.Extension, infoAreaId);
        }

        /// <summary>
        ///     Join via <code>extension</code>, i.e. add an "extension" <see cref="IQueryNode">query node</see> with
        ///     <see cref="IQueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.Extension" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="anotherNode">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Plus(this IQueryNode node, IQueryNode anotherNode)
        {
            return node.Join(QueryLinkType.Extension, anotherNode);
        }

        /// <summary>
        ///     Join without a link, i.e. add an "verlink" <see cref="IQueryNode">query node</see> with
        ///     <see cref="IQueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.LeftOuterLink" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="infoAreaId">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Without(this IQueryNode node, string infoAreaId)
        {
            return Join(node, QueryLinkType.LeftOuterLink, infoAreaId);
        }

        /// <summary>
        ///     Join without a link, i.e. add an "verlink" <see cref="IQueryNode">query node</see> with
        ///     <see cref="IQueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.LeftOuterLink" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="anotherNode">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Without(this IQueryNode node, IQueryNode anotherNode)
        {
            return node.Join(QueryLinkType.LeftOuterLink, anotherNode);
        }

        /// <summary>
        ///     Join with a predefined link, i.e. add an "verlink2" <see cref="IQueryNode">query node</see> with
        ///     <see cref="QueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.MultipleLeftOuterLinks" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="infoAreaId">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Having(this IQueryNode node, string infoAreaId)
        {
            return Join(node, QueryLinkType.MultipleLeftOuterLinks, infoAreaId);
        }

        /// <summary>
        ///     Join with a predefined link, i.e. add an "verlink2" <see cref="IQueryNode">query node</see> with
        ///     <see cref="QueryNode.LinkType">link type</see> equal
        ///     to <see cref="QueryLinkType.MultipleLeftOuterLinks" />.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="anotherNode">
        ///     The resource id of the info area to join.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Having(this IQueryNode node, IQueryNode anotherNode)
        {
            return node.Join(QueryLinkType.MultipleLeftOuterLinks, anotherNode);
        }

        /// <summary>
        ///     Create an empty <see cref="QueryNode" /> and
        ///     <see cref="IQueryNode.Join(QueryLinkType,IQueryNode)">join</see> it
        ///     with an existing <see cref="IQueryNode">query node</see>, using a specific <see cref="QueryLinkType">link type</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to work on.
        /// </param>
        /// <param name="infoAreaId">
        ///     The resource id of the info area to join.
        /// </param>
        /// <param name="linkType">
        ///     The <see cref="QueryLinkType">link type</see> to use.
        /// </param>
        /// <returns>
        ///     The newly created <see cref="IQueryNode">query node</see>.
        /// </returns>
        public static IQueryNode Join(this IQueryNode node, QueryLinkType linkType, string infoAreaId)
        {
            // The alias defaults to the info area id, so joining the same info area twice into one
            // statement gives two nodes with the same alias; use As to tell them apart.
            var atNode = new QueryNode
            {
                InfoAreaId = infoAreaId,
                Alias = infoAreaId,
                LinkType = linkType
            };
            // The link type is set on the node and also passed to Join.
            return node.Join(linkType, atNode);
        }

        /// <summary>
        ///     Iterate through all nodes of a query, applying a match function. Add a node which returns <c>true</c> when used
        ///     as an argument for the match function to
        ///     the <see cref="IList{T}">list of matched nodes</see> provided.
        /// </summary>
        /// <param name="node">
        ///     The root query node to examine.
        /// </param>
        /// <param name="matches">
        ///     A <see cref="IList{T}">list of matched nodes</see>.
        /// </param>
        /// <param name="matchFunction">
        ///     The <see cref="Func{T,TResult}">match function</see> which is tested with every
        ///     <see cref="QueryNode" />.
        /// </param>
        public static void Match(this IQueryNode node, IList<IQueryNode> matches, Func<IQueryNode, bool> matchFunction)
        {
            // Visits the nodes in AllNodes pre-order, so matches are appended parent before child;
            // the list is added to, never cleared.
            foreach (IQueryNode currentNode in AllNodes(node))
            {
                if (matchFunction(currentNode))
                    matches.Add(currentNode);
            }
        }

        /// <summary>
        ///     Locate a node in a <b>query statement</b> based on its <see cref="IQueryNode.Alias">alias</see>.
        /// </summary>
        /// <param name="node">
        ///     The root node of the <see cref="IQueryStatement">query statement</see>.
        /// </param>
        /// <param name="alias">
        ///     An <see cref="IQueryNode.Alias">alias</see> identifying a <see cref="IQueryNode">node</see> within a query.
        /// </param>
        /// <returns>
        ///     The <see cref="IQueryNode">query node</see> having the specified <see cref="IQueryNode.Alias">alias</see>.
        /// </returns>
        /// <exception cref="ArgumentException">
        ///     No node matching the specified alias could be found.
        /// </exception>
        [NotNull]
        public static IQueryNode At(this IQueryNode node, string alias)
        {
            // Turns the null result of TryAt into an exception, so callers get a non-null node or
            // a throw.
            node = node.TryAt(alias);
            if (node == null) throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Invalid query node alias '{0}'.", alias));
            return node;
        }

        /// <summary>
        ///     Locate a node in a <b>query statement</b> based on its <see cref="IQueryNode.Alias">alias</see>.
        /// </summary>
        /// <param name="node">
        ///     The root node of the <see cref="IQueryStatement">query statement</see>.
        /// </param>
        /// <param name="alias">
        ///     An <see cref="IQueryNode.Alias">alias</see> identifying a <see cref="IQueryNode">node</see> within a query.
        /// </param>
        /// <returns>
        ///     The <see cref="IQueryNode">query node</see> having the specified <see cref="IQueryNode.Alias">alias</see>,
        ///     or <c>null</c> if no node matching the specified alias could be found.
        /// </returns>
        [CanBeNull]
        public static IQueryNode TryAt(this IQueryNode node, string alias)
        {
            // The lookup covers the whole statement, not just this node's subtree, and needs an
            // attached node: Statement must not be null.
            return node.Statement.At(alias);
        }

        /// <summary>
        ///     Retrieve the root node of the <b>query</b> defined by this instance.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode">query node</see>.
        /// </param>
        /// <returns>
        ///     The <see cref="IQueryStatement">query statement's</see> root <see cref="IQueryNode">query node</see> value.
        /// </returns>
        public static IQueryNode AtRoot(this IQueryNode node)
        {
            // Returns the root of the statement, which may be a node above this one; needs an
            // attached node.
            return node.Statement.Root;
        }

        /// <summary>
        ///     Detach a <see cref="IQueryNode">query node</see> from its <see cref="QueryNode.Statement">query statement</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" /> to detach from the <see cref="IQueryStatement">query statement</see>.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        /// <remarks>
        ///     Removing links to <see cref="IResultSetField">ResultSetFields</see> sort fields and output fields, of the
        ///     <see cref="QueryStatement" />. The <see cref="IQueryStatement.Root" /> property of the
        ///     <see cref="IQueryStatement">query statement</see> will be set to <c>null</c>.
        /// </remarks>
        public static IQueryNode Remove(this IQueryNode node)
        {
            // A null node returns null and an already detached node comes back unchanged.
            if (node == null)
                return null;
            IQueryStatement statement = node.Statement;
            if (statement == null)
                return node;

            // this needs to .ToList, because otherwise it rekts
            foreach (IQueryField fieldInfo in node.OutputFields().ToList())
            {
                // The matching fields are copied with ToList before the loop, because removing
                // from the statement's collection while enumerating it would break the
                // enumeration.
                statement.OutputFields.Remove(fieldInfo);
            }

            // this needs to .ToList, because otherwise it rekts
            foreach (IQuerySortField fieldInfo in node.SortFields().ToList())
            {
                // The sort fields are copied first for the same reason.
                statement.SortFields.Remove(fieldInfo);
            }

            // Only this node is unhooked; its children keep their Parent and Statement links.
            IQueryNode parent = node.Parent;
            if (parent != null)
                parent.Children.Remove(node);

            // Detaching the root leaves the statement with no root.
            if (ReferenceEquals(node, statement.Root))
                statement.Root = null;

            // Cleared last, because the field lookups above go through node.Statement and
            // node.Alias.
            node.Parent = null;
            node.Statement = null;
            return node;
        }

        /// <summary>
        ///     Renames a <see cref="QueryNode" />'s <see cref="IQueryNode.Alias">alias</see>.
        /// </summary>
        /// <param name="statement">
        ///     The <see cref="IQueryStatement">query statement</see> that contains the <see cref="IQueryNode">query node</see> to
        ///     rename.
        /// </param>
        /// <param name="oldAlias">
        ///     The alias to search for.
        /// </param>
        /// <param name="newAlias">
        ///     The new alias to set.
        /// </param>
        /// <returns>
        ///     The same <paramref name="statement" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryStatement ChangeAlias(this IQueryStatement statement, string oldAlias, string newAlias)
        {
            if (statement == null)
                return null;
            // An unknown alias returns the statement unchanged instead of throwing.
            IQueryNode node = statement.TryAt(oldAlias);
            if (node == null)
                return statement;

            // Output and sort fields store the alias as text, so they are renamed by ordinal match
            // to stay tied to the node.
            node.Alias = newAlias;
            if (statement.OutputFields != null)
            {
                foreach (IQueryField fieldInfo in statement.OutputFields)
                {
                    if (String.CompareOrdinal(fieldInfo.Alias, oldAlias) == 0)
                        fieldInfo.Alias = newAlias;
                }
            }
            if (statement.SortFields != null)
            {
                foreach (IQuerySortField sortInfo in statement.SortFields)
                {
                    if (String.CompareOrdinal(sortInfo.Alias, oldAlias) == 0)
                        sortInfo.Alias = newAlias;
                }
            }
            return statement;
        }

        /// <summary>
        ///     Retrieve a collection of <see cref="IQueryField">output fields</see> associated with the
        ///     <see cref="IQueryStatement">query statement</see> of this instance. Only return fields matching the
        ///     <see cref="IQueryNode.Alias">alias</see> of this instance.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode">query node</see>.
        /// </param>
        /// <returns>
        ///     A <see cref="IEnumerable{T}">collection</see> of <see cref="IQueryField">output fields</see>.
        /// </returns>
        [NotNull]
        public static IEnumerable<IQueryField> OutputFields(this IQueryNode node)
        {
            // A detached node has no fields and gets an empty sequence.
            if (node.Statement == null)
                yield break;

            foreach (IQueryField fieldInfo in node.Statement.OutputFields)
            {
                // Matched by alias only, so two nodes sharing an alias each see the other's
                // fields.
                if (fieldInfo.Alias == node.Alias)
                    yield return fieldInfo;
            }
        }

        /// <summary>
        ///     Retrieve a collection of <see cref="IQuerySortField">sort fields</see> associated with the
        ///     <see cref="IQueryStatement">query statement</see> of this instance. Only return fields matching the
        ///     <see cref="IQueryNode.Alias">alias</see> of this instance.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode">query node</see>.
        /// </param>
        /// <returns>
        ///     A <see cref="IEnumerable{T}">collection</see> of <see cref="IQuerySortField">sort fields</see>.
        /// </returns>
        [NotNull]
        public static IEnumerable<IQuerySortField> SortFields(this IQueryNode node)
        {
            if (node.Statement == null)
                yield break;

            foreach (IQuerySortField sortInfo in node.Statement.SortFields)
            {
                if (sortInfo.Alias == node.Alias)
                    yield return sortInfo;
            }
        }

        /// <summary>
        /// Sets how virtual info areas are read and returns the node for chaining.
        /// </summary>
        public static IQueryNode ReadInfoAreasAs(this IQueryNode node, VirtualInfoAreaReadMode virtualInfoAreaReadMode)
        {
            node.VirtualInfoAreaReadMode = virtualInfoAreaReadMode;
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a <see cref="IQuerySortField.FieldId">field ids</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The <see cref="IQuerySortField.FieldId">field ids</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode OrderBy(this IQueryNode node, params int[] fieldIds)
        {
            // A null params array fails the cast and leaves the sort order unchanged; an empty
            // array clears it through the IEnumerable overload.
            var enumerable = fieldIds as IEnumerable<int>;
            if (enumerable != null)
                node.OrderBy(enumerable);

            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a <see cref="IQuerySortField.FieldId">field id</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldId">
        ///     The <see cref="IQuerySortField.FieldId">field id</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode OrderBy(this IQueryNode node, int fieldId)
        {
            // Appends an ascending sort field; unlike the collection overloads, it does not clear
            // existing sort fields.
            AssertStatement(node).OrderBy(node.Alias, fieldId, SortOrder.A);
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a <see cref="IQuerySortField.FieldId">field id</see> and a <see cref="SortOrder">sort
        ///     order</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldId">
        ///     The <see cref="IQuerySortField.FieldId">field id</see> to use.
        /// </param>
        /// <param name="sortOrder">
        ///     The <see cref="SortOrder">sort order</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode OrderBy(this IQueryNode node, int fieldId, SortOrder sortOrder)
        {
            AssertStatement(node).OrderBy(node.Alias, fieldId, sortOrder);
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a collection of <see cref="IQuerySortField.FieldId">field ids</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The <see cref="IQuerySortField.FieldId">field ids</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode OrderBy(this IQueryNode node, IEnumerable<int> fieldIds)
        {
            // A null list keeps the current sort order; an empty list clears it.
            if (fieldIds == null)
                return node;

            IQueryStatement statement = AssertStatement(node);
            // Clears every sort field of the statement, not only this node's, before adding the
            // new ones.
            if (statement.SortFields != null)
                statement.SortFields.Clear();

            foreach (int fieldId in fieldIds)
            {
                statement.ThenBy(node.Alias, fieldId);
            }
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a collection of <see cref="IQuerySortField.FieldId">field ids</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="sortFields">
        ///     The <see cref="IQuerySortField">sort fields</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode OrderBy(this IQueryNode node, IEnumerable<IQuerySortField> sortFields)
        {
            // A null sequence keeps the existing sort; an empty one clears all sort fields in the
            // statement.
            if (sortFields == null)
                return node;

            IQueryStatement statement = AssertStatement(node);
            if (statement.SortFields != null)
                statement.SortFields.Clear();

            foreach (IQuerySortField sortField in sortFields)
            {
                // The given fields are added as they are, keeping their own aliases rather than
                // this node's.
                statement.ThenBy(sortField);
            }
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a collection of <see cref="IQuerySortField.FieldId">field ids</see>, and a
        ///     <see cref="SortOrder.D">descending</see> <see cref="SortOrder">sort order</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The <see cref="IQuerySortField.FieldId">field ids</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode OrderDescendingBy(this IQueryNode node, params int[] fieldIds)
        {
            if (fieldIds == null)
                return node;

            // Appends to the existing sort fields without clearing, unlike OrderBy.
            IQuerySortFieldCollection statement = AssertStatement(node).SortFields;
            foreach (int fieldId in fieldIds)
            {
                statement.ThenDescendingBy(node.Alias, fieldId);
            }
            return node;
        }
        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a collection of <see cref="IQuerySortField.FieldId">field ids</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The <see cref="IQuerySortField.FieldId">field ids</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode ThenBy(this IQueryNode node, params int[] fieldIds)
        {
            // Appends ascending sort fields without clearing existing ones; a null params array
            // does nothing.
            var enumerable = fieldIds as IEnumerable<int>;
            if (enumerable != null)
                node.ThenBy(enumerable);

            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a <see cref="IQuerySortField.FieldId">field id</see> and a <see cref="SortOrder">sort
        ///     order</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldId">
        ///     The <see cref="IQuerySortField.FieldId">field id</see> to use.
        /// </param>
        /// <param name="sortOrder">
        ///     The <see cref="SortOrder">sort order</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode ThenBy(this IQueryNode node, int fieldId, SortOrder sortOrder)
        {
            AssertStatement(node).ThenBy(node.Alias, fieldId, sortOrder);
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a collection of <see cref="IQuerySortField.FieldId">field ids</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The <see cref="IQuerySortField.FieldId">field ids</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode ThenBy(this IQueryNode node, IEnumerable<int> fieldIds)
        {
            if (fieldIds == null)
                return node;

            IQueryStatement statement = AssertStatement(node);
            foreach (int fieldId in fieldIds)
            {
                statement.ThenBy(node.Alias, fieldId);
            }
            return node;
        }

        /// <summary>
        ///     Add an <see cref="IQuerySortField">output field</see> to a <see cref="IQueryNode">query node</see>,
        ///     specifying a collection of <see cref="IQuerySortField.FieldId">field ids</see>, and a
        ///     <see cref="SortOrder.D">descending</see> <see cref="SortOrder">sort order</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode" />.
        /// </param>
        /// <param name="fieldIds">
        ///     The <see cref="IQuerySortField.FieldId">field ids</see> to use.
        /// </param>
        /// <returns>
        ///     The same <paramref name="node" /> <em>for method chaining</em>.
        /// </returns>
        public static IQueryNode ThenDescendingBy(this IQueryNode node, IEnumerable<int> fieldIds)
        {
            if (fieldIds == null)
                return node;

            IQueryStatement statement = AssertStatement(node);
            foreach (int fieldId in fieldIds)
            {
                // Appended after the existing sort fields, each in descending order.
                statement.ThenBy(node.Alias, fieldId, SortOrder.D);
            }
            return node;
        }

        /// <summary>
        /// The guard used by every method that needs an attached node.
        /// </summary>
        [NotNull]
        private static IQueryStatement AssertStatement(this IQueryNode node)
        {
            if (node.Statement == null)
                throw new InvalidOperationException("This operation is not allowed as long as the QueryNode is not part of a QueryStatement.");
            return node.Statement;
        }

        /// <summary>
        /// Merges the filter of another query into this node: either combined directly or joined as
        /// a child subtree.
        /// </summary>
        public static void ApplyFilter(this IQueryNode applyToNode, IQueryNode filterNode)
        {
            if (filterNode == null)
                return;

            // Simple query?
            if (filterNode.Count == 1 && filterNode.InfoAreaId == applyToNode.InfoAreaId)
            {
                if (filterNode.Filter != null)
                {
                    // apply to right node
                    applyToNode.Filter = Filter.Combine(BooleanOperator.And, applyToNode.Filter, filterNode.Filter);
                }
                // A one-node query on the same info area is merged by ANDing its filter;
                // filterNode itself is never attached.
                return; // local nodes cannot be added to the this node, as they are not children of this node!
            }

            // detach from parent
            foreach (IQueryNode child in filterNode.AllNodes())
            {
                // Every node in the filter subtree loses its statement and alias and is limited to
                // one row before the join, so it does not carry over its old statement's fields or
                // aliases.
                child.Statement = null;
                child.Alias = null;
                child.MaxRows = 1;
            }
            // filterNode itself is moved into this query, not copied, so the caller's query no
            // longer owns it.
            applyToNode.Join(QueryLinkType.MultipleLeftOuterLinks, filterNode);
        }

        /// <summary>
        ///     Try to set a "company key" <see cref="PropertyValue">property</see> of a <see cref="IQueryNode">query node</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode">query node</see>.
        /// </param>
        /// <param name="schema">
        ///     The <see cref="IInfoAreaSchema">schema</see> that describes the <see cref="IInfoAreaSchema">info areas</see>
        ///     involved in the query.
        /// </param>
        /// <param name="enable">
        ///     <c>True</c> to try enabling the company key.
        /// </param>
        /// <returns>
        ///     <c>True</c> if the company key could be set or has been disabled. <c>False</c> if the key would not be valid for this
        ///     query.
        /// </returns>
        public static bool TryEnableCompanyKey(this IQueryNode node, IInfoAreaSchema schema, bool enable = true)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            if (node == null)
                throw new ArgumentNullException("node");

            // Returns false only when the schema cannot be company related; every other path
            // returns true, including when no key was set.
            if (!schema.CanBeCompanyRelated())
            {
                return false;
            }

            bool setKey = false;
            if (enable)
            {
                ILinkSchema kpLink = schema.GetLinkedInfoArea("KP", false);
                // The key is set only if the "KP" link exists and has at least four link fields;
                // otherwise any existing key is cleared.
                if (kpLink != null && kpLink.LinkFields.Length >= 4)
                {
                    node.Key = new QueryKeyFilter
                    {
                        KeyId = kpLink.SourceKeyId,
                        KeyLength = CompanyKeyLength
                    };
                    setKey = true;
                }
            }
            if (!setKey)
            {
                node.Key = null;
            }

            return true;
        }

        /// <summary>
        ///     Check whether a "company key" <see cref="PropertyValue">property</see> of a
        ///     <see cref="IQueryNode">query node</see> has been set.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode">query node</see>.
        /// </param>
        /// <param name="schema">
        ///     The <see cref="IInfoAreaSchema">schema</see> that describes the <see cref="IInfoAreaSchema">info areas</see>
        ///     involved in the query.
        /// </param>
        /// <returns>
        ///     <c>True</c> if the company key has been assigned.
        /// </returns>
        public static bool IsCompanyKeyEnabled(this IQueryNode node, IInfoAreaSchema schema)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            if (node == null)
                throw new ArgumentNullException("node");

            QueryKeyFilter key = node.Key;
            if (key == null)
                return false;

            if (!schema.CanBeCompanyRelated())
                return false;

            ILinkSchema kpLink = schema.GetLinkedInfoArea("KP", false);
            if (kpLink == null)
                return false;

            // Enabled only when the key matches the "KP" link's source key and the fixed length
            // CompanyKeyLength (8) that TryEnableCompanyKey sets.
            return key.KeyId == kpLink.SourceKeyId && key.KeyLength == CompanyKeyLength;
        }

        /// <summary>
        /// Joins a clone of nodeToJoin and gives it copies of that node's output field ids and sort
        /// fields.
        /// </summary>
        public static IQueryNode JoinCloneWithFields(this IQueryNode node, QueryLinkType queryLinkType, IQueryNode nodeToJoin)
        {
            // The fields are read by nodeToJoin's alias before cloning; the output ids and the
            // cloned sort fields are both fixed now.
            int[] outputFieldIds = nodeToJoin.OutputFields().Select(f => f.FieldId).ToArray();
            IEnumerable<IQuerySortField> sortFields = nodeToJoin.SortFields().Select(f => (IQuerySortField) ((ICloneable) f).Clone()).ToList();
            IQueryNode copiedNode = (IQueryNode) ((ICloneable) nodeToJoin).Clone();

            IQueryNode joinedNode = node.Join(queryLinkType, copiedNode);
            // If the join leaves the clone detached, it is returned without fields, because Select
            // and OrderBy need a statement.
            if (joinedNode.Statement == null)
                return joinedNode;

            joinedNode.Select(outputFieldIds);
            // OrderBy clears every sort field of the statement first, so sorting the receiver
            // already had is replaced.
            joinedNode.OrderBy(sortFields);
            return joinedNode;
        }

        /// <summary>
        ///     Convert a <see cref="IQueryNode">query command</see> to a <see cref="IFindCommand">find command</see>.
        /// </summary>
        /// <param name="node">
        ///     The <see cref="IQueryNode">query node</see> to convert.
        /// </param>
        /// <param name="services">
        ///     The service locator used to create the find command.
        /// </param>
        /// <param name="includeChildNodes">
        ///     <c>True</c> to convert the whole query including its child nodes.
        /// </param>
        /// <returns>
        ///     A new instance of a <see cref="IFindCommand">find command</see>.
        /// </returns>
        public static IFindCommand ToFindCommand(this IQueryNode node, IServiceLocator services, bool includeChildNodes = false)
        {
            IFindCommand command = services.FromInfoArea(node.InfoAreaId);
            if (includeChildNodes)
            {
                // With child nodes, the whole subtree becomes a statement and is set as the query;
                // the fields, sort and filter set below are not applied.
                command.SetQuery(new QueryCommand(node.ToStatement()));
            }
            else
            {
                // Only this node's own output fields, sort fields and filter are carried over; the
                // filter is cloned so later edits to either side stay apart.
                command.Select(node.OutputFields().Select(f => f.FieldId)).OrderBy((IEnumerable<ISortField>)node.SortFields());
                if (node.Filter != null)
                    command.Filter = (IFilterNode)((ICloneable)node.Filter).Clone();
            }
            return command;
        }
    }
}
