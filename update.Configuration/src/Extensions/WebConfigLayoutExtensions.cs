/*
 * Collects the external catalogs that a web config layout's fields refer to, keyed by catalog
 * name, and fills in their entries from any registered provider. Names come from each field of
 * every tab, and duplicates collapse into one entry.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using update.Configuration.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Extensions;

#endregion

namespace update.Configuration.Extensions
{
    public static class WebConfigLayoutExtensions
    {
        public static IDictionary<string, ExternalCatalog> GetExternalCatalogs(this WebConfigLayout layout)
        {
            var catalogsByName = new Dictionary<string, ExternalCatalog>();

            if (layout.Tabs != null)
            {
                foreach (var tab in layout.Tabs)
                {
                    if (tab.Fields != null)
                    {
                        foreach (var field in tab.Fields)
                        {
                            string catalogName = null;
                            // A "$"-prefixed OptionsFrom is used as the catalog name as it is, and
                            // it takes precedence over the Catalog type.
                            if (field.OptionsFrom != null && field.OptionsFrom.StartsWith("$", StringComparison.CurrentCulture))
                            {
                                catalogName = field.OptionsFrom;
                            }
                            else if (field.Type == "Catalog" && !string.IsNullOrEmpty(field.InfoAreaId) && field.FieldId >= 0)
                            {
                                // Catalog fields get a generated name, so info area "FI" and field
                                // 4 give "$CAT;FI;4". An empty info area or a negative FieldId
                                // gives no catalog.
                                catalogName = "$CAT;" + field.InfoAreaId + ";" + field.FieldId;
                            }

                            if ((catalogName != null) && !catalogsByName.ContainsKey(catalogName))
                            {
                                catalogsByName.Add(catalogName, new ExternalCatalog { Name = catalogName });
                            }
                        }
                    }
                }
            }

            // Populate catalogs if a providers are available
            var registry = Session.Current.TryGet<IExternalCatalogsProviderRegistry>();
            if (registry != null)
            {
                foreach (var catalog in catalogsByName.Values)
                {
                    // The text before the first ';' names the provider, and the rest is handed to
                    // it. "$CAT;FI;4" asks provider "$CAT" for "FI;4", and a name without ';'
                    // passes null.
                    int pos = catalog.Name.IndexOf(';');
                    string providerName = (pos < 0) ? catalog.Name : catalog.Name.Substring(0, pos);

                    IExternalCatalogsProvider provider;
                    if (registry.TryGetProvider(providerName, out provider))
                    {
                        var contractCatalog = provider.TryGetExternalCatalog(pos < 0 ? null : catalog.Name.Substring(pos + 1));
                        if (contractCatalog != null)
                        {
                            // Catalogs with no provider or no result keep their Entries unset, but
                            // they stay in the result.
                            catalog.Entries = contractCatalog.Entries;
                        }
                    }
                }
            }

            // Returns null, not an empty dictionary, when no field refers to a catalog.
            return catalogsByName.Count > 0 ? catalogsByName : null;
        }
    }
}
