/*
 * Writes one configuration from the database as a single XML document rooted at XmlConfig.
 * ReadFromDatabase opens the root, writes the configuration's own info, then calls WriteEntities
 * once per entity type in a fixed sequence, and that sequence is the order of the collection
 * elements in the output. WriteEntities runs a reader for one type (con.Find<T> unless another is
 * given), opens a collection element and lets each entity write itself into it. Which types appear
 * depends on the configuration's parent: catalogs and tables need a root configuration or the
 * Offline.ShipDataModel setting, and a further group of types needs a root configuration. Catalog
 * is visited twice, once as its full collection and once as CatalogUsages, which holds only the
 * values in use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Schema;
using Action = update.Configuration.Entities.Action;
using update.Configuration.Contracts;
using update.Configuration.Lib;
using update.Lib.Logging;
using update.Lib.Extensions;
using System.Xml.Serialization;
using System.Xml.XPath;
using update.Lib.Xml;
using update.Configuration.Caches;
using update.Configuration.Readers;
using AnalysisFieldType = update.Configuration.Entities.AnalysisFieldType;
using AnalysisFlag = update.Configuration.Entities.AnalysisFlag;
using FieldControlTypeInfo = update.Configuration.Entities.FieldControlTypeInfo;
using ActionTemplate = update.Configuration.Entities.ActionTemplate;
using AnalysisCategory = update.Configuration.Entities.AnalysisCategory;
using AnalysisChartType = update.Configuration.Entities.AnalysisChartType;
using AnalysisFunction = update.Configuration.Entities.AnalysisFunction;
using AttributeList = update.Configuration.Entities.AttributeList;
using Button = update.Configuration.Entities.Button;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;
using DefaultUserSetting = update.Configuration.Entities.DefaultUserSetting;
using DocumentGroup = update.Configuration.Entities.DocumentGroup;
using Expand = update.Configuration.Entities.Expand;
using FieldControl = update.Configuration.Entities.FieldControl;
using FieldGroup = update.Configuration.Entities.FieldGroup;
using FieldLabel = update.Configuration.Entities.FieldLabel;
using Form = update.Configuration.Entities.Form;
using Header = update.Configuration.Entities.Header;
using HeaderGroup = update.Configuration.Entities.HeaderGroup;
using Image = update.Configuration.Entities.Image;
using LegacyForm = update.Configuration.Entities.LegacyForm;
using LegacyFormControl = update.Configuration.Entities.LegacyFormControl;
using Link = update.Configuration.Entities.Link;
using MenuItem = update.Configuration.Entities.MenuItem;
using Process = update.Configuration.Entities.Process;
using ProcessAsk = update.Configuration.Entities.ProcessAsk;
using ProcessContinue = update.Configuration.Entities.ProcessContinue;
using ProcessStep = update.Configuration.Entities.ProcessStep;
using QuickSearch = update.Configuration.Entities.QuickSearch;
using Script = update.Configuration.Entities.Script;
using SearchAndList = update.Configuration.Entities.SearchAndList;
using TableCaption = update.Configuration.Entities.TableCaption;
using TextGroup = update.Configuration.Entities.TextGroup;
using Timeline = update.Configuration.Entities.Timeline;
using TreeView = update.Configuration.Entities.TreeView;
using User = update.Configuration.Entities.User;
using WebConfigLayout = update.Configuration.Entities.WebConfigLayout;
using WebConfigParameter = update.Configuration.Entities.WebConfigParameter;
using WizardStep = update.Configuration.Entities.WizardStep;

namespace update.Configuration.Readers
{
    /// <summary>
    /// Reads the whole configuration.
    /// </summary>
    class WholeConfigurationReader
        : ReaderBase
    {
        /// <summary>
        /// ReadFromDatabase opens an element with this name itself, so the name returned here and
        /// the root element in the output are the same string.
        /// </summary>
        public override string RootXmlName
        {
            get { return "XmlConfig"; }
        }

        /// <summary>
        /// Writes entities in a fixed order under XmlConfig; every type gets a collection element,
        /// even when empty.
        /// </summary>
        protected override void ReadFromDatabase(IDatabaseConnection con, XmlWriter writer)
        {
            // Opened here and closed at the very end of the method, so every collection element
            // written below is a child of XmlConfig.
            writer.WriteStartElement(RootXmlName);
            // The same configuration object is passed to every WriteEntities call, so all
            // collections describe one configuration.
            var config = Configuration;

            // The configuration's own info is written first and skipped if not found.
            var configInfo = con.ReadById<ConfigurationInfo>(config, config.Id);
            if(configInfo != null)
            {
                // The info goes straight under the root, not inside a collection element, ahead of
                // all collections.
                configInfo.WriteXml(writer);
            }

            // Each call runs its own query and writes its own collection element; moving a call
            // moves its element within XmlConfig.
            WriteEntities<Action>(config, con, writer);
            WriteEntities<AnalysisCategory>(config, con, writer);
            WriteEntities<AnalysisChartType>(config, con, writer);
            WriteEntities<Entities.Analysis>(config, con, writer);
            WriteEntities<AnalysisFunction>(config, con, writer);
            WriteEntities<AttributeList>(config, con, writer);
            WriteEntities<Button>(config, con, writer);
            WriteEntities<DefaultUserSetting>(config, con, writer);
            WriteEntities<DocumentGroup>(config, con, writer);
            WriteEntities<Expand>(config, con, writer);
            WriteEntities<ExportLanguage>(config, con, writer);
            WriteEntities<FieldControl>(config, con, writer);
            WriteEntities<FieldGroup>(config, con, writer);
            WriteEntities<FieldLabel>(config, con, writer);
            WriteEntities<Entities.Filter>(config, con, writer);
            WriteEntities<Form>(config, con, writer);
            WriteEntities<Header>(config, con, writer);
            WriteEntities<HeaderGroup>(config, con, writer);
            WriteEntities<HeaderType>(config, con, writer);
            WriteEntities<Image>(config, con, writer);
            WriteEntities<InfoArea>(config, con, writer);
            WriteEntities<LegacyForm>(config, con, writer);
            WriteEntities<LegacyFormControl>(config, con, writer);
            WriteEntities<Link>(config, con, writer);
            WriteEntities<LoginLanguage>(config, con, writer);
            WriteEntities<MenuItem>(config, con, writer);
            WriteEntities<ActionTemplate>(config, con, writer);
            WriteEntities<PdaTable>(config, con, writer);
            WriteEntities<Query>(config, con, writer);
            WriteEntities<QuickSearch>(config, con, writer);
            WriteEntities<Script>(config, con, writer);
            WriteEntities<SearchAndList>(config, con, writer);
            WriteEntities<TableCaption>(config, con, writer);
            WriteEntities<TextGroupCustomText>(config, con, writer);
            WriteEntities<TextGroup>(config, con, writer);
            WriteEntities<Timeline>(config, con, writer);
            WriteEntities<TreeView>(config, con, writer);
            WriteEntities<WebConfigLayout>(config, con, writer);
            WriteEntities<WebConfigParameter>(config, con, writer);
            WriteEntities<WebConfigParameterValue>(config, con, writer);
            WriteEntities<WebConfigSpecialType>(config, con, writer);
            WriteEntities<Wizard>(config, con, writer);
            WriteEntities<Process>(config, con, writer);
            WriteEntities<ProcessStep>(config, con, writer);
            WriteEntities<ProcessAsk>(config, con, writer);
            WriteEntities<ProcessContinue>(config, con, writer);
            WriteEntities<WizardStep>(config, con, writer);

            // The ships data model will only be read if the current derivation isn't based on another derivation
            // OR if the derivation file explisitly says that the dm should be included anyway. In this way
            // applied patches have a chance of obtaining whatever data they need. This option should be seldom used.
            if (config.Parent == null || string.Compare(config["Offline.ShipDataModel"], bool.TrueString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // The Compare ignores case, so a setting of "true" or "TRUE" matches
                // bool.TrueString, while a value such as "yes" or a missing setting does not. When
                // this block is skipped, the CatalogUsages pass at the end still runs.
                WriteEntities<Catalog>(config, con, writer);
                WriteEntities<Entities.Table>(config, con, writer);
            }

            // These shared types are written only for a root configuration with no parent.
            if (config.Parent == null)
            {
                WriteEntities<AnalysisFieldType>(config, con, writer);
                WriteEntities<AnalysisFlag>(config, con, writer);
                // This writes ConfigurationInfo as a full collection, in addition to the single
                // info element written at the top for this configuration.
                WriteEntities<ConfigurationInfo>(config, con, writer);
                WriteEntities<CrmProcess>(config, con, writer);
                WriteEntities<FieldControlTypeInfo>(config, con, writer);
                WriteEntities<Language>(config, con, writer);
                WriteEntities<User>(config, con, writer);
                WriteEntities<WebConfigType>(config, con, writer);
            }

            // The second Catalog pass writes only the catalog values this configuration uses,
            // under CatalogUsages.
            WriteEntities<Catalog>(config, con, writer, "CatalogUsages", (con1, config1) => new CatalogDao(con1).FindUsedCatalogValues(config1));

            // Every WriteEntities call closes the element it opens, so this end tag closes the
            // XmlConfig element opened at the top.
            writer.WriteEndElement();
        }

        /// <summary>
        /// With no reader given, all entities of T are found for the configuration; with no element
        /// name, it is the schema name plus "Collection".
        /// </summary>
        private static void WriteEntities<T>(IConfiguration config, IDatabaseConnection con, XmlWriter writer, string elementName=null, Func<IDatabaseConnection, IConfiguration, IEnumerable<T>> entityReader = null) where T : EntityBase, new()
        {
            // The default reader loads every entity of type T for the configuration. Only the
            // CatalogUsages call supplies its own reader.
            if (entityReader == null)
            {
                // The lambda ignores the outer variables and uses its own parameters, so the
                // connection and configuration passed at 688 are the ones queried.
                entityReader = (con1, cfg) => con1.Find<T>(cfg);
            }
            // The reader is called before the element is started, so an exception thrown by the
            // call itself leaves no open element from this method. A lazily evaluated result is
            // only enumerated later, inside the element.
            var items = entityReader(con, config);

            // An explicit name skips the schema lookup; this is how Catalog can appear under two
            // element names. Without one, a type whose schema name were Form would be written as
            // FormCollection.
            if (elementName == null)
            {
                // Get the element name from the database schema
                elementName = DatabaseSchema.Instance.TryGetByType(typeof (T)).Name + "Collection";
            }

            // The element is opened whatever the reader returned, so the set of collection element
            // names depends only on which calls run, not on the data.
            writer.WriteStartElement(elementName);
            // A null result still writes an empty element, so every type shows up in the output.
            if (items != null)
            {
                foreach (var item in items)
                {
                    // Each entity writes its own XML, so the content and shape of an item element
                    // come from the entity type rather than from this method.
                    item.WriteXml(writer);
                }
            }
            // This end tag is written for an empty or null result as well, which keeps the
            // writer's nesting balanced for the next call.
            writer.WriteEndElement();
        }
    }
}
