#region Using Directives

using update.Lib.Contracts.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.Data;

#endregion

namespace update.Crm.Filters
{
	/// <summary>
	/// Represents a constant filter value for definition and execution of filters.
	/// </summary>
	public sealed class ConstantFilterValue : IFilterValue, ICloneable
	{
		private string _valueString;

		/// <summary>
		/// Gets or sets the <see cref="object"/> value of this filter value.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Only Supported for XmlSerializer.")]
		public object Value
		{
			get;
			set;
		}

		public object ParameterValue { get; private set; }

		/// <summary>
		/// Returns the filter definition to execute when performing queries.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The string computed by Prepare wins over Value; an unprepared null Value renders as
			// an empty literal ''.
			var value = _valueString ?? (Value != null ? Value.ToString(CultureInfo.InvariantCulture) : string.Empty);
			// Single quotes are doubled so a value containing an apostrophe stays one quoted
			// literal, e.g. O'Neil becomes 'O''Neil'.
			value = value.Replace("'", "''");
			return string.Format(CultureInfo.InvariantCulture, "'{0}'", value);
		}

		/// <summary>
		/// Prepares this filter value with the specified preparation context.
		/// </summary>
		/// <param name="services">The service locator used to resolve the database schema and parameter values.</param>
		/// <param name="context">The preparation context that is used to prepare this filter value.</param>
		public void Prepare([NotNull] IServiceLocator services, [NotNull] IFilterValuePrepareContext context)
		{
			var databaseSchema = services.Get<IDatabaseSchema>();
			var field = context.FieldId < 0 ? null : databaseSchema.Get(context.InfoAreaId, context.FieldId);

			// handle parameter values
			var value = Value;
			// Only values classified as user-defined parameters are resolved; a missing provider
			// or an unresolved parameter yields null rather than the raw expression text.
			if (Expressions.GetExpressionType(value as string) == ExpressionType.UserDefinedParameter)
			{
				var parameterProvider = services.TryGet<IFilterParameterValueProvider>();
				if (parameterProvider == null || !parameterProvider.TryGetParameterValue(context, this, out value))
					value = null;

				ParameterValue = value;
			}

			// With a known field the value is formatted for that field; a negative FieldId means
			// no field, so the value is written invariantly.
			if (field != null)
				_valueString = FilterTools.ValueToFilterString(services, value, field); 
			else if (value != null)
				_valueString = value.ToString(CultureInfo.InvariantCulture);

			// Prepare always leaves a non-null string, so ToString no longer falls back to Value
			// afterwards.
			_valueString = _valueString ?? string.Empty;
		}

		public object Clone()
		{
			// ParameterValue is not copied; a clone keeps the prepared string but reports no
			// resolved parameter.
			return new ConstantFilterValue
			{
				Value = Value,
				_valueString = _valueString
			};
		}
	}
}
