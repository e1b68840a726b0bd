/*
 * Lists "items" from nodes of a form XML file that an XPath selects, and can fill in missing
 * labels from a CRM catalog. Where the parameters sit depends on the source. XML puts the file
 * name first, CATXML puts it after "infoArea;fieldId", and SCATXML puts it after
 * "infoArea;fieldId;parentValue". The XPath format string follows the file name, and any remaining
 * parameters are its format arguments. Parsed documents are kept in a HierarchicalCache when one
 * is available, keyed by the file name parameter. Each selected node that has a value attribute
 * becomes an item.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;

namespace update.Web.DataSources
{
   /// <summary>
   ///  Data sources of catlaog items from XML
   /// </summary>
   [Export(Name = "DataSource/XML")]
   [Export(Name = "DataSource/CATXML")]
   [Export(Name = "DataSource/SCATXML")]
   sealed internal class CatalogXmlItemsDataSource : IFeedDataSource
   {

      #region IFeedDataSource Members

      public void FeedData(IServiceLocator services, IChannelWriter writer, DataSourceRequest request)
      {
         ICatalogValueCollection catalogValues = null;

         // Index of the file name parameter: 0 for XML, 2 for CATXML, 3 for SCATXML.
         int position = request.Source == "XML" 
             ? 0
             : request.Source == "CATXML" 
                 ? 2 
                 : 3;
          
         string[] parameters = request.Parameters == null ? new string[] { } : request.Parameters.Split(";");

         XmlDocument xmlDoc = null;
         string cacheKey = null;
         // The cache is optional; without it the file is read and parsed on every request.
         var cache = services.TryGet<HierarchicalCache>();
         if (cache != null)
         {
            // The key uses the raw parameter text, so two spellings of the same file are cached
            // separately.
            cacheKey = "XMLFormDocument_" + parameters[position];
            xmlDoc = cache[cacheKey] as XmlDocument;
         }
         if (xmlDoc == null)
         {
            using (XmlTextReader xmlReader = new XmlTextReader(GetFormXmlFileName(parameters[position])))
            {
               // With no resolver, external resources referenced by the file are not loaded.
               xmlReader.XmlResolver = null;
               xmlDoc = new XmlDocument();
               xmlDoc.Load(xmlReader);
               if (cache != null)
               {
                  // The document is stored only after Load succeeds; a parse error throws before
                  // anything is cached.
                  cache[cacheKey] = xmlDoc;
               }
            }
         }

         if (request.Source != "XML")
         {
            // Catalog values are used only to supply text for nodes that have no label attribute.
            var businessObject = new BusinessObject(services.GetInfoAreaService(parameters[0]), null);
            int fieldId = int.Parse(parameters[1]);
            if (request.Source == "SCATXML")
            {
               // For SCATXML the third parameter is an encoded parent value, set on the parent
               // field so that only its child catalog values are returned.
               int parentFieldId = businessObject.InfoArea.Schema[fieldId].CatalogParentFieldId;
               businessObject.CatalogValueEncoding = Crm.Contracts.CatalogValueEncoding.Encoded;
               if (parentFieldId >= 0)
               {
                  businessObject.Set(parentFieldId, parameters[2]);
               }
            }
            catalogValues = businessObject.GetCatalogValues(fieldId);
         }

         // After skipping the file name, position-1 holds the XPath format and the parameters from
         // position onward are its arguments. For example, CATXML "A;5;f.xml;//i[@g='{0}'];x"
         // moves position from 2 to 4 and yields "//i[@g='x']".
         position += 2;

         string xPath;
         if (parameters.Length > position)
         {
            string[] formatArguments = new string[parameters.Length - position];
            for (int i = (position); i < parameters.Length; i++)
            {
               formatArguments[i - position] =  parameters[i];
            }
            xPath = string.Format(CultureInfo.InvariantCulture, parameters[position - 1], formatArguments);
         }
         else
         {
            // With no arguments the XPath is used verbatim, so braces in it are not treated as
            // placeholders.
            xPath = parameters[position - 1];
         }
         XmlNodeList xmlNodeList = xmlDoc.SelectNodes(xPath);

         FeedXmlData(writer, xmlNodeList, catalogValues);
      }
      #endregion

      private static void FeedXmlData(IChannelWriter writer, XmlNodeList nodeList, ICatalogValueCollection catalogValues)
      {
         writer.WriteArrayStart("items");
         if (nodeList != null && nodeList.Count > 0)
         {
            foreach (XmlNode childNode in nodeList)
            {
               if (childNode.Attributes != null)
               {
                  string key = null;
                  string text = null;
                  foreach (XmlAttribute attribute in childNode.Attributes)
                  {
                     // Attribute names are matched without regard to case, and all attributes
                     // other than label and value are ignored.
                     switch (attribute.Name.ToUpper(CultureInfo.CurrentCulture))
                     {
                        case "LABEL":
                           text = attribute.InnerText;
                           break;
                        case "VALUE":
                           key = attribute.InnerText;
                           break;
                     }
                  }
                  // Nodes without a value attribute are skipped entirely.
                  if (key != null)
                  {
                     writer.WriteElementStart("item");
                     writer.Write("key", key);
                     if (text == null)
                     {
                        // The key is converted with TryParseInt32 and used to look up the catalog
                        // entry by code; if there is no catalog or no match, the text is written
                        // as null.
                        var catalogValue = catalogValues != null ? catalogValues.FromCode(key.TryParseInt32()) : null;
                        if (catalogValue == null)
                        {
                           writer.WriteNull("text");
                        }
                        else
                        {
                           writer.Write("text", catalogValue.DisplayText);
                           if (catalogValue.IsLocked)
                           {
                              writer.Write("disabled", catalogValue.IsLocked);
                           }
                        }
                     }
                     else
                     {
                        writer.Write("text", text);
                     }
                     writer.WriteElementEnd();
                  }
               }
            }
         }
         writer.WriteArrayEnd();
      }

      /// <summary>
      /// Resolves the name against the Data/Form folder under the application base directory and
      /// throws when PathTools.IsInside reports the result is outside that folder, as for
      /// "../x.xml"; a null or empty name is returned unchanged.
      /// </summary>
      private static string GetFormXmlFileName(string path)
      {
         if (string.IsNullOrEmpty(path))
         {
            return path;
         }

         string formFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/Form"));
         string fullPath = Path.GetFullPath(Path.Combine(formFolder, path));
         if (!PathTools.IsInside(fullPath, formFolder))
         {
            throw new ArgumentException("Invalid form file name.", "path");
         }

         return fullPath;
      }
   }
}
