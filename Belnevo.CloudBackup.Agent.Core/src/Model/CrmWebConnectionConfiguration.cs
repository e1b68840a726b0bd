/*
 * Holds the user name, password and address for the CRM web connection, read as three required
 * attributes of the crmWebConnection element and exposed through ICrmWebConnectionConfiguration.
 */
using Belnevo.CloudBackup.Agent.Core.Interfaces;
using System.Configuration;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    public class CrmWebConnectionConfiguration : ConfigurationElement, ICrmWebConnectionConfiguration
    {
        [ConfigurationProperty("password", IsRequired = true, DefaultValue = "")]
        public string Password
        {
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

        [ConfigurationProperty("username", IsRequired = true, DefaultValue = "")]
        public string Username
        {
            get { return (string)this["username"]; }
            set { this["username"] = value; }
        }

        /// <summary>
        /// Kept as a string, so nothing here checks that it parses as an address. An attribute that
        /// is present but blank reaches callers as "".
        /// </summary>
        [ConfigurationProperty("uri", IsRequired = true, DefaultValue = "")]
        public string Uri
        {
            get { return (string)this["uri"]; }
            set { this["uri"] = value; }
        }
    }
}
