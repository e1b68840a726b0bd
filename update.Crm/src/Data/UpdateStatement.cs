using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Filters;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
	public sealed class UpdateStatement : IUpdateStatement
	{
		private IList<IUpdateField> _set;

		/// <summary>
		/// Gets a collection of fields to update.
		/// </summary>
		/// <remarks>Some or all of the fields may be of type <see cref="UpdateFieldNamed" />, whose symbolic names
		/// are resolved to field ids when the statement is prepared.</remarks>
		/// <exception cref="ArgumentNullException">If <paramref name="value"/> is set to <c>null</c>.</exception>
		public IList<IUpdateField> Set
		{
			// Reading Set never returns null; an empty list is created on first access.
			get { return _set ?? (_set = new List<IUpdateField>()); }
			set
			{
				if (value == null) throw new ArgumentNullException("value");
				_set = value;
			}
		}

		/// <summary>
		/// Gets or sets a record to update, if known.
		/// </summary>
		/// <remarks><see cref="RecordUid.IsValid"/> is consulted, but if its <c>false</c> and <see cref="Where"/> is provided, then all
		/// records matching the where clause will be updated.</remarks>
		public RecordUid Uid { get; set; }

		/// <summary>
		/// Gets or sets a filter (conditional) for the update command.
		/// </summary>
		/// <remarks><see cref="RecordUid.IsValid"/> is consulted, but if its <c>false</c> and <see cref="Where"/> is provided, then all
		/// records matching the where clause will be updated.</remarks>
		public IFilterNode Where { get; set; }

		/// <summary>
		/// Gets or sets links to records to associate with the record to update.
		/// </summary>
		/// <remarks>Example: When updating an appointment record, you might want to assign the appointment to a reservation. This
		/// can be done by specifying a records link (reservation to activity) when updating the appointment.</remarks>
		public IList<LinkRecordUid> Links { get; set; }

		/// <summary>
		/// Gets whether this statement object is prepared for execution.
		/// </summary>
		public bool IsPrepared { get; private set; }

		/// <summary>
		/// Gets a string representation of this object.
		/// </summary>
		/// <returns>The statement formatted as an ANSI query statement.</returns>
		public override string ToString()
		{
			return UpdateStatementParser.Format(this);
		}

		/// <summary>
		/// Clones an update statement.
		/// </summary>
		/// <returns>A deep clone of the statement and all objects it contains.</returns>
		public object Clone()
		{
			var clone = new UpdateStatement();
			clone.Uid = Uid;
			if (Links != null) clone.Links = Links.ToList();
			if (Where != null) clone.Where = (IFilterNode)Where.Clone();
			clone.IsPrepared = IsPrepared;
			// Each field is cloned, so preparing the clone does not mark the original's fields as
			// prepared.
			if (_set != null) clone.Set = _set.Select(s => (IUpdateField)s.Clone()).ToList();
			return clone;
		}

		/// <summary>
		/// Indicates that the statement has been prepared for execution when subscribed to.
		/// </summary>
		public event EventHandler<StatementPrepareEventArgs<IUpdateStatement>> Prepared;

		/// <summary>
		/// Prepares this statement for execution.
		/// </summary>
		/// <remarks>Once prepared, the statement cannot be modified anymore.</remarks>
		/// <param name="services">A service provider.</param>
		/// <param name="expressionEvaluationPolicy">Describes how to evaluate expressions.</param>
		/// <exception cref="InvalidOperationException">If the statement has already been prepared.</exception>
		/// <exception cref="UnknownInfoAreaException">If an info area isn't defined in the current context, typically because data is being used with the wrong user context.</exception>
		public void Prepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.ReadonlyRow)
		{
			if (IsPrepared)
			{
				throw new InvalidOperationException("The query statement has already been prepared.");
			}

			// Check that info area exists
			var databaseSchema = services.Get<IDatabaseSchema>();

			IInfoAreaSchema dummy;
			// The info area is checked first, so PrepareSetFields can index the schema by
			// Uid.InfoAreaId directly.
			if (!databaseSchema.TryGetInfoArea(Uid.InfoAreaId, out dummy))
			{
				throw new UnknownInfoAreaException(string.Format("Update statement uses invalid info area '{0}'.", Uid.InfoAreaId));
			}

			PrepareSetFields(databaseSchema);

			// Prepare the WHERE expression
			if (Where != null) Where = Prepare(services, Where, expressionEvaluationPolicy);

			// Prepared handlers run before IsPrepared is set to true, so they still see the
			// statement as unprepared.
			OnPrepare(services, expressionEvaluationPolicy);
			IsPrepared = true;
		}

		private void OnPrepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy)
		{
			if (Prepared != null)
			{
				Prepared(this, new StatementPrepareEventArgs<IUpdateStatement>
				{
					Services = services,
					ExpressionEvaluationPolicy = expressionEvaluationPolicy,
					Statement = this
				});
			}
		}

		private void PrepareSetFields(IDatabaseSchema databaseSchema)
		{
			// The fields to update
			var fields = Set;

			// ... and the info area schema of the query
			var infoAreaSchema = databaseSchema[Uid.InfoAreaId];

			foreach (var field in fields)
			{
				// Prepare the field.
				var preparable = field as IPreparableField;
				// Fields that are already prepared, and plain UpdateField objects, are left
				// unchanged; only unprepared named fields are resolved.
				if (preparable != null && !preparable.IsPrepared)
				{
					var df = field as UpdateFieldNamed;
					if (df != null)
					{
						// Convert from symbolic name to a field id.
						df.FieldId = infoAreaSchema.ToFieldId(df.FieldName);
						// IsPrepared is set after FieldId, because the named field's FieldId
						// getter throws until it is prepared.
						df.IsPrepared = true;
					}
				}
			}
		}

		private IFilterNode Prepare(IServiceLocator services, IFilterNode filter, ExpressionEvaluationPolicies expressionEvaluationPolicy)
		{
			var context = new FilterNodePrepareContext
			{
				InfoAreaId = Uid.InfoAreaId,
				Alias = "Root",
				ExpressionEvaluationPolicy = expressionEvaluationPolicy
			};

			filter.Prepare(services, context);
			return filter;
		}
	}
}
