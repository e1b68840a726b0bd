using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;

namespace update.Crm.Data
{
    /// <summary>
    /// A node in a query graph. It reads one info area, joins its children and holds the alias that
    /// filters, output fields and sort fields use to address it.
    /// </summary>
    public sealed class QueryNode : IQueryNode, ICloneable
    {
        string _alias;
        bool _visible = true;

        public QueryNode()
        {
            VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.LoadRecord;
            // -1 marks "no explicit link id". The documented values are 1-based.
            LinkId = -1;
        }

        #region Public Properties

        /// <summary>Gets or sets the hierarchical node parent node in the query graph, or null. All parent-child links in the query graph must be <see cref="QueryLinkType.Regular">regular</see> links.</summary>
        /// <value>The parent node.</value>
        public IQueryNode Parent { get; set; }

        /// <summary>Gets or sets the type of the database link that connects this query node to its parent node.</summary>
        /// <value>The type of the database link that connects this query node to its parent node.</value>
        public QueryLinkType LinkType { get; set; }

        /// <summary>Gets or sets the id of the info area that this query node reads.</summary>
        /// <value>The id of the info area that this query node reads.</value>
        public string InfoAreaId { get; set; }

        /// <summary>
        /// Gets or sets an alias that is used in query filters, output fields and sort fields to address the info area.
        /// </summary>
        /// <remarks>
        /// If the alias is not set in a node that is part of a statement (in other words: after the node has been added as child node to another node), an alias derived from the <see cref="InfoAreaId">info area id</see> is used.<br/>
        /// Changing the alias of a node after it has been added to a statement affects all fields of the output field collection and the sort field collection that use the previous alias.<br/>
        /// </remarks>
        /// <exception cref="ArgumentNullException">Once a query node is part of a statement its alias must not be set to null.</exception>
        /// <exception cref="ArgumentException">The alias of the query node cannot be changed because the statement contains another node that uses the same alias.</exception>
        /// <value>The alias that is used to address this query node in query filters, output fields and sort fields.</value>
        public string Alias
        {
            get { return _alias; }
            set
            {
                // An unchanged alias returns early, before the null and duplicate checks run.
                if (string.CompareOrdinal(_alias, value) == 0)
                    return;

                IQueryStatement statement = Statement;
                if (statement != null)
                {
                    if (value == null)
                        throw new ArgumentNullException(nameof(value), "Once a query node is part of a statement its alias must not be set to null.");
                    IQueryNode anotherNode = statement.TryAt(value);
                    if (anotherNode != null && anotherNode != this)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                            "The alias of the query node cannot be changed to '{0}' because another node of the same statement already uses this alias.",
                            value));
                    }
                    // The old alias is still in _alias here, so fields that use it are renamed
                    // before _alias is overwritten. Reversing the order would match nothing.
                    if (statement.OutputFields != null)
                    {
                        IEnumerable<IQueryField> fields = statement.OutputFields.Where(f => string.CompareOrdinal(_alias, f.Alias) == 0);
                        foreach (IQueryField @field in fields)
                            @field.Alias = value;
                    }

                    if (statement.SortFields != null)
                    {
                        IEnumerable<IQuerySortField> fields = statement.SortFields.Where(f => string.CompareOrdinal(_alias, f.Alias) == 0);
                        foreach (IQuerySortField @field in fields)
                            @field.Alias = value;
                    }
                }
                _alias = value;
            }
        }

        /// <summary>Gets or sets the qualification expression for this query node.</summary>
        /// <value>The qualification expression for this query node.</value>
        public IFilterNode Filter { get; set; }

        /// <summary>Gets or sets the child nodes in the query graph.</summary>
        /// <value>The child nodes in the query graph.</value>
        public IList<IQueryNode> Children { get; set; }

        /// <summary>
        /// Gets the query statement that the node belongs to.
        /// </summary>
        /// <value>The statement.</value>
        public IQueryStatement Statement { get; set; }
        #endregion Public Properties

        #region IQueryNode Members

        /// <summary>Gets or sets a key value that the cursor is positioned at when the query statement begins executing.</summary>
        /// <remarks>
        ///   <para>If <c>Key</c> is not empty the search routine uses the key defined by <see cref="QueryKeyFilter.KeyId">QueryKeyFilter.KeyId</see> for positioning.
        /// If the <see cref="QueryKeyFilter.KeyValues">QueryKeyFilter.KeyValues</see> are omitted, the positioning starts at first or last key element of the key according to the <see cref="ReadDirection">read direction</see>.
        /// In order to optimally use the searching mechanism it is recommended that the first query node specifies a key which is defined in the respective info area.</para>
        /// </remarks>
        /// <value>The key filter.</value>
        public QueryKeyFilter Key { get; set; }

        /// <summary>Gets or sets the maximum number of records that this query returns.</summary>
        /// <value>The maximum number of records that this query returns. If 0, an unlimited number of records will be read.</value>
        public int MaxRows { get; set; }

        /// <summary>Gets or sets flags to control the direction in which the database cursor is moved after its initial positioning.</summary>
        /// <value>The cursor read direction.</value>
        public CursorReadDirection ReadDirection { get; set; }

        /// <summary>Gets or sets the index of the link that should be used to traverse from the parent node to this node.</summary>
        /// <remarks>
        ///   <para>This property is required in cases when there are multiple links between two info areas.</para>
        ///   <para>This property is ignored if the query node does not participate in a link. (It is the first or root node of the graph.)</para>
        /// </remarks>
        /// <value>The 1-based index of the link that connects this query node to its parent node.</value>
        public int LinkId { get; set; }

        /// <summary>
        /// Gets or sets the ReadRecord cursor flags that specify ways of accessing records. 
        /// (Cursor flags can only be added from outside, not removed outside a <see cref="IDatabaseEngine"/>.
        /// Missing cursor flags have to be added by this command from within a DatabaseEngine.)
        /// </summary>
        /// <value>The ReadRecord cursor flags.</value>
        public InfoAreaCursorFlags CursorFlags { get; set; }

        /// <summary>
        /// Gets or sets the ReadRecord cursor flags2 that specify ways of accessing records. 
        /// (Cursor flags can only be added from outside, not removed outside a <see cref="IDatabaseEngine"/>.
        /// Missing cursor flags have to be added by this command from within a DatabaseEngine.)
        /// </summary>
        /// <value>The ReadRecord cursor flags.</value>
        public InfoAreaCursorFlags2 CursorFlags2 { get; set; }

        /// <summary>Gets or sets a value indicating whether the records that this query finds are visible meaning the are part of the query result and are included in the query cursor.</summary>
        /// <value><c>true</c> if the match records are visible; otherwise, <c>false</c>.</value>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        #endregion IQueryNode Members

        #region Public Properties

        /// <summary>Gets the number of qualification nodes in this branch of the qualification graph.</summary>
        /// <value>The number of qualification nodes in this branch of the qualification graph.</value>
        public int Count
        {
            // Counts this node and all its descendants recursively, so a single node gives 1.
            get
            {
                // count at least this node
                int count = 1;
                // recurse to children
                if (Children == null) return count;
                foreach (IQueryNode child in Children)
                    count += child.Count;
                return count;
            }
        }

        public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }

        #endregion Public Properties

        #region IQueryNode Members

        /// <summary>Adds a branch of <see cref="IQueryNode">child nodes</see> as children to this node in the specified order.</summary>
        /// <param name="linkType">The type of the database link used to join the child nodes to this node. (All child nodes are joined using the same link.)</param>
        /// <param name="child">The child (node).</param>
        /// <returns>The first node that was added.</returns>
        /// <exception cref="ArgumentException">If a node of <c>child</c> has an explicit alias that is already used in this statement.</exception>
        public IQueryNode Join(QueryLinkType linkType, IQueryNode child)
        {
            if (child == null)
                throw new ArgumentNullException(nameof(child));
            if (Children == null)
                Children = new List<IQueryNode>();
            // Create all aliases of new child nodes for uniqueness verification
            var newNodes = child.AllNodes();
            var newAliases = new HashSet<string>();
            foreach (var node in newNodes)
            {
                int attempt = 0;
                var curAlias = node.Alias;
                // An alias equal to the info area id counts as derived and may be renumbered. Only
                // a custom alias throws on a conflict.
                bool hasAlias = curAlias != null
                    && string.CompareOrdinal(node.Alias, node.InfoAreaId) != 0;
                while ((curAlias == null || newAliases.Contains(curAlias)
                    || (Statement != null && Statement.TryAt(curAlias) != null)))
                {
                    if (hasAlias)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                            "The query node can not be added to the statement because a node with alias '{0}' already exists.", curAlias));
                    }
                    // re-create alias
                    curAlias = string.Format(CultureInfo.InvariantCulture, "{0}{1}", node.Alias ?? node.InfoAreaId,
                        ++attempt);
                }
                // The alias setter runs while the node still points to its old statement, if it
                // had one. In that case it renames that statement's fields.
                node.Alias = curAlias;
                newAliases.Add(curAlias);
            }
            // Statement is set only after all aliases are final. A child joined before its parent
            // is in a statement gets a null Statement.
            foreach (var node in newNodes)
                node.Statement = Statement;
            // Only the branch root gets the parent and link type. Links inside the branch are
            // kept.
            child.Parent = this;
            child.LinkType = linkType;
            Children.Add(child);
            return child;
        }
        #endregion IQueryNode Members

        #region Object

        /// <summary>Returns a String that represents the current qualification node.</summary>
        /// <returns>A String that represents the current qualification node.</returns>
        public override string ToString()
        {
            string childDescription = string.Empty;
            if (Children != null)
            {
                childDescription += "(";
                foreach (var child in Children)
                    childDescription += " " + child;
                childDescription += ")";
            }

            string result;
            if (LinkType == QueryLinkType.Regular)
            {
                result = string.Format(CultureInfo.CurrentCulture, "From {0}", InfoAreaId);
            }
            else
                result = string.Format(CultureInfo.CurrentCulture, "{0} {1}", LinkType, InfoAreaId);

            if (!string.IsNullOrEmpty(Alias) && string.CompareOrdinal(Alias, InfoAreaId) != 0)
                result += " As " + Alias;

            if (Filter != null)
                result += " Where (" + Filter + ")";

            // result is never empty at this point, so the child description is always added.
            if (!string.IsNullOrEmpty(result))
                result += " " + childDescription;

            return result;
        }
        #endregion Object

        #region ICloneable Members
        /// <summary>
        /// Clone a query node.
        /// </summary>
        /// <returns>A copy of this node and its child nodes.</returns>
        public object Clone()
        {
            // VirtualInfoAreaReadMode and Visible are copied from this node.
            // Statement and Parent are not set, so a cloned root is detached.
            QueryNode clone = new QueryNode
            {
                InfoAreaId = InfoAreaId,
                Alias = Alias,
                Filter = (Filter == null ? null : (IFilterNode) Filter.Clone()),
                Key = (Key == null ? null : (QueryKeyFilter)Key.Clone()),
                MaxRows = MaxRows,
                ReadDirection = ReadDirection,
                LinkId = LinkId,
                CursorFlags = CursorFlags,
                CursorFlags2 = CursorFlags2,
                VirtualInfoAreaReadMode = VirtualInfoAreaReadMode,
                Visible = Visible,
                LinkType = this.LinkType
            };
            if (Children == null)
                return clone;

            clone.Children= new List<IQueryNode>();
            foreach (var child in Children)
            {
                var cloneChild = (IQueryNode)child.Clone();
                clone.Children.Add(cloneChild);
                // Each cloned child is re-parented to the clone. Its own Parent would still point
                // into the original graph.
                cloneChild.Parent = clone;
            }
            return clone;

        }
        #endregion
    }
}
