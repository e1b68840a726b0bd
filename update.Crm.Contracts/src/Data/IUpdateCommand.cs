using System;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Defines a command which updates a record in a info area.
	/// </summary>
	public interface IUpdateCommand : ICloneable
	{
		#region Properties

		IUpdateStatement Statement { get; set; }
		CatalogValueEncoding CatalogValueEncoding { get; set; }
		WriteFlags Flags { get; set; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Returns an int result. Prepare uses ExpressionEvaluationPolicies.Execution unless
		/// another policy is passed.
		/// </summary>
		int Execute(IServiceLocator services);
		void Prepare(IServiceLocator services, ExpressionEvaluationPolicies expressionEvaluationPolicy = ExpressionEvaluationPolicies.Execution);

		#endregion // Methods
	}
}
