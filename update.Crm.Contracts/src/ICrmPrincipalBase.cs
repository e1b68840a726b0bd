namespace update.Crm.Contracts
{
  using System;
  using System.Security.Principal;

  using update.Lib.Contracts;
  using update.Crm.Contracts.BusinessObjects;

  /// <summary>
  /// Represents an CRM user's identity and roles.
  /// </summary>
  /// <remarks>
  /// This interface is the base class for project specific principal
  /// interfaces. Do not use this interface directly.
  /// </remarks>
  public interface ICrmPrincipalBase : IComparable, ICloneable, IPrincipal
  {
    /// <summary>
    /// Gets the credentials.
    /// </summary>
    ICredentials Credentials { get; }

    /// <summary>
    /// Gets the user's login name.
    /// </summary>
    string LoginName { get; }

    /// <summary>
    /// Gets a value indicating if the current user is a superuser.
    /// </summary>
    bool IsSuperUser { get; }

    /// <summary>
    /// Gets the user's rep id.
    /// </summary>
    int RepId { get; }

    /// <summary>
    /// Gets the user's rep group id.
    /// </summary>
    int RepGroupId { get; }

    /// <summary>
    /// Gets the user's user name.
    /// </summary>
    string UserName { get; }

    /// <summary>
    /// Gets the user's rep name.
    /// </summary>
    string RepName { get; }

    /// <summary>
    /// Gets the user's alias name.
    /// </summary>
    string AliasUserName { get; }

    /// <summary>
    /// Gets the user's last login date in local time.
    /// </summary>
    DateTime LastLoginDate { get; }

    /// <summary>
    /// Gets an IBusinessObject representing the user's rep record.
    /// </summary>
    /// <value>An IBusinessObject representing the user's rep record.</value>
    IBusinessObject Rep { get; }

    /// <summary>
    /// Gets an IBusinessObject representing the user's organizational group record.
    /// </summary>
    /// <value>An IBusinessObject representing the user's rep record. May be null.</value>
    IBusinessObject RepOrgGroup { get; }

    /// <summary>
    /// Gets an IBusinessObject representing the company record where the user's rep record is linked to,
    /// null for superusers.
    /// </summary>
    /// <value>
    /// An IBusinessObject representing the company record where the user's rep record is linked to. Null for superusers.
    /// </value>
    IBusinessObject Company { get; }

    /// <summary>
    /// Gets an IBusinessObject representing the person record where the user's rep record is linked to,
    /// null for superusers.
    /// </summary>
    /// <value>An IBusinessObject representing the person record where the user's rep record is linked to. Null for superusers.</value>
    IBusinessObject Person { get; }

    /// <summary>
    /// Gets an IBusinessObject representing the prospect record where the user's rep record is
    /// linked to, null for superusers and company.
    /// </summary>
    /// <value>An IBusinessObject representing the prospect record where the user's rep record is linked to. Null for superusers and company.</value>
    [Obsolete("Use the ProspectsService FindFor and CreateFor methods to get or create the prospect.")]
    IBusinessObject Prospect { get; }
  }
}
