using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for headers.</summary>
    public static class HeaderExtensions
    {
        /// <summary>
        /// Loads the first non-default header among all specified ones; falls back to the first
        /// header, which exists, if no non-default header exists.
        /// </summary>
        /// <param name="headerService">The header service.</param>
        /// <param name="headerNames">The names of the headers to look up.</param>
        /// <param name="scope">The scope.</param>
        /// <returns>The header with the specified name; otherwise, <see langword="null" />.</returns>
        [CanBeNull]
        public static Header GetHeaderByFullName(this IHeaderService headerService, IEnumerable<string> headerNames, UnitLookupOptions scope)
        {
            // This holds the first DEFAULT header found, in case no non-default header turns up
            // later.
            Header defaultHeader = null;

            foreach (var headerName in headerNames)
            {
                // Lookups run in order, and the loop stops at the first non-default hit, so later
                // names are not queried.
                var config = headerService.GetHeaderByFullName(headerName, scope);
                if (config != null)
                {
                    if (!config.IsDefaultHeader())
                        return config;

                    // Only the first default hit is kept; later default hits are ignored.
                    if (defaultHeader == null)
                        defaultHeader = config;
                }
            }

            // Null is returned when no name resolves to a header, including when headerNames is
            // empty.
            return defaultHeader;
        }

        /// <summary> Determines whether the header is the default system header.</summary>
        /// <param name="header">The header to examine.</param>
        /// <returns> <see langword="true" />, if the header is the default header; otherwise, <see langword="false" />.</returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "The check in this method is valid for headers only!")]
        public static bool IsDefaultHeader(this Header header)
        {
            // The unit name must match "DEFAULT" exactly, including case.
            return header != null && string.CompareOrdinal(header.UnitName, "DEFAULT") == 0;
        }
    }
}
