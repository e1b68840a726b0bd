namespace update.Crm.Reporting {
    #region Imports

    using Contracts;
    using Contracts.Catalogs;
    using Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;
    using Catalogs;
    using Extensions;

    #endregion

    /// <summary>
    ///     An extension object for <c>XslCatalogsResolver</c> providing catalog resolving functions.
    /// </summary>
    /// <remarks>
    ///     Supported transformation functions:<br/>
    ///     * Text from Catalog Code: <c>text = crmCatalogs:TextFromCode(catalog, code)</c><br/>
    ///     * Text from Catalog External Key: <c>text = crmCatalogs:TextFromExternalKey(catalog, externalKey)</c><br/>
    ///     * Code from Catalog Text: <c>code = crmCatalogs:CodeFromText(catalog, text)</c><br/>
    ///     * Code from Catalog External Key: <c>code = crmCatalogs:CodeFromExternalKey(catalog, externalKey)</c><br/>
    ///     * External Key from Catalog Code: <c>externalKey = crmCatalogs:ExternalKeyFromCode(catalog, code)</c><br/>
    ///     * External Key from Catalog Text: <c>externalKey = crmCatalogs:ExternalKeyFromText(catalog, text)</c><br/>
    ///     <br/>
    ///     Returns <c>string.Empty</c> (or code = <c>-1</c> respectively) if the resolver could not break down the mapping.
    /// </remarks>
    [Export(Name = @"ReportExtensions/Catalogs", Scope = @"$transient")]
    public sealed class XslCatalogsExtensionObject {
        #region Fields

        private readonly ICatalogValuesCache _cache;
        private readonly IServiceLocator _services;

        #endregion

        #region Construction

        /// <summary>
        /// Creates a new instance of the <see cref="XslCatalogsExtensionObject"/> object.
        /// </summary>
        /// <param name="services">The scoped host services container.</param>
        public XslCatalogsExtensionObject([NotNull] IServiceLocator services) {
            if (services == null) {
                throw new System.ArgumentNullException("services");
            }
            this._services = services;

            // Each instance owns its own cache, so cached values last only as long as the
            // instance.
            this._cache = new CatalogValuesCache(this._services);
        }

        #endregion

        #region Public Interface

        /// <summary>
        /// Returns the corresponding catalog value text for the supplied
        /// catalog code.
        /// </summary>
        public string TextFromCode(string catalog, int code) {
            // CatalogUid.Parse gets the raw catalog string; a null result becomes an empty string
            // for the XSL caller.
            return this._cache.TextFromCode(CatalogUid.Parse(catalog), code) ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding catalog value text for the supplied
        /// catalog code.
        /// </summary>
        public string TextFromCode(string catalog, int code, string parentValue) {
            return this._cache.TextFromCode(CatalogUid.Parse(catalog), code, parentValue) ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding text for the supplied catalog external key.
        /// </summary>
        public string TextFromExternalKey(string catalog, string externalKey) {
            return this._cache.TextFromExternalKey(CatalogUid.Parse(catalog), externalKey) ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding text for the supplied catalog external key.
        /// </summary>
        public string TextFromExternalKey(string catalog, string externalKey, string parentValue) {
            return this._cache.TextFromExternalKey(CatalogUid.Parse(catalog), externalKey, parentValue) ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding catalog code for the supplied catalog text.
        /// </summary>
        public int CodeFromText(string catalog, string text) {
            // -1 signals that no value was found, matching the contract described in the class
            // remarks.
            var result = this._cache.ValueFromText(CatalogUid.Parse(catalog), text);
            if (result != null) {
                return result.Code;
            }
            return -1;
        }

        /// <summary>
        /// Returns the corresponding catalog code for the supplied catalog text.
        /// </summary>
        public int CodeFromText(string catalog, string text, string parentValue) {
            var result = this._cache.ValueFromText(CatalogUid.Parse(catalog), text, parentValue);
            if (result != null) {
                return result.Code;
            }
            return -1;
        }


        /// <summary>
        /// Returns the corresponding catalog code for the supplied catalog external key.
        /// </summary>
        public int CodeFromExternalKey(string catalog, string externalKey) {
            var result = this._cache.ValueFromExternalKey(CatalogUid.Parse(catalog), externalKey);
            if (result != null) {
                return result.Code;
            }
            return -1;
        }

        /// <summary>
        /// Returns the corresponding catalog code for the supplied catalog external key.
        /// </summary>
        public int CodeFromExternalKey(string catalog, string externalKey, string parentValue) {
            var result = this._cache.ValueFromExternalKey(CatalogUid.Parse(catalog), externalKey, parentValue);
            if (result != null) {
                return result.Code;
            }
            return -1;
        }


        /// <summary>
        /// Returns the corresponding external key for the supplied catalog code.
        /// </summary>
        public string ExternalKeyFromCode(string catalog, int code) {
            var result = this._cache.ValueFromCode(CatalogUid.Parse(catalog), code);
            // Both a missing value and a value without an external key give an empty string.
            return result == null ? string.Empty : result.ExternalKey ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding external key for the supplied catalog code.
        /// </summary>
        public string ExternalKeyFromCode(string catalog, int code, string parentValue) {
            var result = this._cache.ValueFromCode(CatalogUid.Parse(catalog), code, parentValue);
            return result == null ? string.Empty : result.ExternalKey ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding external key for the supplied catalog text.
        /// </summary>
        public string ExternalKeyFromText(string catalog, string text) {
            var result = this._cache.ValueFromText(CatalogUid.Parse(catalog), text);
            return result == null ? string.Empty : result.ExternalKey ?? string.Empty;
        }

        /// <summary>
        /// Returns the corresponding external key for the supplied catalog text.
        /// </summary>
        public string ExternalKeyFromText(string catalog, string text, string parentValue) {
            var result = this._cache.ValueFromText(CatalogUid.Parse(catalog), text, parentValue);
            return result == null ? string.Empty : result.ExternalKey ?? string.Empty;
        }

        #endregion
    }
}
