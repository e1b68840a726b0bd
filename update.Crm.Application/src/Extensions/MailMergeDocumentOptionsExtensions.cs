/*
 * Fills mail merge document options from an XML configuration node. The optional WithoutQuestion
 * element supplies the catalog class and keyword. The SecurityOption element names an entry in the
 * mail merge security options configuration section, and the partial XML of that entry becomes
 * SecurityXml.
 */
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;
using System;
using System.Xml;

namespace update.Crm.Extensions
{
    public static class MailMergeDocumentOptionsExtensions
    {
        public static void Load(this MailMergeDocumentOptions options, IServiceLocator services, XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            options.ReadOnly     = node.GetElementAs("ReadOnly", options.ReadOnly);
            options.Background   = node.GetElementAs("Background", options.Background);
            options.MimeType     = node.GetElementText("MimeType", options.MimeType);
            
            var withoutQuestion  = node.SelectSingleNode("WithoutQuestion");
            if (withoutQuestion != null)
            {
                options.DocumentClass = withoutQuestion.GetElementAs("Catalog/@value", options.DocumentClass);
                options.Keyword       = withoutQuestion.GetElementText("Keyword", null);
            }

            // Placeholders are converted before the empty check, so DocSaveName keeps its previous
            // value only when the converted text is null or empty.
            var docSaveName  = LegacyTools.ConvertPlaceholders(node.GetElementText("DocSaveName"));
            if (!String.IsNullOrEmpty(docSaveName))
                options.DocSaveName = docSaveName;

            // SecurityXml is reset before the lookup. It ends up null when there is no
            // SecurityOption, when the entry is not found or when its XML is empty, so a value
            // from an earlier load is never carried over.
            options.SecurityXml  = null;
            var securityName     = node.GetElementText("SecurityOption");
            if (String.IsNullOrEmpty(securityName))
                return;

            var key = new ConfigurationEntryKey(ConfigurationSectionType.MailMergeSecurityOptions, ConfigurationOptionType.PartialXml, securityName);
            string xml;
            // The configuration service is requested only when a security name is present.
            if (services.Get<ICoreConfigurationService>().TryGetStringValue(key, out xml) && !String.IsNullOrEmpty(xml))
                options.SecurityXml = xml;
        }
    }
}
