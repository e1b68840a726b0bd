namespace update.Crm.Contracts
{
  using System.Security.Principal;

  /// <summary>
  /// Provides Crm menu functionality<br />
  /// Inherits from <see cref="ICrmPrincipalBase"/><br />
  public interface ICrmPrincipal : ICrmPrincipalBase
  {
    /// <summary>
    /// Gets Caption of the person relation table.
    /// </summary>
    /// <value>
    /// Caption of the person relation table.
    /// </value>
    string PersonTableCaption { get; }
    /// <summary>
    /// Gets Caption of the company relation table.
    /// </summary>
    /// <value>
    /// Caption of the company relation table.
    /// </value>
    string CompanyTableCaption { get; }
  }
}
