#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Filters;
using update.Lib.Contracts.Services;

#endregion

namespace update.Crm.Filters
{
	/// <summary>
	/// Represents a dynamic filter value for a field id for definition and execution of filters.
	/// </summary>
	public class FieldIdFilterValue : IFilterValue, ICloneable
	{
		/// <summary>
		/// Gets or sets the field id to use as filter value.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Only Supported for XmlSerializer.")]
		public int FieldId { get; set; }

		public FilterValueFunction Function { get; set; }

		public object FunctionArguments { get; set; }

		/// <summary>
		/// Returns the filter definition to execute when performing queries.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// A field reference renders as "F" plus the id, e.g. FieldId 12 gives F12.
			var result = "F" + FieldId;
			if (Function == FilterValueFunction.None)
				return result;

			// Any function other than None formats the field reference, with access to
			// FunctionArguments through this instance.
			return FilterValueFunctions.GetFunction(Function).Format(this, result);
		}

		/// <summary>
		/// Prepares this filter value with the specified preparation context.
		/// </summary>
		/// <param name="services">The service locator available during preparation.</param>
		/// <param name="context">The preparation context that is used to prepare this filter value.</param>
		public virtual void Prepare(IServiceLocator services, IFilterValuePrepareContext context)
		{
		}

		/// <summary>
		/// Derived classes that do not override Clone are cloned as a plain FieldIdFilterValue.
		/// </summary>
		public virtual object Clone()
		{
			var result = new FieldIdFilterValue();
			BuildClone(result);
			return result;
		}

		/// <summary>
		/// Derived classes override this to copy their own state after calling the base;
		/// FunctionArguments is shared by reference, not copied.
		/// </summary>
		protected virtual void BuildClone(FieldIdFilterValue clone)
		{
			clone.FieldId = FieldId;
			clone.Function = Function;
			clone.FunctionArguments = FunctionArguments;
		}
	}
}
