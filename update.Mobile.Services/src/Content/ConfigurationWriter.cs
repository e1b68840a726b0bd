using System;
using System.IO;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Services.Synchronization.Form;
using update.Web.Base.Contracts.Channels;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;

namespace update.Mobile.Services.Content
{
	/// <summary>
	/// Writes the units of the configuration the device works with (section "configuration"):
	/// menus, headers, buttons, expands, field controls, searches, filters, queries, table
	/// captions, texts, images, web configuration values, offline data sets, and the forms
	/// converted to legacy forms.
	/// </summary>
	internal sealed class ConfigurationWriter
	{
		private readonly IConfigurationSession _session;
		private readonly IConfiguration _configuration;

		public ConfigurationWriter(IServiceLocator services, IConfiguration configuration, bool isEnterprise)
		{
			_session = services.Get<IConfigurationSession>();
			_configuration = configuration;
		}

		public void Write(IChannelWriter writer, Version clientVersion)
		{
			writer.WriteElementStart("configuration");
			WriteUnits<IMenuItemService, MenuItem>(writer, "menus");
			WriteUnits<IHeaderService, Header>(writer, "headers");
			WriteUnits<IButtonService, Button>(writer, "buttons");
			WriteUnits<IExpandService, Expand>(writer, "expands");
			// The field control service lists the units of one configuration only.
			WriteUnits<IFieldControlService, FieldControl>(writer, "fieldControls", UnitLookupOptions.Private);
			WriteUnits<ISearchAndListService, SearchAndList>(writer, "searchAndLists");
			WriteUnits<IQuickSearchService, QuickSearch>(writer, "quickSearches");
			WriteUnits<IFilterService, Filter>(writer, "filters");
			WriteUnits<IQueryService, QueryDefinition>(writer, "queries");
			WriteUnits<ITableCaptionService, TableCaption>(writer, "tableCaptions");
			WriteUnits<ITextGroupService, TextGroup>(writer, "textGroups");
			WriteUnits<IImageService, Image>(writer, "images");
			WriteUnits<IWebConfigValueService, WebConfigValue>(writer, "webConfigValues");
			WriteUnits<IOfflineDataSetService, OfflineDataSet>(writer, "offlineDataSets");
			writer.WriteArrayStart("forms");
			foreach (var form in _session.GetUnitService<IFormService>().GetUnits(UnitLookupOptions.ConfigurationHierarchy))
			{
				WriteJson(writer, FormControlConverter.GetLegacyForm(form, _session));
			}
			writer.WriteArrayEnd();
			writer.WriteElementEnd();
		}

		private void WriteUnits<TService, TUnit>(IChannelWriter writer, string name) where TService : IUnitService<TUnit> where TUnit : UnitBase, new()
		{
			WriteUnits<TService, TUnit>(writer, name, UnitLookupOptions.ConfigurationHierarchy);
		}

		private void WriteUnits<TService, TUnit>(IChannelWriter writer, string name, UnitLookupOptions scope) where TService : IUnitService<TUnit> where TUnit : UnitBase, new()
		{
			writer.WriteArrayStart(name);
			foreach (var unit in _session.GetUnitService<TService>().GetUnits(scope))
			{
				WriteJson(writer, unit);
			}
			writer.WriteArrayEnd();
		}

		/// <summary>
		/// One array item: the unit as JSON, property names as they are.
		/// </summary>
		private static void WriteJson(IChannelWriter writer, object value)
		{
			using (var text = new StringWriter())
			{
				new JsonSerializer().Serialize(new JsonWriter(text) { CamelCasePropertiesNames = false }, value);
				writer.WriteRaw(string.Empty, text.ToString());
			}
		}
	}
}
