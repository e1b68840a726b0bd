/*
 * Supplies filter parameter values from a list of Parameter objects, matching each filter value to
 * one parameter. If every parameter name passes IsDigit, calls are matched only by a running
 * counter. Otherwise, a constant filter value that names a parameter is tried first. Next come
 * names built from the field's alias, info area and schema name, and last the next unused
 * parameter by position. The counter persists across calls, so call order decides which positional
 * parameter each call receives.
 */
using update.Crm.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Extensions;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Filters
{
	internal class FilterParameterValueProvider : IFilterParameterValueProvider
	{
		readonly IServiceLocator _services;
		readonly IList<Parameter> _parameters;
		readonly bool _useIndexedParameters;
		readonly IDatabaseSchema _schema;
		int _index;

		public FilterParameterValueProvider([NotNull] IServiceLocator services, IList<Parameter> parameters)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}
			_services = services;
			_parameters = parameters;
			_index = 0;
			_schema = _services.Get<IDatabaseSchema>();
			// Decided once here; an empty list also counts as indexed, because All returns true
			// for no elements.
			_useIndexedParameters = parameters != null && parameters.All(p => p.Name != null && p.Name.IsDigit());
		}

		#region IFilterParameterValueProvider Members

		public bool TryGetParameterValue(IFilterValuePrepareContext context, IFilterValue filterValue, out object value)
		{
			value = null;
			if (_parameters == null)
			{
				return false;
			}
			Parameter parameter;
			if (_useIndexedParameters)
			{
				// The nth call looks for the parameter named "n" (the third call looks for "2").
				// The counter advances even when nothing matches, and BuildValue then returns
				// false.
				var indexName = _index.ToString(CultureInfo.InvariantCulture);
				parameter = _parameters.FirstOrDefault(p => string.Compare(p.Name, indexName, StringComparison.Ordinal) == 0);
				_index++;
				return BuildValue(context, parameter, out value);
			}

			// Check whether the filter value contains a reference to a named parameter
			var value1 = filterValue as ConstantFilterValue;
			if (value1 != null)
			{
				var parameterName = value1.Value as string;
				if (parameterName != null)
				{
					// Each "~"-separated part is replaced by the value of the parameter with that
					// name, and unmatched parts are kept as literal text. For example, "A~x" with
					// A = "5" gives "5~x". A part whose built value is not a string adds nothing
					// to the result.
					if (parameterName.Contains("~"))
					{
						var parameterNames = parameterName.Split('~').ToArray();
						var builder = string.Empty;
						foreach (var part in parameterNames)
						{
							if (!string.IsNullOrEmpty(builder))
							{
								builder = builder + "~";
							}
							parameter = _parameters.FirstOrDefault(p => string.Compare(p.Name, part, StringComparison.OrdinalIgnoreCase) == 0);
							if (parameter != null)
							{
								object partValue = null;
								if (!BuildValue(context, parameter, out partValue))
								{
									return false;
								}
								builder += (partValue as string);
							}
							else
							{
								builder += part;
							}
						}
						value = builder;
						return true;
					}
					parameter = _parameters.FirstOrDefault(p => string.Compare(p.Name, parameterName, StringComparison.OrdinalIgnoreCase) == 0);
					if (parameter != null)
					{
						return BuildValue(context, parameter, out value);
					}
				}
			}

			// otherwise use build in parameter names based on the field alias for example
			foreach (var parameterName in GetFieldParameterNames(context))
			{
				parameter = _parameters.FirstOrDefault(p => string.Compare(p.Name, parameterName, StringComparison.OrdinalIgnoreCase) == 0);
				if (parameter != null)
				{
					return BuildValue(context, parameter, out value);
				}
			}

			// Positional fallback continues from where earlier calls stopped, and returns false
			// once every parameter has been used.
			if (_index >= _parameters.Count)
			{
				return false;
			}
			parameter = _parameters[_index++];

			return BuildValue(context, parameter, out value);
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
		bool BuildValue(IFilterValuePrepareContext context, Parameter parameter, out object value)
		{
			value = null;
			if (parameter == null)
			{
				return false;
			}
			value = parameter.Value;
			if (value == null)
			{
				return true;
			}
			// A negative FieldId leaves no field schema to format against, so the raw value is
			// returned unchanged.
			if (context.FieldId < 0)
			{
				return true;
			}
			var fieldSchema = _services.Get<IDatabaseSchema>().GetOrDefault(context.InfoAreaId, context.FieldId);
			if (fieldSchema != null)
			{
				value = FilterTools.ValueToFilterString(_services, value, fieldSchema);
			}
			return true;
		}

		/// <summary>
		/// Yields candidate names from most to least specific. For alias "C1", info area "CO" and
		/// field 4 named "Name", it yields "/C1/4", "/CO/4", "/C1/Name", "/CO/Name" and "Name". The
		/// info-area forms are skipped when the alias equals the info area id.
		/// </summary>
		IEnumerable<string> GetFieldParameterNames(IFilterValuePrepareContext context)
		{
			if (context.FieldId < 0)
			{
				yield break;
			}
			if (context.Alias != null)
			{
				yield return string.Format(CultureInfo.InvariantCulture, @"/{0}/{1}", context.Alias, context.FieldId);
			}
			if (string.CompareOrdinal(context.Alias, context.InfoAreaId) != 0)
			{
				yield return string.Format(CultureInfo.InvariantCulture, @"/{0}/{1}", context.InfoAreaId, context.FieldId);
			}
			var fieldSchema = _schema.GetOrDefault(context.InfoAreaId, context.FieldId);
			if (fieldSchema == null)
			{
				yield break;
			}
			if (context.Alias != null)
			{
				yield return string.Format(CultureInfo.InvariantCulture, @"/{0}/{1}", context.Alias, fieldSchema.Name);
			}
			if (string.CompareOrdinal(context.Alias, context.InfoAreaId) != 0)
			{
				yield return string.Format(CultureInfo.InvariantCulture, @"/{0}/{1}", context.InfoAreaId, fieldSchema.Name);
			}
			yield return fieldSchema.Name;
		}

		#endregion
	}
}
