/*
 * Loads and saves agent Settings; ClientSettingsManager implements it over an XML file.
 */
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IClientSettingsManager
    {
        Settings LoadSettings();

        void SaveSettings(Settings clientSettings);
    }
}
