/*
 * Identifies a catalog, an optional current value and a name, and builds the popup action that
 * lists the catalog's values. ToAction and BuildActionArguments are virtual, so subclasses can
 * change the route and append their own arguments after these.
 */
namespace update.Mobile.Models.Catalogs
{
    using System.Collections.Generic;

    using update.Crm.Contracts;
    using update.Mobile.Extensions;

    public class CatalogValueListOptions
    {
        public CatalogValueListOptions()
        {
        }

        public CatalogValueListOptions(CatalogValueListOptions options)
        {
            Catalog = options.Catalog;
            Value = options.Value;
            Name = options.Name;
        }

        public CatalogUid Catalog { get; set; }
        public CatalogValueUid Value { get; set; }
        public string Name { get; set; }

        public virtual UrlAction ToAction(string href = null)
        {
            var action = new UrlAction
            {
                Url = href ?? "catalogs/list",
                Target = "_popup"
            };

            BuildActionArguments(action.Arguments);

            return action;
        }

        protected virtual void BuildActionArguments(IList<UrlActionArgument> arguments)
        {
            // Catalog and value are written only when IsValid holds; ids that fail it are left out
            // of the action.
            if (Catalog.IsValid)
            {
                arguments.Add("catalog", Catalog);
            }

            if (Value.IsValid)
            {
                arguments.Add("value", Value);
            }

            if (!string.IsNullOrEmpty(Name))
            {
                arguments.Add("name", Name);
            }
        }
    }
}
