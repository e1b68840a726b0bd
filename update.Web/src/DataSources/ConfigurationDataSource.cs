/*
 * Serves MMCONFIG requests by turning CRM configuration entries into "items" arrays. The parameter
 * chooses the list. WordDocumentTypes reads one multi-line string and splits each line into a text
 * and an id. SecuritySingleLetter lists the ids of all server serial security entries. For any
 * other parameter, or an empty one, nothing is written, not even an empty array.
 */
using System;
using System.Text.RegularExpressions;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.DataSources
{
   /// <summary>
   /// Data source of CRM configurations (sections)
   /// </summary>
   [Export(Name = "DataSource/MMCONFIG")]
   sealed internal class ConfigurationDataSource : IFeedDataSource
   {
      public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
      {
         // Without a parameter no list can be chosen, so the writer is left untouched.
         if (string.IsNullOrEmpty(request.Parameters))
         {
            return;
         }

         if (request.Parameters == "WordDocumentTypes")
         {
            FeedDocumentTypes(services, writer);
            return;
         }
         if (request.Parameters == "SecuritySingleLetter")
         {
            FeedSecuritySingleLetter(services, writer);
            return;
         }
      }

      private static void FeedDocumentTypes(IServiceLocator services, IChannelWriter writer)
      {
         ICoreConfigurationService configurationService = services.Get<ICoreConfigurationService>();

         string[] entries = null;
         // The document types are stored as lines of "text;id"; for example "Letter;7" becomes key
         // "7" and text "Letter".
         ConfigurationEntryKey configurationKey = new ConfigurationEntryKey(ConfigurationSectionType.FileExplorer, ConfigurationOptionType.AllPathsAreReadOnly);
         string value;
         if (configurationService.TryGetStringValue(configurationKey, out value) && !string.IsNullOrEmpty(value))
         {
            // Lines must be separated by CRLF exactly. Text joined with a bare LF stays one entry:
            // "A;1\nB;2" splits into three tokens and is skipped below.
            entries = Regex.Split(value, "\r\n");
         }
         writer.WriteArrayStart("items");
         if (entries != null)
         {
            foreach (string entry in entries)
            {
               if (!string.IsNullOrEmpty(entry))
               {
                  string[] tokens = entry.Split(';');
                  // Lines that do not contain exactly one semicolon are dropped without notice.
                  if (tokens.Length == 2)
                  {
                     writer.WriteElementStart("item");
                     writer.Write("key", tokens[1]); //ID
                     writer.Write("text", tokens[0]); //Text
                     writer.WriteElementEnd();
                  }
               }
            }
         }
         writer.WriteArrayEnd();
      }

      private static void FeedSecuritySingleLetter(IServiceLocator services, IChannelWriter writer)
      {
         ICoreConfigurationService configurationService = services.Get<ICoreConfigurationService>();

         ConfigurationEntryKey key = new ConfigurationEntryKey(ConfigurationSectionType.Security, ConfigurationOptionType.ServerSerial);
         // Every entry stored under this key is returned, but only the entry id is used, as both
         // key and text; entries with an empty id are skipped.
         var configurations = configurationService.GetStringValues(key);
         writer.WriteArrayStart("items");
         if (configurations != null)
         {
            foreach (var configuration in configurations)
            {
               if (!string.IsNullOrEmpty(configuration.Key.Id))
               {
                  writer.WriteElementStart("item");
                  writer.Write("key", configuration.Key.Id);
                  writer.Write("text", configuration.Key.Id);
                  writer.WriteElementEnd();
               }
            }
         }
         writer.WriteArrayEnd();
      }
   }
}
