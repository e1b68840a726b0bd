/*
 * Answers an offline client's version check with an XML Response document. It always reports the
 * assembly version of this web component. When the client sends a launcher version, it also asks
 * the offline server manager what updates are available for the requested file types and station.
 * In that case the response adds file counts, sizes, the target version, the edition and vertical,
 * and the minimum launcher and offline web versions from configuration id 0. A station number sent
 * without a launcher version is rejected.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Xml;
using update.Configuration.Contracts;
using update.Configuration.Exceptions;
using update.Crm.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.IO;
using update.Lib.Extensions;
using update.Web.Contracts;
using update.Web.Contracts.Offline;

namespace update.Web.Offline.Requests
{
   [Export(Name = "OfflineRequest/GetVersion", Scope = "$transient")]
   internal class GetVersion : OfflineRequestBase
   {
      public GetVersion(HttpContext context) : base(context) { }

      #region ICommand Members

      public override void Execute()
      {
         var parameters = new GetVersionRequest().FromUrlParameters(Request.Params);

         var response = Response;
         response.Clear();
         response.ContentType = "application/xml";

         IUpdateAvailabilityInfo offlineFileInfo = null;

         string offlineWebVersion = GetType().Assembly.GetName().Version.ToString();
         int clientStationNumber = parameters.ClientStationNumber;
         string launcherVersion = parameters.LauncherVersion;
         // ignoreLauncher is true exactly when the client sent a launcher version.
         bool ignoreLauncher = !string.IsNullOrEmpty(launcherVersion);
         // A station number other than int.MinValue without a launcher version throws; with
         // neither of them, only the version is reported.
         if (ignoreLauncher || clientStationNumber != int.MinValue)
         {
            if (!ignoreLauncher)
            {
               throw new ArgumentException("Incompatible CRM.launcher Version");
            }

            IWebSession webSession = Services.TryGet<IWebSession>();
            if (webSession == null)
            {
               throw new ArgumentException("Failed to get current web session.");
            }

            OfflineFileTypes fileTypes = parameters.FileTypes;
            ITempFolder tempStorage = webSession.GetTempStorage(clientStationNumber);
            // ApiVersion comes from the x-version header and is 1 when it is missing, so older
            // clients never receive SendLogs.
            if (ApiVersion < 2)
            {
               fileTypes &= ~OfflineFileTypes.SendLogs;
            }
            // If no file types remain, no availability info is gathered and the response holds
            // only Version.
            if (fileTypes != OfflineFileTypes.None)
            {
               offlineFileInfo = OfflineServerManager.GetAvailabilityInfo(clientStationNumber, fileTypes, tempStorage, launcherVersion);
            }
         }

         // The XML goes straight into the response output, which was cleared above.
         using (XmlWriter writer = XmlWriter.Create(response.Output))
         {
            writer.WriteStartDocument();
            writer.WriteStartElement("Response");
            writer.WriteElementString("Version", offlineWebVersion);

            if (offlineFileInfo != null)
            {
               writer.WriteElementString("FileCount", XmlConvert.ToString(offlineFileInfo.FileCount));
               writer.WriteElementString("TotalBytes", XmlConvert.ToString(offlineFileInfo.TotalBytes));
               writer.WriteElementString("HasLauncherPatches", XmlConvert.ToString(offlineFileInfo.HasLauncherPatches));
               writer.WriteElementString("UpdateToVersion", offlineFileInfo.Version);

               ICrmBaseSession crmSession = Services.Get<ICrmBaseSession>();
               IConfiguration configuration = Services.Get<IConfigurationApplication>().GetConfiguration(0, crmSession.Language);
               // The configuration for id 0 in the session language must exist, otherwise the
               // request fails with a configuration exception.
               if (configuration == null)
               {
                  throw new ConfigurationUnitNotFoundException(string.Format(CultureInfo.InvariantCulture, "Missing configuration for id=0, language={0}.", crmSession.Language));
               }

               writer.WriteElementString("IsEnterprise", XmlConvert.ToString(crmSession.Application.IsEnterpriseVersion));
               writer.WriteElementString("Vertical", crmSession.Application.Vertical.ToString());
               // Both minimums default to "0.0" when the web configuration does not set them.
               writer.WriteElementString("MinimumLauncherVersion", configuration.GetWebConfigValue("Offline.MinimumLauncherVersion", "0.0"));
               writer.WriteElementString("MinimumOfflineWebVersion", configuration.GetWebConfigValue("Offline.MinimumOfflineWebVersion", "0.0"));
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
         }
      }

      #endregion
   }
}
