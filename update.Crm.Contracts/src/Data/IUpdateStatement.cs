using System;
using System.Collections.Generic;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a statement which updates a record in a info area.
	/// </summary>
	public interface IUpdateStatement : ICloneable
	{
		#region Properties

		/// <summary>
		/// Set holds the field values to write into the record named by Uid or matched by Where.
		/// </summary>
		RecordUid Uid { get; set; }
		IList<IUpdateField> Set { get; set; }
		IFilterNode Where { get; set; }
		IList<LinkRecordUid> Links { get; set; }
		bool IsPrepared { get; }

		#endregion // Properties

		void Prepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.Execution);
	}
}
