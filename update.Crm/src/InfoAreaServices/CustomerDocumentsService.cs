using System;
using update.Lib.Contracts.Services;
using update.Crm.Schema;
using update.Crm.Filters;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.InfoAreaServices
{
    /// <summary>
    /// Defines the customer documents info area, info area ID 'D2'.
    /// </summary>
    [InfoAreaService("D2")]
    public class CustomerDocumentsService : DocumentsServiceBase
    {
        /// <summary>
        /// Built once on first read and then shared by every instance of this service, because the
        /// field is static.
        /// </summary>
        private static DocumentKeySchema _documentKeySchema;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerDocumentsService"/> class,
        /// using the specified service locator.
        /// Constructs an instance of the service using
        /// a service locator and the ID of the info area.
        /// </summary>
        public CustomerDocumentsService(IServiceLocator service, string infoAreaId)
            : base(service, infoAreaId)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerDocumentsService"/> class,
        /// using the specified service locator.
        /// </summary>
        public CustomerDocumentsService(IServiceLocator service)
            : this(service, "D2")
        {
        }

        /// <summary>
        /// Gets the document key schema.
        /// </summary>
        public static DocumentKeySchema DocumentKeySchema
        {
            get
            {
                // The lazy check is not locked, so two threads on first access may each build a
                // schema. The last write wins, and both schemas are built from the same arguments.
                if (_documentKeySchema == null)
                    _documentKeySchema = new DocumentKeySchema('K', CustomerDocumentsCustomFieldIds.DocumentKey,
                        new[] { 0, 1 }, 2);
                return _documentKeySchema;
            }
        }

        /// <summary>
        /// Gets the key schema for the documents info area.
        /// </summary>
        /// <value>The key schema.</value>
        public override DocumentKeySchema KeySchema
        {
            // Returns the shared static schema, so every instance reports the same key layout.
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
            // "$Owner" is the only name this service builds a filter for. Any other name falls
            // through to null.
            if (filterName == "$Owner")
            {
                var user = Session.User;

                // A record matches when field 11 holds the user's rep ID or rep group ID, or when
                // field 5 is false. All three tests act on the same user snapshot.
                return Filter.Or(
                    Filter.Equals(11, Filter.Value(user.RepId)),
                    Filter.Equals(11, Filter.Value(user.RepGroupId)),
                    Filter.Equals(5, Filter.Value(false)));
            }

            return null;
        }
    }
}
