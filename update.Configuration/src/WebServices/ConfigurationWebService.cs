/*
 * Service endpoints that return configuration units to clients. Each call opens a session scope
 * for the given session id and takes the IConfigurationSession from Session.Current. It then reads
 * units or unit services from that session, and the scope is disposed when the call returns or
 * throws. Most list calls pass UnitLookupOptions.ConfigurationHierarchy, while most single-item
 * calls pass one key and no options. Only two calls change state: WebConfigurationUpdate sets a
 * parameter, and InvalidateCache acts on the application behind the session.
 */
using System;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Contracts.WebServices;
using update.Configuration.Extensions;
using update.Configuration.UnitServices;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Configuration.Lib;

namespace update.Configuration.WebServices
{
    class ConfigurationWebService : IConfigurationWebService
    {
        /// <summary>
        /// Returns a response even when no menu item matches request.Id. MenuItem is then null, and
        /// both filtering and Optimize are skipped.
        /// </summary>
        public MenuItemsResponse GetMenuEntries(string sessionId, MenuItemsRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                MenuItem entry = Session.Current.Get<IConfigurationSession>().GetUnit<MenuItem>(request.Id);
                MenuItemsResponse response = new MenuItemsResponse { MenuItem = entry };
                if (response.MenuItem != null)
                {
                    // CheckFiltered walks the whole tree before Optimize(false) is applied to the
                    // root item.
                    CheckFiltered(response.MenuItem);
                    response.MenuItem.Optimize(false);
                }

                return response;
            }
        }

        /// <summary>
        /// Depth-first walk. A filtered item gets Visible = 0, and its children are not visited.
        /// Otherwise each child is checked in turn, and a null or empty Children array ends that
        /// branch.
        /// </summary>
        private static void CheckFiltered(MenuItem menuItem)
        {
            if (IsFiltered(menuItem))
            {
                menuItem.Visible = 0;
                return;
            }

            if(menuItem.Children != null && menuItem.Children.Length > 0)
                foreach(MenuItem child in menuItem.Children)
                    CheckFiltered(child);
        }

        /// <summary>
        /// The only rule is a null test, so no non-null item is ever hidden by this walk.
        /// </summary>
        private static bool IsFiltered(Contracts.MenuItem menuItem)
        {
            return menuItem == null;
        }

        /// <summary>
        /// Always returns a one-element array. If the lookup by request.Name yields null, the
        /// single slot holds null and the array is not empty.
        /// </summary>
        public FieldGroupResponse GetFieldGroup(string sessionId, FieldGroupRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                var session = Session.Current.Get<IConfigurationSession>();
                var response = new FieldGroupResponse
                                   {
                                       FieldGroups = new FieldGroup[1]
                                   };
                response.FieldGroups[0] = session.GetUnit<FieldGroup>(request.Name);

                return response;
            }
        }

        public TextGroupResponse GetTextGroup(string sessionId, TextGroupRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                var session = Session.Current.Get<IConfigurationSession>();
                // Text groups come from TextTools, working on the session's configuration, not
                // from a unit lookup on the session.
                return new TextGroupResponse { TextGroup = TextTools.GetTextGroup(session.Configuration, request.Name) }; 
            }
        }

        public AllTextGroupsResponse GetAllTextGroups(string sessionId)
        {
			using (Session.EnsureScope(sessionId))
            {
                var session = Session.Current.Get<IConfigurationSession>();
                // Uses the configuration's own language and turns the resulting sequence into an
                // array.
                return new AllTextGroupsResponse { TextGroups = TextTools.GetTextGroups(session.Configuration,session.Configuration.Language).ToArray() }; 
            }
        }

        public TableCaptionResponse GetTableCaption(string sessionId, TableCaptionRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Single-unit lookup by request.Name, with no lookup options passed.
                return new TableCaptionResponse { Definition = session.GetUnit<TableCaption>(request.Name) };
            }
        }

        public AllTableCaptionsResponse GetAllTableCaptions(string sessionId)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Hierarchy lookup options, as in most list calls in this class.
                return new AllTableCaptionsResponse { TableCaptions = session.GetUnits<TableCaption>(UnitLookupOptions.ConfigurationHierarchy).ToArray() };
            }
        }

        /// <summary>
        /// A non-empty request.Id gives a one-element array for that id. A null or empty id returns
        /// all values, and Values becomes null when BuildValues yields null. Both branches cast
        /// session.Configuration to the concrete Configuration class, so any other implementation
        /// raises InvalidCastException here.
        /// </summary>
        public WebConfigurationResponse GetWebConfiguration(string sessionId, WebConfigurationRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                WebConfigurationResponse response = new WebConfigurationResponse();

                if (!String.IsNullOrEmpty(request.Id))
                {
                    response.Values = new WebConfigValue[1];
                    response.Values[0] = WebConfigValueService.BuildValue((Configuration)session.Configuration, request.Id);
                }
                else
                {
                    var items = WebConfigValueService.BuildValues((Configuration)session.Configuration);
                    response.Values = items == null ? null : items.ToArray();
                }

                return response;
            }
        }

        /// <summary>
        /// Sets one named parameter through WebConfigParameterService. The response carries no
        /// data, so a failure reaches the caller only as an exception.
        /// </summary>
        public WebConfigurationUpdateResponse WebConfigurationUpdate(string sessionId, WebConfigurationUpdateRequest request)
        {
			using (Session.EnsureScope(sessionId))
                {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                WebConfigurationUpdateResponse response = new WebConfigurationUpdateResponse();

                WebConfigParameterService.SetParameter(session, request.Name, request.Value);

                    return response;
                }
            }

        /// <summary>
        /// Works from request.FieldInfo alone and never reads the session, although the scope is
        /// still opened. The integer EditMode is cast to EditModes before the attributes are read.
        /// </summary>
        public FieldAttributeResponse GetFieldAttributes(string sessionId, FieldAttributeRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                FieldAttributeResponse response = new FieldAttributeResponse();
                var data = request.FieldInfo.GetFieldAttributes((EditModes)request.EditMode);
				response.FieldAttributes = data.ToArrayOrNull();
                return response;
            }
        }

        /// <summary>
        /// Builds three lists: wizard processes from the configuration with no lookup options,
        /// steps with hierarchy options, and ask definitions from the IProcessAskService resolved
        /// from the session.
        /// </summary>
        public AllWizardDefinitionsResponse GetAllWizards(string sessionId)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                IConfiguration configuration = session.Configuration;
                IProcessAskService askService = session.GetUnitService<IProcessAskService>();

                AllWizardDefinitionsResponse response = new AllWizardDefinitionsResponse();
                response.AllWizardProcesses = WizardProcessService.BuildWizardProcesses(configuration).ToArray();
                response.AllWizardSteps = WizardStepService.BuildWizardSteps(configuration, UnitLookupOptions.ConfigurationHierarchy).ToArray();
                response.AllWizardAskDefinitions = askService.GetUnits(UnitLookupOptions.ConfigurationHierarchy).ToArray();

                return response;
            }
        }

        /// <summary>
        /// Acts on the session's Application object, not on the session itself. The request is
        /// never read.
        /// </summary>
        public InvalidateCacheResponse InvalidateCache(string sessionId, InvalidateCacheRequest request)
        {
            using (Session.EnsureScope(sessionId))
            {
                Session.Current.Get<IConfigurationSession>().Application.InvalidateCache();
                return new InvalidateCacheResponse();
            }
        }

        public AlternativeFieldLabelsResponse GetAlternativeFieldLabels(string sessionId, AlternativeFieldLabelsRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Field labels are read as units with hierarchy options. The request is not used.
                return new AlternativeFieldLabelsResponse { FieldLabels = session.GetUnits<FieldLabel>(UnitLookupOptions.ConfigurationHierarchy).ToArray() };
            }
        }

		public AllInfoAreaLabelsResponse GetAllInfoAreaLabels(string sessionId, AllInfoAreaLabelsRequest request)
		{
			using (Session.EnsureScope(sessionId))
			{
				IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
				// Same pattern as the field labels, for InfoAreaLabel units. The request is not
				// used.
				return new AllInfoAreaLabelsResponse { InfoAreaLabels = session.GetUnits<InfoAreaLabel>(UnitLookupOptions.ConfigurationHierarchy).ToArray() };
			}
		}
        public FilterResponse GetFilter(string sessionId, FilterRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Filters are looked up by info area plus filter name, with hierarchy options. The
                // other single-unit calls pass one key.
                return new FilterResponse { Filter = session.GetUnit<Filter>(request.InfoArea, request.FilterName, UnitLookupOptions.ConfigurationHierarchy) };
            }
        }

        public AllImagesResponse GetAllImages(string sessionId)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // All Image units with hierarchy options, returned as an array.
                return new AllImagesResponse { Images = session.GetUnits<Image>(UnitLookupOptions.ConfigurationHierarchy).ToArray() };
            }
        }

        public TableSettingResponse GetTableSetting(string sessionId, TableSettingRequest request)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Keyed by info area alone, with no lookup options passed.
                return new TableSettingResponse { TableSetting = session.GetUnit<TableSetting>(request.InfoArea) };
            }

        }

        public TableSettingsResponse GetTableSettings(string sessionId)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Every TableSetting with hierarchy options. This is the list counterpart of
                // GetTableSetting.
                return new TableSettingsResponse { TableSettings = session.GetUnits<TableSetting>(UnitLookupOptions.ConfigurationHierarchy).ToArray() };
            }

        }

		public AllFieldGroupsResponse GetAllFieldGroups(string sessionId, AllFieldGroupsRequest request)
		{
			using (Session.EnsureScope(sessionId))
			{
				IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
				IFieldGroupService fieldGroupService = session.GetUnitService<IFieldGroupService>();
				// Unlike the other list calls, this one narrows the result to request.InfoArea
				// through the field group service.
				return new AllFieldGroupsResponse { FieldGroups = fieldGroupService.GetUnitsForInfoAreaId(request.InfoArea, UnitLookupOptions.ConfigurationHierarchy).ToArray() };
			}
		}

        public AllHeaderGroupsResponse GetAllHeaderGroups(string sessionId)
        {
			using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                IHeaderGroupService headerGroupService = session.GetUnitService<IHeaderGroupService>();
                // Header groups come from their unit service instead of session.GetUnits.
                return new AllHeaderGroupsResponse { HeaderGroups = headerGroupService.GetUnits(UnitLookupOptions.ConfigurationHierarchy).ToArray() };
            }
        }

        public AllTableCaptionFieldsResponse GetAllTableCaptionFields(string sessionId)
        {
            using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                ITableCaptionService tableCaptionService = session.GetUnitService<ITableCaptionService>();
                // FieldList is returned as the service gives it, with no array conversion in this
                // method.
                return new AllTableCaptionFieldsResponse { FieldList = tableCaptionService.GetTableCaptionFields(UnitLookupOptions.ConfigurationHierarchy) };
            }
        }


		/// <summary>
		/// Unlike GetMenuEntries, these menu items are neither filtered nor optimized before
		/// returning.
		/// </summary>
		public AllMenuItemsRespones GetAllMenuEntries(string sessionId)
		{
			using (Session.EnsureScope(sessionId))
			{
				var session = Session.Current.Get<IConfigurationSession>();
			    var items = session.GetUnits<MenuItem>(UnitLookupOptions.ConfigurationHierarchy);
				return new AllMenuItemsRespones { MenuItems = items.ToArray() };
			}
		}

        public AllSearchAndListResponse GetAllSearchAndLists(string sessionId)
        {
            using (Session.EnsureScope(sessionId))
            {
                var session = Session.Current.Get<IConfigurationSession>();
                var items = session.GetUnits<SearchAndList>(UnitLookupOptions.ConfigurationHierarchy);
                // All SearchAndList units with hierarchy options.
                return new AllSearchAndListResponse { SearchAndLists = items.ToArray() };
            }
        }

        public AllExpandDefinitionsResponse GetAllExpandDefinitions(string sessionId)
        {
            using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                var items = session.GetUnits<Contracts.Expand>(UnitLookupOptions.ConfigurationHierarchy);
                // Contracts.Expand is qualified by namespace, and its units come back as
                // ExpandDefinitions.
                return new AllExpandDefinitionsResponse { ExpandDefinitions = items.ToArray() };
            }
        }

        public AllPagesResponse GetAllPages(string sessionId)
        {
            using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // The response's Pages list is filled from ActionTemplate units.
                var items = session.GetUnits<ActionTemplate>(UnitLookupOptions.ConfigurationHierarchy);
                return new AllPagesResponse { Pages = items.ToArray() };
            }
        }


        /// <summary>
        /// Returns the unit itself, not a response wrapper, looked up under the fixed name
        /// "QuickSearch" with no lookup options.
        /// </summary>
        public QuickSearch GetQuickSearchConfig(string sessionId)
        {
            using(Session.EnsureScope(sessionId))
            {
                return Session.Current.Get<IConfigurationSession>().GetUnit<QuickSearch>("QuickSearch");
            }
        }

        public AllLanguageSettingsResponse GetAllLanguageSettings(string sessionId)
        {
            using (Session.EnsureScope(sessionId))
            {
                IConfigurationSession session = Session.Current.Get<IConfigurationSession>();
                // Every LanguageSetting unit with hierarchy options, returned as an array.
                var items = session.GetUnits<LanguageSetting>(UnitLookupOptions.ConfigurationHierarchy);
                return new AllLanguageSettingsResponse{LanguageSettings = items.ToArray()};
            }
        }

    }
}
