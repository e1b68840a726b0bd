/*
 * Exports either one package, or a template made of a configuration plus its child configurations,
 * as XML. ReadFromDatabase takes the package path when a package name was given and the template
 * path otherwise. Both paths wrap each configuration's cached info in a Configuration element and
 * call the base ReadConfiguration for its data. Each such call registers and finishes its own
 * bulkload run in turn. The child list is either passed explicitly to the constructor or found
 * recursively from portal_config parent links when the template is read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Xml;
using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

namespace update.Configuration.Readers
{
    /// <summary>
    /// Reads a package or a template with its child configurations.
    /// </summary>
    sealed class TemplateExportReader : ExportReaderBase
    {
        /// <summary>
        /// True only with the constructor that takes a child list. The given list is then used as
        /// is, even if it is null or empty, and no child lookup is done.
        /// </summary>
        readonly bool _explicitChildConfigurations;
        readonly string _packageName;
        /// <summary>
        /// Filled by ReadTemplateFromDatabase when no explicit list was given, and replaced on
        /// every template read.
        /// </summary>
        IList<IConfiguration> _childConfigurations;
        bool _excludeCurrentConfiguration;
        

        public TemplateExportReader(Configuration config)
        {
            this.Configuration = config;
        }

        /// <summary>
        /// This package name is kept in this class only. The base class field stays null, and this
        /// class's ReadFromDatabase handles the package case itself.
        /// </summary>
        public TemplateExportReader(Configuration config, string packageName)
        {
            this.Configuration = config;
            _packageName = packageName;
        }

        public TemplateExportReader(Configuration config, IList<IConfiguration> childConfigurations)
        {
            this.Configuration = config;
            _explicitChildConfigurations = true;
            _childConfigurations = childConfigurations;
        }

        
        public override string RootXmlName
        {
            get { return "TemplateXml"; }
        }

        /// <summary>
        /// When true, the template contains only the child configurations and not the configuration
        /// the reader was built for.
        /// </summary>
        public bool ExcludeCurrentConfiguration
        {
            get { return _excludeCurrentConfiguration; }
            set { _excludeCurrentConfiguration = value; }
        }

        /// <summary>
        /// The name written to the template element; a null or empty name writes none.
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// Reads the configuration to Xml.
        /// </summary>
        /// <param name="con"></param>
        /// <param name="writer"></param>
        protected override void ReadFromDatabase(IDatabaseConnection con, XmlWriter writer)
        {
            if (!string.IsNullOrEmpty(_packageName))
            {
                ReadPackageFromDatabase(con, writer, _packageName);
            }
            else
            {
                ReadTemplateFromDatabase(con, writer, TemplateName);
            }
        }

        private void ReadPackageFromDatabase(IDatabaseConnection con, XmlWriter writer, string packageName)
        {
            writer.WriteStartElement("Package");
            writer.WriteAttributeString("name", packageName);

            ConfigurationInfo configInfo;
            // A package export writes a Package element that stays empty when no cached info
            // exists for the configuration.
            if (Configuration.Application.GetEntityCache<ConfigurationInfo, ConfigurationInfoCache>()
                .TryGetConfigurationInfo(Configuration.Id, out configInfo))
            {
                writer.WriteStartElement("Configuration");
                configInfo.WriteXml(writer);
                ReadConfiguration(con, Configuration, packageName, writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void ReadTemplateFromDatabase(IDatabaseConnection con, XmlWriter writer, string templateName)
        {
            if (!_explicitChildConfigurations)
            {
                // ToList runs the lazy, recursive lookup right away, while the connection is in
                // use, and stores the full list.
                _childConfigurations = this.ReadChildConfigurations(con, Configuration.Id).ToList();
            }

            writer.WriteStartElement("Template");
            writer.WriteAttributeStringIfNotNullOrEmpty("name", templateName);

            // Write Configurations
            writer.WriteStartElement("Configurations");
            var infoCache = Configuration.Application.GetEntityCache<ConfigurationInfo, ConfigurationInfoCache>();

            ConfigurationInfo currentConfigInfo;
            // The current configuration comes first unless it is excluded or has no cached info.
            if (!_excludeCurrentConfiguration && infoCache.TryGetConfigurationInfo(Configuration.Id, out currentConfigInfo))
            {
                writer.WriteStartElement("Configuration");
                currentConfigInfo.WriteXml(writer);
                ReadConfiguration(con, Configuration, null, writer);
                writer.WriteEndElement();
            }

            if (_childConfigurations != null && _childConfigurations.Count > 0)
            {
                // Null entries are skipped. A configuration without cached info is logged and left
                // out, and the loop moves on to the next one.
                foreach (var config in _childConfigurations)
                {
                    if (config != null)
                    {
                        this.Log(LogLevel.Debug, string.Format(CultureInfo.CurrentCulture, "Loading child configuration #{0} ({1})", config.Id, config.Name));
                        if (infoCache.TryGetConfigurationInfo(config.Id, out currentConfigInfo))
                        {
                            writer.WriteStartElement("Configuration");
                            currentConfigInfo.WriteXml(writer);
                            // Each child is exported as a full configuration with no package.
                            ReadConfiguration(con, config, null, writer);
                            writer.WriteEndElement();
                        }
                        else
                        {
                            this.Log(LogLevel.Debug, string.Format(CultureInfo.CurrentCulture, "Failed to get configuration from database  #{0} ({1})", config.Id, config.Name));
                        }
                    }
                }
            }

            // The first end element closes Configurations and the second closes Template.
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Yields descendants depth-first, each one before its own children. For example, with
        /// config 10 having children 12 and 15, and 12 having child 20, the order is 12, 20, 15.
        /// Only ids above the parent's and below 100000 are followed, so ids rise at each level and
        /// the recursion ends after a bounded depth.
        /// </summary>
        private IEnumerable<IConfiguration> ReadChildConfigurations(IDatabaseConnection con, int configId)
        {
            this.Log(LogLevel.Debug, string.Format("Loading child configurations for configuration id = {0}", configId));
            var dataTable = con.ExecuteQuery("SELECT configid FROM portal_config WHERE parentid = ? AND configid > parentid AND configid < " + 100000 + " ORDER BY configid", configId);

            if (dataTable.Rows.Count <= 0)
                yield break;

            foreach (var row in dataTable.Rows.Cast<System.Data.DataRow>())
            {
                var childConfigId = Convert.ToInt32(row[0]);

                // Load config
                yield return this.Configuration.Application.GetConfiguration(childConfigId, this.Configuration.Language);

                // Load children
                foreach (var childConfig in ReadChildConfigurations(con, childConfigId))
                {
                    yield return childConfig;
                }
            }
        }
    }

}
