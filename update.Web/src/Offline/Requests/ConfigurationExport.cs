/*
 * Exports the current user's configuration chain as XML files into the session's per-station temp
 * folder and answers with a file list whose names are relative to that folder. The protected
 * Export resolves the user and language, reads the sync root from configuration settings and walks
 * from the user's configuration toward that root. It then adds the default user's configuration if
 * it was not written yet. Each visited configuration also writes its role-specific alternative
 * configurations and, where present, its separate offline configuration.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using update.Configuration.Contracts;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Web.Contracts;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/ConfigurationExport", Scope = "$transient")]
    internal class ConfigurationExport : OfflineRequestBase
    {
        public ConfigurationExport(HttpContext context)
            : base(context)
        {
        }

        public override void Execute()
        {
            AssertAuthenticated();

            var crmSession = Services.Get<ICrmBaseSession>();
            var configurationSession = Services.Get<IConfigurationSession>();
            bool compress = this.OfflineServerManager.Settings.CompressConfigurationFiles;
            IEnumerable<string> files = Export(crmSession.User.UserName, crmSession.User.RepGroupId, crmSession.Language, configurationSession.ApplicationType, compress);

            IWebSession session = Services.TryGet<IWebSession>() ?? throw new ArgumentException("Failed to get current web session.");
            // This is the same station-number and folder computation as in Export, defaulting to 0
            // without parameters, so relative paths are taken against the folder the files were
            // written to.
            int requestClientStationNumber = new ConfigurationInitializeExportRequest().FromUrlParameters(Request?.Params)?.ClientStationNumber ?? 0;
            var storage = session.GetTempStorage(requestClientStationNumber);
            string configurationFolder = storage.BuildPath("Configurations");

            // Select is lazy, so each file's FileInfo is read only when WriteFileList enumerates
            // the sequence.
            IEnumerable<BrowsedFile> fileList = files.Select(
                    fileName =>
                    {
                        string fileNameRelative = PathTools.RelativePathTo(configurationFolder, fileName);
                        var browsedFile = new BrowsedFile();
                        browsedFile.SetFromFile(new FileInfo(fileName), true);
                        // SetFromFile fills the size and time data from disk; the full path is
                        // then replaced by the path relative to the Configurations folder.
                        browsedFile.FileName = fileNameRelative;
                        browsedFile.FileType = OfflineFileTypes.ExportedConfiguration;
                        return browsedFile;
                    }
                );

            WriteFileList(fileList);
        }

        protected IEnumerable<string> Export(string userName, int userGroupId, LanguageUid language, ApplicationType applicationType, bool compress)
        {
            // An invalid session language falls back to the application's default language for
            // lookup and export.
            if (!language.IsValid)
            {
                language = Services.Get<ICrmBaseApplication>().DefaultLanguage;
            }
            User user = UserTools.GetUser(userName, userGroupId, applicationType);

            IConfigurationApplication configApplication = Services.Get<IConfigurationApplication>();
            IConfiguration config = configApplication.GetConfiguration(user.ConfigurationId, language);
            if (config == null)
            {
                throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.InvariantCulture, "Missing configuration for id={0}, language={1}.", user.ConfigurationId, language));
            }

            IWebSession session = Services.TryGet<IWebSession>() ?? throw new ArgumentException("Failed to get current web session.");
            int requestClientStationNumber = new ConfigurationInitializeExportRequest().FromUrlParameters(Request?.Params)?.ClientStationNumber ?? 0;

            var storage = session.GetTempStorage(requestClientStationNumber);
            string configurationFolder = storage.BuildPath("Configurations");

            // The folder must exist before WriteToXmlFiles writes into it.
            if (!Directory.Exists(configurationFolder))
            {
                Directory.CreateDirectory(configurationFolder);
            }

            // The setting is compared case-insensitively with "True"; any other value, including a
            // missing one, means false.
            bool includeSyncRootConfiguration = string.Compare(config["Offline.IncludeRootConfigurationInSync"], bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0;
            // If the setting is missing or not a number, the result is -1, which triggers the
            // fallback below.
            int syncRootConfigurationId = config["Offline.RootConfigurationToSync"].TryParseInt32(-1);
            if (syncRootConfigurationId < 0)
            {
                // Without a configured root, the user's own configuration becomes the root and is
                // included. The walk then writes that configuration and stops at the first
                // ancestor with a lower id.
                syncRootConfigurationId = config.Id;
                includeSyncRootConfiguration = true;
            }

            var files = new List<string>();
            IEnumerable<string> exported = Export(config, configurationFolder, syncRootConfigurationId, includeSyncRootConfiguration, compress, user.DynamicParentConfigurationId, language);
            files.AddRange(exported);

            var defaultUser = UserTools.GetDefaultUser(applicationType, 0);

            // The default configuration counts as already exported when a file name ends with "_"
            // plus its id plus ".gz". For example, id 3 matches names ending in "_3.gz".
            bool containsDefaultConfiguration = files.Any(
                f => f.EndsWith(string.Format(CultureInfo.InvariantCulture, "_{0}.gz", defaultUser.ConfigurationId))
                );

            if (!containsDefaultConfiguration)
            {
                // export default configuration last to make sure its alternative configuration files are written after all others
                config = configApplication.GetConfiguration(defaultUser.ConfigurationId, language);
                if (config == null)
                {
                    throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.InvariantCulture, "Missing configuration for id={0}, language={1}.", defaultUser.ConfigurationId, language));
                }
                // The default configuration is walked with the same root settings, but with the
                // default user's own dynamic parent.
                exported = Export(config, configurationFolder, syncRootConfigurationId, includeSyncRootConfiguration, compress, defaultUser.DynamicParentConfigurationId, language);
                files.AddRange(exported);
            }
            // Distinct drops paths written twice, such as an ancestor shared by the user's chain
            // and the default user's chain.
            return files.Distinct();
        }

        /// <summary>
        /// Walks from config through its parents and collects every written file path. It stops at
        /// the first configuration below the root, or at the root itself when it is excluded. With
        /// root 5 excluded and a chain 12 → 7 → 5 → 1, only 12 and 7 are written; with the root
        /// included, 5 is written as well.
        /// </summary>
        private IEnumerable<string> Export(IConfiguration config, string configurationFolder, int syncRootConfigurationId, bool includeSyncRootConfiguration, bool compress, int dynamicParentConfigurationId, LanguageUid language)
        {
            var files = new List<string>();
            // in case of dynamic parent configuration export it after the root configuration was export
            bool exportDynamicParentConfiguration = (dynamicParentConfigurationId != -1);

            var configApplication = Services.Get<IConfigurationApplication>();
            while (config != null)
            {
                int configId = config.Id;
                if (configId < syncRootConfigurationId || (configId == syncRootConfigurationId && !includeSyncRootConfiguration))
                {
                    break;
                }

                IList<string> exported = config.WriteToXmlFiles(configurationFolder, false, compress);
                files.AddRange(exported);

                IEnumerable<string> alternativeFiles = GetAlternativeConfigurationsXmlFileNames(configApplication, config, language, configurationFolder, compress);
                files.AddRange(alternativeFiles);

                // The offline configuration is written only when it is set and differs from the
                // configuration itself, so the same files are not written twice.
                if (config.OfflineConfigurationId >= 0 && config.OfflineConfiguration != null && config.OfflineConfigurationId != configId)
                {
                    files.AddRange(config.OfflineConfiguration.WriteToXmlFiles(configurationFolder, false, compress));

                    IEnumerable<string> offlineAlternativeFiles = GetAlternativeConfigurationsXmlFileNames(configApplication, config.OfflineConfiguration, language, configurationFolder, compress);
                    files.AddRange(offlineAlternativeFiles);
                }

                if (exportDynamicParentConfiguration)
                {
                    // After the first configuration, the walk jumps once to the dynamic parent
                    // instead of Parent. The flag is cleared, so later steps follow Parent again
                    // from there. The root check at the top of the loop also applies to the
                    // dynamic parent, and a null result ends the walk.
                    config = configApplication.GetConfiguration(dynamicParentConfigurationId, language);
                    exportDynamicParentConfiguration = false;
                    continue;
                }
                config = config.Parent;
            }
            return files;
        }

        private IEnumerable<string> GetAlternativeConfigurationsXmlFileNames(IConfigurationApplication configApplication, IConfigurationInfo configurationInfo, LanguageUid language, string configurationFolder, bool compress)
        {
            // The configuration session's roles decide which alternative configurations of this
            // unit are written next to it.
            IList<string> roles = Services.Get<IConfigurationSession>().GetRoles();
            return configApplication.GetAlternativeConfigurations(configurationInfo.Id, roles, language)
                        .SelectMany(c => c.WriteToXmlFiles(configurationFolder, false, compress));
        }
    }
}
