using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Server.Contracts;

namespace update.Server.Web
{
   /// <summary>
   /// Serves the product updates listed in the settings section <b>update.server/AutoUpdate</b>:
   /// <c>&lt;Update product="..." version="1.2.3.4" url="..." mandatory="true" description="..."/&gt;</c>.
   /// A url that is not absolute names a file relative to the settings file.
   /// </summary>
   [Export(typeof(IAutoUpdateService))]
   public class AutoUpdateService : IAutoUpdateService
   {
      public const string SettingsSection = "update.server/AutoUpdate";

      private readonly List<AutoUpdateInfo> _updates = new List<AutoUpdateInfo>();

      public void Init(IServiceLocator services)
      {
         var section = services.Get<IXmlSettingsProvider>().GetSection(SettingsSection);
         if (section == null)
         {
            return;
         }
         var origin = new Uri(section.BaseURI);
         foreach (XmlElement update in section.SelectNodes("Update"))
         {
            var url = new Uri(origin, update.GetAttribute("url"));
            _updates.Add(new AutoUpdateInfo
            {
               Product = update.GetAttribute("product"),
               VersionString = update.GetAttribute("version"),
               IsMandatory = update.GetAttribute("mandatory") == "true",
               Url = url.IsFile ? url.LocalPath : url.AbsoluteUri,
               Description = update.GetAttribute("description"),
               InfoOriginPath = origin.LocalPath
            });
         }
      } // Init

      public void Dispose()
      {
      } // Dispose

      /// <summary>
      /// Returns the newest update of each product whose version is newer than the one given.
      /// </summary>
      public IList<AutoUpdateInfo> GetUpdates(IList<AutoUpdateInfo> existingVersions)
      {
         var updates = new List<AutoUpdateInfo>();
         foreach (var existing in existingVersions ?? new AutoUpdateInfo[0])
         {
            var update = GetUpdate(existing.Product, null);
            if (update != null && (existing.Version == null || update.Version > existing.Version))
            {
               updates.Add(update);
            }
         }
         return updates;
      } // GetUpdates

      /// <summary>
      /// Returns the update of the product with the version given, or its newest one when no version is given.
      /// </summary>
      public AutoUpdateInfo GetUpdate(string product, Version version)
      {
         var update = _updates
            .Where(u => string.Equals(u.Product, product, StringComparison.OrdinalIgnoreCase) && (version == null || u.Version == version))
            .OrderByDescending(u => u.Version)
            .FirstOrDefault();
         return update == null ? null : update.Clone();
      } // GetUpdate
   } // class AutoUpdateService
} // namespace update.Server.Web
