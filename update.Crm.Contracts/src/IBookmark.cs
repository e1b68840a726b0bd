namespace update.Crm.Contracts
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Describes a short cut to a view.
  /// </summary>
  public interface IBookmark
  {
    /// <summary>
    /// The uniform resource identifier of the bookmark.
    /// </summary>
    Uri Uri { get; set; }

    /// <summary>
    /// The name of the bookmark.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// The label of the bookmark.
    /// </summary>
    string Label { get; set; }

    /// <summary>
    /// The date where the bookmark has been last modified.
    /// </summary>
    DateTime LastWriteTime { get; set; }

    /// <summary>
    /// The date where the bookmark has been created.
    /// </summary>
    DateTime CreationTime { get; set; }

    /// <summary>
    /// The owner user name of the bookmark.
    /// </summary>
    string OwnerUserName { get; set; }

    /// <summary>
    /// A value indicating whether the bookmark is private or shared with all users.
    /// </summary>
    bool IsPrivate { get; set; }

    /// <summary>
    /// A value indicating whether the bookmark is quick query or not.
    /// </summary>
    bool IsQuickQuery { get; set; }

    /// <summary>
    /// Gets a value indicating whether the bookmark is used b mail merge profile or not.
    /// </summary>
    bool IsUsedByMailMerge { get; set; }

    /// <summary>
    /// The XML format to use.
    /// </summary>
    int FormatFlag { get; set; }

    /// <summary>
    /// A collection of additional column headers.
    /// </summary>
    List<string> AdditionalColumnHeaders { get; set; }

    /// <summary>
    /// A collection of additional columns.
    /// </summary>
    List<string> AdditionalColumns { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the bookmark is read-only or not.
    /// </summary>
    bool IsReadOnly { get; set; }

    /// <summary>
    /// A string that represents every fields of this bookmark used by mail merge profile.
    /// </summary>
    string UsedFieldIds { get; set; }

    /// <summary>
    /// A string that represents all info area Id used.
    /// </summary>
    string UsedInfoAreaIds { get; set; }

    /// <summary>
    /// The rep Ids and login names with optional properties.
    /// </summary>
    string SharedWith { get; set; }

    /// <summary>
    /// The HTML description of the bookmark.
    /// </summary>
    string Description { get; set; }

    /// <summary>
    /// A value indicating whether if the bookmark is shared with all users.
    /// </summary>
    bool SharedToAll { get; set; }

    /// <summary>
    /// A value indicating whether if the bookmark is shared from an external storage or not.
    /// </summary>
    bool SharedFromExternalStorage { get; set; }

    /// <summary>
    /// The Id of the entity to be saved, only for saving attached bookmarks.
    /// </summary>
    long EnityId { get; set; }
  }
}
