/*
 * Maps a custom configuration section onto typed properties. The .NET configuration system reads
 * the section's XML attributes and two child elements, encryption and crmWebConnection, into a
 * property bag. Each property here casts its entry out of that bag by key. Callers that only need
 * the connection pieces can use the ICrmAgentConnectionSettings interface, which hands out the
 * same element objects under their interface types. Each key string appears twice per property,
 * once in the attribute and once in the indexer, and the two must stay identical.
 */
using System;
using Belnevo.CloudBackup.Agent.Core.Interfaces;
using System.Configuration;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    public class CrmAgentConnectionSettings : ConfigurationSection, ICrmAgentConnectionSettings<IEncryptionConfiguration,ICrmWebConnectionConfiguration>
    {
        /// <summary>
        /// Marked required, so the configuration system rejects a section that lacks the encryption
        /// element instead of returning defaults.
        /// </summary>
        [ConfigurationProperty("encryption", IsRequired = true)]
        public EncryptionConfiguration Encryption
        {
            get { return (EncryptionConfiguration)this["encryption"]; }
            set { this["encryption"] = value; }
        }

        [ConfigurationProperty("crmWebConnection", IsRequired = true)]
        public CrmWebConnectionConfiguration CrmWebConnection
        {
            get { return (CrmWebConnectionConfiguration)this["crmWebConnection"]; }
            set { this["crmWebConnection"] = value; }
        }

        /// <summary>
        /// The explicit interface members return the same element instances as the concrete
        /// properties, so a caller holding the interface sees exactly what was loaded. The concrete
        /// types are still needed because the configuration system builds each property from its
        /// declared ConfigurationElement type.
        /// </summary>
        IEncryptionConfiguration ICrmAgentConnectionSettings<IEncryptionConfiguration, ICrmWebConnectionConfiguration>.Encryption => this.Encryption;

        ICrmWebConnectionConfiguration ICrmAgentConnectionSettings<IEncryptionConfiguration, ICrmWebConnectionConfiguration>.CrmWebConnection => this.CrmWebConnection;

        /// <summary>
        /// The default string is TimeSpan text in d.hh:mm:ss.ff form, which is ten minutes. The
        /// configuration system converts it to a TimeSpan, and the getter's cast depends on that
        /// conversion.
        /// </summary>
        [ConfigurationProperty("gracefullDelay", IsRequired = true, DefaultValue = "0.00:10:00.00")]
        public TimeSpan GracefullDelay
        {
            get { return (TimeSpan)this["gracefullDelay"]; }
            set { this["gracefullDelay"] = value; }
        }

        /// <summary>
        /// Required even though its default is empty, so the attribute must be present in the
        /// section, but a blank value still passes because no validator is attached.
        /// </summary>
        [ConfigurationProperty("designerDsn", IsRequired = true, DefaultValue = "")]
        public string DesignerDsn
        {
            get { return (string)this["designerDsn"]; }
            set { this["designerDsn"] = value; }
        }

        /// <summary>
        /// This and the other optional path and name settings below default to an empty string, so
        /// readers get "" rather than null when an attribute is left out.
        /// </summary>
        [ConfigurationProperty("crmDsn", IsRequired = false, DefaultValue = "")]
        public string CrmDsn
        {
            get { return (string)this["crmDsn"]; }
            set { this["crmDsn"] = value; }
        }

        [ConfigurationProperty("crmOracleDsn", IsRequired = false, DefaultValue = "")]
        public string CrmOracleDsn
        {
            get { return (string)this["crmOracleDsn"]; }
            set { this["crmOracleDsn"] = value; }
        }

        [ConfigurationProperty("crmOracleRmanSharedPath", IsRequired = false, DefaultValue = "")]
        public string CrmOracleRmanSharedPath
        {
            get { return (string)this["crmOracleRmanSharedPath"]; }
            set { this["crmOracleRmanSharedPath"] = value; }
        }

        [ConfigurationProperty("winFolder", IsRequired = false, DefaultValue = "")]
        public string WinFolder
        {
            get { return (string)this["winFolder"]; }
            set { this["winFolder"] = value; }
        }

        [ConfigurationProperty("webFodler", IsRequired = false, DefaultValue = "")]
        public string WebFodler
        {
            get { return (string)this["webFodler"]; }
            set { this["webFodler"] = value; }
        }

        [ConfigurationProperty("designerFodler", IsRequired = false, DefaultValue = "")]
        public string DesignerFodler
        {
            get { return (string)this["designerFodler"]; }
            set { this["designerFodler"] = value; }
        }

        [ConfigurationProperty("webAppName", IsRequired = false, DefaultValue = "")]
        public string WebAppName
        {
            get { return (string)this["webAppName"]; }
            set { this["webAppName"] = value; }
        }

        [ConfigurationProperty("designerAppName", IsRequired = false, DefaultValue = "")]
        public string DesignerAppName
        {
            get { return (string)this["designerAppName"]; }
            set { this["designerAppName"] = value; }
        }

        /// <summary>
        /// The default is written as the text "false" and converted to bool by the configuration
        /// system, which is what lets the cast in the getter succeed.
        /// </summary>
        [ConfigurationProperty("mainAgent", IsRequired = false, DefaultValue = "false")]
        public bool MainAgent
        {
            get { return (bool)this["mainAgent"]; }
            set { this["mainAgent"] = value; }
        }

        [ConfigurationProperty("serialNumber", IsRequired = false, DefaultValue = "")]
        public string SerialNumber
        {
            get { return (string)this["serialNumber"]; }
            set { this["serialNumber"] = value; }
        }

        /// <summary>
        /// Both service endpoints fall back to a built-in base address when they are not
        /// configured. The value is kept as a plain string and is not checked here to be a
        /// well-formed URI.
        /// </summary>
        [ConfigurationProperty("cloudServiceEndpoint", IsRequired = false, DefaultValue = "https://service.example/CloudBackup/")]
        public string CloudServiceEndpoint
        {
            get { return (string)this["cloudServiceEndpoint"]; }
            set { this["cloudServiceEndpoint"] = value; }
        }

        [ConfigurationProperty("authServiceEndpoint", IsRequired = false, DefaultValue = "https://service.example/AuthService/")]
        public string AuthServiceEndpoint
        {
            get { return (string)this["authServiceEndpoint"]; }
            set { this["authServiceEndpoint"] = value; }
        }
    }
}
