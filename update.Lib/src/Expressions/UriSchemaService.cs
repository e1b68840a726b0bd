using System;
using System.Collections.Generic;

using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Lib.Expressions
{
    /// <summary>
    /// The URI handler service.
    /// </summary>
    [Export(typeof(IUriSchemaService))]
    public class UriSchemaService : IUriSchemaService
    {
        /// <summary>
        /// Schema names match case-insensitively, so "RES" and "res" reach the same handler.
        /// </summary>
        private readonly Dictionary<string, IUriSchemaHandler> _uriSchemata = new Dictionary<string, IUriSchemaHandler>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets or sets the default schema.
        /// </summary>
        public string DefaultSchema
        {
            get;
            set;
        }

        /// <summary>
        /// Registers a URI schema handler.
        /// </summary>
        /// <param name="uriSchema">
        /// The URI schema.
        /// </param>
        /// <param name="handler">
        /// The handler.
        /// </param>
        public void RegisterUriSchemaHandler(string uriSchema, IUriSchemaHandler handler)
        {
            if (uriSchema == null)
            {
                throw new ArgumentNullException("uriSchema");
            }
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // Registering a schema again replaces the earlier handler without warning.
            _uriSchemata[uriSchema] = handler;
        }

        /// <summary>
        /// Gets a URI schema handler for the schema. Returns null if there is no such schema.
        /// </summary>
        /// <param name="uriSchema">
        /// The schema.
        /// </param>
        /// <returns>
        /// The <see cref="IUriSchemaHandler"/>.
        /// </returns>
        public IUriSchemaHandler TryGetUriSchemaHandler(string uriSchema)
        {
            IUriSchemaHandler handler;

            // A null schema throws ArgumentNullException from the dictionary rather than returning
            // null.
            _uriSchemata.TryGetValue(uriSchema, out handler);

            return handler;
        }

        /// <summary>
        /// Gets a URI schema handler for the schema.
        /// </summary>
        /// <param name="uriSchema">
        /// The schema.
        /// </param>
        /// <returns>
        /// The <see cref="IUriSchemaHandler"/>.
        /// </returns>
        public IUriSchemaHandler GetUriSchemaHandler(string uriSchema)
        {
            // An unregistered schema throws KeyNotFoundException. Use TryGetUriSchemaHandler to
            // get null instead.
            return _uriSchemata[uriSchema];
        }
    }
}
