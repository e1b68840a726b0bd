using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Filters;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
    /// <summary>
    /// Specifies an interface that can be implemented by a filter to provide explicit parameter value support.
    /// This interface is used in batch mode only.
    /// </summary>
    internal interface IFilterParameterValueProvider
    {
        /// <summary>
        /// Tries to retrieve the filter parameter value that is associated with the specified filter element.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="filterValue">The filter element.</param>
        /// <param name="value">The retrieved value.</param>
        /// <returns>True for success, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage(
            "Microsoft.Design",
            "CA1021:AvoidOutParameters",
            MessageId = "2#")]
        bool TryGetParameterValue(IFilterValuePrepareContext context, IFilterValue filterValue, out object value);
    }
}
