namespace update.Crm.Contracts.Data
{
  using System.Collections.Generic;
  using update.Lib.Contracts;
  using update.Crm.Contracts.Filters;

  /// <summary>
  /// Searches saved queries; the Include flags choose which kinds are returned.
  /// </summary>
  public interface IFindQueriesCommand : ICommand
  {
    bool IncludePublic { get; set; }

    bool IncludePrivate { get; set; }

    bool IncludeHidden { get; set; }

    /// <summary>
    /// Infoarea to Search
    /// </summary>
    string InfoAreaId { get; set; }

    /// <summary>
    /// Upper limit on the number of bookmarks returned.
    /// </summary>
    int MaxRows { get; set; }

    /// <summary>
    /// Filter Query
    /// </summary>
    IFilterNode Filter { get; set; }

    /// <summary>
    /// Indicates, that we're only interested in the meta data of the query, not it's content! 
    /// </summary>
    QueryStorageMode LoadStorageMode { get; set; }

    /// <summary>
    /// Returns the search results.
    /// </summary>
    ICollection<IBookmark> Execute();

    /// <summary>
    /// Holds the bookmarks found by the last Execute call.
    /// </summary>
    ICollection<IBookmark> Results { get; set; }
  }
}
