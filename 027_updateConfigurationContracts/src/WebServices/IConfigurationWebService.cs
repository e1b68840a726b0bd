using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using update.Configuration.Contracts.Services;

namespace update.Configuration.Contracts.WebServices
{
	/// <summary>
	/// Legacy session-based contract; every operation except those with no request takes a
	/// sessionId and a request object, and names and response types (including
	/// AllMenuItemsRespones) are part of the wire contract.
	/// </summary>
	[ServiceContract(Namespace = XmlNamespaces.OperationContracts)]
	public interface IConfigurationWebService
	{
		MenuItemsResponse GetMenuEntries(string sessionId, MenuItemsRequest request);
		FieldGroupResponse GetFieldGroup(string sessionId, FieldGroupRequest request);
		TextGroupResponse GetTextGroup(string sessionId, TextGroupRequest request);
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "I can't think of a better name not starting with 'Get...'?")]
		AllTextGroupsResponse GetAllTextGroups(string sessionId);
		TableCaptionResponse GetTableCaption(string sessionId, TableCaptionRequest request);
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "I can't think of a better name not starting with 'Get...'?")]
		AllTableCaptionsResponse GetAllTableCaptions(string sessionId);
		WebConfigurationResponse GetWebConfiguration(string sessionId, WebConfigurationRequest request);
		/// <summary>
		/// The only write operation in this contract; the other operations are reads.
		/// </summary>
		WebConfigurationUpdateResponse WebConfigurationUpdate(string sessionId, WebConfigurationUpdateRequest request);
		FieldAttributeResponse GetFieldAttributes(string sessionId, FieldAttributeRequest request);
		AllWizardDefinitionsResponse GetAllWizards(string sessionId);
		/// <summary>
		/// Clears cached configuration on the server for the given session.
		/// </summary>
		InvalidateCacheResponse InvalidateCache(string sessionId, InvalidateCacheRequest request);
		AlternativeFieldLabelsResponse GetAlternativeFieldLabels(string sessionId, AlternativeFieldLabelsRequest request);
		AllInfoAreaLabelsResponse GetAllInfoAreaLabels(string sessionId, AllInfoAreaLabelsRequest request);
		FilterResponse GetFilter(string sessionId, FilterRequest request);
		AllImagesResponse GetAllImages(string sessionId);
		TableSettingResponse GetTableSetting(string sessionId, TableSettingRequest request);
		TableSettingsResponse GetTableSettings(string sessionId);
		AllFieldGroupsResponse GetAllFieldGroups(string sessionId, AllFieldGroupsRequest request);
		AllHeaderGroupsResponse GetAllHeaderGroups(string sessionId);
		AllTableCaptionFieldsResponse GetAllTableCaptionFields(string sessionId);
		AllMenuItemsRespones GetAllMenuEntries(string sessionId);
		AllSearchAndListResponse GetAllSearchAndLists(string sessionId);
		AllExpandDefinitionsResponse GetAllExpandDefinitions(string sessionId);
		AllPagesResponse GetAllPages(string sessionId);
		QuickSearch GetQuickSearchConfig(string sessionId);
		AllLanguageSettingsResponse GetAllLanguageSettings(string sessionId);
	}
}
