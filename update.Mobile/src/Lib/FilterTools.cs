using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Configuration;

namespace update.Mobile.Lib
{
    /// <summary>
    /// Some tools for filter handling.
    /// </summary>
    public static partial class FilterTools
    {
        /// <summary>
        /// Evaluates placeholder values of template filters.
        /// </summary>
        /// <param name="services">Service locator. Must not be null.</param>
        /// <param name="infoAreaId">The info area of the filter.</param>
        /// <param name="node">Template filter node which contains placeholders.</param>
        /// <param name="parameters">Value for the placeholders.</param>
        /// <remarks>
        /// Filter must be of infoarea infoAreaId.
        /// </remarks>
        /// <returns>Evaluated filter node or null for invalid filters.</returns>
        public static FilterNode EvaluateTemplateFilter(IServiceLocator services, string infoAreaId, FilterNode node, IDictionary<string, ParameterValue> parameters)
        {
            // A null template gives a null result without touching the service locator.
            if (node == null)
            {
                return null;
            }
            // A new evaluator is created per call because the info area schema is stored in
            // evaluator state during Execute.
            TemplateFilterEvaluator evaluator = new TemplateFilterEvaluator(services)
                                                {
                                                    InfoAreaId = infoAreaId,
                                                    Parameters = parameters
                                                };
            return evaluator.Execute(node);
        }
    }
}
