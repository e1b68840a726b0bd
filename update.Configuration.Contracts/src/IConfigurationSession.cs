/*
 * Contract for a user's session against one configuration: it carries the configuration, user,
 * application type and CRM language, and serves unit lookups through IConfigurationUnitProvider
 * and unit services through GetUnitService. Login takes a LoginRequest, and the older string
 * overload is marked obsolete. Refresh clears the cache by default, and ConfigurationChanged lets
 * callers react.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Contracts
{
    public interface IConfigurationSession
        : IApplicationSession<IConfigurationApplication>
          , IConfigurationUnitProvider
    {
        IConfiguration Configuration { get; }

        IConfigurationUser User { get; }

        ApplicationType ApplicationType { get; set; }
        string UserAgent { get; }

        LanguageUid CrmLanguage { get; set; }

        [Obsolete("Use the overload with argument 'LoginRequest' instead.")]
        void Login(string userName, int repGroupId, LanguageUid crmLanguage,
            ApplicationType applicationType = ApplicationType.None);

        void Login([NotNull] LoginRequest request);
        void Logout();

        void SetRoles(IEnumerable<string> roleNames);
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IList<string> GetRoles();
        void Refresh(RefreshOptions options = RefreshOptions.ClearCache);

        event EventHandler<EventArgs> ConfigurationChanged;

        /// <summary>
        /// Marked NotNull, so callers may use the returned service without a null check.
        /// </summary>
        [NotNull]
        TService GetUnitService<TService>() where TService : IUnitService;

        [NotNull]
        IUnitService<TUnit> GetUnitServiceByUnitType<TUnit>() where TUnit : UnitBase, new();

        [NotNull]
        IUnitService GetUnitServiceByUnitType(UnitType unitType);

        /// <summary>
        /// Assignments are keyed by user name and application type, so one user can have a
        /// different configuration for each type.
        /// </summary>
        void AssignConfigurationToUser(string userName, int configurationId, ApplicationType applicationType);
        void RemoveConfigurationAssignment(string userName, ApplicationType applicationType);
        int GetConfigurationId(string userName, ApplicationType applicationType);
	}
}
