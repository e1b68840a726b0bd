/*
 * Holds the password and algorithm choice read from the required encryption element, and exposes
 * them through IEncryptionConfiguration.
 */
using Belnevo.CloudBackup.Agent.Core.Interfaces;
using System.Configuration;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    public class EncryptionConfiguration : ConfigurationElement, IEncryptionConfiguration
    {
        [ConfigurationProperty("password", IsRequired = true, DefaultValue = "")]
        public string Password
        {
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        /// <summary>
        /// The default is the enum member TripleDES itself. The attribute text in the XML is
        /// converted to a CryptographicAlgorithm member by name.
        /// </summary>
        [ConfigurationProperty("cryptographicAlgorithm", IsRequired = true, DefaultValue = CryptographicAlgorithm.TripleDES)]
        public CryptographicAlgorithm CryptographicAlgorithm
        {
            get { return (CryptographicAlgorithm)this["cryptographicAlgorithm"]; }
            set { this["cryptographicAlgorithm"] = value; }
        }
    }
}
