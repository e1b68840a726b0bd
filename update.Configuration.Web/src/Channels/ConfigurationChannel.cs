using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;

using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Configuration.Web.Extensions;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Graphs;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Web.Base.Collections;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Caching;

namespace update.Configuration.Web.Channels
{
    [Channel]
    public class ConfigurationChannel : Channel, IAllowAnonymousAccess
    {
        #region channel methods
        [ChannelMethod(HttpMethodProtection = HttpMethodProtectionOptions.PostOnly)]
        [CacheOutput(ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetTexts(IChannelWriter writer, string[] textGroupNames)
        {
            FeedTextGroups(writer, textGroupNames, TextGroupsExtensions.Feed);
        }

        [ChannelMethod]
        [CacheOutput(ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetTextKeys(IChannelWriter writer, string[] textGroupNames)
        {
            FeedTextGroups(writer, textGroupNames, TextGroupsExtensions.FeedKeys);
        }

        [ChannelMethod]
        public void GetWebConfig(IChannelWriter writer, string layoutName)
        {
            AssertAuthenticated();

            if (String.IsNullOrEmpty(layoutName))
            {
                throw new ArgumentException("layout name must contain a value.", "layoutName");
            }

            var layout = Session.GetUnit<WebConfigLayout>(layoutName);
            // get external catalogs and replace their entries
            var catalogs = layout.GetExternalCatalogs();
            if (catalogs != null)
            {
                var registry = Services.Get<IExternalCatalogsProviderRegistry>();

                foreach (var externalCatalog in catalogs.Values)
                {
                    try
                    {
                        ExternalCatalog foreignCatalog = null;

                        var separator = externalCatalog.Name.IndexOf(';');
                        var providerName = separator < 0 ? externalCatalog.Name : externalCatalog.Name.Substring(0, separator);
                        
                        IExternalCatalogsProvider provider;
                        if (registry.TryGetProvider(providerName, out provider))
                        {
                            var address = separator < 0 ? null : externalCatalog.Name.Substring(separator + 1);
                            
                            foreignCatalog = provider.TryGetExternalCatalog(address);
                        }

                        if (foreignCatalog != null)
                        {
                            externalCatalog.Entries = foreignCatalog.Entries;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (ex.IsCorruptingState()) { throw; }

                        Log.Current.Warning(LogFacilities.Default, String.Format(
                            CultureInfo.InvariantCulture,
                            "Cannot load foreign catalog '{0}' for web configuration layout '{1}'; reason: {2}",
                            externalCatalog.Name,
                            layoutName,
                            ex.Message),
                            ex);
                    }
                }
            }

            layout.Feed(writer, Configuration, catalogs);
        }

        [CacheOutput(ClientTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetActionItem(IChannelWriter writer, String name, ProcessState processState, String[] itemTypes = null)
        {
            AssertAuthenticated();
            
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Layout name must contain a value.", "name");
            }

            var configurationSession = Services.Get<IConfigurationSession>();
            var lookupOptions = new UnitLookupOptions(processState);

            foreach (var actionItemType in itemTypes ?? new[] { "menu", "button" })
            {
                switch (actionItemType)
                {
                    case "menu":
                        var item = configurationSession.GetUnitService<IMenuItemService>().GetUnit<MenuItem>(name, lookupOptions);

                        if (item != null)
                        {
                            item.Feed(writer, "actionItem");
                            return;
                        }
                        break;

                    case "button":
                        var button = configurationSession.GetUnitService<IButtonService>().GetUnit<Button>(name, lookupOptions);

                        if (button != null)
                        {
                            button.Feed(writer, "actionItem", true);
                            return;
                        }
                        break;
                }
            }
        }

        [ChannelMethod]
        public void Export(IOutput output, Int32 configId, ExportConfigurationOptions options)
        {
            if (options == null)
            {
                options = new ExportConfigurationOptions();
            }
            var language = Session.CrmLanguage;

            var config = Configuration.Application.GetConfiguration(configId, language);
            if (config == null)
            {
                throw new ConfigurationUnitNotFoundException(String.Format(
                    CultureInfo.InvariantCulture,
                    "Missing configuration for id={0}, language={1}.",
                    configId,
                    language));
            }

            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                var files = config.WriteToXmlFiles(dir, false, options.Compress);
                if (files == null || files.Count <= 0)
                {
                    throw new ConfigurationUnitNotFoundException(String.Format(
                        CultureInfo.InvariantCulture,
                        "No XML configuration files are available for id={0}, language={1}.",
                        configId,
                        language));
                }

                var file = files[0];
                output.ContentType = options.Compress ? "application/x-gzip-compressed" : "application/xml";
                output.Headers["Content-Disposition"] = MimeTools.EncodeContentDisposition(
                    options.ContentDisposition,
                    Path.GetFileName(file));

                using (var fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    var stream = output.GetOutputStream();
                    fs.CopyTo(stream);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [ChannelMethod]
        public void InvalidateUserConfig()
        {
            AssertAuthenticated();

            var config = Configuration;
            if (config != null) { config.Refresh(RefreshOptions.Reload); }
        }

        [ChannelMethod]
        public void SaveWebConfigValues(IChannelWriter writer, ValuesByNameDictionary valuesByName)
        {
            AssertAuthenticated();

            var service = Session.GetUnitService<IWebConfigValueService>();

            // convert valuesByName into correct format and save new values to the database
            var units = new List<WebConfigValue>();
            foreach (var kvp in valuesByName)
            {
                var name = kvp.Key;
                var value = kvp.Value;

                units.Add(String.CompareOrdinal(value, "@parent@") == 0
                    ? new WebConfigValue {Name = name}
                    : new WebConfigValue {Name = name, Value = value});
            }
            using (var cmd = service.CreateCommand<IUpdateUnitsCommand<WebConfigValue>>())
            {
                cmd.Units = units;
                cmd.Execute();
            }

            // insert values of all updated entries into ValuesByName to cause an update of values in all user sessions
            FeedWebConfigValues(writer, valuesByName.Keys);
        }

        [ChannelMethod]
        public void DeleteWebConfigValues(IChannelWriter writer, String[] names)
        {
            AssertAuthenticated();

            var service = Session.GetUnitService<IWebConfigValueService>();

            // delete values with given names from the database
            foreach (var name in names)
            {
                try { service.DeleteUnit(name); }
                catch (ConfigurationUnitNotFoundException) { }
            }

            // write new config values to the channel
            FeedWebConfigValues(writer, names);
        }

        [ChannelMethod]
        public void UpdateFieldControl(String fieldGroupName, FieldControlType fieldControlType, UpdateFieldControlOptions options)
        {
            AssertAuthenticated();

            var service = Session.GetUnitService<IFieldControlService>();
            var fieldControl = service.GetUnit(fieldGroupName, fieldControlType);

            using (var cmd = service.CreateCommand<IFieldControlUpdateCommand>())
            {
                var panel = fieldControl.Panels[0];
                // check output fields
                if (options.OutputFields != null)
                {
                    var outputFields = new List<FieldInfo>();
                    foreach (var updateOutputField in options.OutputFields)
                    {
                        var updateInfoAreaId = updateOutputField.InfoAreaId;
                        var updateFieldId = updateOutputField.FieldId;
                        var updateWidth = updateOutputField.Width;

                        var fieldIndex = panel.FieldIdToIndex(
                            updateInfoAreaId,
                            updateOutputField.LinkId,
                            updateFieldId,
                            updateOutputField.Nr);
                        var field = fieldIndex < 0
                            ? new FieldInfo { FieldId = updateFieldId, InfoAreaId = updateOutputField.InfoAreaId, Width = updateWidth, LinkId = updateOutputField.LinkId}
                            : panel.Fields[fieldIndex];
                        // always update width
                        field.Width = updateWidth;
                        
                        outputFields.Add(field);
                    }

					panel.Fields = outputFields.ToArray();
                }
                else
                {
                    cmd.KeepFields = true;
                }

                // check sortorder for listcontrol only
                if (options.SortFields != null)
                {
                    var sortFields = new List<SortField>();
                    foreach (var updateSortField in options.SortFields)
                    {
                        var updateInfoAreaId = updateSortField.InfoAreaId;
                        var updateFieldId = updateSortField.FieldId;
                        var updateSortOrder = updateSortField.SortOrder;

                        var sortFieldIndex = fieldControl.FieldIdToSortIndex(updateInfoAreaId, updateSortField.LinkId, updateFieldId);
                        var sortField = sortFieldIndex < 0
                            ? new SortField { InfoAreaId = updateInfoAreaId, FieldId = updateFieldId, LinkId = updateSortField.LinkId}
                            : fieldControl.SortFields[sortFieldIndex];
                        sortField.Ascending = updateSortOrder == SortFieldOrder.Ascending;

                        sortFields.Add(sortField);
                    }

                    fieldControl.SortFields = sortFields.Count <= 0 ? null : sortFields.ToArray();
                }
                else
                {
                    cmd.KeepSortFields = true;
                }

                cmd.KeepFieldAttributes = true; // boolean attributes always need to be updated; mostly due to help id issues

                cmd.Unit = fieldControl;
                cmd.Execute();
            }
        }

        [ChannelMethod]
        public void DeleteFieldControl(String fieldGroupName, FieldControlType fieldControlType)
        {
            AssertAuthenticated();

            var service = Session.GetUnitService<IFieldControlService>();
            service.DeleteUnit(fieldGroupName, fieldControlType);
        }

        [ChannelMethod]
        public void UpdateFieldControlCustomization(UpdateFieldControlCustomizationOptions options)
        {
            AssertAuthenticated();

            // ignore changes during offline mode
            if (Configuration.Application.IsOffline) { return; }

            var service = Session.GetUnitService<IFieldControlService>();
            foreach (var customization in options.Customizations)
            {
                // the FieldPanelDisplayType Enum may differ on Javascript side
                if (customization.Type == FieldControlCustomizationType.DisplayType)
                {
                    customization.Value = GetDisplayType(Convert.ToString(customization.Value));
                }
            }

            service.UpdateCustomization(
                options.FieldGroupName,
                options.FieldControlType,
                options.Customizations);
        }

        [ChannelMethod]
        public void DeleteFieldControlCustomizations(DeleteFieldControlCustomizationOptions options)
        {
            AssertAuthenticated();

            var service = Session.GetUnitService<IFieldControlService>();
            service.DeleteCustomization(
                options.FieldGroupName,
                options.FieldControlType);
        }

        [ChannelMethod]
        public void GetConfigurationsByApplicationType(IChannelWriter writer, ApplicationType applicationType)
        {
            var configurations = GetAllConfigurations();

            var applicationTypeService = Services.Get<IApplicationTypeService>();
            var filteredConfigurations = configurations                
                .Select(configuration => new { ApplicationType = applicationTypeService.GetApplicationType(configuration, configurations), Configuration = configuration })
                .Where(c => c.ApplicationType == applicationType)
                .Select(c => c.Configuration);

            WriteConfigurationsToWriter(writer, filteredConfigurations);
        }

        [ChannelMethod]
        public void GetConfigurationById(IChannelWriter writer, string configurationId)
        {
            var configuration = GetAllConfigurations().FirstOrDefault(c => Convert.ToString(c.Id) == configurationId);

            if (configuration != null)
            {
                WriteConfigurationToWriter(writer, configuration);
            }
        }

        private IEnumerable<ConfigurationInfo> GetAllConfigurations()
        {
            return Session.GetUnitService<IConfigurationInfoService>().GetUnits(UnitLookupOptions.ConfigurationHierarchy);
        }

        private void WriteConfigurationsToWriter(IChannelWriter writer, IEnumerable<ConfigurationInfo> configurations)
        {
            writer.WriteArrayStart("configurations");

            foreach (var c in configurations)
            {
                WriteConfigurationToWriter(writer, c);
            }

            writer.WriteArrayEnd();
        }

        private void WriteConfigurationToWriter(IChannelWriter writer, ConfigurationInfo configuration)
        {
            writer.WriteElementStart("configuration");
            writer.Write("id", Convert.ToString(configuration.Id));
            writer.Write("name", configuration.Name);
            writer.WriteElementEnd();
        }

        [ChannelMethod]
        [CacheOutput(ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true)]
        public void GetChartTypes(IChannelWriter writer)
        {
            var chartTypes = Session.GetUnits<AnalysisChartType>(UnitLookupOptions.ConfigurationHierarchy);
            if (chartTypes == null) { return; }

            var baseDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "charts");
            
            writer.WriteArrayStart("chartTypes");
            foreach (var chartType in chartTypes)
            {
                if (!String.IsNullOrEmpty(chartType.RendererOptions))
                {
                    var path = Path.Combine(baseDir, chartType.RendererOptions);
                    chartType.RendererOptions = File.Exists(path) ? File.ReadAllText(path) : null;
                }

                chartType.Feed(writer);
            }
            writer.WriteArrayEnd();
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class UpdateFieldControlOutputField
        {
            public UpdateFieldControlOutputField()
            {
                LinkId = -1;
            }

            public String InfoAreaId
            {
                get;
                set;
            }

            public Int32 LinkId
            {
                get;
                set;
            }

            public Int32 FieldId
            {
                get;
                set;
            }

            public Int32 Width
            {
                get;
                set;
            }

            public Int32 Nr
            {
                get;
                set;
            }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class UpdateFieldControlSortField
        {
            public UpdateFieldControlSortField()
            {
                LinkId = -1;
                SortOrder = SortFieldOrder.Ascending;
            }

            public String InfoAreaId
            {
                get;
                set;
            }

            public Int32 LinkId
            {
                get;
                set;
            }

            public Int32 FieldId
            {
                get;
                set;
            }

            public SortFieldOrder SortOrder
            {
                get;
                set;
            }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class UpdateFieldControlOptions
        {
            public UpdateFieldControlOutputField[] OutputFields
            {
                get;
                set;
            }

            public UpdateFieldControlSortField[] SortFields
            {
                get;
                set;
            }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class ExportConfigurationOptions
        {
            public ExportConfigurationOptions()
            {
                Compress = true;
                ContentDisposition = "attachment";
            }

            public Boolean Compress
            {
                get;
                set;
            }

            public String ContentDisposition
            {
                get;
                set;
            }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public enum SortFieldOrder
        {
            Ascending = 0,
            Descending = 1
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class DeleteFieldControlCustomizationOptions
        {
            public String FieldGroupName
            {
                get;
                set;
            }

            public FieldControlType FieldControlType
            {
                get;
                set;
            }
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class UpdateFieldControlCustomizationOptions : DeleteFieldControlCustomizationOptions
        {
            public FieldControlCustomization[] Customizations
            {
                get;
                set;
            }
        }

        #endregion

        #region generic helper methods

        private static FieldPanelDisplayType GetDisplayType(String type)
        {
            switch (type)
            {
                case "Group":
                    return FieldPanelDisplayType.Group;
                case "Tab":
                    return FieldPanelDisplayType.Tab;
                case "CombinedField":
                    return FieldPanelDisplayType.CombinedField;
            }

            throw new ArgumentException("Invalid DisplayType", "type");
        }

        private void FeedTextGroups(IChannelWriter writer, String[] textGroupNames, Action<TextGroup, IChannelWriter, String> feeder)
        {
            writer.WriteArrayStart("textGroups");

            var allGroups = TextTools.GetTextGroups(Configuration, textGroupNames, Configuration.Language).ToArray();

            // preserve output sequence
            for (var i = 0; i < textGroupNames.Length; i++)
            {
                var groupName = textGroupNames[i];

                var group = allGroups[i];
                if (group == null)
                {
                    group = new TextGroup
                    {
                        Name = groupName,
                        UnitId = -1
                    };
                }

                feeder(group, writer, null);
            }

            writer.WriteArrayEnd();
        }

        private void FeedWebConfigValues(IChannelWriter writer, IEnumerable<String> names)
        {
            var service = Session.GetUnitService<IWebConfigValueService>();

            writer.WriteArrayStart("values");
            foreach (var name in names)
            {
                writer.WriteElementStart("value");
                writer.Write("name", name);
                writer.Write("value", service.GetUnit(name).Value);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }
        #endregion generic helper methods

        #region graph

        [ChannelMethod]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public Graph GetConfigurationGraph()
        {
            return GetConfigurationGraphById(Configuration.ConfigId);
        }

        [ChannelMethod]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public Graph GetConfigurationGraphById(Int32 configId)
        {
            return Session.GetUnitService<IConfigurationInfoService>().BuildGraph(configId);
        }

        #endregion
    }
}
