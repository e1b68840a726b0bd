/*
 * Declares the WCF service contract for reading configuration units such as menus, field groups,
 * text groups, table captions, web configuration values, wizards, images and language settings.
 * Each operation takes the session id, and most single-item reads also take a request object. The
 * interface holds no state, and the code enforces no order of calls.
 */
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
		[OperationContract] MenuItemsResponse GetMenuEntries(string sessionId, MenuItemsRequest request);
		[OperationContract] FieldGroupResponse GetFieldGroup(string sessionId, FieldGroupRequest request);
		[OperationContract] TextGroupResponse GetTextGroup(string sessionId, TextGroupRequest request);
		/// <summary>
		/// The suppression only silences the CA1024 code-analysis rule for GetAllTextGroups, which
		/// takes nothing but the session id; it does not change the wire contract.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "I can't think of a better name not starting with 'Get...'?")]
		[OperationContract] AllTextGroupsResponse GetAllTextGroups(string sessionId);
		[OperationContract] TableCaptionResponse GetTableCaption(string sessionId, TableCaptionRequest request);
		/// <summary>
		/// This is the same CA1024 suppression, here applied to GetAllTableCaptions.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "I can't think of a better name not starting with 'Get...'?")]
		[OperationContract] AllTableCaptionsResponse GetAllTableCaptions(string sessionId);
		[OperationContract] WebConfigurationResponse GetWebConfiguration(string sessionId, WebConfigurationRequest request);
		/// <summary>
		/// The only write operation in this contract; the other operations are reads.
		/// </summary>
		[OperationContract] WebConfigurationUpdateResponse WebConfigurationUpdate(string sessionId, WebConfigurationUpdateRequest request);
		[OperationContract] FieldAttributeResponse GetFieldAttributes(string sessionId, FieldAttributeRequest request);
		/// <summary>
		/// The operation name and its response type name differ, and under WCF both are part of the
		/// contract, so renaming either one breaks existing clients.
		/// </summary>
		[OperationContract] AllWizardDefinitionsResponse GetAllWizards(string sessionId);
		/// <summary>
		/// Clears cached configuration on the server for the given session.
		/// </summary>
		[OperationContract] InvalidateCacheResponse InvalidateCache(string sessionId, InvalidateCacheRequest request);
		[OperationContract] AlternativeFieldLabelsResponse GetAlternativeFieldLabels(string sessionId, AlternativeFieldLabelsRequest request);
		/// <summary>
		/// Unlike most GetAll operations here, this one takes a request object as well as the
		/// session id.
		/// </summary>
		[OperationContract] AllInfoAreaLabelsResponse GetAllInfoAreaLabels(string sessionId, AllInfoAreaLabelsRequest request);
		[OperationContract] FilterResponse GetFilter(string sessionId, FilterRequest request);
		[OperationContract] AllImagesResponse GetAllImages(string sessionId);
		[OperationContract] TableSettingResponse GetTableSetting(string sessionId, TableSettingRequest request);
		/// <summary>
		/// This is the plural counterpart of GetTableSetting and takes no request object.
		/// </summary>
		[OperationContract] TableSettingsResponse GetTableSettings(string sessionId);
		/// <summary>
		/// GetAllFieldGroups also takes a request object, unlike the other GetAll operations.
		/// </summary>
		[OperationContract] AllFieldGroupsResponse GetAllFieldGroups(string sessionId, AllFieldGroupsRequest request);
		[OperationContract] AllHeaderGroupsResponse GetAllHeaderGroups(string sessionId);
		[OperationContract] AllTableCaptionFieldsResponse GetAllTableCaptionFields(string sessionId);
		[OperationContract] AllMenuItemsRespones GetAllMenuEntries(string sessionId);
		[OperationContract] AllSearchAndListResponse GetAllSearchAndLists(string sessionId);
		[OperationContract] AllExpandDefinitionsResponse GetAllExpandDefinitions(string sessionId);
		[OperationContract] AllPagesResponse GetAllPages(string sessionId);
		/// <summary>
		/// The reply is a QuickSearch object rather than a response wrapper, so the QuickSearch
		/// data contract is itself the wire shape of this reply.
		/// </summary>
		[OperationContract] QuickSearch GetQuickSearchConfig(string sessionId);
		[OperationContract] AllLanguageSettingsResponse GetAllLanguageSettings(string sessionId);
	}
}
