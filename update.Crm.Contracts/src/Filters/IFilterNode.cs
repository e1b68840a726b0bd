using System;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Filters
{
	/// <summary>
	/// Defines a generic filter for selecting data sets.
	/// </summary>
	public interface IFilterNode : ICloneable
	{
		#region Properties

		/// <summary>
		/// Gets or sets the filter nodes parent node.
		/// </summary>
		IFilterOperatorNode Parent { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// The context supplies the info area, alias and expression evaluation policy.
		/// </summary>
		void Prepare(IServiceLocator services, IFilterNodePrepareContext context);

		#endregion Methods
	}
}
