using update.Lib.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Schema;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Defines the document links info area, info area ID 'D3'.
    /// </summary>
    [InfoAreaService("D3")]
    public class DocumentLinksService : InfoAreaServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentLinksService"/> class,
        /// using the specified service locator.
        /// Constructs an instance of the service using
        /// a service locator and the ID of the info area.
        /// </summary>
        public DocumentLinksService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentLinksService"/> class,
        /// using the specified service locator.
        /// </summary>
        public DocumentLinksService(IServiceLocator service)
            : this(service, "D3")
        {
        }
    }
}
