/*
 * Writes every registered filter expression under one "expressionValues" element, with one child
 * element named after each expression. Each child holds the expression's evaluated value, display
 * value and description. If the expression has a valid default field, its value is first converted
 * to filter-string form using that field's schema.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Extensions
{
    static class FilterExpressionsServiceExtensions
    {
        public static void Feed(this IExpressionsService expressions, IServiceLocator services, IChannelWriter writer)
        {
            // Both services and writer are checked before any output, so a null never leaves a
            // half-written element behind.
            if (services == null)
                throw new ArgumentNullException("services");
            if (writer == null)
                throw new ArgumentNullException("writer");

            // The schema is resolved once and reused for every expression that has a default
            // field.
            var database = services.Get<IDatabaseSchema>();

            writer.WriteElementStart("expressionValues");
            foreach (var expression in expressions.RegisteredExpressions)
            {
                var name = expression.Name;
                writer.WriteElementStart(name);
                // Asking for all three policies in one call fills the value, the display value and
                // the description from a single evaluation.
                var result = expressions.EvaluateExpression(services, name, 
                    ExpressionEvaluationPolicies.Value 
                    | ExpressionEvaluationPolicies.DisplayValue
                    | ExpressionEvaluationPolicies.Description
                    );
                var value = result.Value;
                // The schema lookup only runs for a valid default field; other values are written
                // without conversion.
                if (expression.DefaultField.IsValid)
                {
                    var fieldSchema = database[expression.DefaultField.InfoAreaId][expression.DefaultField.FieldId];
                    value = FilterTools.ValueToFilterString(services, value, fieldSchema);
                }
                // A null value stays null rather than becoming an empty string, so readers can
                // tell a missing value from a blank one.
                String convertedValue = value != null ? value.ToString() : null;
                writer.Write("value", convertedValue);
                writer.Write("displayValue", result.DisplayValue);
                writer.Write("description", result.Description);
                writer.WriteElementEnd();
            }
            writer.WriteElementEnd();
        }
    }
}
