using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;

namespace update.Configuration.Extensions
{
    public static class FilterServiceExtensions
    {
        /// <summary>
        /// The filter unit of the given name, or null.
        /// </summary>
        public static Filter GetFilter(this IFilterService service, string name, UnitLookupOptions lookupOptions)
        {
            return service.GetUnit(name, lookupOptions);
        }
    }
}
