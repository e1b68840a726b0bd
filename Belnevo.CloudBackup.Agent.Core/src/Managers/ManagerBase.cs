/*
 * Base for the client managers: it shares one XML writer configuration and resolves the settings
 * folder under the machine-wide application data folder, creating that folder on demand.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Belnevo.CloudBackup.Agent.Core.Managers
{
	public abstract class ManagerBase
	{
        protected static readonly XmlWriterSettings XmlWriterSettings = new XmlWriterSettings
        {
            Indent = true,
            OmitXmlDeclaration = false,
            Encoding = Encoding.UTF8
        };

        protected static string SettingsFolder
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BelnevoCRM", "CloudBackup");

                // CreateDirectory also builds the BelnevoCRM parent folder, and this check runs on
                // every access of the property.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }
    }
}
