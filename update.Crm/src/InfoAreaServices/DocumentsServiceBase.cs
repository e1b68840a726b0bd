using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Service class that abstract of the documents info area <see cref="BaseConstants.InfoAreaIndex.Documents"/>
    /// that represents the "Attachments" info area.
    /// This class is used to retrieve generic document information.
    /// </summary>
    public abstract class DocumentsServiceBase : InfoAreaServiceBase, IDocumentsInfoAreaService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsServiceBase"/> class,
        /// using the specified service locator.
        /// </summary>
        protected DocumentsServiceBase(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {
        }

        /// <summary>
        /// Gets the key schema for the documents info area.
        /// </summary>
        /// <value>The key schema.</value>
        public abstract DocumentKeySchema KeySchema { get; }

        /// <summary>
        /// Creates the named filter. If this implementation doesn't specifically create the
        /// filter with the specified name, the return value is <c>null</c>.
        /// </summary>
        /// <param name="filterName">Name of the filter. This can also be a <see cref="FilterKeys" /> value.</param>
        /// <returns>The filter node.</returns>
        public virtual Crm.Filters.FilterNodeBase CreateNamedFilter(string filterName)
        {
            // The default has no named filters. Callers must treat null as meaning no filter of
            // that name exists.
            return null;
        }
    }
}
