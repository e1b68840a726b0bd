/*
 * Holds one page of search results: the items found, whether more exist, and how many were
 * skipped.
 */
using System.Collections.Generic;

namespace update.Lib.Collections
{
  public class FindResult<T> : IFindSkipResult<T>
  {
    #region Implementation of IFindResult<T>

    public IList<T> Items { get; set; }
    public bool MoreExist { get; set; }

    #endregion

    #region Implementation of IFindSkipResult<T>

    public int Skipped { get; set; }

    #endregion
  }
}
