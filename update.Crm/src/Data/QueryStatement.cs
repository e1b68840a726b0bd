/*
 * Builds a query from a tree of query nodes plus output and sort field collections, and turns it
 * once into an executable form through Prepare. Preparation checks every node's info area against
 * the database schema and hides internal nodes. It then resolves named, wildcard and expression
 * fields into field ids and prepares each node's filter. Depending on the options, it drops filter
 * parts whose parameters have no value and adds associated output fields, and finally it raises
 * Prepared. After that IsPrepared stays true and a second Prepare throws. Assigning Root ties
 * every node in the tree to this statement.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Data.Queries;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Expressions;
using update.Lib.Extensions;
using update.Configuration.Contracts;
using Filter = update.Crm.Filters.Filter;

#endregion

namespace update.Crm.Data
{
	public sealed class QueryStatement : IQueryStatement
	{
		#region Constructors/disposers

		#endregion

		#region Methods

		public int Count
		{
			// Returns Root.Count, or 0 when the statement has no root.
			get { return Root == null ? 0 : Root.Count; }
		}

		public override string ToString()
		{
			return QueryStatementParser.Format(this);
		}

		/// <summary>
		/// Copies the root, the field collections and the prepared flag, but not the Prepared event
		/// subscribers. A clone of a prepared statement cannot be prepared again.
		/// </summary>
		public object Clone()
		{
			QueryStatement stmt = new QueryStatement();
			if (Root != null) stmt.Root = (IQueryNode)Root.Clone();
			stmt.IsPrepared = IsPrepared;
			if (_sortFields != null) stmt.SortFields = (IQuerySortFieldCollection)_sortFields.Clone();
			if (_outputFields != null) stmt.OutputFields = (IQueryOutputFieldCollection)_outputFields.Clone();
			return stmt;
		}

		#region IQueryStatement Members

		public event EventHandler<StatementPrepareEventArgs<IQueryStatement>> Prepared;

		/// <summary>
		/// The configured value is compared case-insensitively with "true", so "True" disables
		/// auto-added array fields, while anything else, including a missing value, leaves them
		/// enabled. Without a configuration session the default "false" is used. The configuration
		/// object must implement IWebConfigurationValueService, or the cast throws.
		/// </summary>
		public void Prepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.RemoveFilterNodesWithMissingParameterValues)
		{
			var config = services.TryGet<IConfigurationSession>();

			var disableAutoAddArrayFields = "false";
			if (config != null)
			{
				disableAutoAddArrayFields = ((IWebConfigurationValueService)config.Configuration).GetWebConfigValue("Query.DisableAutoAddArrayFields", "false") ?? "false";
			}

			Prepare(services, new QueryPrepareOptions(expressionEvaluationPolicy, QueryPrepareOptions.Default.AutoAddOutputFields) { DisableAutoAddArrayFields = disableAutoAddArrayFields.ToLowerInvariant().Equals("true") });
		}
		/// <summary>
		/// Steps run in a fixed order: aliases and info areas are checked before fields are
		/// resolved, filters are prepared before parameter-less filter nodes are removed, and
		/// auto-added fields come after filtering. IsPrepared is set only after every step and the
		/// event, so a handler still sees false. A failing step leaves the flag unset while changes
		/// from earlier steps remain.
		/// </summary>
		public void Prepare(IServiceLocator services, QueryPrepareOptions options)
		{
			if (IsPrepared)
				throw new InvalidOperationException("The query statement has already been prepared.");
			options = options ?? QueryPrepareOptions.Default;

			IDatabaseSchema databaseSchema = services.Get<IDatabaseSchema>();
			// Ensure that all alias (info areas) are valid and that the internal nodes are never shown in the result set.
			foreach (IQueryNode qn in Root.AllNodes())
			{
				IInfoAreaSchema ia;
				if (!databaseSchema.TryGetInfoArea(qn.InfoAreaId, out ia))
					throw new UnknownInfoAreaException(string.Format(CultureInfo.InvariantCulture,
																				"Query node '{0}' uses invalid info area '{1}'.",
																				qn, qn.InfoAreaId));
				// Hides the same link types that QueryResultSet skips when building columns.
				switch (qn.LinkType)
				{
					case QueryLinkType.InfoArea:
					case QueryLinkType.FilterOnly:
					case QueryLinkType.Union:
					case QueryLinkType.Properties:
						qn.Visible = false;
						break;
				}
			}
			PrepareOutputFields(services, databaseSchema);
			PrepareSortFields(services, databaseSchema);
			// Prepare all filter nodes.
			foreach (IQueryNode qn in Root.AllNodes())
			{
				if (qn.Filter != null)
					qn.Filter = Prepare(services, qn, qn.Filter, options.ExpressionEvaluationPolicy);
			}
			// Runs only under this policy, which the policy-only overload uses by default; other
			// policies keep those filter nodes.
			if (options.ExpressionEvaluationPolicy == ExpressionEvaluationPolicies.RemoveFilterNodesWithMissingParameterValues)
				RemoveFilterNodesWithMissingParameterValues();

			if (options.AutoAddOutputFields)
				this.AddAssociatedOutputFields(services, options.DisableAutoAddArrayFields);

			OnPrepare(services, options.ExpressionEvaluationPolicy);

			IsPrepared = true;
		}
		#endregion

		/// <summary>
		/// 	<para>Raises the <see cref="Prepared"/> event after the query has been prepared.</para>
		/// </summary>
		/// <remarks>
		/// 	<para>The <see cref="Prepared"/> event does not fire if the query is modified after the prepare.</para>
		/// 	<para>The event is fired only once, as a query statement can be prepared only once.</para>
		/// </remarks>
		private void OnPrepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy)
		{
			if (Prepared != null)
				Prepared(this, new StatementPrepareEventArgs<IQueryStatement> { Services = services, ExpressionEvaluationPolicy = expressionEvaluationPolicy, Statement = this });
		}

		#region Private methods

		/// <summary>
		/// Repeats passes until one makes no structural change, because replacing a field modifies
		/// the collection being enumerated, and the foreach must restart after each replacement.
		/// Fields already prepared are skipped on later passes, so each pass resumes where work
		/// remains. A preparable field that is not named is only alias-checked and marked prepared.
		/// </summary>
		private void PrepareOutputFields(IServiceLocator services, IDatabaseSchema databaseSchema)
		{
			IQueryOutputFieldCollection outputFields = OutputFields;
			bool changes;
			do
			{
				changes = false;
				foreach (IQueryField field in outputFields)
				{
					IQueryNode qn = this.TryAt(field.Alias);
					if (qn == null)
						throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
																		  "Query output field '{0}' uses unknown alias '{1}' which is not part of the query statement.",
																		  field, field.Alias));
					IPreparableField preparableField = field as IPreparableField;
					if (preparableField != null && !preparableField.IsPrepared)
					{
						QueryFieldNamed qfn = field as QueryFieldNamed;
						if (qfn != null)
						{
							// Example: a "*" field for alias A, whose info area has fields 1, 2
							// and 3 with 3 a calculation field, is replaced at its own position by
							// output fields 1 and 2 under alias A.
							if (qfn.FieldName == "*")
							{
								// All fields from the specific info areas.
								IInfoAreaSchema ia = databaseSchema[qn.InfoAreaId];
								int outIndex = outputFields.IndexOf(field);
								outputFields.Remove(field);
								IEnumerable<int> fields = from f in ia.Fields
														  where f.Category != FieldCategory.Calculation
														  select f.FieldId;
								outputFields.Insert(outIndex, qn.Alias, fields);
								changes = true;
								break;
							}
							// A null expression result ends this pass without marking the field
							// prepared; since changes is still false, the loop then stops.
							if (Expression.IsExpression(qfn.FieldName))
							{
								var fields = Expression.ConvertTo<IEnumerable<int>>(services, qfn.FieldName);
								if (fields == null)
									break;
								int outIndex = outputFields.IndexOf(field);
								outputFields.Remove(field);
								outputFields.Insert(outIndex, qn.Alias, fields.ToArray());
								changes = true;
								break;
							}
							else
							{
								IInfoAreaSchema ia = databaseSchema[qn.InfoAreaId];
								// Plain names are resolved into a FieldId through the node's info
								// area schema.
								qfn.FieldId = ia.ToFieldId(qfn.FieldName);
							}
						}
						preparableField.IsPrepared = true;
					}
				}
			} while (changes);
		}

		/// <summary>
		/// Uses the same pass-until-stable scheme as output fields, but has no wildcard case, and
		/// an expression here must yield sort fields rather than field ids.
		/// </summary>
		private void PrepareSortFields(IServiceLocator services, IDatabaseSchema databaseSchema)
		{
			IQuerySortFieldCollection sortFields = SortFields;
			if (sortFields == null)
				return;
			bool changes;
			do
			{
				changes = false;
				foreach (IQuerySortField field in sortFields)
				{
					IQueryNode qn = this.TryAt(field.Alias);
					if (qn == null)
						throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
																		  "Query sort field '{0}' uses unknown alias '{1}' which is not part of the query statement.",
																		  field, field.Alias));
					IPreparableField preparableField = field as IPreparableField;
					if (preparableField != null && !preparableField.IsPrepared)
					{
						QuerySortFieldNamed qfn = field as QuerySortFieldNamed;
						if (qfn != null)
						{
							if (Expression.IsExpression(qfn.FieldName))
							{
								var fields = Expression.ConvertTo<IEnumerable<IQuerySortField>>(services, qfn.FieldName);
								if (fields == null)
									break;
								int outIndex = sortFields.IndexOf(field);
								sortFields.Remove(field);
								sortFields.Insert(outIndex, qn.Alias, fields);
								changes = true;
								break;
							}
							else
							{
								IInfoAreaSchema ia = databaseSchema[qn.InfoAreaId];
								qfn.FieldId = ia.ToFieldId(qfn.FieldName);
							}
						}
						preparableField.IsPrepared = true;
					}
				}
			} while (changes);
		}

		/// <summary>
		/// Prepares the filter in place, with the owning node's info area and alias as context, and
		/// returns the same instance for reassignment.
		/// </summary>
		private static IFilterNode Prepare(IServiceLocator services, IQueryNode node, IFilterNode filter,
										   ExpressionEvaluationPolicies expressionEvaluationPolicy)
		{
			FilterNodePrepareContext ctx = new FilterNodePrepareContext {
			                                                            	InfoAreaId = node.InfoAreaId,
			                                                            	Alias = node.Alias,
			                                                            	ExpressionEvaluationPolicy = expressionEvaluationPolicy
			                                                            };
			filter.Prepare(services, ctx);
			return filter;
		}

		/// <summary>
		/// Collects matches first and removes them afterwards, so the filter trees are not changed
		/// during the parameter walk. Each user-defined parameter is treated as a
		/// ConstantFilterValue; one whose ParameterValue is null marks its filter node, and the
		/// node's filter becomes whatever Filter.Remove returns.
		/// </summary>
		private void RemoveFilterNodesWithMissingParameterValues()
		{
			IList<Tuple<IFilterNode, IQueryNode>> nodesToRemove = null;
			this.ForAllUserDefinedParameters((filterValue, filterNode, queryNode) => {
				if (((ConstantFilterValue)filterValue).ParameterValue != null)
					return;

				if (nodesToRemove == null)
					nodesToRemove = new List<Tuple<IFilterNode, IQueryNode>>();
				nodesToRemove.Add(new Tuple<IFilterNode, IQueryNode>(filterNode, queryNode));
			});
			if (nodesToRemove == null) return;

			foreach (var t in nodesToRemove)
			{
				t.Item2.Filter = Filter.Remove(t.Item1);
			}
		}

		#endregion

		#endregion

		#region Properties

		public bool IsPrepared { get; private set; }

		public IQueryNode Root
		{
			get { return _root; }
			// A node that already has a parent cannot become the root. An accepted root is forced
			// to the default link type, and every node below it is pointed at this statement.
			// Assigning null clears the root.
			set
			{
				if (value != null)
				{
					if (value.Parent != null)
						throw new ArgumentException(
							"The query node is alreay part of another statement and therfore cannot be made the root of this statement.");
					value.LinkType = QueryLinkType.Default;
					_root = value;
					foreach (IQueryNode qn in _root.AllNodes())
						qn.Statement = this;
				}
				_root = value;
			}
		}

		/// <summary>
		/// Determines the order of the result set. Can contain fields from all query nodes.
		/// </summary>
		/// <exception cref="ArgumentNullException">If value is null</exception>
		public IQuerySortFieldCollection SortFields
		{
			// Created empty on first read, so the getter never returns null; the setter rejects
			// null.
			get { return _sortFields ?? (_sortFields = new QuerySortFieldCollection()); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_sortFields = value;
			}
		}

		public IQueryOutputFieldCollection OutputFields
		{
			// Created empty on first read, so the getter never returns null; the setter rejects
			// null.
			get { return _outputFields ?? (_outputFields = new QueryOutputFieldCollection()); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_outputFields = value;
			}
		}

		#endregion

		#region Fields

		private IQueryOutputFieldCollection _outputFields;
		private IQueryNode _root;
		private IQuerySortFieldCollection _sortFields;

		#endregion
	}
}
