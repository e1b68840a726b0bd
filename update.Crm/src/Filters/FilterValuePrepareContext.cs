namespace update.Crm.Filters
{
	using System;

	using update.Crm.Contracts.Filters;
	using update.Crm.Contracts.Services;

	/// <summary>
	/// An immutable <see cref="IFilterValuePrepareContext"/> implementation.
	/// </summary>
	/// <remarks><para>Instances of this class inherit their values from an <see
	/// cref="IFilterNodePrepareContext"/> instance.</para></remarks>
	public sealed class FilterValuePrepareContext : IFilterValuePrepareContext {
		/// <summary>
		/// Null when the instance was built from a node context; Alias then falls back to that
		/// context.
		/// </summary>
		private readonly string _alias;
		private readonly string _infoAreaId;
		private readonly IFilterNodePrepareContext _nodeContext;
		/// <summary>
		/// Nullable so that "not set" is distinguishable from an explicit policy; only the
		/// node-context constructor leaves it null.
		/// </summary>
		private readonly ExpressionEvaluationPolicies? _evaluationPolicy;

		/// <summary>
		/// Creates a new instance of this type using the specified values.
		/// </summary>
		public FilterValuePrepareContext(string infoAreaId, ExpressionEvaluationPolicies evaluationPolicy = ExpressionEvaluationPolicies.Dynamic) {
			_infoAreaId = infoAreaId;
			_evaluationPolicy = evaluationPolicy;
		}

		/// <summary>
		/// Creates a new instance of this type using the specified values.
		/// </summary>
		public FilterValuePrepareContext(string alias, string infoAreaId, ExpressionEvaluationPolicies evaluationPolicy = ExpressionEvaluationPolicies.Dynamic) {
			_alias = alias;
			_infoAreaId = infoAreaId;
			_evaluationPolicy = evaluationPolicy;
		}

		/// <summary>
		/// Creates a new instance of this type using the specified <see cref="IFilterNodePrepareContext"/>
		/// instance as the base for property values not explicitely set here.
		/// </summary>
		public FilterValuePrepareContext(IFilterNodePrepareContext nodeContext) {
			// Every getter relies on this context being non-null whenever the explicit fields are
			// unset.
			if (nodeContext == null) {
				throw new ArgumentNullException("nodeContext");
			}
			_nodeContext = nodeContext;
		}

		#region IFilterValuePrepareContext Members

		/// <summary>
		/// Exposes the explicitely set <see cref="ExpressionEvaluationPolicies"/> or the <see
		/// cref="ExpressionEvaluationPolicies"/> set in the inherited <see
		/// cref="IFilterNodePrepareContext"/> instance.
		/// </summary>
		public ExpressionEvaluationPolicies ExpressionEvaluationPolicy {
			get {
				// An explicit policy wins; without one and without a node context the enum default
				// is returned, not Dynamic.
				return _evaluationPolicy ?? (_nodeContext != null ? _nodeContext.ExpressionEvaluationPolicy : default(ExpressionEvaluationPolicies));
			}
		}

		#endregion

		#region IFilterNodePrepareContext Implementation

		/// <summary>
		/// Gets or sets the related field id for the filter value.
		/// </summary>
		public int FieldId { get; set; }

		/// <summary>
		/// Returns the explicitely set <see cref="InfoAreaId"/> or the value set in the inherited
		/// <see cref="IFilterNodePrepareContext"/> instance.
		/// </summary>
		public string InfoAreaId {
			get {
				// An explicit id, even an empty string, shadows the node context; only null falls
				// through.
				return _infoAreaId ?? (_nodeContext == null ? null : _nodeContext.InfoAreaId);
			}
		}

		/// <summary>
		/// Returns the explicitely set <see cref="Alias"/> or the value set in the inherited
		/// <see cref="IFilterNodePrepareContext"/> instance.
		/// </summary>
		public string Alias {
			get {
				return _alias ?? (_nodeContext == null ? null : _nodeContext.Alias);
			}
		}

		#endregion
	}
}
