/*
 * Fluent helpers for building and inspecting a query statement whose data lives in a tree of query
 * nodes rooted at statement.Root. From installs a new root. Select, OrderBy and ThenBy attach
 * output and sort fields that name a node by alias, and the alias lookups walk the tree through
 * Match. ToStatement copies a node into a new statement, keeping only the fields whose alias still
 * exists there. The filter helpers walk every node's filter leaves and visit each leaf's left
 * value before its right value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Filters;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Extensions{
    public static class QueryStatementExtensions{
		#region Nodes
        /// <summary>
        /// Because this is an iterator, the null check and the walk of Root.AllNodes run only when
        /// enumeration starts, not when the method is called.
        /// </summary>
        public static IEnumerable<IQueryNode> AllNodes(this IQueryStatement statement){
            if (statement == null) {
                yield break;
            }

            foreach (var node in statement.Root.AllNodes()) {
                yield return node;
            }
        }

	    /// <summary>
	    /// Replaces any existing root and discards the old tree from the statement. The new node's
	    /// alias equals its info area id and it is back-linked to the statement, so later alias
	    /// lookups and ToStatement can find it.
	    /// </summary>
	    public static IQueryNode From(this IQueryStatement statement, string infoAreaId) {
		    statement.Root = new QueryNode() {
			    InfoAreaId = infoAreaId,
			    Alias = infoAreaId,
			    Statement = statement
		    };

		    return statement.Root;
	    }

	    /// <summary>
	    /// Builds a new statement rooted at a clone of this node and copies the source statement's
	    /// fields and sort fields only where HasAt finds their alias in the cloned tree. For
	    /// example, if fields name aliases A and B and the cloned tree holds only B, only B's
	    /// fields are copied.
	    /// </summary>
	    public static IQueryStatement ToStatement(this IQueryNode node) {
		    var statement = node.Statement;
            var result = new QueryStatement {
                Root = (IQueryNode)node.Clone()
            };

            // A node that belongs to no statement has no fields to copy, so the result holds only
            // the cloned root.
            if (statement == null) {
                return result;
            }

		    // CLone output fields for destination statement
		    var fields = statement.OutputFields;
            if (fields != null) {
                // HasAt runs against the new result, not the source statement. The Where and
                // Select calls are deferred and run only when Select enumerates them.
                var filteredFields = fields.Where(field => result.HasAt(field.Alias)).Select(field => (IQueryField)field.Clone());
                result.Select(filteredFields);
		    }
            var sortFields = statement.SortFields;
            if (sortFields == null) {
                return result;
            }

		    // AssertSortFields is needed here because a fresh QueryStatement may have no sort
		    // collection yet.
		    var filteredSortFields = sortFields.Where(sortField => result.HasAt(sortField.Alias)).Select(sortField => (IQuerySortField)sortField.Clone());
		    result.AssertSortFields().Add(filteredSortFields);
            return result;
        }
		#endregion

		#region Select
	    /// <summary>
	    /// Each Select overload appends through OutputFields.Add and returns the same statement so
	    /// calls can be chained.
	    /// </summary>
	    public static IQueryStatement Select(this IQueryStatement statement, IQueryField field) {
		    statement.OutputFields.Add(field);
		    return statement;
	    }

	    public static IQueryStatement Select(this IQueryStatement statement, IEnumerable<IQueryField> fields) {
		    foreach (var field in fields) {
			    statement.OutputFields.Add(field);
		    }
		    return statement;
	    }

	    public static IQueryStatement Select(this IQueryStatement statement, string alias, params int[] fieldIds) {
		    statement.OutputFields.Add(alias, fieldIds);
		    return statement;
	    }

	    public static IQueryStatement Select(this IQueryStatement statement, string alias, IEnumerable<int> fieldIds) {
		    statement.OutputFields.Add(alias, fieldIds);
		    return statement;
	    }

	    public static IQueryStatement Select(this IQueryStatement statement, string alias, params string[] fieldNames) {
		    statement.OutputFields.Add(alias, fieldNames);
		    return statement;
	    }

	    /// <summary>
	    /// Uses each link field's source field id, so the selected fields belong to the node named
	    /// by alias rather than to the linked target.
	    /// </summary>
	    public static IQueryStatement Select(this IQueryStatement statement, string alias, Contracts.Schema.ILinkSchema link) {
		    statement.Select(alias, link.LinkFields.Select(l => l.SourceFieldId));
		    return statement;
	    }
	    #endregion

	    /// <summary>
	    /// Appends matches to the caller's list. A statement without a root leaves the list
	    /// unchanged, so lookups then report no match.
	    /// </summary>
	    public static void Match(this IQueryStatement statement, IList<IQueryNode> matches, Func<IQueryNode, bool> matchFunction) {
            if (statement.Root != null) {
                statement.Root.Match(matches, matchFunction);
            }
        }

        /// <summary>
        /// Alias comparison uses string equality, which is case-sensitive, so "Fi" and "FI" are
        /// different nodes.
        /// </summary>
        public static bool HasAt(this IQueryStatement statement, string alias) {
            var matches = new List<IQueryNode>();
            statement.Match(matches, n => n.Alias == alias);
            return matches.Count >= 1;
        }

        /// <summary>
        /// Returns the first node in the order Match appended it, or null if no node has the alias.
        /// </summary>
        [CanBeNull]
        public static IQueryNode TryAt(this IQueryStatement statement, string alias) {
            var matches = new List<IQueryNode>();
            statement.Match(matches, n => n.Alias == alias);
            return matches.Count >= 1 ? matches[0] : null;
        }

        /// <summary>
        /// Performs the same lookup as TryAt and also returns null rather than throwing when the
        /// alias is absent.
        /// </summary>
        [CanBeNull]
        public static IQueryNode At(this IQueryStatement statement, string alias) {
            var matches = new List<IQueryNode>();
            statement.Match(matches, n => n.Alias == alias);
            return matches.Count >= 1 ? matches[0] : null;
        }

        /// <summary>
        /// Removes only the first node with the alias. A missing alias leaves the tree unchanged.
        /// </summary>
        public static IQueryStatement RemoveAt(this IQueryStatement statement, string alias) {
            var node = statement.TryAt(alias);
            if (node != null) {
                node.Remove();
            }
            return statement;
        }

        #region OrderBy
        /// <summary>
        /// These overloads forward to the sort collection's OrderBy, creating the collection first
        /// when it is null.
        /// </summary>
        public static IQueryStatement OrderBy(this IQueryStatement statement, string alias, int fieldId) {
            statement.AssertSortFields().OrderBy(alias, fieldId);
			return statement;
        }

        public static IQueryStatement OrderBy(this IQueryStatement statement, string alias, int fieldId, SortOrder sortOrder) {
            statement.AssertSortFields().OrderBy(alias, fieldId, sortOrder);
			return statement;
        }

        public static IQueryStatement OrderDescendingBy(this IQueryStatement statement, string alias, int fieldId) {
            return statement.OrderBy(alias, fieldId, SortOrder.Descending);
        }
		#endregion

        #region ThenBy
        /// <summary>
        /// ThenBy overloads append to the existing sort fields rather than replacing them.
        /// </summary>
        public static IQueryStatement ThenBy(this IQueryStatement statement, string alias, int fieldId) {
            statement.AssertSortFields().ThenBy(alias, fieldId);
            return statement;
        }

	    public static IQueryStatement ThenBy(this IQueryStatement statement, IQuerySortField sortField) {
		    statement.AssertSortFields().Add(sortField);
		    return statement;
	    }

	    public static IQueryStatement ThenBy(this IQueryStatement statement, string alias, int fieldId, SortOrder sortOrder) {
            statement.AssertSortFields().ThenBy(alias, fieldId, sortOrder);
		    return statement;
        }

        public static IQueryStatement ThenDescendingBy(this IQueryStatement statement, string alias, int fieldId) {
            return statement.ThenBy(alias, fieldId, SortOrder.Descending);
        }
		#endregion

		/// <summary>
		/// Creates the sort collection on first use and stores it on the statement. Every sorting
		/// helper here, including ToStatement, reaches SortFields only through this method.
		/// </summary>
		private static IQuerySortFieldCollection AssertSortFields(this IQueryStatement statement) {
		    if (statement.SortFields == null) {
			    statement.SortFields = new QuerySortFieldCollection();
		    }
		    return statement.SortFields;
	    }

		#region System.Func<>
	    /// <summary>
	    /// Returns on the first left or right leaf value that is a constant whose value, read as a
	    /// string, is classified as a user-defined parameter. A non-string constant becomes null
	    /// through the "as" cast before it is classified.
	    /// </summary>
	    public static bool HasFilterWithUserDefinedParameters(this IQueryStatement query) {
		    if (query == null || query.Root == null) {
			    return false;
		    }

		    foreach (var queryNode in query.Root.AllNodes()) {
			    foreach (var filterLeafNode in Filter.LeafNodes(queryNode.Filter)) {
				    var constantFilterValue = filterLeafNode.LValue as ConstantFilterValue;
				    if (constantFilterValue != null && Expressions.GetExpressionType(constantFilterValue.Value as String) == ExpressionType.UserDefinedParameter) {
					    return true;
				    }
				    constantFilterValue = filterLeafNode.RValue as ConstantFilterValue;
				    if (constantFilterValue != null && Expressions.GetExpressionType(constantFilterValue.Value as String) == ExpressionType.UserDefinedParameter) {
					    return true;
				    }
			    }
		    }

		    return false;
	    }

	    public static void ForAllUserDefinedParameters(this IQueryStatement query, Action<IFilterValue, IFilterNode, IQueryNode> action) {
		    ForAllFilterValues(query, action, (fv, fn, qn) => fv.IsUserDefinedParameter());
	    }

	    public static void ForAllFilterExpressions(this IQueryStatement query, Action<IFilterValue, IFilterNode, IQueryNode> action) {
		    ForAllFilterValues(query, action, (fv, fn, qn) => fv.IsExpression());
	    }

	    /// <summary>
	    /// Visits the nodes in AllNodes order, and within each leaf the left value before the right
	    /// value. Null values are skipped, and a null predicate lets every non-null value reach the
	    /// action.
	    /// </summary>
	    public static void ForAllFilterValues(
		    this IQueryStatement query,
		    Action<IFilterValue, IFilterNode, IQueryNode> action,
		    Func<IFilterValue, IFilterNode, IQueryNode, Boolean> predicate = null) {
		    if (query == null || query.Root == null) {
			    return;
		    }

		    foreach (var node in query.Root.AllNodes()) {
			    foreach (var leaf in Filter.LeafNodes(node.Filter)) {
				    {
						// LValue
				        var value = leaf.LValue;
				        if (value != null) {
					        if (predicate == null || predicate(value, leaf, node)) {
						        action(value, leaf, node);
					        }
				        }
				    }

					// RValue
				    {
				        var value = leaf.RValue;
				        if (value != null) {
					        if (predicate == null || predicate(value, leaf, node)) {
						        action(value, leaf, node);
					        }
				        }
				    }
			    }
		    }
	    }

		/// <summary>
		/// Gives each node a fresh context carrying its alias and info area id. The leaf's own
		/// ForAllFilterValues decides which values reach the action along with their FieldUid.
		/// </summary>
		public static void ForAllFilterValues(this IQueryStatement query, Action<FieldUid, IFilterValue> action) {
	        if (query == null || query.Root == null) {
		        return;
	        }

	        foreach (var node in query.Root.AllNodes()) {
		        FilterNodePrepareContext context = new FilterNodePrepareContext {
			        Alias = node.Alias,
			        InfoAreaId = node.InfoAreaId
		        };
		        foreach (var leaf in Filter.LeafNodes(node.Filter)) {
			        leaf.ForAllFilterValues(context, action);
		        }
	        }
        }
		
		/// <summary>
		/// Passes each leaf unchanged together with a new per-node context, so the action sees
		/// which node's alias and info area the leaf belongs to.
		/// </summary>
		public static void ForAllFilterLeafNodes(
			this IQueryStatement query, 
			Action<IFilterNodePrepareContext, FilterLeafNode> action) {

			if (query == null || query.Root == null) {
				return;
			}

			foreach (var node in query.Root.AllNodes()) {
				var context = new FilterNodePrepareContext {
					Alias = node.Alias,
					InfoAreaId = node.InfoAreaId
				};
				foreach (var leaf in Filter.LeafNodes(node.Filter)) {
					action(context, leaf);
				}
			}
		}
		
	    /// <summary>
		/// Evaluates all filter expressions in this <see cref="update.Crm.Contracts.Data.IQueryStatement"/>.
		/// </summary>
		/// <param name="query">The query.</param>
		/// <param name="services">The services.</param>
        public static void EvaluateExpressions(this IQueryStatement query, IServiceLocator services) {
			if (query == null || query.Root == null) {
				return;
			}

			// A single context is reused for every node, and its alias and info area id are
			// overwritten before each node's filter is evaluated.
			FilterNodePrepareContext context = new FilterNodePrepareContext {
				ExpressionEvaluationPolicy = ExpressionEvaluationPolicies.EvalutateAll
			};

			foreach (var node in query.Root.AllNodes()) {
				context.Alias = node.Alias;
				context.InfoAreaId = node.InfoAreaId;
				FilterExtensions.EvaluateExpression(node.Filter, services, context);
			}
        }

		#endregion
    }
}
