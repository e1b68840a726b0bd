using System;
using update.Lib.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Filters;
using update.Crm.Schema;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Defines the documents info area, info area ID 'D1'.
    /// </summary>
    [InfoAreaService("D1")]
    public class DocumentsService : DocumentsServiceBase
    {
        /// <summary>
        /// Separate from the static field of the customer documents service, so each info area
        /// keeps its own schema.
        /// </summary>
        private static DocumentKeySchema _documentKeySchema;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsService"/> class,
        /// using the specified service locator.
        /// Constructs an instance of the service
        /// using a service locator and the ID of the info area.
        /// </summary>
        public DocumentsService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsService"/> class,
        /// using the specified service locator.
        /// </summary>
        public DocumentsService(IServiceLocator service)
            : this(service, "D1")
        {
        }

        /// <summary>
        /// Gets the document key schema.
        /// </summary>
        public static DocumentKeySchema DocumentKeySchema
        {
            get
            {
                // The lazy initialization is unsynchronized, so concurrent first reads may build
                // the schema twice from identical arguments.
                if (_documentKeySchema == null)
                    _documentKeySchema = new DocumentKeySchema('A', DocumentsCustomFieldIds.DocumentKey,
                        new[] { 0, 1 }, 1);
                return _documentKeySchema;
            }
        }

        /// <summary>
        /// Gets the key schema for the documents info area.
        /// </summary>
        /// <value>The key schema.</value>
        public override DocumentKeySchema KeySchema
        {
            get { return DocumentKeySchema; }
        }

        /// <summary>
        /// Creates the named filter. If this implementation doesn't specifically create the
        /// filter with the specified name, the return value is <c>null</c>.
        /// </summary>
        /// <param name="filterName">Name of the filter. This can also be a <see cref="FilterKeys" /> value.</param>
        /// <returns>The filter node.</returns>
        public override Crm.Filters.FilterNodeBase CreateNamedFilter(string filterName)
        {
            // Only "$Owner" is handled here. Every other name returns null, matching the base
            // class default.
            if (filterName == "$Owner")
            {
                var user = Session.User;

                // Same owner rule as the customer documents area: field 11 equals the rep or the
                // rep group, or field 5 is false.
                return Filter.Or(
                    Filter.Equals(11, Filter.Value(user.RepId)),
                    Filter.Equals(11, Filter.Value(user.RepGroupId)),
                    Filter.Equals(5, Filter.Value(false)));
            }

            return null;
        }
    }
}
