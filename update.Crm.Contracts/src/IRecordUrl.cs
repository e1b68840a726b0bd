namespace update.Crm.Contracts
{
  using System.Collections.Generic;

  using update.Crm.Core.Contracts;

  using ApplicationType = update.Crm.Core.Contracts.ApplicationType;

  /// <summary>
  /// Defines a record url contract.
  /// </summary>
  public interface IRecordUrl
  {
    /// <summary>
    /// Gets or sets the record uid.
    /// </summary>
    RecordUid Uid { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Gets or sets the primary key.
    /// </summary>
    string PrimaryKey { get; set; }

    /// <summary>
    /// Gets the properties.
    /// </summary>
    IDictionary<string, object> Properties { get; }

    /// <summary>
    /// Gets the url.
    /// </summary>
    string Url { get; }

    /// <summary>
    /// Gets the url for the specified application type.
    /// </summary>
    /// <param name="applicationType">Type of the application.</param>
    /// <returns>The url for the specified application type if known; otherwise the url for <see cref="ApplicationType.Web"/>.</returns>
    string UrlFor(
      ApplicationType applicationType);
  }
}
