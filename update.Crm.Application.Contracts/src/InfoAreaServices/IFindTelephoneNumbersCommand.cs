namespace update.Crm.Contracts.InfoAreaServices
{
  using System.Collections.Generic;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Contracts.Filters;
  using update.Crm.Contracts.Links;

  /// <summary>
  /// Provides telephonenumber searching<br />
  /// Inherits from <see cref="IInfoAreaCommand"/>
  /// </summary>
  public interface IFindTelephoneNumbersCommand : IInfoAreaCommand
  {
    /// <summary>
    /// Gets or sets the max rows.
    /// </summary>
    /// <value>
    /// The max rows.
    /// </value>
    int MaxRows { get; set; }

    /// <summary>
    /// Gets or sets the skip rows.
    /// </summary>
    /// <value>
    /// The skip rows.
    /// </value>
    int SkipRows { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is an email address.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is email; otherwise, <c>false</c>.
    /// </value>
    bool IsEmail { get; set; }

    /// <summary>
    /// Gets or sets the filter.
    /// </summary>
    /// <value>
    /// The filter.
    /// </value>
    IFilterNode Filter { get; set; }

    /// <summary>
    /// Link that limits the search to records related to a given business object.
    /// </summary>
    IBusinessObjectLink Link { get; set; }

    /// <summary>
    /// When true, the search is limited to numbers related to companies.
    /// </summary>
    bool CompanyRelated { get; set; }

    /// <summary>
    /// Gets the results.
    /// </summary>
    /// <value>
    /// The results.
    /// </value>
    IList<IBusinessObject> Results { get; }

    /// <summary>
    /// Executes this instance.
    /// </summary>
    /// <returns></returns>
    IList<IBusinessObject> Execute();
  }
}
