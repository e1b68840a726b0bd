/*
 * Extends the catalog value list options with a header and a tag, and opens the catalogs/selector
 * route as a popup. Its BuildActionArguments override appends these two after the base catalog,
 * value and name arguments.
 */
namespace update.Mobile.Models.Catalogs
{
    using System.Collections.Generic;

    using update.Mobile.Extensions;

    public class CatalogSelectorOptions : CatalogValueListOptions
    {
        /// <summary>
        /// Header starts as "Select", so it is written into actions unless a caller clears it.
        /// </summary>
        public CatalogSelectorOptions()
        {
            Header = "Select";
        }

        public CatalogSelectorOptions(CatalogSelectorOptions options)
            : base(options)
        {
            Tag = options.Tag;
            Header = options.Header;
        }

        public string Header { get; set; }
        public string Tag { get; set; }

        /// <summary>
        /// Uses the same _popup target as the base list action; only the default URL differs.
        /// </summary>
        public override UrlAction ToAction(string href = null)
        {
            var action = new UrlAction
            {
                 Url = href ?? "catalogs/selector",
                Target = "_popup"
            };

            BuildActionArguments(action.Arguments);

            return action;
        }

        protected override void BuildActionArguments(IList<UrlActionArgument> arguments)
        {
            base.BuildActionArguments(arguments);

            if (!string.IsNullOrEmpty(Tag))
            {
                arguments.Add("tag", Tag);
            }

            if (!string.IsNullOrEmpty(Header))
            {
                arguments.Add("header", Header);
            }
        }
    }
}
