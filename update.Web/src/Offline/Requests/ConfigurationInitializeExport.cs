/*
 * Runs the same configuration export as ConfigurationExport, so all files are written into the
 * station's temp folder. The response, however, holds only the number of exported files as XML:
 * <Response><FileCount>n</FileCount></Response>. No file list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Extensions;

namespace update.Web.Offline.Requests
{
    [Export(Name = "OfflineRequest/ConfigurationInitializeExport", Scope = "$transient")]
    internal class ConfigurationInitializeExport : ConfigurationExport
    {
        public ConfigurationInitializeExport(HttpContext context)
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

            var response = Response;

            // Clearing first makes the XML document the whole response body.
            response.Clear();
            response.ContentType = "application/xml";

            using (XmlWriter xmlWriter = XmlWriter.Create(response.Output))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Response");

                    // Count enumerates the result of Distinct, so a path written twice is counted
                    // once; three distinct paths give FileCount 3.
                    xmlWriter.WriteElementString("FileCount", XmlConvert.ToString(files.Count()));

                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
            }
        }
    }
}
