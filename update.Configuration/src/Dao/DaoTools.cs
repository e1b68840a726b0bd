/*
 * Builds the two differentiator providers that every data access object created here receives, and
 * offers static helpers that find entities, read them by id or name, and complete lazily loaded
 * entities through DAOs obtained from the application's service container. Each helper that works
 * on an entity type either takes an open IDatabaseConnection from the caller or opens one with
 * Database.OpenConnection and disposes it when the call returns. All of those helpers go through
 * GetDao, which resolves the requested DAO interface, attaches the connection and a freshly built
 * pair of differentiators, and throws NotSupportedException when no implementation is registered.
 * CreateDao does the same wiring for a concrete DAO type that it constructs directly instead of
 * resolving it.
 */
namespace update.Configuration.Dao
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using update.Configuration.Data;
	using update.Configuration.DatabaseConfiguration;
	using update.Configuration.Differentiator;
	using update.Configuration.Dao.Contracts;
	using update.Configuration.Differentiator.Settings;
	using update.Configuration.Entities;
	using update.Configuration.Contracts;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.ComponentModel;
	using ActionTemplate = update.Configuration.Entities.ActionTemplate;
	using Analysis = update.Configuration.Entities.Analysis;
	using Button = update.Configuration.Entities.Button;
	using Expand = update.Configuration.Entities.Expand;
	using FieldControl = update.Configuration.Entities.FieldControl;
	using FieldGroup = update.Configuration.Entities.FieldGroup;
	using Form = update.Configuration.Entities.Form;
	using Header = update.Configuration.Entities.Header;
	using HeaderGroup = update.Configuration.Entities.HeaderGroup;
	using Image = update.Configuration.Entities.Image;
	using MenuItem = update.Configuration.Entities.MenuItem;
	using Process = update.Configuration.Entities.Process;
	using ProcessAsk = update.Configuration.Entities.ProcessAsk;
	using ProcessStep = update.Configuration.Entities.ProcessStep;
	using SearchAndList = update.Configuration.Entities.SearchAndList;
	using TableCaption = update.Configuration.Entities.TableCaption;
	using TextGroup = update.Configuration.Entities.TextGroup;
	using WebConfigParameter = update.Configuration.Entities.WebConfigParameter;
	
	/// <summary>
	/// The alias directives above bind Form, Button, Process and the other listed names to
	/// update.Configuration.Entities, so the typeof expressions below resolve there even though
	/// other namespaces are imported. Query, HeaderSpecial, FieldControlPanel and
	/// WebConfigParameterValue have no alias and resolve through the ordinary using directives. The
	/// class has no fields: every call rebuilds the providers and DAOs it needs, so nothing is
	/// carried from one call to the next.
	/// </summary>
	static class DaoTools
	{
		/// <summary>
		/// Gets a <see cref="DifferentiatorProvider"/> prepared as enterprise version differentiator.
		/// </summary>
		public static IDifferentiatorProvider CreateEnterpriseDifferentiator()
		{
			// The settings receive Application.IsEnterpriseVersion as read at this moment. GetDao
			// and CreateDao call this method for every DAO they hand out, so each DAO gets its own
			// provider built from the flag's value at creation time rather than a shared instance.
			// Everything that follows is a fixed sequence of calls passing an entity type and a
			// name string; there is no branching or check in this method, so each string reaches
			// the provider exactly as written, including its case and punctuation.
			var provider = new DifferentiatorProvider(new EnterpriseDifferentiatorSettings(Application.IsEnterpriseVersion));
			// The same name can be passed with more than one type: "AD.Designer" appears with
			// Expand, FieldGroup and SearchAndList, and "CM.Designer" with Expand, FieldGroup and
			// TableCaption. The type and the name together therefore identify an entry in this
			// list, so when removing or renaming one, change only the line whose type matches.
			provider.RegisterUnit(typeof(Form), "KPIDashboard");
			provider.RegisterUnit(typeof(TextGroup), "KPI_Dashboard");
			provider.RegisterUnit(typeof(MenuItem), "ID_NET_KPIDASHBOARD");
			provider.RegisterUnit(typeof(Analysis), "KPI_AVG_A_Cust_Satisfaction");
			provider.RegisterUnit(typeof(Analysis), "KPI_AVG_Cust_Satisfaction");
			provider.RegisterUnit(typeof(Analysis), "KPI_AVG_Lost_Opp_Dur");
			provider.RegisterUnit(typeof(Analysis), "KPI_AVG_Visits_Won_Opps");
			provider.RegisterUnit(typeof(Analysis), "KPI_AVG_Won_Opp_Dur");
			// Query has no alias at the top of the file, so this typeof resolves through the
			// imported namespaces. Adding an import that also declares a type named Query would
			// make this reference ambiguous at compile time, and an alias would then be needed to
			// keep registering the same type.
			provider.RegisterUnit(typeof(Query), "KPI_A_Cust_Sat_Year");
			provider.RegisterUnit(typeof(Query), "KPI_Activities_Week");
			provider.RegisterUnit(typeof(Query), "KPI_Cust_Sat_Year");
			provider.RegisterUnit(typeof(Query), "KPI_Customer_Satisfaction");
			provider.RegisterUnit(typeof(Query), "KPI_Finished_Visit_Week_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Median_Lost_Opps_90d");
			provider.RegisterUnit(typeof(Query), "KPI_Median_Won_Opps_90d");
			provider.RegisterUnit(typeof(Query), "KPI_New_Customers_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_New_Customers_With_Order");
			provider.RegisterUnit(typeof(Query), "KPI_New_Customers_With_Order_X");
			provider.RegisterUnit(typeof(Query), "KPI_Num_Opp_90d");
			provider.RegisterUnit(typeof(Query), "KPI_Num_Opp_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Num_Persons_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Num_Tickets_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Num_Tickets_SrvRep");
			provider.RegisterUnit(typeof(Query), "KPI_Offers_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Planned_Activities_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Planned_Activities_SrvRep");
			provider.RegisterUnit(typeof(Query), "KPI_Potenrial_Customers_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Potential_Customers");
			provider.RegisterUnit(typeof(Query), "KPI_Potential_Customers_SLRep");
			provider.RegisterUnit(typeof(Query), "KPI_Unfinished_Visit_Week_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Visits_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Visits_Week_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Visits_Week_SrvRep");
			provider.RegisterUnit(typeof(Query), "KPI_Visits_Won_Opps_12M");
			provider.RegisterUnit(typeof(Query), "KPI_Won_Opps_Team_Rep");
			provider.RegisterUnit(typeof(Query), "KPI_Won_Opps_Year");
			// Entries of one type are not kept together in this method: this MenuItem follows the
			// Query entries, while further MenuItem entries appear in several later blocks. Search
			// the whole method for a name before adding it, so the same type and name pair is not
			// passed twice.
			provider.RegisterUnit(typeof(MenuItem), "ID_NET_QUICK_QUERIES");
			// From here the entries are grouped by entity type in alphabetical order of the type
			// name (ActionTemplate, Button, Expand, FieldControl, FieldGroup, Form, Header,
			// HeaderGroup, MenuItem, Process, ProcessAsk, ProcessStep, SearchAndList,
			// TableCaption, TextGroup, WebConfigParameter, WebConfigParameterValue). Later blocks
			// repeat this ordering for their own names, which makes it easier to see which types a
			// feature touches.
			provider.RegisterUnit(typeof(ActionTemplate), "DesktopAppLauncher");
			provider.RegisterUnit(typeof(ActionTemplate), "WebAppLauncher");
			provider.RegisterUnit(typeof(ActionTemplate), "ActivityFormatEditDesigner");
			provider.RegisterUnit(typeof(ActionTemplate), "ActivityTargetGroupQueryInfo");
			provider.RegisterUnit(typeof(ActionTemplate), "CampaignCalendar");
			provider.RegisterUnit(typeof(ActionTemplate), "CampaignDesigner");
			provider.RegisterUnit(typeof(ActionTemplate), "CampaignParticipantsCalendar");
			provider.RegisterUnit(typeof(ActionTemplate), "ChooseTargetGroupCreationWay");
			provider.RegisterUnit(typeof(ActionTemplate), "CreateTargetGroup");
			provider.RegisterUnit(typeof(ActionTemplate), "DefineDocumentationForContact");
			provider.RegisterUnit(typeof(ActionTemplate), "FollowUpActivityBelongsToSameCampaign");
			provider.RegisterUnit(typeof(ActionTemplate), "QuickQueryCampaignDesigner");
			provider.RegisterUnit(typeof(ActionTemplate), "ReworkTagetGroup");
			provider.RegisterUnit(typeof(ActionTemplate), "SaveAsCampaign");
			provider.RegisterUnit(typeof(Button), "CampaignDesigner_CollapseAll");
			provider.RegisterUnit(typeof(Button), "CampaignDesigner_ExpandAll");
			provider.RegisterUnit(typeof(Button), "CampaignDesigner_ZoomIn");
			provider.RegisterUnit(typeof(Button), "CampaignDesigner_ZoomOriginal");
			provider.RegisterUnit(typeof(Button), "CampaignDesigner_ZoomOut");
			provider.RegisterUnit(typeof(Button), "SetTargetGroupMembersInactive");
			provider.RegisterUnit(typeof(Expand), "CM.Designer");
			provider.RegisterUnit(typeof(Expand), "CM.Statistics");
			provider.RegisterUnit(typeof(Expand), "AK.Designer");
			provider.RegisterUnit(typeof(Expand), "AK.TargetGroup.Designer");
			provider.RegisterUnit(typeof(Expand), "AD.Designer");
			provider.RegisterUnit(typeof(Expand), "AD.Activities.Designer");
			provider.RegisterUnit(typeof(Expand), "MAActivityExecution");
			provider.RegisterUnit(typeof(Expand), "AD.SelectQuery");
			// FieldControl names are a base name plus a suffix such as .Details, .List,
			// .MiniDetails or .Search. For example, "AD.Designer" has Details, List and Search
			// controls here and also a FieldGroup entry of the same base name below, so adding a
			// control for a new base name is normally paired with its FieldGroup entry.
			provider.RegisterUnit(typeof(FieldControl), "AD.Activities.Designer.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.Activities.Designer.List");
			provider.RegisterUnit(typeof(FieldControl), "AD.Activities.Designer.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AD.Activities.Designer.Search");
			provider.RegisterUnit(typeof(FieldControl), "AD.Designer.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.Designer.List");
			provider.RegisterUnit(typeof(FieldControl), "AD.Designer.Search");
			provider.RegisterUnit(typeof(FieldControl), "AD.EmailFormat.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.FaxFormat.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.LetterFormat.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.SelectQuery.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.SmsFormat.Details");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.List");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.Search");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.Readonly.List");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.Readonly.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.Readonly.Search");
			provider.RegisterUnit(typeof(FieldControl), "AG.SpecificResponse.List");
			provider.RegisterUnit(typeof(FieldControl), "AG.SpecificResponse.Search");
			provider.RegisterUnit(typeof(FieldControl), "AK.Designer.Details");
			provider.RegisterUnit(typeof(FieldControl), "AK.Designer.List");
			provider.RegisterUnit(typeof(FieldControl), "AK.Designer.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AK.Designer.Search");
			provider.RegisterUnit(typeof(FieldControl), "AK.EditTargetGroup.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AK.NewTargetGroupQuery.Details");
			provider.RegisterUnit(typeof(FieldControl), "AK.TargetGroup.Designer.List");
			provider.RegisterUnit(typeof(FieldControl), "AK.TargetGroup.Designer.Search");
			provider.RegisterUnit(typeof(FieldControl), "CM.Designer.Details");
			provider.RegisterUnit(typeof(FieldControl), "CM.Designer.List");
			provider.RegisterUnit(typeof(FieldControl), "CM.Designer.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "CM.Designer.Search");
			provider.RegisterUnit(typeof(FieldControl), "CM.EditTargetGroup.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "CM.Statistics.Details");
			provider.RegisterUnit(typeof(FieldControl), "MAActivity.Execution.Details");
			provider.RegisterUnit(typeof(FieldControl), "MACampaignDesigner.List");
			provider.RegisterUnit(typeof(FieldControl), "MACampaignDesigner.Search");
			provider.RegisterUnit(typeof(FieldControl), "MACampaignDesignerReadonly.List");
			provider.RegisterUnit(typeof(FieldControl), "MACampaignDesignerReadonly.Search");
			provider.RegisterUnit(typeof(FieldGroup), "AD.Activities.Designer");
			provider.RegisterUnit(typeof(FieldGroup), "AD.Designer");
			provider.RegisterUnit(typeof(FieldGroup), "AD.EmailFormat");
			provider.RegisterUnit(typeof(FieldGroup), "AD.FaxFormat");
			provider.RegisterUnit(typeof(FieldGroup), "AD.LetterFormat");
			provider.RegisterUnit(typeof(FieldGroup), "AD.SelectQuery");
			provider.RegisterUnit(typeof(FieldGroup), "AD.SmsFormat");
			provider.RegisterUnit(typeof(FieldGroup), "AG.Designer");
			provider.RegisterUnit(typeof(FieldGroup), "AG.Designer.Readonly");
			provider.RegisterUnit(typeof(FieldGroup), "AG.SpecificResponse");
			provider.RegisterUnit(typeof(FieldGroup), "AK.ADLetterFormat");
			provider.RegisterUnit(typeof(FieldGroup), "AK.Designer");
			provider.RegisterUnit(typeof(FieldGroup), "AK.EditTargetGroup");
			provider.RegisterUnit(typeof(FieldGroup), "AK.NewTargetGroupQuery");
			provider.RegisterUnit(typeof(FieldGroup), "AK.TargetGroup.Designer");
			provider.RegisterUnit(typeof(FieldGroup), "CM.Designer");
			provider.RegisterUnit(typeof(FieldGroup), "CM.EditTargetGroup");
			provider.RegisterUnit(typeof(FieldGroup), "CM.Statistics");
			provider.RegisterUnit(typeof(FieldGroup), "MAActivity.Execution");
			provider.RegisterUnit(typeof(FieldGroup), "MACampaignDesigner");
			provider.RegisterUnit(typeof(FieldGroup), "MACampaignDesignerReadonly");
			// These Form names sit in the alphabetically ordered block; the Form entries at the
			// start of the method and in the later blocks are separate from this group, so a full
			// list of registered forms needs all of them.
			provider.RegisterUnit(typeof(Form), "ActivityExecution.Channel");
			provider.RegisterUnit(typeof(Form), "ActivityExecution.DefaultValuesDefinition");
			provider.RegisterUnit(typeof(Form), "ActivityExecution.DefaultValuesEdit");
			provider.RegisterUnit(typeof(Form), "ActivityExecution.Format");
			provider.RegisterUnit(typeof(Form), "ActivityExecution.Format.Options");
			provider.RegisterUnit(typeof(Form), "ActivityExecution.FormatDefinition");
			provider.RegisterUnit(typeof(Form), "CampaignSaveAs");
			provider.RegisterUnit(typeof(Form), "ChooseTargetGroupCreationWayN");
			provider.RegisterUnit(typeof(Form), "TargetGroup.Create");
			provider.RegisterUnit(typeof(Form), "TargetGroup.Rework");
			// Header names combine a header group name with a suffix such as .Expand,
			// .ExpandChildren, .ExpandOptions or .Search, and the HeaderGroup entries after this
			// group list those group names, for example "ADDesigner.Expand" with HeaderGroup
			// "ADDesigner". The "Special." headers near the end of this group have no matching
			// HeaderGroup entry.
			provider.RegisterUnit(typeof(Header), "ADDesigner.Expand");
			provider.RegisterUnit(typeof(Header), "ADDesigner.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "ADDesigner.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "ADDesigner.New");
			provider.RegisterUnit(typeof(Header), "ADLetter.Expand");
			provider.RegisterUnit(typeof(Header), "ADLetter.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "ADLetter.New");
			provider.RegisterUnit(typeof(Header), "AGDesigner.SearchLinked");
			provider.RegisterUnit(typeof(Header), "AGDesigner.SearchResults");
			provider.RegisterUnit(typeof(Header), "AGDesigner.SearchResultsLinked");
			provider.RegisterUnit(typeof(Header), "AGDesigner.SearchSubList");
			provider.RegisterUnit(typeof(Header), "AGDesigner.Readonly.Search");
			provider.RegisterUnit(typeof(Header), "AGDesigner.Readonly.SearchLinked");
			provider.RegisterUnit(typeof(Header), "AGDesigner.Readonly.SearchResults");
			provider.RegisterUnit(typeof(Header), "AGDesigner.Readonly.SearchResultsLinked");
			provider.RegisterUnit(typeof(Header), "AGDesigner.Readonly.SearchSubList");
			provider.RegisterUnit(typeof(Header), "AGSpecificResponse.Search");
			provider.RegisterUnit(typeof(Header), "AGSpecificResponse.SearchResults");
			provider.RegisterUnit(typeof(Header), "AGSpecificResponse.SearchResultsLinked");
			provider.RegisterUnit(typeof(Header), "AGSpecificResponse.SearchSubList");
			provider.RegisterUnit(typeof(Header), "AK.SearchResultsLinked");
			provider.RegisterUnit(typeof(Header), "AKDesigner.Expand");
			provider.RegisterUnit(typeof(Header), "AKDesigner.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "AKDesigner.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "AKDesigner.Search");
			provider.RegisterUnit(typeof(Header), "AKDesigner.SearchResults");
			provider.RegisterUnit(typeof(Header), "AKDesigner.SearchSubList");
			provider.RegisterUnit(typeof(Header), "AKDesigner.SubList");
			provider.RegisterUnit(typeof(Header), "AKTargetGroupDesigner.Expand");
			provider.RegisterUnit(typeof(Header), "AKTargetGroupDesigner.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "AKTargetGroupDesigner.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "CMDesigner.Expand");
			provider.RegisterUnit(typeof(Header), "CMDesigner.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "CMStatistics.Expand");
			provider.RegisterUnit(typeof(Header), "CMStatistics.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "CMStatistics.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.Expand");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.Participants");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.Search");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.SearchLinked");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.SearchResults");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.SearchSubList");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.Sidebar");
			provider.RegisterUnit(typeof(Header), "MA.ActivityExecution.SubList");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.Expand");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.Participants");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.Search");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.SearchLinked");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.SearchResults");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.SearchResultsLinked");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.SearchSubList");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.Sidebar");
			provider.RegisterUnit(typeof(Header), "MACampaignDesigner.SubList");
			provider.RegisterUnit(typeof(Header), "Special.ActivityChannelAndFormatDefinition");
			provider.RegisterUnit(typeof(Header), "Special.AD.DefineExecutionType");
			provider.RegisterUnit(typeof(Header), "Special.CampaignDesigner");
			provider.RegisterUnit(typeof(Header), "Special.CampaignSaveAs");
			provider.RegisterUnit(typeof(Header), "Special.CreateTargetGroup_QuickQuery");
			provider.RegisterUnit(typeof(Header), "Special.CreateTargetGroup_StandardQuery");
			provider.RegisterUnit(typeof(Header), "Special.LoadActivityExecutionQuery");
			provider.RegisterUnit(typeof(Header), "Special.ReworkTargetGroup");
			provider.RegisterUnit(typeof(Header), "Special.TargetGroupCreate_CampaignDesigner");
			// Each HeaderGroup name here matches the prefix of one or more Header entries above;
			// keep the two in step when renaming a group, since the provider receives them as
			// independent strings and this method does not link them.
			provider.RegisterUnit(typeof(HeaderGroup), "ADDesigner");
			provider.RegisterUnit(typeof(HeaderGroup), "AGDesigner");
			provider.RegisterUnit(typeof(HeaderGroup), "AGDesigner.Readonly");
			provider.RegisterUnit(typeof(HeaderGroup), "AGSpecificResponse");
			provider.RegisterUnit(typeof(HeaderGroup), "AKDesigner");
			provider.RegisterUnit(typeof(HeaderGroup), "AKTargetGroupDesigner");
			provider.RegisterUnit(typeof(HeaderGroup), "CMDesigner");
			provider.RegisterUnit(typeof(HeaderGroup), "CMStatistics");
			provider.RegisterUnit(typeof(HeaderGroup), "MA.ActivityExecution");
			provider.RegisterUnit(typeof(HeaderGroup), "MACampaignDesigner");
			// MenuItem names are passed verbatim with their letter-and-underscore prefixes and,
			// for two entries, a trailing segment after "_Ent_"; these must be copied character
			// for character, since nothing here derives or normalises them.
			provider.RegisterUnit(typeof(MenuItem), "A_ActivityResponses_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_Campaign_Save_As");
			provider.RegisterUnit(typeof(MenuItem), "A_CampaignDesignerPage");
			provider.RegisterUnit(typeof(MenuItem), "A_CampaignParticipantsCalendar");
			provider.RegisterUnit(typeof(MenuItem), "A_CampaignStatistics_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_DefineActivityResponses_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_DeleteActivity_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_DeleteActivityPlusGenerated_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_DeleteCampaign_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_EditActivity_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_EditActivityExecutionFormat_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_EditCampaign_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_EditExecutionType");
			provider.RegisterUnit(typeof(MenuItem), "A_LoadActivityExecutionQuery");
			provider.RegisterUnit(typeof(MenuItem), "A_NewActivity_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_NewActivityProcess_Ent_7294d571");
			provider.RegisterUnit(typeof(MenuItem), "A_NewCampaignProcess_Ent_b71e0f60");
			provider.RegisterUnit(typeof(MenuItem), "A_NewFollowUpActivity_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_ResponseDetails_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_ReuseActivity_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_SetTargetGroupMemberInactive");
			provider.RegisterUnit(typeof(MenuItem), "A_TargetGroup_Designer");
			provider.RegisterUnit(typeof(MenuItem), "D_AbortActivityExecution_Designer");
			provider.RegisterUnit(typeof(MenuItem), "D_ResetActivityExecution_Designer");
			provider.RegisterUnit(typeof(MenuItem), "D_StartActivityExecution_Designer");
			provider.RegisterUnit(typeof(MenuItem), "D_UnlinkFollowUp_Designer");
			provider.RegisterUnit(typeof(MenuItem), "M_Activity_Designer");
			provider.RegisterUnit(typeof(MenuItem), "M_Campaign_Designer");
			provider.RegisterUnit(typeof(MenuItem), "M_Response_Designer");
			provider.RegisterUnit(typeof(MenuItem), "M_TargetGroup");
			// Process names; "NewCampaign_Enterprise" and "NewMarketingActivity_Enterprise" appear
			// both here and as ProcessAsk entries just below, so each of those names is registered
			// under two types.
			provider.RegisterUnit(typeof(Process), "ActivityFormat_Designer");
			provider.RegisterUnit(typeof(Process), "CampaignManagement_Enterprise");
			provider.RegisterUnit(typeof(Process), "CampaignSaveAs_Enterprise");
			provider.RegisterUnit(typeof(Process), "CreateFollowUpMarketingActivity_Designer");
			provider.RegisterUnit(typeof(Process), "CreateMarketingActivity_Designer");
			provider.RegisterUnit(typeof(Process), "CreateReusedMarketingActivity_Designer");
			provider.RegisterUnit(typeof(Process), "CreateTargetGroup_QuickQueryGenerator");
			provider.RegisterUnit(typeof(Process), "CreateTargetGroup_StandardQueryGenerator");
			provider.RegisterUnit(typeof(Process), "DefineActivityExecutionType_Designer");
			provider.RegisterUnit(typeof(Process), "EditCampaignDesignerInfoArea");
			provider.RegisterUnit(typeof(Process), "LoadActivityExecutionQuery");
			provider.RegisterUnit(typeof(Process), "NewCampaign_Enterprise");
			provider.RegisterUnit(typeof(Process), "NewMarketingActivity_Enterprise");
			provider.RegisterUnit(typeof(Process), "ReworkTargetGroup");
			provider.RegisterUnit(typeof(ProcessAsk), "NewCampaign_Enterprise");
			provider.RegisterUnit(typeof(ProcessAsk), "NewFollowUpMarketingActivity");
			provider.RegisterUnit(typeof(ProcessAsk), "NewMarketingActivity_Enterprise");
			// ProcessStep names mostly join two step names with "->". Some name a single step (for
			// example "GetActivityExecutionInfo"), one chains three parts
			// ("ReadTargetGroupCreationAbility->QuickQuery->Compose"), and both "->cancel" and
			// "->Cancel" endings occur. This method does no case or separator normalising, so each
			// string must be written exactly.
			provider.RegisterUnit(typeof(ProcessStep), "AddCopiedFollowUpMarketingActivity->UpdateResponseToLinkToExistingFollowUp");
			provider.RegisterUnit(typeof(ProcessStep), "ChooseCampaignType_Enterprise->CreateOrCopyCampaign");
			provider.RegisterUnit(typeof(ProcessStep), "ChooseFollowUpType->CreateOrCopyFollowUpMarketingActivity");
			provider.RegisterUnit(typeof(ProcessStep), "ChooseMarketingActivityChannel->ChooseMarketingActivityFormat");
			provider.RegisterUnit(typeof(ProcessStep), "ChooseMarketingActivityFormat->DefineDocumentationForContact");
			provider.RegisterUnit(typeof(ProcessStep), "ChooseMarketingActivityType_Enterprise->CreateOrCopyMarketingActivity");
			provider.RegisterUnit(typeof(ProcessStep), "CopyMarketingActivity->RaiseCampaignRelatedEntityUpdateEvent");
			provider.RegisterUnit(typeof(ProcessStep), "CreateCampaignWithDefaultValues->cancel");
			provider.RegisterUnit(typeof(ProcessStep), "CreateFollowUpMarketingActivity->UpdateResponseToLinkToNewFollowUp");
			provider.RegisterUnit(typeof(ProcessStep), "CreateMarketingActivity->RaiseCampaignRelatedEntityUpdateEvent");
			provider.RegisterUnit(typeof(ProcessStep), "CreateOrEditQueryForActivityExecution->CreateOrUpdateActivityExecutionRequiredData");
			provider.RegisterUnit(typeof(ProcessStep), "CreateOrUpdateActivityExecutionRequiredData->cancel");
			provider.RegisterUnit(typeof(ProcessStep), "CreateOrUpdateActivityExecutionRequiredData->ReadTargetGroupCreationAbility");
			provider.RegisterUnit(typeof(ProcessStep), "CreateTargetGroup->Cancel");
			provider.RegisterUnit(typeof(ProcessStep), "DefineDocumentationForContact->Cancel");
			provider.RegisterUnit(typeof(ProcessStep), "EditCampaignDesignerInfoArea->Cancel");
			provider.RegisterUnit(typeof(ProcessStep), "EndCurrentProcessAndStartCreateTargetGroupProcess");
			provider.RegisterUnit(typeof(ProcessStep), "GetActivityExecutionInfo");
			provider.RegisterUnit(typeof(ProcessStep), "ManageCampaignInDesigner");
			provider.RegisterUnit(typeof(ProcessStep), "QuickQueryCampaignDesigner_Save");
			provider.RegisterUnit(typeof(ProcessStep), "RaiseCampaignRelatedEntityUpdateEvent->Cancel");
			provider.RegisterUnit(typeof(ProcessStep), "ReadCampaignUidFromResponse->SelectFollowUpMarketingActivity");
			provider.RegisterUnit(typeof(ProcessStep), "ReadFollowUpActivityIsInCampaign->UpdateResponseToLinkToExistingFollowUp");
			provider.RegisterUnit(typeof(ProcessStep), "ReadTargetGroupCreationAbility->ComposeStandardQuery");
			provider.RegisterUnit(typeof(ProcessStep), "ReadTargetGroupCreationAbility->CreateOrUpdateActivityExecutionRequiredData");
			provider.RegisterUnit(typeof(ProcessStep), "ReadTargetGroupCreationAbility->CreateTargetGroup");
			provider.RegisterUnit(typeof(ProcessStep), "ReadTargetGroupCreationAbility->QuickQuery->Compose");
			provider.RegisterUnit(typeof(ProcessStep), "SaveAsCampaign->ViewRecord");
			provider.RegisterUnit(typeof(ProcessStep), "SelectCampaign_Enterprise->Return");
			provider.RegisterUnit(typeof(ProcessStep), "SelectCampaignFromCampaignCalendar");
			provider.RegisterUnit(typeof(ProcessStep), "SelectFollowUpMarketingActivity->ReadFollowUpActivityIsInCampaign");
			provider.RegisterUnit(typeof(ProcessStep), "SelectFollowUpMarketingActivity->Return");
			provider.RegisterUnit(typeof(ProcessStep), "SelectMarketingActivity->CopyMarketingActivity");
			provider.RegisterUnit(typeof(ProcessStep), "SelectQueryForActivityExecution->EndCurrentProcessAndStartCreateTargetGroupProcess");
			provider.RegisterUnit(typeof(ProcessStep), "SelectTargetGroupToRework->UpdateActivityWithNewRecordsFromReworkedTargetGroup");
			provider.RegisterUnit(typeof(ProcessStep), "SelectTemplateCampaign_Enterprise->CopyCampaign");
			provider.RegisterUnit(typeof(ProcessStep), "SelectTemplateMarketingActivity_Enterprise->CopyMarketingActivity");
			provider.RegisterUnit(typeof(ProcessStep), "SetProcessStageToDefinition->CreateOrUpdateActivityExecutionRequiredData");
			provider.RegisterUnit(typeof(ProcessStep), "UpdateActivityExecutionWithNewQuery->ReadTargetGroupCreationAbility");
			provider.RegisterUnit(typeof(ProcessStep), "UpdateActivityWithNewRecordsFromReworkedTargetGroup->CreateO");
			provider.RegisterUnit(typeof(ProcessStep), "UpdateResponseToLinkToExistingFollowUp->Cancel");
			provider.RegisterUnit(typeof(ProcessStep), "UpdateResponseToLinkToNewFollowUp->Cancel");
			provider.RegisterUnit(typeof(ProcessStep), "ViewCampaign->Cancel");
			// SearchAndList names reuse several base names from the FieldGroup and FieldControl
			// entries above, such as "AD.Designer", "AG.Designer" and "AK.Designer", each passed
			// again with this type.
			provider.RegisterUnit(typeof(SearchAndList), "AD.Designer");
			provider.RegisterUnit(typeof(SearchAndList), "AG.Designer");
			provider.RegisterUnit(typeof(SearchAndList), "AG.Designer.Readonly");
			provider.RegisterUnit(typeof(SearchAndList), "AG.SpecificResponse");
			provider.RegisterUnit(typeof(SearchAndList), "AK.Designer");
			provider.RegisterUnit(typeof(SearchAndList), "AK.SelectTargetGroupToRework");
			provider.RegisterUnit(typeof(SearchAndList), "MA.CampaignDesigner");
			provider.RegisterUnit(typeof(SearchAndList), "MA.CampaignDesignerReadonly");
			provider.RegisterUnit(typeof(SearchAndList), "MA.Designer");
			// TableCaption entries include base names also used for FieldGroup and Expand
			// ("CM.Designer", "AK.Designer") alongside names used only here, such as
			// "AD.Designer.Format" and "CM.DesignerEntity".
			provider.RegisterUnit(typeof(TableCaption), "AD.Designer.Format");
			provider.RegisterUnit(typeof(TableCaption), "AD.Designer.LoadQuery");
			provider.RegisterUnit(typeof(TableCaption), "AK.Designer");
			provider.RegisterUnit(typeof(TableCaption), "AK.DesignerEntity");
			provider.RegisterUnit(typeof(TableCaption), "AN.DesignerEntity");
			provider.RegisterUnit(typeof(TableCaption), "CM.Designer");
			provider.RegisterUnit(typeof(TableCaption), "CM.DesignerEntity");
			provider.RegisterUnit(typeof(TextGroup), "Campaign_Designer");
			// Each of these three parameter names is passed once with WebConfigParameter and
			// again, in the same order, with WebConfigParameterValue right after. The
			// nineteen-name block further down follows the same pattern, so a parameter added in
			// that style is listed under both types.
			provider.RegisterUnit(typeof(WebConfigParameter), "CampaignDesigner.AKExpandMask");
			provider.RegisterUnit(typeof(WebConfigParameter), "CampaignDesigner.CMExpandMask");
			provider.RegisterUnit(typeof(WebConfigParameter), "CampaignDesigner.ExecutionStatePolling");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "CampaignDesigner.AKExpandMask");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "CampaignDesigner.CMExpandMask");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "CampaignDesigner.ExecutionStatePolling");
			// A second block starts here and repeats the alphabetical type ordering
			// (ActionTemplate through WebConfigParameterValue) for names that largely share one
			// prefix. It also contains the only Image entry in the method.
			provider.RegisterUnit(typeof(ActionTemplate), "Lyris.ConfigureMessage");
			provider.RegisterUnit(typeof(ActionTemplate), "Lyris.TargetGroupTransfer");
			provider.RegisterUnit(typeof(ActionTemplate), "Lyris.TargetGroupTransferProcess");
			provider.RegisterUnit(typeof(Button), "Lyris_TargetGroupTransfer_Process");
			provider.RegisterUnit(typeof(Button), "RefreshSegmentContacts");
			provider.RegisterUnit(typeof(Expand), "EG");
			// The FieldControl names in this block again follow the base-plus-suffix pattern, and
			// their bases appear below as FieldGroup entries, for example the three message detail
			// controls and their three matching groups.
			provider.RegisterUnit(typeof(FieldControl), "AD.LyrisMessage.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.LyrisMessage-AfterMessageCreated.Details");
			provider.RegisterUnit(typeof(FieldControl), "AD.LyrisMessage-SendoutHasStarted.Details");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.LyrisEnabled.List");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.LyrisEnabled.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.LyrisEnabled.Search");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.LyrisEnabled.Readonly.List");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.LyrisEnabled.Readonly.MiniDetails");
			provider.RegisterUnit(typeof(FieldControl), "AG.Designer.LyrisEnabled.Readonly.Search");
			provider.RegisterUnit(typeof(FieldControl), "BRCampaignDesignerReadonly.List");
			provider.RegisterUnit(typeof(FieldControl), "BRCampaignDesignerReadonly.Search");
			provider.RegisterUnit(typeof(FieldControl), "LR.List");
			provider.RegisterUnit(typeof(FieldControl), "LR.Search");
			provider.RegisterUnit(typeof(FieldControl), "EG.Details");
			provider.RegisterUnit(typeof(FieldControl), "EG.Designer.Readonly.LyrisEnabled.List");
			provider.RegisterUnit(typeof(FieldControl), "EG.Designer.Readonly.LyrisEnabled.Search");
			provider.RegisterUnit(typeof(FieldGroup), "AD.LyrisMessage");
			provider.RegisterUnit(typeof(FieldGroup), "AD.LyrisMessage-AfterMessageCreated");
			provider.RegisterUnit(typeof(FieldGroup), "AD.LyrisMessage-SendoutHasStarted");
			provider.RegisterUnit(typeof(FieldGroup), "AG.Designer.LyrisEnabled");
			provider.RegisterUnit(typeof(FieldGroup), "AG.Designer.LyrisEnabled.Readonly");
			provider.RegisterUnit(typeof(FieldGroup), "EG.Designer.Readonly.LyrisEnabled");
			provider.RegisterUnit(typeof(FieldGroup), "EG");
			provider.RegisterUnit(typeof(Form), "Lyris.Message");
			provider.RegisterUnit(typeof(Form), "Lyris.Message.Container");
			provider.RegisterUnit(typeof(Form), "ActivityResponse.Details");
			provider.RegisterUnit(typeof(Form), "TargetGroupsAndSegment");
			// The three "BRCampaignDesignerReadonly." headers share their prefix with the
			// HeaderGroup entry "BRCampaignDesignerReadonly" below, and the "EG." headers likewise
			// pair with HeaderGroup "EG".
			provider.RegisterUnit(typeof(Header), "BRCampaignDesignerReadonly.Search");
			provider.RegisterUnit(typeof(Header), "BRCampaignDesignerReadonly.SearchLinked");
			provider.RegisterUnit(typeof(Header), "BRCampaignDesignerReadonly.SearchResult");
			provider.RegisterUnit(typeof(Header), "Special.Lyris.TargetGroupTransfer");
			provider.RegisterUnit(typeof(Header), "EG.Expand");
			provider.RegisterUnit(typeof(Header), "EG.ExpandOptions");
			provider.RegisterUnit(typeof(Header), "EG.ExpandChildren");
			provider.RegisterUnit(typeof(Header), "EG.SearchLinked");
			provider.RegisterUnit(typeof(HeaderGroup), "BRCampaignDesignerReadonly");
			provider.RegisterUnit(typeof(HeaderGroup), "EG");
			provider.RegisterUnit(typeof(Image), "Lyris");
			provider.RegisterUnit(typeof(MenuItem), "A_EditViewTargetGroup_Designer");
			provider.RegisterUnit(typeof(MenuItem), "A_LyrisDeliveryReport");
			provider.RegisterUnit(typeof(MenuItem), "A_LyrisStartTargetGroupTransferProcess");
			provider.RegisterUnit(typeof(MenuItem), "C_LyrisTransferTargetGroupAllowed");
			provider.RegisterUnit(typeof(MenuItem), "D_SetLyrisEmailClickUrl");
			provider.RegisterUnit(typeof(MenuItem), "A_RefreshLyrisSegmentContacts");
			provider.RegisterUnit(typeof(Process), "Lyris_TargetGroupTransfer");
			// These five ProcessStep entries form a chain: the target step of each is the source
			// step of the next, and the last one ends in "->Exit". "DefaultValuesForMailing" after
			// them is a single step name with no arrow.
			provider.RegisterUnit(typeof(ProcessStep), "LyrisTargetGroupTransfer_PickCrmFields->LyrisTargetGroupTransfer_MapCrmFields");
			provider.RegisterUnit(typeof(ProcessStep), "LyrisTargetGroupTransfer_MapCrmFields->LyrisTargetGroupTransfer_CreateSegment");
			provider.RegisterUnit(typeof(ProcessStep), "LyrisTargetGroupTransfer_CreateSegment->LyrisTargetGroupTransfer_Overview");
			provider.RegisterUnit(typeof(ProcessStep), "LyrisTargetGroupTransfer_Overview->LyrisTargetGroupTransfer_ScheduleTransfer");
			provider.RegisterUnit(typeof(ProcessStep), "LyrisTargetGroupTransfer_ScheduleTransfer->Exit");
			provider.RegisterUnit(typeof(ProcessStep), "DefaultValuesForMailing");
			provider.RegisterUnit(typeof(SearchAndList), "AG.Designer.LyrisEnabled");
			provider.RegisterUnit(typeof(SearchAndList), "AG.Designer.Readonly.LyrisEnabled");
			provider.RegisterUnit(typeof(SearchAndList), "BR.CampaignDesignerReadonly");
			provider.RegisterUnit(typeof(SearchAndList), "LR.Readonly");
			provider.RegisterUnit(typeof(SearchAndList), "EG.Designer.Readonly.LyrisEnabled");
			provider.RegisterUnit(typeof(TableCaption), "EG");
			provider.RegisterUnit(typeof(TextGroup), "Lyris_Integration");
			// Nineteen parameter names are passed here with WebConfigParameter, then the same
			// nineteen in the same order with WebConfigParameterValue. Comparing the two lists
			// line by line is the quickest way to check they still match after an edit.
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.Host");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SiteID");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.APIPassword");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.DemographicOptionsLanguage");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.Enabled");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SyncMiddlewareUri");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SyncMiddlewareUsername");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SyncMiddlewarePassword");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.TriggerOnLyrisContactBounced");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.TriggerOnLyrisContactUnsubscribed");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.MessageUrlTemplate");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.MailingListUrlTemplate");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SegmentUrlTemplate");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.ActivityExecutionIdDemographicId");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SuggestedMailingListNamePrefix");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.TargetGroupTransferMaxDegreeOfParallelism");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.TriggerOnLyrisMessageDeleted");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.DoubleOptinMapping");
			provider.RegisterUnit(typeof(WebConfigParameter), "Lyris.SegmentGeneratedNotificationEmail");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.Host");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SiteID");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.APIPassword");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.DemographicOptionsLanguage");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.Enabled");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SyncMiddlewareUri");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SyncMiddlewareUsername");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SyncMiddlewarePassword");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.TriggerOnLyrisContactBounced");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.TriggerOnLyrisContactUnsubscribed");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.MessageUrlTemplate");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.MailingListUrlTemplate");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SegmentUrlTemplate");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.ActivityExecutionIdDemographicId");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SuggestedMailingListNamePrefix");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.TargetGroupTransferMaxDegreeOfParallelism");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.TriggerOnLyrisMessageDeleted");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.DoubleOptinMapping");
			provider.RegisterUnit(typeof(WebConfigParameterValue), "Lyris.SegmentGeneratedNotificationEmail");
			// A third block, with MenuItem, WebConfigParameter, ActionTemplate, HeaderSpecial and
			// TextGroup entries for the watchlist and change notification names, does not follow
			// the alphabetical type ordering of the earlier blocks.
			provider.RegisterUnit(typeof(MenuItem), "ID_WATCHLIST_ALL");
			provider.RegisterUnit(typeof(MenuItem), "ID_WATCHLIST");
			provider.RegisterUnit(typeof(MenuItem), "ID_CHANGE_NOTIFICATIONS");
			provider.RegisterUnit(typeof(MenuItem), "A_RecentChangeNotificationsFromStartpage");
			provider.RegisterUnit(typeof(MenuItem), "M_Watchlist");
			provider.RegisterUnit(typeof(MenuItem), "D_AddItemToWatchlist");
			provider.RegisterUnit(typeof(MenuItem), "D_DeleteItemFromWatchlist");
			provider.RegisterUnit(typeof(MenuItem), "A_ViewAllWatchers");
			provider.RegisterUnit(typeof(MenuItem), "D_ActivateWatchlistItem");
			provider.RegisterUnit(typeof(MenuItem), "D_DeactivateWatchlistItem");
			provider.RegisterUnit(typeof(MenuItem), "D_ViewWatchedItemChangeNotifications");
			provider.RegisterUnit(typeof(MenuItem), "D_EditWatchlistItem");
			// These six WebConfigParameter names, and "HttpRequest.EnableHttpGetMethod" below, are
			// passed without a matching WebConfigParameterValue entry, unlike the parameter names
			// in the earlier blocks.
			provider.RegisterUnit(typeof(WebConfigParameter), "EMail.ChangeNotification.Body");
			provider.RegisterUnit(typeof(WebConfigParameter), "EMail.ChangeNotification.From");
			provider.RegisterUnit(typeof(WebConfigParameter), "EMail.ChangeNotification.Subject");
			provider.RegisterUnit(typeof(WebConfigParameter), "EMail.ChangeNotification.MaximumEmailSendAttempts");
			provider.RegisterUnit(typeof(WebConfigParameter), "Watchlist.AvailableInfoAreas");
			provider.RegisterUnit(typeof(WebConfigParameter), "Watchlist.RecentNotifications.PeriodInDays");
			provider.RegisterUnit(typeof(ActionTemplate), "ChangeNotifications");
			provider.RegisterUnit(typeof(ActionTemplate), "Watchlist");
			// HeaderSpecial is used only in these three entries and has no alias, so it resolves
			// through the imported namespaces like Query.
			provider.RegisterUnit(typeof(HeaderSpecial), "Watchlist");
			provider.RegisterUnit(typeof(HeaderSpecial), "ChangeNotifications");
			provider.RegisterUnit(typeof(HeaderSpecial), "ViewChangeNotificationPopup");
			provider.RegisterUnit(typeof(TextGroup), "ViewWatchlistItemWatchersPopup_text");
			provider.RegisterUnit(typeof(TextGroup), "AddItemToWatchlist_text");
			provider.RegisterUnit(typeof(TextGroup), "EditWatchlistItem_text");
			provider.RegisterUnit(typeof(TextGroup), "Watchlist_text");
			provider.RegisterUnit(typeof(TextGroup), "ViewChangeNotificationPopup_text");
			provider.RegisterUnit(typeof(Form), "EnterpriseStartpage");
			provider.RegisterUnit(typeof(WebConfigParameter), "HttpRequest.EnableHttpGetMethod");
			// This FieldControlPanel entry and the four RegisterField calls after it are exactly
			// the five calls that CreateConfigurationFromDatabaseDifferentiator makes, so both
			// providers carry them. Changing one set without the other makes the two providers
			// receive different entries for these names.
			provider.RegisterUnit(typeof(FieldControlPanel), "ID-Configurations");
			// RegisterField takes two strings rather than a type: the first argument is "ID" for
			// three names and "AN" for one. These four calls, repeated in the other factory
			// method, are the only field registrations in this class.
			provider.RegisterField("ID", "WebConfigurationId");
			provider.RegisterField("ID", "TabletConfigurationId");
			provider.RegisterField("ID", "RasConfigurationId");
			provider.RegisterField("AN", "LyrisEmailResponseUrl");
			// The final block registers a button, a text group and three MenuItem names before the
			// per-area entries that follow.
			provider.RegisterUnit(typeof(Button), "KpiConditionNew");
			provider.RegisterUnit(typeof(TextGroup), "KpiTexts");
			provider.RegisterUnit(typeof(MenuItem), "ID_NET_KpiNewSchedule");
			provider.RegisterUnit(typeof(MenuItem), "ID_NET_KpiSearchResults");
			provider.RegisterUnit(typeof(MenuItem), "ID_NET_KpiSearchSchedules");
			// "K1" and "K3" each get an Expand, Details, List and Search field controls, a
			// FieldGroup, a HeaderGroup, a SearchAndList and a TableCaption entry. "K2" gets the
			// same set except the .Search field control and the SearchAndList entry.
			provider.RegisterUnit(typeof(Expand), "K1");
			provider.RegisterUnit(typeof(FieldControl), "K1.Details");
			provider.RegisterUnit(typeof(FieldControl), "K1.List");
			provider.RegisterUnit(typeof(FieldControl), "K1.Search");
			provider.RegisterUnit(typeof(FieldGroup), "K1");
			provider.RegisterUnit(typeof(Expand), "K2");
			provider.RegisterUnit(typeof(FieldControl), "K2.Details");
			provider.RegisterUnit(typeof(FieldControl), "K2.List");
			provider.RegisterUnit(typeof(FieldGroup), "K2");
			provider.RegisterUnit(typeof(Expand), "K3");
			provider.RegisterUnit(typeof(FieldControl), "K3.Details");
			provider.RegisterUnit(typeof(FieldControl), "K3.List");
			provider.RegisterUnit(typeof(FieldControl), "K3.Search");
			provider.RegisterUnit(typeof(FieldGroup), "K3");
			provider.RegisterUnit(typeof(HeaderGroup), "K1");
			provider.RegisterUnit(typeof(HeaderGroup), "K2");
			provider.RegisterUnit(typeof(HeaderGroup), "K3");
			provider.RegisterUnit(typeof(SearchAndList), "K1");
			provider.RegisterUnit(typeof(SearchAndList), "K3");
			provider.RegisterUnit(typeof(TableCaption), "K1");
			provider.RegisterUnit(typeof(TableCaption), "K2");
			provider.RegisterUnit(typeof(TableCaption), "K3");
			// The provider is returned only after every registration has run. Nothing is cached,
			// so each call constructs a new provider and repeats the whole sequence.
			return provider;
		}

		/// <summary>
		/// Gets a <see cref="DifferentiatorProvider"/> prepared as configuration from database differentiator.
		/// </summary>
		public static IDifferentiatorProvider CreateConfigurationFromDatabaseDifferentiator()
		{
			// The settings here are constructed without arguments, unlike the enterprise settings
			// that receive the version flag, so nothing this class reads at call time feeds into
			// them. A new provider is built on every call, as in the enterprise factory.
			var provider = new DifferentiatorProvider(new ConfigurationFromDatabaseDifferentiatorSettings());
			provider.RegisterUnit(typeof(FieldControlPanel), "ID-Configurations");
			provider.RegisterField("ID", "WebConfigurationId");
			provider.RegisterField("ID", "TabletConfigurationId");
			provider.RegisterField("ID", "RasConfigurationId");
			provider.RegisterField("AN", "LyrisEmailResponseUrl");
			// Returns the provider with only the five entries above, which are also the last five
			// entries of the enterprise list.
			return provider;
		}

		/// <summary>
		/// Extension method on an open connection: resolves IFindDao&lt;T&gt; through GetDao, which
		/// throws NotSupportedException if no implementation is registered, and then forwards the
		/// configuration and vertical id to the DAO's Find. Of FindOptions&lt;T&gt;, only LazyLoad
		/// is read here; a null options argument means a normal find.
		/// </summary>
		public static IEnumerable<T> Find<T>(this IDatabaseConnection con, IConfigAndVerticalId configAndVertical, FindOptions<T> options = null)
			where T : EntityBase, new()
		{
			var dao = GetDao<IFindDao<T>, T>(con);
			if(options!=null && options.LazyLoad)
			{
				// The as cast yields null instead of throwing when the resolved DAO does not also
				// implement ILazyLoadDao<T>, so a lazy-load request on such a DAO silently becomes
				// an ordinary find.
				var lazyDao = dao as ILazyLoadDao<T>;
				if(lazyDao!=null)
				{
					// The flag is set on a DAO that GetDao has just created, before Find is
					// called, so it affects only this call. LoadEntity further down is the
					// counterpart that hands an entity back to an ILazyLoadDao<T>.
					lazyDao.LazyLoad = true;
				}
			}
			return dao.Find(configAndVertical);
		}

		/// <summary>
		/// Overload for callers without a connection: it opens one, passes the options through
		/// unchanged, and the using block disposes the connection when the call returns. It is not
		/// an extension method, so it is called as DaoTools.Find&lt;T&gt;(id, options).
		/// </summary>
		public static IEnumerable<T> Find<T>(IConfigAndVerticalId configAndVertical, FindOptions<T> options = null)
			where T : EntityBase, new()
		{
			using(var con = Database.OpenConnection(null))
			{
				// Passing con as the first argument selects the extension overload above, which
				// does the DAO resolution and lazy-load handling.
				return Find<T>(con, configAndVertical, options);
			}
		}


		/// <summary>
		/// Walks a hierarchy from the given level up through Parent until Parent is null, yielding
		/// the given level's entities before any ancestor's. The caller supplies the DAO and
		/// remains responsible for its connection. Because this is an iterator, no query runs until
		/// enumeration starts: for a level C whose parent P has no parent, enumerating fully makes
		/// two Find calls and yields C's results then P's, while stopping after C's results never
		/// queries P. A null hierarchy yields nothing, and results from different levels are not
		/// de-duplicated.
		/// </summary>
		public static IEnumerable<T> Find<T>(IFindDao<T> dao, IConfigAndVerticalIdHierarchy hierarchy)
			where T : EntityBase, new()
		{
			while (hierarchy != null)
			{
				// The current level is queried only when enumeration reaches it, so each level's
				// Find runs lazily as the caller consumes results.
				foreach (var entity in dao.Find(hierarchy))
				{
					yield return entity;
				}
				// Moving to Parent only after the inner loop has finished keeps the output ordered
				// from the given level outward to the root.
				hierarchy = hierarchy.Parent;
			}
		}

		/// <summary>
		/// Resolves IReadByIdDao&lt;T&gt; through GetDao and forwards the id. What comes back for
		/// an id that does not exist is decided by the DAO, not here. If no DAO is registered, for
		/// example with T as Form, GetDao throws with the message "Failed to get implementation of
		/// IReadByIdDao`1 for entity Form! No implementation exists.", because Type.Name of a
		/// generic interface includes the backtick and arity.
		/// </summary>
		public static T ReadById<T>(this IDatabaseConnection con, IConfigAndVerticalId configAndVertical, int id)
			where T : EntityBase, new()
		{
			return GetDao<IReadByIdDao<T>, T>(con).ReadById(configAndVertical, id);
		}

		/// <summary>
		/// Opens a connection, delegates to the extension overload, and disposes the connection
		/// when the read returns.
		/// </summary>
		public static T ReadById<T>(IConfigAndVerticalId configAndVertical, int id)
			where T : EntityBase, new()
		{
			using(var con = Database.OpenConnection(null))
			{
				// The entity is returned from inside the using block; the connection is disposed
				// after the value is obtained and before the caller receives it.
				return ReadById<T>(con, configAndVertical, id);
			}
		}

		/// <summary>
		/// Same shape as ReadById but resolves IReadByNameDao&lt;T&gt; and forwards the name string
		/// unchanged; how a null, empty or unknown name is handled is up to the DAO.
		/// </summary>
		public static T ReadByName<T>(this IDatabaseConnection con, IConfigAndVerticalId configAndVertical, string name)
			where T : EntityBase, new()
		{
			return GetDao<IReadByNameDao<T>, T>(con).ReadByName(configAndVertical, name);
		}

		/// <summary>
		/// Connection-owning variant of ReadByName; the opened connection lives only for this
		/// single read.
		/// </summary>
		public static T ReadByName<T>(IConfigAndVerticalId configAndVertical, string name)
			where T : EntityBase, new()
		{
			using(var con = Database.OpenConnection(null))
			{
				return ReadByName<T>(con, configAndVertical, name);
			}
		}

		/// <summary>
		/// Not an extension method, and unlike the readers T is not constrained to new(), so it
		/// works with any EntityBase type. T is inferred from the argument's static type: passing a
		/// Form variable typed as EntityBase asks for ILazyLoadDao&lt;EntityBase&gt;, not
		/// ILazyLoadDao&lt;Form&gt;.
		/// </summary>
		public static void LoadEntity<T>(IDatabaseConnection con, T entity)
			where T : EntityBase
		{
			// GetDao throws NotSupportedException if no ILazyLoadDao<T> is registered; otherwise
			// the entity is handed to that DAO's LoadEntity over the caller's connection.
			GetDao<ILazyLoadDao<T>, T>(con).LoadEntity(entity);
		}

		/// <summary>
		/// Convenience overload that opens its own connection for the load and disposes it
		/// afterwards.
		/// </summary>
		public static void LoadEntity<T>(T entity)
			where T : EntityBase
		{
			using (var con = Database.OpenConnection(null))
			{
				// Delegates to the overload above, so the lazy-load DAO works over the connection
				// opened here.
				LoadEntity<T>(con, entity);
			}
		}

		/// <summary>
		/// Shared resolver for the helpers above. TDao must be a reference type implementing
		/// IDataAccessObject&lt;TEntity&gt;; TEntity is used only in that constraint and in the
		/// error message. The returned DAO uses the caller's connection, and this method does not
		/// dispose it, so the caller remains its owner.
		/// </summary>
		private static TDao GetDao<TDao, TEntity>(IDatabaseConnection con)
			where TDao : class, IDataAccessObject<TEntity>
			where TEntity : EntityBase
		{
			// A null result from TryCreate, meaning no usable implementation was returned, is
			// turned into an exception by the next check rather than returned to callers.
			var dao = ConfigurationApplication.Current.Services.TryCreate<TDao>();
			if(dao==null)
			{
				// The message is built with the invariant culture and names both the DAO interface
				// and the entity type, for example "IFindDao`1" and "Form" when Find<Form> is
				// called without a registered finder.
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to get implementation of {0} for entity {1}! No implementation exists.", typeof(TDao).Name, typeof(TEntity).Name));
			}
			// The connection and both differentiators are all assigned before the DAO is returned,
			// so every caller receives a fully wired instance.
			dao.Connection = con;
			// Each call builds a complete new enterprise provider, running every registration in
			// CreateEnterpriseDifferentiator, and likewise a new configuration-from-database
			// provider on the next line; DAOs never share these providers.
			dao.EnterpriseDifferentiator = CreateEnterpriseDifferentiator();
			dao.ConfigurationFromDatabaseDifferentiator = CreateConfigurationFromDatabaseDifferentiator();

			return dao;
		}

		/// <summary>
		/// Extension method for concrete DAO types with a parameterless constructor. It bypasses
		/// the service container, so the NotSupportedException path in GetDao does not apply, and
		/// it needs only the non-generic IDataAccessObject. The caller keeps ownership of the
		/// connection.
		/// </summary>
		public static TDao CreateDao<TDao>(this IDatabaseConnection connection) where TDao : IDataAccessObject, new()
		{
			// The instance comes straight from the new() constraint, so any type meeting the
			// constraints can be created here even if the service container has no registration
			// for it.
			var dao = new TDao();
			dao.Connection = connection;
			dao.EnterpriseDifferentiator = CreateEnterpriseDifferentiator();
			dao.ConfigurationFromDatabaseDifferentiator = CreateConfigurationFromDatabaseDifferentiator();

			// Returns the DAO wired the same way as in GetDao: connection first, then the
			// enterprise and configuration-from-database providers.
			return dao;
		}
	}
}
