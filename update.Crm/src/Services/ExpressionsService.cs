/*
 * Expands strings containing $ placeholders into one result carrying a value, display text,
 * description and field. EvaluateExpression walks the string left to right and keeps literal text
 * as it is. Each $ part is matched against the registered expressions in list order and evaluated
 * by the first match. A part no expression matches goes to the parent service, or is kept as
 * written when there is no parent. The nested helper concatenates all parts into the result, and a
 * multipart result can cause one rerun of the whole string under EvaluateAndOrReplaceExpressions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

using update.Configuration.Contracts;

using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;

using update.Crm.Extensions;

using ExportAttribute = update.Lib.Contracts.ExportAttribute;

namespace update.Crm.Services
{
	[Export(typeof(IExpressionsService), Scope = "update/Application/CrmBase")]
	public class ExpressionsService : IExpressionsService
	{
		/// <summary>
		/// Fallback for placeholders that no registered expression matches; null when built with
		/// the parameterless constructor.
		/// </summary>
		private readonly IExpressionsService _parent;
		/// <summary>
		/// Order matters: the first expression whose matcher reports a positive length wins.
		/// </summary>
		private readonly List<RegisteredExpression> _registeredExpressions = new List<RegisteredExpression>();

		public ExpressionsService()
		{
		}

		public ExpressionsService(IExpressionsService parent)
		{
			_parent = parent;
		}

		public IList<RegisteredExpression> RegisteredExpressions
		{
			get { return _registeredExpressions; }
		}

		public IExpressionEvaluationResult EvaluateExpression(IServiceLocator services, string expression, ExpressionEvaluationPolicies policy)
		{
			// An invalid field lets the matched expression's default field be used.
			return EvaluateExpression(services, expression, FieldUid.Invalid, policy);
		}

		#region Nested type: ExpressionAggregationHelper

		/// <summary>
		/// Mutable struct held in a local and changed in place; Adds counts every part, while the
		/// field survives only when exactly one evaluation result was added.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
		private struct ExpressionAggregationHelper
		{
			private int _adds;
			private int _expressionsAdded;
			private string _description;
			private string _displayValue;
			private object _value;
			private FieldUid _field;

			public ExpressionAggregationHelper(string value)
			{
				_value = value;
				_displayValue = value;
				_description = value;
				_field = FieldUid.Invalid;
				_adds = 0;
				_expressionsAdded = 0;
			}

			public int Adds
			{
				get { return _adds; }
			}

			public object Value
			{
				get { return _value; }
			}

			public string DisplayValue
			{
				get { return _displayValue; }
			}

			public string Description
			{
				get { return _description; }
			}

			public FieldUid Field
			{
				get { return _field; }
			}

			public void Add(string value)
			{
				AddValue(value);
				AddDisplayValue(value);
				AddDescription(value);
				_adds++;
			}

			private void AddValue(object value)
			{
				// The first value keeps its own type, so a single evaluated part can yield a
				// non-string value; an int 5 followed by literal "a" becomes the string "5a".
				if (_value == null)
				{
					_value = value;
					return;
				}
				// Any value that is not a string, a list included, is converted first, because the
				// cast to string below requires a string.
				if (!(_value is string))
					_value = _value.ToString();
				_value = ((string)_value) + value;
			}

			private void AddDisplayValue(string value)
			{
				if (_displayValue == null)
				{
					_displayValue = value;
					return;
				}
				if (value != null)
					_displayValue += value;
			}

			private void AddDescription(string value)
			{
				if (_description == null)
				{
					_description = value;
					return;
				}
				if (value != null)
					_description += value;
			}

			public void Add(IExpressionEvaluationResult result, RegisteredExpression expression)
			{
				object value = result.Value;
				// A null result value falls back to the expression's default; display value and
				// description likewise fall back to the expression's own text only when the result
				// has none.
				AddValue(value ?? (expression == null ? null : expression.DefaultValue));
				if (result.DisplayValue == null)
				{
					if (expression != null && expression.DisplayValue != null)
						AddDisplayValue(expression.DisplayValue);
				}
				else
				{
					AddDisplayValue(result.DisplayValue);
				}
				if (result.Description == null)
				{
					if (expression != null && expression.Description != null)
						AddDescription(expression.Description);
				}
				else
				{
					AddDescription(result.Description);
				}
				// The first evaluation result sets the field; any later one resets it to Invalid.
				_field = _expressionsAdded > 0 ? FieldUid.Invalid : result.Field;
				_expressionsAdded++;
				_adds++;
			}
		}

		#endregion

		public IExpressionEvaluationResult EvaluateExpression(IServiceLocator services, string expression, FieldUid field, ExpressionEvaluationPolicies policy)
		{
			if (services == null)
				throw new ArgumentNullException("services");
			if (expression == null)
				throw new ArgumentNullException("expression");
			ExpressionAggregationHelper aggregationHelper = new ExpressionAggregationHelper(null);
			// Flag expressions are subtracted from the part count when deciding whether the result
			// is multipart.
			int expressionFlags = 0;

			string remainingExpression = expression;
			while (!string.IsNullOrEmpty(remainingExpression))
			{
				// suche nach $ als Steuerzeichen für Ersetzung
				int start = remainingExpression.IndexOf('$');
				if (start < 0)
				{
					// es kommt kein $ mehr in dem Text vor
					aggregationHelper.Add(remainingExpression);
					break;
				}
				if (start > 0)
				{
					// nehme den Text bis zu dem $
					string unchangedPart = remainingExpression.Substring(0, start);
					aggregationHelper.Add(unchangedPart);
					// gehe hinter den $
					remainingExpression = remainingExpression.Substring(start);
				}
				// finde den Ersetzungsausdruck, der an diese Stelle gehört

				RegisteredExpression regExpression = null;
				int lengthMatched = 0;
				foreach (RegisteredExpression expr in _registeredExpressions)
				{
					// Matchers see the text starting at $; the length they return is how much of
					// it belongs to the expression.
					lengthMatched = expr.Matcher.Invoke(remainingExpression);
					if (lengthMatched > 0)
					{
						regExpression = expr;
						break;
					}
				}
				if (regExpression == null)
				{
					// ersetzung wurde nicht gefunden
					// merke den aktuellen Platzhalter zurück (bis zum nächsten Platzhalter)
					int endPos = remainingExpression.IndexOf('$', 1);
					if (endPos < 0)
						endPos = remainingExpression.Length;
					string placeHolder = remainingExpression.Substring(0, endPos);
					if (_parent != null)
					{
						// suche die Ersetzung in den übergeordneten Elementen
						IExpressionEvaluationResult result = _parent.EvaluateExpression(services, placeHolder, field, policy);
						// With a null expression, the parent's result is taken without default
						// value, display or description fallbacks.
						aggregationHelper.Add(result, null);
					}
					else
					{
						aggregationHelper.Add(placeHolder);
					}
					remainingExpression = remainingExpression.Substring(endPos);
				}
				else
				{
					string part = remainingExpression.Substring(0, lengthMatched);
					remainingExpression = remainingExpression.Substring(lengthMatched);
					// An expression whose policy shares no flag with the requested one is copied
					// verbatim.
					if ((regExpression.EvaluationPolicy & policy) == ExpressionEvaluationPolicies.None)
					{
						aggregationHelper.Add(part);
					}
					else
					{
						// Once a valid default field is taken here, the field variable keeps it
						// for later placeholders in the same string and for the final result.
						if (!field.IsValid)
							field = regExpression.DefaultField;
						IExpressionEvaluationResult result = regExpression.Evaluator == null ? null : 
							regExpression.Evaluator.Invoke(services, field, part);

						// An unfinished result holds a new expression string in Value, which is
						// expanded again until a result reports Finished.
						while (result != null && !result.Finished)
							result = EvaluateExpression(services, (string)result.Value, result.Field, policy);
						if (result != null)
						{
							// On reload, a configuration switch keeps date expressions as raw
							// text; the flag count is bumped here because continue skips the
							// increment at the end of the loop.
							if (policy == ExpressionEvaluationPolicies.EvaluateOnReload && string.CompareOrdinal(regExpression.Name, "DateExpression") == 0)
							{
								var cfgSession = services.TryGet<IConfigurationSession>();
								if (cfgSession != null && string.CompareOrdinal(cfgSession.Configuration.GetWebConfigValue("Query.SaveDateExpressionWithoutEvaluation", "false").ToLowerInvariant(), "true") == 0)
								{
									aggregationHelper.Add(part);
									if (regExpression.IsFlag)
										expressionFlags++;
									continue;
								}
							}
							aggregationHelper.Add(result, regExpression);
						}
					}
					if (regExpression.IsFlag)
						expressionFlags++;
				}
			}
			// More than one non-flag part counts as multipart; literal "Due: " plus one
			// placeholder gives 2.
			if (aggregationHelper.Adds - expressionFlags > 1)
			{
				// A replacing policy on a field that cannot take multipart values reruns the
				// original string under EvaluateAndOrReplaceExpressions; the first condition stops
				// that rerun from recursing again.
				if (policy != ExpressionEvaluationPolicies.EvaluateAndOrReplaceExpressions && 
					( ( policy & ExpressionEvaluationPolicies.Replace) != 0 && 
					  !IsCoreSupportingMultipartExpressions(services, field) ) )
					return EvaluateExpression(services, expression, field, ExpressionEvaluationPolicies.EvaluateAndOrReplaceExpressions);
			}
			return new ExpressionEvaluationResult
							{
								Field = field.IsValid ? field : aggregationHelper.Field,
								Description = aggregationHelper.Description,
								DisplayValue = aggregationHelper.DisplayValue,
								Value = aggregationHelper.Value
							};
		}

		private static bool IsCoreSupportingMultipartExpressions(IServiceLocator services, FieldUid field)
		{
			// Only a known participants field supports multipart expressions; an unknown field
			// counts as not supporting them.
			IFieldSchema fieldSchema = services.Get<IDatabaseSchema>().GetOrDefault(field);
			if (fieldSchema == null)
				return false;
			if (fieldSchema.IsParticipantsField())
				return true;
			return false;
		}
	}
}
