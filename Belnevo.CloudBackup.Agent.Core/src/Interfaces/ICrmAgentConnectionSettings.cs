/*
 * Read-only view of one agent's connection settings: database DSNs, the Oracle RMAN shared path,
 * folders and app names, the main-agent flag, the serial number and the cloud and auth endpoints.
 */
using System;
namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    /// <summary>
    /// Both type parameters are out, so an instance built on concrete configuration classes
    /// converts to ICrmAgentConnectionSettings&lt;IEncryptionConfiguration,
    /// ICrmWebConnectionConfiguration&gt;.
    /// </summary>
    public interface ICrmAgentConnectionSettings<out TEncryptionConfiguration, out TCrmWebConnectionConfiguration>
        where TEncryptionConfiguration : IEncryptionConfiguration
        where TCrmWebConnectionConfiguration : ICrmWebConnectionConfiguration
    {
        TEncryptionConfiguration Encryption { get; }
        TCrmWebConnectionConfiguration CrmWebConnection { get; }
        TimeSpan GracefullDelay { get; }

        string DesignerDsn { get; }
        string CrmDsn { get; }
        string CrmOracleDsn { get; }
        string CrmOracleRmanSharedPath { get; }
        string WinFolder { get; }
        string WebFodler { get; }
        string DesignerFodler { get; }
        string WebAppName { get; }
        string DesignerAppName { get; }
        bool MainAgent { get; }
        string SerialNumber { get; }

        string CloudServiceEndpoint { get; }
        string AuthServiceEndpoint { get; }
    }
}
