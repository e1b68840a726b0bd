namespace update.Crm.Contracts
{
  using System.Collections.Generic;

  using update.Lib.Contracts;
  using update.Lib.Contracts.Services;
  using update.Crm.Core.Contracts;

  using ApplicationType = update.Crm.Core.Contracts.ApplicationType;
  using IApplication = update.Lib.Contracts.IApplication;

  /// <summary>
  /// Holds application-wide information and initialization code.
  /// </summary>
  /// <remarks>
  /// This interface is the base class for project specific application
  /// interfaces. Do not use this interface directly. For a very quick way
  /// to create an application use the template "CRM Application".
  /// </remarks>
  public interface ICrmBaseApplication : IApplication, ISessionFactory
  {
    /// <summary>
    /// Gets the vertical type the application is running in.
    /// </summary>
    VerticalType Vertical { get; }

    /// <summary>
    /// Gets the version string of the application, typically InternalMajorBuildVersion.MajorBuildVersion.MinorBuildVersion.BuildId,
    /// e.g. "7.5.0.997".
    /// </summary>
    string VersionString { get; }

    /// <summary>
    /// Gets the path to the application settings.
    /// </summary>
    /// <value>The search path for Settings.js files.</value>
    /// <threadsafety static="true" instance="false"/>
    string SettingsPath { get; }

    /// <summary>
    /// Gets the path to the system http handler directory.
    /// </summary>
    /// <value>The search path for execute.aspx pages.</value>
    /// <threadsafety static="true" instance="false"/>
    string SystemPath { get; }

    /// <summary>
    /// Gets the default language.
    /// </summary>
    LanguageUid DefaultLanguage { get; }

    /// <summary>
    /// Gets a value indicating whether the initialization actions of <see cref="ICrmBaseApplication.Load"/> were successfully executed.
    /// </summary>
    bool IsLoaded { get; }

    /// <summary>
    /// Gets a value indicating whether the application is always the enterprise version or has a reduced feature
    /// set.
    /// </summary>
    bool IsEnterpriseVersion { get; }

    /// <summary>
    /// Gets or sets the application's station number.
    /// </summary>
    /// <value>The application's station number.</value>
    /// <threadsafety static="true" instance="false"/>
    int StationNumber { get; set; }

    /// <summary>
    /// Gets the application settings.
    /// </summary>
    /// <value>The application settings.</value>
    /// <threadsafety static="true" instance="false"/>
    CrmBaseApplicationSettings Settings { get; }

    /// <summary>
    /// Gets a collection of reserved user names.
    /// </summary>
    /// <value>A collection of reserved user names.</value>
    /// <threadsafety static="true" instance="false"/>
    IEnumerable<string> ReservedUserNames { get; }

    /// <summary>
    /// Gets a dictionary of user names that have a special role in the application, e.g. represent a
    /// system, backup or schema user.
    /// </summary>
    /// <value>A dictionary of user names that have a special role in the application.</value>
    /// <threadsafety static="true" instance="false"/>
    IDictionary<string, string> SpecialUserNames { get; }

    /// <summary>
    /// Gets a value indicating the application type.
    /// </summary>
    ApplicationType ApplicationType { get; }

    /// <summary>
    /// Creates a session for a user.
    /// </summary>
    /// <param name="serviceContainer">The service container for the new session.</param>
    /// <param name="userType">The type of the user. See <see cref="ICrmBaseApplication"/>SpecialUserNames for possible values.</param>
    /// <returns>A session for the user.</returns>
    ICrmBaseSession CreateUserSession(IServiceContainer serviceContainer, string userType);

    /// <summary>
    /// Tries to get the credentials for a special user type.
    /// </summary>
    /// <param name="userType">Type of the user, e.g. WorkflowsService.PredecessorUser.</param>
    /// <param name="credentials">The credentials of the matching user, or null if no user for the type was found.</param>
    /// <returns>True if credentials were found.</returns>
    bool TryGetSpecialUserCredentials(string userType, out ICredentials credentials);

    /// <summary>
    /// Builds the default Locale Settings for the application.
    /// </summary>
    /// <returns>Default locale settings.</returns>
    LocaleSettings BuildDefaultLocaleSettings();

    /// <summary>
    /// Builds the version string. Typically InternalMajorBuildVersion.MajorBuildVersion.MinorBuildVersion.BuildId,
    /// e.g. "7.5.0.997".
    /// </summary>
    /// <param name="versionStringType">Type of the version string.</param>
    /// <returns>
    /// Typically InternalMajorBuildVersion.MajorBuildVersion.MinorBuildVersion.BuildId, e.g. "7.5.0.997"
    /// </returns>
    string BuildVersionString(VersionStringType versionStringType);
  }
}
