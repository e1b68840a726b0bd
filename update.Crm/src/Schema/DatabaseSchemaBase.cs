using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Schema
{
    /// <summary>
    /// Base class for client specific database schemata.
    /// </summary>
    internal abstract class DatabaseSchemaBase : IDatabaseSchema, IDisposable
    {
        /// <summary>
        /// Cache of resolved info area schemata keyed by info area id; ordinal comparison makes
        /// lookups case sensitive.
        /// </summary>
        private readonly IDictionary<string, IInfoAreaSchema> _infoAreas = new Dictionary<string, IInfoAreaSchema>(StringComparer.Ordinal);
        private readonly DatabaseSchemaBase _parent;
        private readonly string _schemaSource;
        private readonly VerticalType _vertical;
        private bool _isDisposed;
        
        /// <summary>
        /// The enumeration of infoArea ids.
        /// </summary>
        public abstract IEnumerable<string> InfoAreaIds { get; }
        
        /// <inheritdoc />
        public abstract bool TryGetInfoAreaId(int infoAreaIndex, out string infoAreaId);

        /// <summary>
        /// Constructor for the base database schema class that must be implemented by derived classes.
        /// </summary>
        /// <param name="services">The service locator that is used to resolve the application services.</param>
        /// <param name="parent">The parent database schema or <c>null</c>.</param>
        protected DatabaseSchemaBase(IServiceLocator services, DatabaseSchemaBase parent)
        {
            // The locator is required because the constructor immediately resolves application
            // services from it.
            Services = services ?? throw new ArgumentNullException(nameof(services));

            _parent = parent;
            var assemblyQualifiedName = Services.Get<Core.Contracts.IApplication>().GetType().AssemblyQualifiedName;
            // The source is the assembly qualified type name of the running application, so
            // schemata built by different application types report different sources.
            _schemaSource = $"{assemblyQualifiedName}";
            var app = Services.Get<ICrmBaseApplication>();
            _vertical = app.Vertical;
        }

        IDatabaseSchema IDatabaseSchema.Parent => _parent;

        /// <summary>
        /// Gets the database schema's parent database schema or <c>null</c>.
        /// </summary>
        public DatabaseSchemaBase Parent => _parent;

        /// <summary>
        /// Gets an <see cref="IServiceLocator"/> instance.
        /// </summary>
        public IServiceLocator Services { get; private set; }

        public VerticalType Vertical => _vertical;

        /// <summary>
        /// Returns the source identification of the schema.
        /// </summary>
        public string Source => _schemaSource;

        /// <summary>
        /// Returns the info area schema data for the specified infoAreaIdOrName. 
        /// Contrary to TryGetInfoArea this indexer throws a <see cref="UnknownInfoAreaException"/> if the info area id or name could not be resolved.
        /// </summary>
        /// <param name="infoAreaIdOrName">Either the id of the info area or the name of an info area.</param>
        /// <exception cref="ObjectDisposedException">The session is already disposed or the session is not correctly initialised.</exception>
        /// <exception cref="ArgumentException">The specified info area could not be resolved.</exception>
        /// <returns>An <see cref="IInfoAreaSchema"/> instance.</returns>
        public IInfoAreaSchema this[[NotNull] string infoAreaIdOrName]
        {
            // Unlike TryGetInfoArea, resolution here is strict, so an unknown id or name rethrows
            // UnknownInfoAreaException instead of returning null.
            get
            {
                if (_isDisposed)
                    throw new ObjectDisposedException("DatabaseSchema");

                if (infoAreaIdOrName == null)
                    throw new ArgumentNullException(nameof(infoAreaIdOrName));

                TryGetInfoArea(infoAreaIdOrName, lenient: false, infoAreaSchema: out var infoAreaSchema);
                return infoAreaSchema;
            }
        }

        public bool TryGetInfoArea(string infoAreaIdOrName, out IInfoAreaSchema infoAreaSchema) =>
            TryGetInfoArea(infoAreaIdOrName, lenient: true, infoAreaSchema: out infoAreaSchema);

        /// <summary>
        /// Resolution order is: cached id, then cached name, then cached base id, then creation
        /// through the derived class. The lenient flag only decides whether
        /// UnknownInfoAreaException is swallowed.
        /// </summary>
        private bool TryGetInfoArea(string infoAreaIdOrName, bool lenient, out IInfoAreaSchema infoAreaSchema)
        {
            if (_isDisposed)
                throw new ObjectDisposedException("DatabaseSchema");

            infoAreaSchema = null;

            // An empty string is rejected as well as null, so callers of the lenient overload
            // still get an exception for it.
            if (string.IsNullOrEmpty(infoAreaIdOrName))
            {
                throw new ArgumentException("The info area id must not be null or empty.");
            }

            if (_infoAreas.TryGetValue(infoAreaIdOrName, out infoAreaSchema))
            {
                return true;
            }

            // Name and base id matching is skipped when the parent schema already caches the value
            // as an id, so a parent id never resolves to a local area that merely shares that text
            // as a name or base id.
            if (Parent == null || !Parent._infoAreas.TryGetValue(infoAreaIdOrName, out _))
            {
                // A linear scan over the cache; when several areas share a name, the first in
                // dictionary order wins.
                infoAreaSchema = _infoAreas.Values.FirstOrDefault(ias => string.Compare(ias.InfoAreaName, infoAreaIdOrName, StringComparison.Ordinal) == 0);
                if (infoAreaSchema != null)
                {
                    return true;
                }

                infoAreaSchema = _infoAreas.Values.FirstOrDefault(ias => string.Compare(ias.InfoAreaIdBase, infoAreaIdOrName, StringComparison.Ordinal) == 0);
                if (infoAreaSchema != null)
                {
                    return true;
                }
            }

            try
            {
                // Only a created schema is cached; a null result returns false without caching, so
                // the next call tries creation again.
                infoAreaSchema = CreateInfoAreaSchema(infoAreaIdOrName);
                if (infoAreaSchema != null)
                {
                    // Caching under the created schema's own id means a lookup by name or base id
                    // is found by the scans above on later calls.
                    Add(infoAreaSchema);
                    return true;
                }
                return false;
            }
            catch (UnknownInfoAreaException)
            {
                if (lenient)
                    return false;

                throw;
            }
        }

        /// <summary>
        /// Retrieves the infoAreaId that is associated with the specified baseId.
        /// </summary>
        /// <param name="infoAreaIdBase">The base id to resolve.</param>
        /// <returns>The info area id or an empty string if it could not be resolved.</returns>
        public virtual string GetInfoAreaIdFromBaseId(string infoAreaIdBase)
        {
            // Each id goes through the strict indexer, so an id that cannot be resolved throws
            // rather than being skipped.
            foreach (var infoAreaId in InfoAreaIds)
            {
                var infoAreaSchema = this[infoAreaId];
                // Equals is ordinal and case sensitive; a null InfoAreaIdBase on any schema throws
                // NullReferenceException.
                if (infoAreaSchema.InfoAreaIdBase.Equals(infoAreaIdBase))
                    return infoAreaSchema.InfoAreaId;
            }

            return string.Empty;
        }

        /// <summary>
        /// Disposed the database schema and releases system resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Notifies a database schema instance that it must recreate parts of its internal data model.
        /// </summary>
        /// <param name="options">A <see cref="DatabaseSchemaRefreshOptions"/> value that specifies what parts of the schema must be recreated.</param>
        public virtual void Refresh(DatabaseSchemaRefreshOptions options)
        {
            // All drops every cached schema so they are rebuilt on demand; any other option is
            // passed on to the cached schemata, which keep their identity.
            if (options == DatabaseSchemaRefreshOptions.All)
            {
                _infoAreas.Clear();
            }
            else
            {
                foreach (var infoArea in _infoAreas.Values)
                {
                    infoArea?.Refresh(options);
                }
            }
        }

        /// <summary>
        /// Tries to create a schema instance that describes the specified info area resource.
        /// </summary>
        /// <param name="infoAreaId">The identifier of the info area resource.</param>
        /// <returns>A new <see cref="IInfoAreaSchema"/>instance or null if the info area schema could not be created.</returns>
        protected abstract IInfoAreaSchema CreateInfoAreaSchema(string infoAreaId);
        
        /// <summary>
        /// Only an explicit Dispose clears the cache; a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (_isDisposed || !isDisposing)
                return;

            _infoAreas.Clear();
            _isDisposed = true;
        }

        protected internal virtual void Add(IInfoAreaSchema schema)
        {
            // The indexer assignment replaces an existing schema with the same id instead of
            // throwing on a duplicate.
            _infoAreas[schema.InfoAreaId] = schema;
        }
    }
}
