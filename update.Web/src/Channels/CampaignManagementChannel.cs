namespace update.Web.Channels {
	using System;

	using System.Linq;
	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Web;

	using update.Lib.Extensions;

	using update.Web.Base.Contracts.Channels;
	using update.Web.Extensions;
	using static update.Lib.Csv;
	using update.Configuration;
	using update.Configuration.Contracts;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Exceptions;
	using update.Crm.BusinessObjects;
	using update.Crm.Core.Contracts;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.CampaignManagement;
	using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
	using update.Crm.Contracts.CampaignManagement.Lyris;
	using update.Crm.Contracts.Catalogs;
	using update.Crm.Contracts.Collections;
	using update.Crm.Contracts.Data;
	using update.Crm.Contracts.Exceptions;
	using update.Crm.Contracts.Extensions;
	using update.Crm.Contracts.Filters;
	using update.Crm.Contracts.Formats;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Contracts.Links;
	using update.Crm.Contracts.Services;
	using update.Crm.Contracts.Services.DataContracts;
	using update.Crm.Data;
	using update.Crm.Extensions;
	using update.Crm.Filters;
	using update.Crm.Formats;
	using update.Crm.Lib;
	using update.Crm.Processes;
	using update.Crm.Schema;
	using update.Lib;
	using update.Lib.IO;
	using update.Lib.Logging;

	using Graph = update.Lib.Contracts.Graphs.Graph;
	using CrmCampaignCalculateStatisticOptions = update.Crm.Contracts.Services.CampaignCalculateStatisticOptions;
	using update.Lib.Contracts.Collections;
	using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;
	using ErrorUids = update.Crm.Contracts.ErrorUids;
	using Filter = update.Crm.Filters.Filter;

	/// <summary>Wcf methods for campaign management.</summary>
	[Channel]
	public sealed class CampaignManagementChannel : Channel {
		/// <summary>The default options for the campaign statistic calculation.</summary>
		private static readonly CampaignCalculateStatisticOptions _defaultCalculateCampaignStatisticOptions = new CampaignCalculateStatisticOptions();

		/// <summary> gets the boolean value of whether doc caching is enabled, hence quick campaign doc PDF should go to a subdirectory specific to that quick campaign</summary>
		private bool IsSingleDocCacheEnabled {
			get {
				return string.Compare(Configuration["Document.MailMergeCache"], "true", StringComparison.Ordinal) == 0;
			}
		}

		/// <summary>method for CreateQuickCampaign wcf</summary>
		/// <param name="options">the quick campaign options</param>
		/// <returns>the quick campaign results</returns>
		[ChannelMethod]
		public QuickCampaign CreateQuickCampaign(QuickCampaignOptions options) {
			if (options == null) {
				throw new ArgumentNullException("options");
			}
			if (options.RecordUids == null || options.RecordUids.Length == 0) {
				throw new ArgumentException("Cannot created a quick campaign without any records!");
			}
			return Services.Get<ICampaignManagementService>().CreateQuickCampaign(
				new CreateQuickCampaignOptions {
					RecordUids = options.RecordUids,
					DocumentGroupName = options.DocumentGroupName,
					DocumentNr = options.DocumentNr,
					DownloadPath = WebApplication.Current.Settings.MailMergeDownloadPath,
					MailingFormatName = options.MailingFormatName,
					MailingFormatRecordId = options.MailingFormatRecordId,
					CreateAppointments = Configuration["Marketing.QuickCampaign.RecordsType"] == "Activity",
					CreateMailings = Configuration["Marketing.QuickCampaign.RecordsType"] == "Mailing",
					IsSingleDocCacheEnabled = IsSingleDocCacheEnabled
				});
		}

		/// <summary>method for DeleteActivityWithDescendants wcf</summary>
		/// <param name="writer">the writer to write to</param>
		/// <param name="recordId">the record id</param>
		[ChannelMethod]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "writer")]
		public void DeleteActivityWithDescendants(IChannelWriter writer, RecordId recordId) {
			Services.Get<ICampaignManagementService>().DeleteActivityWithDescendants(recordId);
		}

		/// <summary>method for MailMergeActivity wcf</summary>
		/// <param name="writer">the writer to write to</param>
		/// <param name="options">the options for activity mail merge</param>
		/// <exception cref="ArgumentNullException"><paramref name="options"/> is <c>null</c>.</exception>
		/// <exception cref="NotSupportedException">No document could be loaded from  <paramref name="options"/>.</exception>
		[ChannelMethod]
		public void MailMergeActivity(IChannelWriter writer, MailMergeActivityOptions options) {
			if (options == null) { throw new ArgumentNullException("options"); }

			var services = Services;

			string templateDocumentKey = options.TemplateDocumentKey;
			if (String.IsNullOrEmpty(templateDocumentKey)) {
				if (options.MailingFormatRecordId.IsValid || !String.IsNullOrEmpty(options.MailingFormatName)) {
					// load the mailing format
					var formatRecordId = options.MailingFormatRecordId;
					if (!String.IsNullOrEmpty(options.MailingFormatName)) {
						formatRecordId = MailMergeProcess.FormatNameToRecordId(services, options.MailingFormatName);
					}

					templateDocumentKey = services.Get<IMailMergeService>().GetMailMergeDocumentKey(services, formatRecordId);
					if (String.IsNullOrEmpty(templateDocumentKey)) {
						throw new BusinessLogicException(ErrorUids.Default.MailingFormatHasNoDocument);
					}
				} else if (!String.IsNullOrEmpty(options.DocumentGroupName) && !String.IsNullOrEmpty(options.DocumentNr)) {
					// load the mailing format override
					var macroPars = new MailMergeExecuteResults();
					macroPars.LoadDocumentConfiguration(services, options.DocumentGroupName, options.DocumentNr);

					var formatRecordId = MailMergeProcess.FormatNameToRecordId(services, macroPars.FormatName);

					templateDocumentKey = services.Get<IMailMergeService>().GetMailMergeDocumentKey(services, formatRecordId);
					if (String.IsNullOrEmpty(templateDocumentKey)) {
						throw new BusinessLogicException(ErrorUids.Default.MailingFormatHasNoDocument);
					}
				}
			}

			// get the activity execution record (to load its control files)
			var infoAreaService = services.GetInfoAreaService("AK");
			var boActivity = new Activity(infoAreaService);
			boActivity.Uid = options.ActivityRecordUid;
			if (!boActivity.Read()) {
				throw new RecordNotFoundException(boActivity.Uid);
			}

			// field 78 of the activity execution holds the template document
			var boExecution = services.GetInfoAreaService("AD").FindFirst(boActivity.AsLink(), new[] { 78 });
			if (boExecution == null) {
				throw new InvalidOperationException("Failed to create merged document for activity! No activity execution record exists.");
			}

			if (String.IsNullOrEmpty(templateDocumentKey)) {
				// get the template from the execution record
				templateDocumentKey = boExecution.Get(78);
				if (String.IsNullOrEmpty(templateDocumentKey)) {
					throw new InvalidOperationException("Failed to create merged document for activity! The activity execution has no template document associated with it.");
				}
			}

			// here, we have the template document key, load the attached control file documents from D3
			string controlFileLogicalName = FindControlFileDocument(boExecution, templateDocumentKey);

			// load the control file document
			if (String.IsNullOrEmpty(controlFileLogicalName)) {
				throw new InvalidOperationException("Failed to create merged document for activity! No control file.");
			}

			var documentsService = services.Get<IDocumentsService>();
			var info = documentsService.GetDocumentInfo(controlFileLogicalName);
			if (info == null) {
				throw new ArgumentException("Failed to create merged document for activity! Failed to load control file.");
			}

			if (String.Compare(info.ContentType, "text/plain", StringComparison.OrdinalIgnoreCase) != 0) {
				throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "Failed to create merged document for activity! Control files with content type '{0}' are not supported! Only text/plain is supported.", info.ContentType));
			}

			// read the control file into a string
			string controlFileText;
			using (var s = new MemoryStream((int)info.SizeInBytes)) {
				documentsService.LoadDocument(controlFileLogicalName, s);
				s.Position = 0;
				using (var reader = new StreamReader(s)) {
					controlFileText = reader.ReadToEnd();
				}
			}

			if (String.IsNullOrEmpty(controlFileText)) {
				writer.WriteNull("MergeDataText");
				return;
			}

			// activity line, get the template via the D3-document
			string templateFileName;
			try {
				bool removeFile = !IsSingleDocCacheEnabled;
				string mailMergeDownloadPath = FileSystemTools.AssertPath(WebApplication.Current.Settings.MailMergeDownloadPath);
				templateFileName = DocumentsTools.SaveDocumentIntoFolder(services, mailMergeDownloadPath, templateDocumentKey, removeFile);
			} catch (IOException ex) {
				Log.Current.Error(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Failed to create merged document for activity! Failed to template document '{0}' in document download path.", templateDocumentKey), ex);
				throw new BusinessLogicException(ErrorUids.Default.MailingFormatHasNoDocument);
			}

			// build the output
			writer.WriteElementStart("mailMerge");

			// inner text of mergeDataText
			writer.Write("mergeDataText", controlFileText);
			writer.Write("templateFileName", templateFileName);

			writer.Write("authenticationTicket", services.Get<ICrmBaseSession>().CreateAuthenticationTicket());

			HttpContext context = HttpContext.Current;
			if (context != null) {
				writer.Write("cookies", context.Request.Headers["Cookie"]);
			}

			writer.WriteElementEnd();
		}

		/// <summary>method for CalculateCampaignStatistic wcf</summary>
		/// <param name="writer">the writer to write to</param>
		/// <param name="recordId">the record id</param>
		/// <param name="options">the campaign calculate statistic options, may be null</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <c>null</c>.</exception>
		[ChannelMethod]
		public void CalculateCampaignStatistics(IChannelWriter writer, RecordId recordId, CampaignCalculateStatisticOptions options) {
			if (options == null) { options = _defaultCalculateCampaignStatisticOptions; }

			var configurationSession = ConfigurationSession;

			var tableCaptionDictionary = CommaSeparated.SplitKeyValues(configurationSession.Configuration["MarketingCalendarTableCaptions"]);
			var csOptions = new CrmCampaignCalculateStatisticOptions {
				LeafResponsesOnly = options.LeafResponsesOnly,
				CampaignTableCaptionName = tableCaptionDictionary["CM"].IfEmpty("CM"),
				ResponseTableCaptionName = tableCaptionDictionary["AN"].IfEmpty("AN")
			};

			Services.Get<ICampaignManagementService>().CalculateCampaignStatistic(recordId, csOptions).Feed(writer);
		}

		/// <summary>method for CopyFromTemplate wcf</summary>
		/// <param name="writer">the writer to write to</param>
		/// <param name="templateUid">the uid of the campaign template</param>
		/// <param name="newStart">the new start date</param>
		/// <param name="parentUid">(optional) the uid of the parent campaign</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="templateUid"/> is not valid.</exception>
		[ChannelMethod]
		public void CopyFromTemplate(IChannelWriter writer, RecordUid templateUid, DateTime newStart, RecordUid parentUid) {

			if (!templateUid.IsValid) { throw new ArgumentException("The record uid must be valid.", "templateUid"); }

			var campaignManagementService = Services.Get<ICampaignManagementService>();
			var recordUid = templateUid;

			var copyOptions = new CampaignCopyOptions {
				NewStart = newStart,
			};
			if (templateUid.InfoAreaId == "AK" && parentUid.IsValid) {
				copyOptions.Parent = parentUid;
			}

			campaignManagementService.CopyCampaign(recordUid, copyOptions).Feed(writer);
		}

		/// <summary>method for GetResponses wcf</summary>
		/// <param name="writer">the writer to write to</param>
		/// <param name="activityUid">the activity uid</param>
		/// <param name="tableCaptionName">the table caption name</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="activityUid"/> is not valid.</exception>
		[ChannelMethod]
		public void GetResponses(IChannelWriter writer, RecordUid activityUid, string tableCaptionName) {

			if (!activityUid.IsValid) { throw new ArgumentException("The record uid must be valid.", "activityUid"); }

			IInfoAreaService service = Services.GetInfoAreaService("AN");
			IFindCommand query = service.CreateCommand<IFindCommand>();
			query.Select(3).LinkedTo(activityUid.AsLink()).LimitTo(100).Execute();

			IFindResultsCollection resultSet = query.Results;
			if (resultSet == null || resultSet.IsEmpty()) { return; }

			writer.WriteArrayStart("activityResponses");
			foreach (IBusinessObject response in resultSet) {
				writer.WriteElementStart("activityResponse");
				writer.Write("recordId", response.Uid.RecordId.ToString());
				writer.Write("response", response.Get(3));
				if (tableCaptionName != null) {
					TableCaptionTools.Build(Services, response.Uid, new[] { tableCaptionName }).Feed(writer);
				}
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		/// <summary>Method for the BuildCampaignTree wcf method.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="campaignUid">The campaign uid</param>
		/// <param name="options">The options.</param>
		[ChannelMethod]
		public void BuildCampaignTree(IChannelWriter writer, RecordUid campaignUid, BuildCampaignTreeOptions options) {
			Services.Get<ICampaignManagementService>().BuildCampaignTree(campaignUid, options).Feed(writer);
		}

		/// <summary>Method for the BuildCampaignGraph wcf method.</summary>
		/// <param name="uid">The uid of the campaign.</param>
		/// <param name="options">The build options.</param>
		/// <returns>The campaign graph.</returns>
		[ChannelMethod]
		public Graph BuildCampaignGraph(RecordUid uid, BuildCampaignGraphOptions options) {
			return Services.Get<ICampaignManagementService>().BuildCampaignGraph(uid, options);
		}

		/// <summary>Method for the AddToTargetGroup wcf method.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="targetUid">The target uid.</param>
		/// <param name="uids">The uids array sent by client.</param>
		public void AddToTargetGroup(IChannelWriter writer, RecordUid targetUid, RecordUid[] uids) {
			var addedTargetGroups = Services.Get<ICampaignManagementService>().AddToTargetGroup(targetUid, uids);
			writer.WriteArrayStart("addedUids");
			foreach (var addedUid in addedTargetGroups.AddedUids) {
				addedUid.Feed(writer);
			}
			writer.WriteArrayEnd();

			writer.WriteArrayStart("existingUids");
			foreach (var exExistingUid in addedTargetGroups.ExistingUids) {
				exExistingUid.Feed(writer);
			}
			writer.WriteArrayEnd();
		}

		/// <summary>Gets the possible approval actions for an existing campaign.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="uid">The target campaign uid.</param>
		[ChannelMethod]
		public void GetApprovalActions(IChannelWriter writer, RecordUid uid) {
			var approvalState = Services.Get<ICampaignManagementService>().GetApprovalState(uid);
			if (approvalState != ParticipationState.Invalid) {
				FeedActions(approvalState, writer);
			}
		}

		/// <summary>Gets the possible verification actions for an existing campaign.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="uid">The target campaign uid.</param>
		[ChannelMethod]
		public void GetVerificationActions(IChannelWriter writer, RecordUid uid) {
			var verificationState = Services.Get<ICampaignManagementService>().GetVerificationState(uid);
			if (verificationState != ParticipationState.Invalid) {
				FeedActions(verificationState, writer);
			}
		}

		/// <summary>Approves a campaign.</summary>
		/// <param name="uid">The target campaign uid.</param>
		/// <param name="action">The action.</param>
		[ChannelMethod]
		public void Approve(RecordUid uid, ParticipationState action) {
			Services.Get<ICampaignManagementService>().Approve(uid, action);
		}

		/// <summary>Verifies a campaign.</summary>
		/// <param name="uid">The target campaign uid.</param>
		/// <param name="action">The action.</param>
		[ChannelMethod]
		public void Verify(RecordUid uid, ParticipationState action) {
			Services.Get<ICampaignManagementService>().Verify(uid, action);
		}

		/// <summary>Finds the control file.</summary>
		/// <param name="bo">business object from Activity execution.</param>
		/// <param name="templateDocumentKey">document with this key will be ommited.</param>
		/// <returns>name of control file in D singed document</returns>
		private static string FindControlFileDocument(IBusinessObject bo, string templateDocumentKey) {
			var typeConverter = bo.InfoArea.Services.Get<ITypeConverter>();

			// build a query on D3 joined with D1
			QueryCommand query = new QueryCommand {
				MaxRows = 1000
			};

			query.Statement
				.From("D3")
				.Where(Filter.NotEquals(15, typeConverter.ToString(true)))
			.With("D1")
			.Select(DocumentsCustomFieldIds.DocumentKey, 10, 6);

			query.Links = new[] { bo.Uid.AsLink() };

			IQueryResultSet result;
			try {
				result = query.Execute(bo.InfoArea.Services);
			} catch (DatabaseAccessDeniedException) {
				// return early if D3 (or D1) infoarea is out of scope for the current user, cannot process sub-areas then either
				Log.Current.Warning(LogFacilities.Default, "Access denied on retrieving control file documents (D1 or D3).");
				return null;
			}

			if (result == null || result.IsEmpty()) { return null; }

			string controlFileKey = null;
			foreach (Documents document in from row in result.Rows select row[1].As<Documents>()) {
				if (document == null) { return null; }
				document.Read(DocumentsCustomFieldIds.DocumentKey);
				controlFileKey = document.Get(DocumentsCustomFieldIds.DocumentKey);
				// found a control file which is not the activity template document associated with the mailing format (== template document)
				if (controlFileKey != templateDocumentKey) {
					break;
				}
				controlFileKey = null;
			}
			return controlFileKey;
		}

		/// <summary>feed the actions (elements(s)) into the writer</summary>
		/// <param name="state">the participation state</param>
		/// <param name="writer">the writer to write to</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <c>null</c>.</exception>
		private static void FeedActions(ParticipationState state, IChannelWriter writer) {
			writer.WriteArrayStart("actions");
			if (state == ParticipationState.Undefined || state == ParticipationState.Acknowledge) {
				writer.WriteElementStart("action");
				writer.Write("action", ParticipationState.Approve.ToString());
				writer.Write("text", Texts.Current.TXT_net_campaign_mgmt_55);
				writer.WriteElementEnd();
			}
			if (state == ParticipationState.Undefined || state == ParticipationState.Approve) {
				writer.WriteElementStart("action");
				writer.Write("action", ParticipationState.Acknowledge.ToString());
				writer.Write("text", Texts.Current.TXT_net_campaign_mgmt_59);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		/// <summary>Method for the CreateTargetGroup wcf method.</summary>
		/// <param name="uid">The uid of the BO that will be copyed to Target Group.</param>
		/// <param name="checkPreconditions">if set to <c>true</c>, evaluate this options and dont run the process in <c>false</c> condition.</param>
		/// <returns>TargetGroup.</returns>
		[ChannelMethod]
		public CreateTargetGroupResult CreateTargetGroup(RecordUid uid, bool checkPreconditions) {
			return Services.Get<ICampaignManagementService>().CreateTargetGroup(uid, checkPreconditions);
		}

		/// <summary>Method for the ExecuteActivity wcf method.</summary>
		/// <param name="uid">The uid of the activity that will be executed.</param>
		/// <returns>Result of activity execution.</returns>
		[ChannelMethod]
		public ExecuteActivityResult ExecuteActivity(RecordUid uid) {
			return Services.Get<ICampaignManagementService>().ExecuteActivity(uid, false, false);
		}

		/// <summary>Method for the ExecuteActivityFromCampaignDesigner wcf method.</summary>
		/// <param name="uid">The uid of the activity that will be executed.</param>
		/// <returns>Result of activity execution.</returns>
		[ChannelMethod]
		public ExecuteActivityResult ExecuteActivityFromCampaignDesigner(RecordUid uid) {
			return Services.Get<ICampaignManagementService>().ExecuteActivity(uid, true, true);
		}

		/// <summary>Method for the BuildCampaignDesigner wcf method.</summary>
		/// <param name="uid">The uid of the campaign.</param>
		/// <param name="options">The build options.</param>
		/// <returns>The build reply.</returns>
		[ChannelMethod]
		public BuildCampaignDesignerReply BuildCampaignDesigner(RecordUid uid, BuildCampaignGraphOptions options) {
			return Services.Get<ICampaignManagementService>().BuildCampaignDesigner(uid, options);
		}

		/// <summary>Method for the GetActivityResponseState wcf method.</summary>
		/// <param name="uid">The uid of the activity execution.</param>
		/// <returns>The responses info.</returns>
		[ChannelMethod]
		public ActivityResponsesState GetActivityResponseState(RecordUid uid) {
			return Services.Get<ICampaignManagementService>().GetActivityResponseState(uid);
		}

		/// <summary>Method for the SaveActivityResponsesState wcf method.</summary>
		/// <param name="responsesState">The responses state.</param>
		[ChannelMethod]
		public void SaveActivityResponsesState(ActivityResponsesState responsesState) {
			Services.Get<ICampaignManagementService>().SaveActivityResponsesState(responsesState);
		}

		/// <summary>Method for the LinkNewFollowUpActivityToActivityResponse wcf method.</summary>
		/// <param name="followUpActivityUid">The uid of the follow-up activity.</param>
		/// <param name="responseUid">The uid of the response.</param>
		[ChannelMethod]
		public void LinkNewFollowUpActivityToActivityResponse(RecordUid followUpActivityUid, RecordUid responseUid) {
			Services.Get<ICampaignManagementService>().LinkNewFollowUpActivityToActivityResponse(followUpActivityUid, responseUid);
		}

		/// <summary>Method for the LinkExistingFollowUpActivityToActivityResponse wcf method.</summary>
		/// <param name="followUpActivityUid">The uid of the follow-up activity.</param>
		/// <param name="responseUid">The uid of the response.</param>
		/// <param name="linkToCampaign">Link to campaign.</param>
		[ChannelMethod]
		public void LinkExistingFollowUpActivityToActivityResponse(RecordUid followUpActivityUid, RecordUid responseUid, bool linkToCampaign) {
			Services.Get<ICampaignManagementService>().LinkExistingFollowUpActivityToActivityResponse(followUpActivityUid, responseUid, linkToCampaign);
		}

		/// <summary>Method for the LinkNewQueryToActivityExecution wcf method.</summary>
		/// <param name="activityUid">The uid of the activity.</param>
		/// <param name="queryName">The query name.</param>
		/// <param name="queryIsPrivate">Create the query with private access.</param>
		[ChannelMethod]
		public void LinkNewQueryToActivityExecution(RecordUid activityUid, string queryName, bool queryIsPrivate) {
			Services.Get<ICampaignManagementService>().LinkNewQueryToActivityExecution(activityUid, queryName, queryIsPrivate);
		}

		/// <summary>Method for the GetActivityTargetGroupQueryInfo wcf method.</summary>
		/// <param name="activityUid">The uid of the activity.</param>
		/// <returns>Info about the query.</returns>
		[ChannelMethod]
		public ActivityTargetGroupQueryInfo GetActivityTargetGroupQueryInfo(RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().GetActivityTargetGroupQueryInfo(activityUid);
		}


		/// <summary>Method for the GetActivityExecutionFormatInfo wcf method.</summary>
		/// <param name="activityUid">The uid of the activity.</param>
		/// <returns>Info about the execution format.</returns>
		[ChannelMethod]
		public ActivityExecutionFormatInfo GetActivityExecutionFormatInfo(RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().GetActivityExecutionFormatInfo(activityUid);
		}

		/// <summary>Method for the CopyTargetGroupEntities wcf method.</summary>
		/// <param name="sourceActivityUid">The source activity uid.</param>
		/// <param name="targetActivityUid">The target activity uid.</param>
		[ChannelMethod]
		public void CopyTargetGroupEntities(RecordUid sourceActivityUid, RecordUid targetActivityUid) {
			Services.Get<ICampaignManagementService>().CopyTargetGroupEntities(sourceActivityUid, targetActivityUid);
		}

		/// <summary>Method for the HasValidFollowUpActivity wcf method.</summary>
		/// <param name="responseUid">The response uid.</param>
		/// <returns>Whether the response has valid follow-up activity.</returns>
		[ChannelMethod]
		public bool HasValidFollowUpActivity(RecordUid responseUid) {
			return Services.Get<ICampaignManagementService>().HasValidFollowUpActivity(responseUid);
		}

		/// <summary>Method for the UnlinkFollowUpActivityFromResponse wcf method.</summary>
		/// <param name="responseUid">The response uid.</param>
		[ChannelMethod]
		public void UnlinkFollowUpActivityFromResponse(RecordUid responseUid) {
			Services.Get<ICampaignManagementService>().UnlinkFollowUpActivityFromResponse(responseUid);
		}

		/// <summary>Method for the BelongToSameCampaign wcf method.</summary>
		/// <param name="responseUid">The response uid.</param>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>Whether the campaign object and response object has same campaign uid.</returns>
		[ChannelMethod]
		public bool BelongToSameCampaign(RecordUid responseUid, RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().BelongToSameCampaign(responseUid, activityUid);
		}

		/// <summary>Method for the SaveDocumentationForContact wcf method.</summary>
		/// <param name="activityUid">The target activity.</param>
		/// <param name="options">The save documentation options.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public SaveDocumentationReply SaveDocumentationForContact(RecordUid activityUid, SaveDocumentationOptions options) {
			return Services.Get<ICampaignManagementService>().SaveDocumentationForContact(activityUid, options);
		}

		/// <summary>Method for the SaveDocumentationForMailing wcf method.</summary>
		/// <param name="activityUid">The target activity.</param>
		/// <param name="options">The save documentation options.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public SaveDocumentationReply SaveDocumentationForMailing(RecordUid activityUid, SaveDocumentationOptions options) {
			return Services.Get<ICampaignManagementService>().SaveDocumentationForMailing(activityUid, options);
		}

		/// <summary>Method for the LoadDocumentationForContact wcf method.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="activityUid">The target activity.</param>
		[ChannelMethod]
		public void LoadDocumentationForContact(IChannelWriter writer, RecordUid activityUid) {
			var documentation = Services.Get<ICampaignManagementService>().LoadDocumentationForContact(activityUid);
			if (documentation == null) {
				writer.WriteNull();
				return;
			}
			ReadDefaultValuesFormat(writer, documentation);
		}

		/// <summary>Method for the LoadDocumentationForMailing wcf method.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="activityUid">The target activity.</param>
		[ChannelMethod]
		public void LoadDocumentationForMailing(IChannelWriter writer, RecordUid activityUid) {
			var documentation = Services.Get<ICampaignManagementService>().LoadDocumentationForMailing(activityUid);
			if (documentation == null) {
				writer.WriteNull();
				return;
			}
			ReadDefaultValuesFormat(writer, documentation);
		}

		/// <summary>Method for the WriteActivityExecutionFormatXml wcf method.</summary>
		/// <param name="formatXml">The format xml.</param>
		/// <param name="formatName">The format name.</param>
		/// <param name="options">The options.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public SaveActivityExecutionInfoReply WriteActivityExecutionFormatXml(string formatXml, string formatName, FormatsChannel.FormatWriteXmlOptions options) {
			if (String.IsNullOrEmpty(formatName)) {
				return new SaveActivityExecutionInfoReply {
					Result = SaveActivityExecutionChannelResult.RequiredDataIsMissing
				};
			}

			options = options ?? new FormatsChannel.FormatWriteXmlOptions();

			var services = Services;
			var formatsService = services.Get<IFormatsService>();
			var formatInfoService = services.Get<IActivityFormatInfoService>();
			var boFormat = formatInfoService.ReadFormat(formatName);

			FormatWriteResult writeResult;
			var parsedFormatContents = formatInfoService.ParseContents(formatXml);
			if (boFormat != null) {
				var formatContent = formatsService.ReadContents<XmlFormatBody>(boFormat.Uid.RecordId);
				formatInfoService.ApplyFormatContents(parsedFormatContents, formatContent, formatXml);
				writeResult = formatsService.WriteContents(formatContent);
			} else {
				parsedFormatContents.RecordId = RecordId.Invalid;
				parsedFormatContents.Header.Name = formatName;
				writeResult = formatsService.WriteContents(parsedFormatContents);
			}

			RecordUid executionUid = RecordUid.Invalid;
			if (options.FormatOwnerUid.IsValid) {
				var executionBo = services.Get<IActivityExecutionInfoService>().GetOrCreateExecutionRecord(options.FormatOwnerUid);
				executionUid = executionBo.Uid;
				formatInfoService.AttachFormat(options.FormatOwnerUid, options.FormatOwnerAlias, writeResult.RecordId);
			}

			return new SaveActivityExecutionInfoReply {
				Result = SaveActivityExecutionChannelResult.Success,
				ActivityExecutionUid = executionUid
			};
		}

		/// <summary>Method for the GetFormatChannelMandatoryXPathsDefinition wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>The definition of the format channel mandatory xpaths.</returns>
		[ChannelMethod]
		public FormatMandatoryXPathsDefinition GetFormatChannelMandatoryXPathsDefinition(RecordUid activityUid) {
			return Services.Get<IActivityFormatXmlHandler>().GetFormatMandatoryXPathsDefinition(activityUid);
		}

		/// <summary>Method for the GetFormatChannelMandatoryExpandFieldsDefinition wcf method.</summary>
		/// <param name="channel">The channel (for example SMS or FaxOut).</param>
		/// <param name="activityExecutionUid">The activity execution uid.</param>
		/// <returns>The definition of the format channel mandatory XML fields.</returns>
		[ChannelMethod]
		public FormatChannelMandatoryExpandFieldsDefinition GetFormatChannelMandatoryExpandFieldsDefinition(string channel, RecordUid activityExecutionUid) {
			return Services.Get<IActivityFormatXmlHandler>().GetFormatChannelMandatoryExpandFieldsDefinition(channel, activityExecutionUid);
		}

		/// <summary>Method for the SaveAsCampaign wcf method.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="templateUid">The uid of the campaign template.</param>
		/// <param name="campaignName">Name of the target campaign.</param>
		/// <param name="campaignStartDate">Start date of the target campaign.</param>
		[ChannelMethod]
		public void SaveAsCampaign(IChannelWriter writer, RecordUid templateUid, string campaignName, DateTime? campaignStartDate) {

			if (!templateUid.IsValid) { throw new ArgumentException("The record uid must be valid.", "templateUid"); }

			Services.Get<ICampaignManagementService>().SaveAsCampaign(templateUid, campaignName, campaignStartDate).Feed(writer);
		}

		/// <summary>Method for the ResetActivityExecution wcf method.</summary>
		/// <param name="uid">The activity uid.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public ResetActivityResult ResetActivityExecution(RecordUid uid) {
			return Services.Get<ICampaignManagementService>().ResetActivity(uid);
		}

		/// <summary>Method for the AbortActivityExecution wcf method.</summary>
		/// <param name="uid">The activity uid.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public AbortActivityResult AbortActivityExecution(RecordUid uid) {
			return Services.Get<ICampaignManagementService>().AbortActivity(uid);
		}

		/// <summary>Method for the GetCampaignParticipantCalendarItems wcf method.</summary>
		/// <param name="writer">The writer.</param>
		/// <param name="options">The calendar options.</param>
		/// <param name="campaignUid">The campaign uid.</param>
		[ChannelMethod]
		public void GetCampaignParticipantCalendarItems(IChannelWriter writer, CalendarChannel.GetItemsOptions options, RecordUid campaignUid) {
			var calendarService = Services.Get<ICalendarService>();
			var campaignManagementService = Services.Get<ICampaignManagementService>();

			var calendarOptions = CalendarChannel.CreateCalendarOptions(options);
			calendarOptions.Providers.RemoveWhere(p => p.Id == "CalendarProviders/InfoAreaId/CM" ||
													   p.Id == "CalendarProviders/InfoAreaId/AK");

			var campaignItem = campaignManagementService.GetCampaignAsCalendarItem(campaignUid, calendarOptions);
			var followUpItems = calendarService.ReadCalendarItems(calendarOptions);
			var participantItems = campaignManagementService.GetActivitiesAsCalendarItems(campaignUid);

			var items = new List<CalendarItem>();

			if (campaignItem != null)
				items.Add(campaignItem);

			items.AddRange(followUpItems);
			items.AddRange(participantItems);

			var calendarItemsOutput = new CalendarChannel.CalendarItemsOutput { Items = items };
			calendarItemsOutput.Feed(writer);
		}

		/// <summary>Method for the DeleteActivityRecursive wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <param name="deleteGeneratedRecordsAlso">Delete also generated records.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public DeleteActivityRecursiveResult DeleteActivityRecursive(RecordUid activityUid, bool deleteGeneratedRecordsAlso) {
			return Services.Get<ICampaignManagementService>().DeleteActivityRecursive(activityUid, deleteGeneratedRecordsAlso);
		}

		/// <summary>Method for the TargetGroupCreationIsPermitted wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>Whether the creation of a target group is permitted.</returns>
		[ChannelMethod]
		public bool TargetGroupCreationIsPermitted(RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().TargetGroupCreationIsPermitted(activityUid);
		}

		/// <summary>Method for the GetCreateTargetGroupPreconditionsInfo wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>The info.</returns>
		[ChannelMethod]
		public CreateTargetGroupPreconditionsInfo GetCreateTargetGroupPreconditionsInfo(RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().GetCreateTargetGroupPreconditionsInfo(activityUid);
		}

		/// <summary>Method for the GetActivityExecutionState wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>The info.</returns>
		[ChannelMethod]
		public ActivityExecutionState GetActivityExecutionState(RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().GetActivityExecutionState(activityUid);
		}

		/// <summary>Method for the DetachTargetGroupQuery wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		[ChannelMethod]
		public void DetachTargetGroupQuery(RecordUid activityUid) {
			Services.Get<ICampaignManagementService>().DetachTargetGroupQuery(activityUid);
		}

		/// <summary>Method for the GetTargetGroupStateInfo wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>The info.</returns>
		[ChannelMethod]
		public TargetGroupStateInfo GetTargetGroupStateInfo(RecordUid activityUid) {
			return Services.Get<ICampaignManagementService>().GetTargetGroupStateInfo(activityUid);
		}

		/// <summary>Method for the SetTargetGroupMembersAsInactive wcf method.</summary>
		/// <param name="uids">The record uids.</param>
		[ChannelMethod]
		public void SetTargetGroupMembersAsInactive(RecordUid[] uids) {
			Services.Get<ICampaignManagementService>().SetTargetGroupMembersAsInactive(uids);
		}

		/// <summary>Method for the GetParticipantRepIds wcf method.</summary>
		/// <param name="campaignUid">The campaign uid.</param>
		/// <returns>The representative ids.</returns>
		[ChannelMethod]
		public IEnumerable<string> GetParticipantRepIds(RecordUid campaignUid) {
			return Services.Get<ICampaignManagementService>().GetParticipantRepIds(campaignUid);
		}

		/// <summary>Method for the StartActivityExecutionIsPermitted wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>Whether the start activity execution is permitted.</returns>
		[ChannelMethod]
		public bool StartActivityExecutionIsPermitted(RecordUid activityUid) {
			return Services.Get<IActivityExecutionInfoService>().StartExecutionIsPermitted(activityUid);
		}

		/// <summary>Method for the AbortActivityExecutionIsPermitted wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>Whether the abort activity execution is permitted.</returns>
		[ChannelMethod]
		public bool AbortActivityExecutionIsPermitted(RecordUid activityUid) {
			return Services.Get<IActivityExecutionInfoService>().AbortExecutionIsPermitted(activityUid);
		}

		/// <summary>Method for the ResetActivityExecutionIsPermitted wcf method.</summary>
		/// <param name="activityUid">The activity uid.</param>
		/// <returns>Whether the reset activity execution is permitted.</returns>
		[ChannelMethod]
		public bool ResetActivityExecutionIsPermitted(RecordUid activityUid) {
			return Services.Get<IActivityExecutionInfoService>().ResetExecutionIsPermitted(activityUid);
		}

		/// <summary>Method for the ActivityResponseStateLeadsToActivitiesDeletion wcf method.</summary>
		/// <param name="responsesState">State of the responses.</param>
		/// <returns>Whether saving the responses state leads to activities deletion.</returns>
		[ChannelMethod]
		public bool ActivityResponseStateLeadsToActivitiesDeletion(ActivityResponsesState responsesState) {
			return Services.Get<ICampaignManagementService>().ActivityResponseStateLeadsToActivitiesDeletion(responsesState);
		}

		/// <summary>Method for the GetLyrisState wcf method.</summary>
		/// <param name="activityExecutionUid">The activity execution UID.</param>
		/// <returns>Lyris related information in activity execution record.</returns>
		[ChannelMethod]
		public LyrisRelatedInformationState GetLyrisState(RecordUid activityExecutionUid) {
			return Services.Get<ILyrisBusinessService>().GetLyrisState(activityExecutionUid);
		}

		/// <summary>Gets the lyris mandatory xml fields definition.</summary>
		/// <returns>The lyris mandatory xml fields definition.</returns>
		[ChannelMethod]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public FormatChannelMandatoryExpandFieldsDefinition GetLyrisMandatoryExpandFieldsDefinition() {
			return Services.Get<ILyrisBusinessService>().GetLyrisMandatoryExpandFieldsDefinition();
		}

		/// <summary>Method for the TransferActivityToLyris wcf method.</summary>
		/// <param name="activityExecutionUid">The activity execution UID.</param>
		/// <returns>The result.</returns>
		[ChannelMethod]
		public TransferActivityToLyrisReply TransferActivityToLyris(RecordUid activityExecutionUid) {
			return Services.Get<ILyrisOperationsService>().TransferActivityToLyris(activityExecutionUid);
		}

		/// <summary>Sets Lyris email format type.</summary>
		/// <param name="activityExecutionUid">The activity execution uid.</param>
		/// <param name="lyrisEmailFormatType">Type of the lyris email format.</param>
		[ChannelMethod]
		public void SetLyrisEmailFormatType(RecordUid activityExecutionUid, LyrisEmailFormatType lyrisEmailFormatType) {
			Services.Get<ILyrisBusinessService>().SetLyrisEmailFormatType(activityExecutionUid, lyrisEmailFormatType);
		}

		/// <summary>Method for the GetTransferTargetGroupToLyrisOverview wcf method.</summary>
		/// <param name="activityUid">The activity target group UID.</param>
		/// <returns>The target group transfer overview.</returns>
		[ChannelMethod]
		public TransferTargetGroupToLyrisOverview GetTransferTargetGroupToLyrisOverview(RecordUid activityUid) {
			return Services.Get<ILyrisBusinessService>().GetTransferTargetGroupToLyrisOverview(activityUid);
		}

		/// <summary>Method for the CopyActivityAndSubtree WCF web method.</summary>
		/// <param name="writer">The current requests writer.</param>
		/// <param name="templateUid">The uid of the campaign template.</param>
		/// <param name="newStart">The start date of the new campaign.</param>
		/// <param name="campaignUid">The uid of the new to be parent campaign.</param>
		/// <exception cref="ArgumentNullException"><paramref name="writer"/> is <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="templateUid"/> is not valid.</exception>
		[ChannelMethod]
		public void CopyActivityAndSubtree(IChannelWriter writer, RecordUid templateUid, DateTime newStart, RecordUid campaignUid) {

			if (!templateUid.IsValid) { throw new ArgumentException("The record uid must be valid.", "templateUid"); }

			var result = Services.Get<ICampaignManagementService>().CopyActivity(templateUid, campaignUid, newStart);
			result.Feed(writer);
		}

		/// <summary>Method for the GetCrmFieldsCandidateForDemographicsInLyris wcf method.</summary>
		/// <param name="writer">The current requests writer.</param>
		/// <param name="activityUid">The activity uid.</param>
		[ChannelMethod]
		public void GetCrmFieldsCandidateForDemographicsInLyris(IChannelWriter writer, RecordUid activityUid) {
			var crmFieldsForLyris = Services.Get<ILyrisBusinessService>().GetCrmFieldsCandidateForDemographicsInLyris(activityUid);
			writer.WriteArrayStart("fields");
			foreach (var data in crmFieldsForLyris) {
				writer.WriteElementStart("field");
				writer.Write("fieldId", data.FieldId);
				writer.Write("infoAreaId", data.InfoAreaId);
				writer.Write("selected", data.Selected);
				writer.WriteElementEnd();
			}
			writer.WriteArrayEnd();
		}

		/// <summary>Method for the SaveCrmFieldsToBeUsedAsDemographics wcf method.</summary>
		/// <param name="fields">The fields to be used as demographic.</param>
		/// <param name="activityUid">The target campagin activity uid.</param>
		public void SaveCrmFieldsToBeUsedAsDemographics(CrmFieldForLyrisSelectionInfo[] fields, RecordUid activityUid) {
			Services.Get<ILyrisBusinessService>().SaveCrmFieldsToBeUsedAsDemographics(fields, activityUid);
		}

		/// <summary>Method for the SaveMappingsAndEnableDemographics wcf method.</summary>
		/// <param name="demographicMappings">The demographic CRM fields mappings.</param>
		/// <param name="activityUid">The target campagin activity uid.</param>
		[ChannelMethod]
		public SaveAndEnableMappingsReply SaveAndEnableMappings(LyrisDemographicMapping[] demographicMappings, RecordUid activityUid) {
			var lyrisBusinessService = Services.Get<ILyrisBusinessService>();
			var validationResultInfo = lyrisBusinessService.ValidateMappings(demographicMappings);

			if (validationResultInfo.Result != MappingsValidationResult.Success) {
				return new SaveAndEnableMappingsReply {
					Result = SaveAndEnableMappingsResult.ValidationOfMappingsFailed,
					ValidationResultInfo = validationResultInfo
				};
			}

			lyrisBusinessService.SaveCrmFieldsDemographicsMappings(demographicMappings, activityUid);
			var enableResult = Services.Get<ILyrisOperationsService>().EnableMappedDemographics(activityUid, demographicMappings);
			return new SaveAndEnableMappingsReply {
				Result = enableResult.Success ? SaveAndEnableMappingsResult.Success : SaveAndEnableMappingsResult.DemographicsEnableFailed,
				ErrorMessage = enableResult.ErrorMessage,
				ValidationResultInfo = validationResultInfo
			};
		}

		/// <summary>Method for the LoadCrmFieldsDemographicsMappings wcf method.</summary>
		/// <param name="activityUid">The uid of the campaign activity.</param>
		/// <param name="loadPotentialMappings">If this is true, the method will return the fields, for which we found similar user fields in Lyris.</param>
		/// <returns>The mappings.</returns>
		[ChannelMethod]
		public LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappings(RecordUid activityUid, bool loadPotentialMappings) {
			var lyrisBusinessService = Services.Get<ILyrisBusinessService>();
			return loadPotentialMappings
				? lyrisBusinessService.LoadCrmFieldsDemographicsMappingsWithPotentialMappings(activityUid)
				: lyrisBusinessService.LoadCrmFieldsDemographicsMappings(activityUid);
		}

		/// <summary>Method for the GetLyrisMailingLists wcf method.</summary>
		/// <returns>The mailing lists.</returns>
		[ChannelMethod]
		public LyrisGetMailingListsReply GetLyrisMailingLists() {
			return Services.Get<ILyrisOperationsService>().GetLyrisMailingLists();
		}

		/// <summary>Method for the GetLyrisMailingListById wcf method.</summary>
		/// <param name="lyrisMailingListId">The id of the lyris mailing list.</param>
		/// <returns>The mailing list.</returns>
		[ChannelMethod]
		public LyrisGetMailingListByIdReply GetLyrisMailingListById(string lyrisMailingListId) {
			return Services.Get<ILyrisOperationsService>().GetLyrisMailingListById(lyrisMailingListId);
		}

		/// <summary>Method for the GetLyrisMessageUrlInfo wcf method.</summary>
		/// <param name="messageId">The id of the lyris message.</param>
		/// <param name="mailingListId">The id of the lyris mailing list.</param>
		/// <returns>The message URL info.</returns>
		[ChannelMethod]
		public LyrisMessageUrlInfo GetLyrisMessageUrlInfo(string messageId, string mailingListId) {
			return Services.Get<ILyrisBusinessService>().GetLyrisMessageUrlInfo(messageId, mailingListId);
		}

		/// <summary>Method for the CreateLyrisMailingList wcf method.</summary>
		/// <param name="name">The mailing list name.</param>
		/// <returns>The reply.</returns>
		[ChannelMethod]
		public LyrisCreateMailingListReply CreateLyrisMailingList(string name) {
			return Services.Get<ILyrisOperationsService>().CreateMailingList(name);
		}

		/// <summary>Method for the CreateLyrisDemographic wcf method.</summary>
		/// <param name="demographicInfo">The new demographic info.</param>
		/// <returns>The reply.</returns>
		[ChannelMethod]
		public LyrisCreateDemographicReply CreateLyrisDemographic(LyrisNewDemographicInfo demographicInfo) {
			return Services.Get<ILyrisOperationsService>().CreateDemographic(demographicInfo);
		}

		/// <summary>Method for the GetNewLyrisDemographicInfo wcf method.</summary>
		/// <param name="writer">The current requests writer.</param>
		/// <param name="activityUid">The activity Uid.</param>
		/// <param name="mapping">A mapping for which the future demographic will be used.</param>
		[ChannelMethod]
		public void GetNewLyrisDemographicInfo(IChannelWriter writer, RecordUid activityUid, LyrisDemographicMapping mapping) {
			var lyrisDemographic = Services.Get<ILyrisBusinessService>().GetNewLyrisDemographicInfo(activityUid, mapping);
			writer.Write("name", lyrisDemographic.Name);
			writer.Write("type", lyrisDemographic.DefaultType.HasValue ? (int)lyrisDemographic.DefaultType.Value : -1);
			writer.Write("mailingListId", lyrisDemographic.MailingListId);
			writer.Write("enabled", lyrisDemographic.Enabled);
			writer.Write("mailingListName", lyrisDemographic.MailingListName);
			writer.Write("mailingListUrl", lyrisDemographic.MailingListUrl);
			writer.WriteArrayStart("allowedTypes");
			foreach (LyrisDemographicType allowedType in lyrisDemographic.AllowedTypes) {
				writer.Write((int)allowedType);
			}
			writer.WriteArrayEnd();
		}

		/// <summary>Method for the CreateLyrisSegment wcf method.</summary>
		/// <param name="activityUid">The target campaign activity uid.</param>
		/// <returns>The reply.</returns>
		[ChannelMethod]
		public LyrisCreateSegmentReply CreateLyrisSegment(RecordUid activityUid) {
			return Services.Get<ILyrisOperationsService>().CreateSegment(activityUid);
		}

		/// <summary>Method for the GetLyrisSegment wcf method.</summary>
		/// <param name="activityUid">The target campaign activity uid.</param>
		/// <returns>The reply.</returns>
		[ChannelMethod]
		public LyrisGetSegmentReply GetLyrisSegment(RecordUid activityUid) {
			return Services.Get<ILyrisOperationsService>().GetSegment(activityUid);
		}

		/// <summary>Read Default Values format and feed it to response</summary>
		/// <param name="writer">The current requests writer.</param>
		/// <param name="format">The business object representing format.</param>
		private void ReadDefaultValuesFormat(IChannelWriter writer, IBusinessObject format) {
			var formatService = format.InfoArea.Services.Get<IFormatsService>();
			IFormatContents<DefaultValuesFormatBody> defaultValuesFormat = formatService.ReadContents<DefaultValuesFormatBody>(format.RecordId);
			var listFormatFields = defaultValuesFormat.Body.GetValues(Services);

			format.Uid.Feed(writer, "formatUid");
			writer.Write("formatName", defaultValuesFormat.Header.Name);
			writer.Write("private", defaultValuesFormat.Header.Private);
			writer.Write("lock", defaultValuesFormat.Header.Lock);
			writer.Write("infoAreaId", defaultValuesFormat.Body.InfoAreaId);
			writer.WriteArrayStart("defaultValues");
			foreach (FieldAndValue fieldAndValue in listFormatFields) {
				fieldAndValue.Feed(writer);
			}
			writer.WriteArrayEnd();
		}

		/// <summary>Method for the ScheduleTransferTargetGroupToLyris wcf method.</summary>
		/// <param name="activityUid">The target campagin activity uid.</param>
		[ChannelMethod]
		public ScheduleTransferTargetGroupToLyrisReply ScheduleTransferTargetGroupToLyris(RecordUid activityUid) {
			return Services.Get<ILyrisOperationsService>().ScheduleTransferTargetGroupToLyris(activityUid);
		}

		/// <summary>Method for the SaveLyrisEmailResponseUrl wcf method.</summary>
		/// <param name="responseUid">The response uid.</param>
		/// <param name="lyrisEmailResponseUrl">The Lyris email response URL.</param>
		[ChannelMethod]
		public void SaveLyrisEmailResponseUrl(RecordUid responseUid, string lyrisEmailResponseUrl) {
			Services.Get<ILyrisBusinessService>().SaveLyrisEmailResponseUrl(responseUid, lyrisEmailResponseUrl);
		}

		/// <summary>Returns whether Lyris integration is enabled.</summary>
		/// <returns>Whether Lyris integration is enabled.</returns>
		[ChannelMethod]
		public bool IsLyrisEnabled() {
			return Services.Get<ILyrisConfigurationProvider>().Enabled;
		}

		/// <summary>Method for the GetLyrisEmailResponseUrl wcf method.</summary>
		/// <param name="responseUid">The response uid.</param>
		/// <returns>Lyris email response URL.</returns>
		[ChannelMethod]
		public string GetLyrisEmailResponseUrl(RecordUid responseUid) {
			return Services.Get<ILyrisBusinessService>().GetLyrisEmailResponseUrl(responseUid);
		}

		/// <summary>
		/// Method for the DetachMessage wcf method.
		/// </summary>
		/// <param name="activityExecutionUid">The uid of the activity execution record.</param>
		[ChannelMethod]
		public void DetachMessage(RecordUid activityExecutionUid) {
			Services.Get<ILyrisBusinessService>().DetachMessage(activityExecutionUid);
		}

		/// <summary>Method for the RefreshSegmentContacts wcf method.</summary>
		/// <param name="activityUid">The target campagin activity uid.</param>
		[ChannelMethod]
		public void RefreshSegmentContacts(RecordUid activityUid) {
			var lyrisBusinessService = Services.Get<ILyrisBusinessService>();
			var mailingListId = lyrisBusinessService.GetLyrisMailingListIdFromActivity(activityUid);
			var segmentId = lyrisBusinessService.GetLyrisSegmentId(activityUid);
			if (string.IsNullOrEmpty(segmentId)) {
				return;
			}
			lyrisBusinessService.RefreshSegmentContacts(mailingListId, new[] { segmentId });
		}

		/// <summary>Returns the segment id of an activity execution.</summary>
		/// <param name="activityUid">The uid of the activity execution.</param>
		/// <returns>The segment ID of the activity execution.</returns>
		[ChannelMethod]
		public string GetSegmentId(RecordUid activityUid) {
			return Services.Get<ILyrisBusinessService>().GetLyrisSegmentId(activityUid);
		}

		/// <summary>The options for the campaign statistic calculation.</summary>
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class CampaignCalculateStatisticOptions {
			/// <summary>Initializes a new instance of the <see cref="CampaignCalculateStatisticOptions"/> class.</summary>
			public CampaignCalculateStatisticOptions() {
				LeafResponsesOnly = true;
			}

			/// <summary>Gets or sets whether only leaf responses are used.</summary>
			public bool LeafResponsesOnly { get; set; }
		}

		/// <summary>The options for the activity mail merge.</summary>
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class MailMergeActivityOptions {
			/// <summary>Initializes a new instance of the <see cref="MailMergeActivityOptions"/> class.</summary>
			public MailMergeActivityOptions() {
				MailingFormatRecordId = (RecordId)RecordUid.Invalid;
			}

			/// <summary>Gets or sets the activity record uid.</summary>
			public RecordUid ActivityRecordUid { get; set; }

			/// <summary>Gets or sets the document group name.</summary>
			public string DocumentGroupName { get; set; }

			/// <summary>Gets or sets the document number.</summary>
			public string DocumentNr { get; set; }

			/// <summary>Gets or sets the mailing format name.</summary>
			public string MailingFormatName { get; set; }

			/// <summary>Gets or sets the mailing format record id.</summary>
			public RecordId MailingFormatRecordId { get; set; }

			/// <summary>Gets or sets the template document key.</summary>
			public string TemplateDocumentKey { get; set; }
		}

		/// <summary>The options for the quick campaign creation.</summary>
		[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		public class QuickCampaignOptions {
			/// <summary>Initializes a new instance of the <see cref="QuickCampaignOptions"/> class.</summary>
			public QuickCampaignOptions() {
				MailingFormatRecordId = RecordId.Invalid;
			}

			/// <summary>Gets or sets the document group name.</summary>
			public string DocumentGroupName { get; set; }

			/// <summary>Gets or sets the document number.</summary>
			public string DocumentNr { get; set; }

			/// <summary>Gets or sets the mailing format name.</summary>
			public string MailingFormatName { get; set; }

			/// <summary>Gets or sets the mailing format record id.</summary>
			public RecordId MailingFormatRecordId { get; set; }

			/// <summary>Gets or sets the record uids.</summary>
			[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
			public RecordUid[] RecordUids { get; set; }
		}
	}
}
