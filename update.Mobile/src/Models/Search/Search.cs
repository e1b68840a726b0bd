/*
 * Search page model that derives from SearchOptions, so it carries its own query. It adds a title,
 * a filter name, ghost text, a header, search actions, result shims and a result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts;

namespace update.Mobile.Models.Search
{
    [SuppressMessage( "Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces" )]
    public class Search : SearchOptions
    {
        #region Constructors

        public Search()
        {
        }


        public Search(SearchOptions options)
            : base(options)
        {
        }


        #endregion

        #region Properties

        public string Title { get; set; }
        public string FilterName { get; set; }

        public string GhostText { get; set; }

        public Header TopHeader { get; set; }

        public SearchActions Searches { get; set; }

        public IList<SearchOptions> ResultShims { get; set; }

        public SearchResult Result { get; set; }

        #endregion

        #region ...

        /// <summary>
        /// Copies this search into a plain SearchOptions with Execute 1 and no term. The action to
        /// search therefore carries neither an execute argument nor a term argument.
        /// </summary>
        public UrlAction ToFormAction()
        {
            return new SearchOptions( this ) { Execute = 1, Term = null }.ToAction( null );
        }

        #endregion
    }
}
