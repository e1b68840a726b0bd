namespace update.Configuration.Designer
{
    using System.Collections.Generic;
    using update.Configuration.Contracts;
    using update.Configuration.Designer.Lib;
    using update.Lib.Contracts;
    using HttpRequest = System.Web.HttpRequest;

    public interface IDesignerSession
        : IApplicationSession<IDesignerApplication>, update.Lib.Contracts.Services.IPrincipalProvider
    {
        /// <summary>
        /// Access and Login are the ways to establish the identity this flag reports.
        /// </summary>
        bool IsAuthenticated { get; }

        bool IsNew { get; }

        /// <summary>
        /// Gets the vertical id this session has been instructed to use.
        /// </summary>
        int VerticalId { get; }

        /// <summary>
        /// Gets the config id this session has been instructed to use.
        /// </summary>
        int ConfigId { get; }

        /// <summary>
        /// Gets the fixed vertical id this session has been instructed to use.
        /// </summary>
        int FixedVerticalId { get; }

        /// <summary>
        /// Gets the fixed config id this session has been instructed to use.
        /// </summary>
        int FixedConfigId { get; }

        /// <summary>
        /// Settable, unlike the other members, so callers may replace the package list.
        /// </summary>
        IList<int> OneClickPackages { get; set; }

        DesignerConfigMode ConfigMode { get; }

        string UserGroup { get; }

        DesignerUser User { get; }

        bool DesignOfflineConfiguration { get; }

        DesignerCache Cache { get; }

        /// <summary>
        /// Gets configuration hierarchy.
        /// </summary>
        ConfigData ConfigurationHierarchy { get; }

        string TargetApplication { get; }

        IConfigurationSession ConfigurationSession { get; }

        /// <summary>
        /// Selects the vertical and configuration that later reads and writes apply to.
        /// </summary>
        void Authorize(int verticalId, int configId);

        /// <summary>
        /// Passing null for designOfflineConfiguration leaves that choice to the implementation.
        /// </summary>
        bool Access(int verticalId, int configId, string targetApplication, bool? designOfflineConfiguration);

        void Login(string userName, string password);

        void Logout();

        /// <summary>
        /// Tries to log in from the request itself and reports whether it succeeded instead of
        /// throwing.
        /// </summary>
        bool TryLogin(HttpRequest request);
    }
}
