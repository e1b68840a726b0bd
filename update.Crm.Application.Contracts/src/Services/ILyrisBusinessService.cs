using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.CampaignManagement.Lyris.Requests;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Formats;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Service providing specific business rules related to Lyris.
    /// </summary>
    public interface ILyrisBusinessService
    {
        /// <summary>
        /// Gets the Lyris related information for the given target group.
        /// </summary>
        /// <param name="activityExecutionUid">The activity execution identifier.</param>
        /// <returns>The Lyris related information if found, null otherwise.</returns>
        LyrisRelatedInformationState GetLyrisState(RecordUid activityExecutionUid);

        /// <summary>
        /// Determines whether [is ready for transfer to lyris].
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns>
        ///   <c>true</c> if [is ready for transfer to lyris] otherwise, <c>false</c>.
        /// </returns>
        bool ActivityIsReadyForTransferToLyris(RecordUid activityUid);

        /// <summary>
        /// Gets the lyris email format type.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        LyrisEmailFormatType GetLyrisEmailFormatType(RecordUid activityUid);

        /// <summary>
        /// Gets the lyris email format type.
        /// </summary>
        /// <param name="execution">The execution.</param>
        /// <returns></returns>
        LyrisEmailFormatType GetLyrisEmailFormatType(IBusinessObject execution);

        /// <summary>
        /// Method that sets a variable based on the Lyris email format type in the activity execution.
        /// This is used as a marker for either HTML or Text editing of the message.
        /// </summary>
        /// <param name="activityExecutionUid"></param>
        /// <param name="lyrisEmailFormatType">Whether the email has a HTML or Text format</param>
        void SetLyrisEmailFormatType(RecordUid activityExecutionUid, LyrisEmailFormatType lyrisEmailFormatType);

        /// <summary>
        /// Get the mandatory expand fields definitions based on the fields mapping in configuration.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        FormatChannelMandatoryExpandFieldsDefinition GetLyrisMandatoryExpandFieldsDefinition();

        /// <summary>
        /// Method that fetches the Lyris Mailing List Id from a previously set variable on a given activity.
        /// </summary>
        /// <param name="activityUid">UID of the activity in question</param>
        /// <returns>The Lyris Mailing List Id</returns>
        string GetLyrisMailingListIdFromActivity(RecordUid activityUid);

        /// <summary>
        /// Gets the lyris mailing list identifier from activity.
        /// </summary>
        /// <param name="activity">The path element.</param>
        /// <returns></returns>
        string GetLyrisMailingListIdFromActivity(IBusinessObject activity);

        /// <summary>
        /// Method that fetches the Lyris Message Id from a previously set variable on a given activity.
        /// </summary>
        /// <param name="activityUid">UID of the activity in question</param>
        /// <returns>The Lyris Message Id</returns>
        string GetLyrisMessageIdFromActivity(RecordUid activityUid);

        /// <summary>
        /// Gets the lyris message identifier from activity execution.
        /// </summary>
        /// <param name="activityExecution"></param>
        /// <returns>The Lyris Message Id</returns>
        string GetLyrisMessageIdFromActivityExecution(IBusinessObject activityExecution);
      
        /// <summary>
        /// Gets the lyris mailing list identifier from target group entity.
        /// </summary>
        /// <param name="targetGroupUid">The target group uid.</param>
        /// <returns></returns>
        string GetLyrisMailingListIdFromTargetGroupEntity(RecordUid targetGroupUid);
        
        /// <summary>
        /// Save the Lyris MailingList Id in the activity execution session.
        /// </summary>
        /// <param name="mailingListId">The Mailing List Id</param>
        /// <param name="activityUid">The Activity Uid</param>
        void SaveLyrisMailingListId(string mailingListId, RecordUid activityUid);

        /// <summary>
        /// Check whether all mandatory fields are set on the given target group.
        /// </summary>
        /// <returns></returns>
        bool AllMandatoryFieldsAreSet(IBusinessObject execution, FormatChannelMandatoryExpandFieldsDefinition requiredFieldsDefinition);

        /// <summary>
        /// Save the Lyris Email - ie. the email address to be used in Lyris - in the target group entity if specified.
        /// </summary>
        /// <param name="activityTargetGroup">The target group entity.</param>
        /// <param name="lyrisEmail">The Lyris Email</param>
        void SaveLyrisContactEmailIfNeeded(IBusinessObject activityTargetGroup, string lyrisEmail);

        /// <summary>
        /// Fetch the message content of the activity execution sent to Lyris, ie.
        /// the message is split into parts. This method makes sure to reconstruct
        /// the full message and fetch the HTML part.
        /// </summary>
        /// <param name="activityExecution">The activity execution</param>
        /// <returns>HTML part of the HTML email</returns>
        string GetLyrisMessageHtmlContent(IBusinessObject activityExecution);

        /// <summary>
        /// Fetch the message content of the target group entity sent to Lyris, ie.
        /// the message is split into parts. This method makes sure to reconstruct
        /// the full message and fetch the Text part.
        /// </summary>
        /// <param name="activityExecution">The activity execution</param>
        /// <returns>HTML part of the HTML email</returns>
        string GetLyrisMessageTextContent(IBusinessObject activityExecution);

        /// <summary>
        /// Gets the transfer target group to lyris overview.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        TransferTargetGroupToLyrisOverview GetTransferTargetGroupToLyrisOverview(RecordUid activityUid);

        /// <summary>
        /// Save the LYris Message Id in the activity execution session.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="activityUid">The activity uid.</param>
        void SaveLyrisMessageId(string messageId, RecordUid activityUid);

        /// <summary>
        /// Get the Lyris Contact Email (ie. the email to be used in Lyris to identify the contact), if not found, return null
        /// </summary>
        /// <param name="targetGroupRecordUid">RecordUid of the target group entity</param>
        /// <returns>Lyris Contact Email</returns>
        string GetLyrisContactEmail(RecordUid targetGroupRecordUid);

        /// <summary>
        /// Get the Lyris Contact Email (ie. the email to be used in Lyris to identify the contact), if not found, return null
        /// </summary>
        /// <param name="targetGroupEntity">The target group entity in question</param>
        /// <returns>Lyris Contact Email</returns>
        string GetLyrisContactEmail(IBusinessObject targetGroupEntity);

        /// <summary>
        /// Get the Lyris Contact Email (ie. the email to be used in Lyris to identify the contact). Unlike <see cref="GetLyrisContactEmail(IBusinessObject)"/>, which is just 
        /// supposed to retrieve a potentially value if previously sent to Lyris, this method resolves the 
        /// appropriate contact email in a synchronous way. It might take a couple of service calls to Lyris (hence the 
        /// ammending of the "ToBeUsed" name) but once the email is retrieved, it's stored in the field used to store
        /// the retrieved lyris email address.
        /// </summary>
        /// <param name="targetGroupEntity">The target group entity in question</param>
        /// <returns>The Lyris Contact Email to be used</returns>
        string GetLyrisContactEmailToBeUsed(IBusinessObject targetGroupEntity);

        /// <summary>
        /// Construct a Lyris Message URL.
        /// </summary>
        /// <param name="messageId">ID of the Lyris Message</param>
        /// <param name="mailingListId">ID of the Lyris Mailing List</param>
        /// <returns>The URL as constructed from the configuration in Lyris</returns>
        string ConstructLyrisMessageUrl(string messageId, string mailingListId);

        /// <summary>
        /// Construct a Lyris Mailing List URL.
        /// </summary>
        /// <param name="mailingListId">ID of the Lyris Mailing List</param>
        /// <returns>The URL as constructed from the configuration in Lyris</returns>
        string ConstructLyrisMailingListUrl(string mailingListId);

        /// <summary>
        /// Construct a Lyris Segment URL.
        /// </summary>
        /// <param name="segmentId">ID of the Lyris Segment</param>
        /// <param name="mailingListId">ID of the Lyris Mailing List</param>
        /// <returns>The URL as constructed from the configuration in Lyris</returns>
        string ConstructLyrisSegmentUrl(string segmentId, string mailingListId);

        /// <summary>
        /// Suppress the placeholder in the document that's used before sending.
        /// </summary>
        /// <param name="activityExecutionUid">The uid of the activity execution in question</param>
        /// <param name="contents">The format contents of the execution</param>
        void AdjustLyrisMailingListId(RecordUid activityExecutionUid, IFormatContents<XmlFormatBody> contents);

        /// <summary>
        /// Method that determines whether a target group has already been transferred to Lyris by 
        /// resolving the saved session variable for the Lyris  Mailing List and verifying its value.
        /// </summary>
        /// <param name="activityUid">UID of the activity with the target group in question</param>
        /// <returns>whether the TG has been transferred</returns>
        bool TargetGroupHasBeenTransferredToLyris(RecordUid activityUid);

        /// <summary>
        /// Fetch the "From" email address from the message in the given Activity Execution
        /// </summary>
        /// <param name="businessObject">The activity execution business object (or execution preview business object) in question</param>
        /// <returns>The from email address</returns>
        string GetLyrisFromEmail(IBusinessObject businessObject);

        /// <summary>
        /// Fetch the "From" name from the message in the given Activity Execution
        /// </summary>
        /// <param name="businessObject">The activity execution business object (or execution preview business object) in question</param>
        /// <returns>The from name</returns>
        string GetLyrisFromName(IBusinessObject businessObject);

        /// <summary>
        /// Fetch the "Subject" from the message in the given Activity Execution
        /// </summary>
        /// <param name="businessObject">The activity execution business object (or execution preview business object) in question</param>
        /// <returns>The subject</returns>
        string GetLyrisSubject(IBusinessObject businessObject);

        /// <summary>
        /// Get the target group entities count which are not transferred to lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns>Count of target group entities</returns>
        int GetTargetGroupEntitiesNotTransferedToLyrisCount(RecordUid activityUid);

        /// <summary>
        ///Get the candidate Lyris fields based on Email and Text fields.
        /// </summary>
        /// <param name="activityUid">The activity from which to extract the fields</param>
        IList<CrmFieldForLyrisSelectionInfo> GetCrmFieldsCandidateForDemographicsInLyris(RecordUid activityUid);

        /// <summary>
        /// Saves the fields to be used as demographics in Lyris.
        /// </summary>
        /// <param name="fields">The fields to be used</param>
        /// <param name="activityUid">the identifier of the activity in question</param>
        void SaveCrmFieldsToBeUsedAsDemographics(CrmFieldForLyrisSelectionInfo[] fields, RecordUid activityUid);

        /// <summary>
        /// Gets the target group entities to transfer to lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        IEnumerable<IBusinessObject> GetTargetGroupEntitiesToTransferToLyris(RecordUid activityUid);

        /// <summary>
        /// Gets the count of target group entities that should be transfered to Lyris.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        int CountTargetGroupEntitiesToTransferToLyris(RecordUid activityUid);

        /// <summary>
        /// Saves the crm fields and Lyris demographics mappings.
        /// </summary>
        /// <param name="demographicMappings">The demographic mappings that should be saved.</param>
        /// <param name="activityUid">The activity uid.</param>
        void SaveCrmFieldsDemographicsMappings(LyrisDemographicMapping[] demographicMappings, RecordUid activityUid);

        /// <summary>
        /// Loads the crm fields and Lyris demographics mappings.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappings(RecordUid activityUid);

        /// <summary>
        /// Loads the mappings and retrieve potential mappings between Lyris and CRM based on attribute names.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <returns></returns>
        LoadCrmFieldsDemographicsMappingsReply LoadCrmFieldsDemographicsMappingsWithPotentialMappings(RecordUid activityUid);

        /// <summary>
        /// Gets the information needed to create a new Lyris demographic for the given mapping.
        /// </summary>
        /// <param name="activityUid">The activity uid.</param>
        /// <param name="mapping">The crm field / Lyris demographic mapping.</param>
        /// <returns></returns>
        LyrisNewDemographicInfo GetNewLyrisDemographicInfo(RecordUid activityUid, LyrisDemographicMapping mapping);

        /// <summary>
        /// Determines whether [is transfer already scheduled] [the specified activity UID].
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        /// <returns>
        /// 	<c>true</c> if [is transfer already scheduled] [the specified activity UID]; otherwise, <c>false</c>.
        /// </returns>
        bool IsTransferAlreadyScheduled(RecordUid activityUid);

        /// <summary>
        /// Saves the lyris segment id.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        /// <param name="lyrisSegmentId">The lyris segment id.</param>
        void SaveLyrisSegmentId(RecordUid activityUid, string lyrisSegmentId);
        
        /// <summary>
        /// Gets the lyris segment id.
        /// </summary>
        /// <param name="activityUid">The activity UID.</param>
        /// <returns></returns>
        string GetLyrisSegmentId(RecordUid activityUid);
    
        /// <summary>
        /// Gets the numeric id of the e-mail field in the given information area. The result is an
        /// int field id, unlike the string ids used for Lyris mailing lists, messages and segments
        /// elsewhere in this service, so it identifies a CRM field rather than a Lyris object.
        /// </summary>
        int GetEmailFieldId(string infoAreaId);

        /// <summary>
        /// Determines whether is activity execution id demographic id configured.
        /// </summary>
        /// <returns></returns>
        bool IsActivityExecutionIdDemographicIdConfigured();

        /// <summary>
        /// Gets the lyris options from CRM field schema.
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        /// <param name="languageUid">The language uid.</param>
        /// <returns></returns>
        string[] GetLyrisOptionsFromCrmFieldSchema(IFieldSchema fieldSchema, LanguageUid languageUid);

        /// <summary>
        /// Gets the lyris message URL info.
        /// </summary>
        /// <param name="lyrisMessageId">The lyris message id.</param>
        /// <param name="lyrisMailingListId">The lyris mailing list id.</param>
        /// <returns></returns>
        LyrisMessageUrlInfo GetLyrisMessageUrlInfo(string lyrisMessageId, string lyrisMailingListId);

        /// <summary>
        /// Get the Lyris demographic types compatible with a CRM Field data type.
        /// </summary>
        /// <param name="fieldDataType">The CRM field data type</param>
        /// <returns>Array of Lyris demographic types</returns>
        LyrisDemographicType[] GetCompatibleDemographicTypes(FieldDataType fieldDataType);

        /// <summary>
        /// Validate the CRM Field / Lyris demographics mappings based on validation rules:
        /// 1. CRM field data type must be consistent with the Lyris demographic type
        /// 2. there must be a manual value for the ActivityExecutionId demographic
        /// 3. there must be a maximum of 25 mappings
        /// 4. there must be at most 1 KPI field mapping
        /// 5. there must not exist already 25 demographics minus configuration value
        /// 6. there must be a KPI field mapping if the account does not possess already the ActivityExecutionId demographic
        /// </summary>
        /// <param name="mappings">The demographics mappings to validate</param>
        /// <returns>The validation result information</returns>
        MappingsValidationResultInfo ValidateMappings(LyrisDemographicMapping[] mappings);

        /// <summary>
        /// Method that provides a valid Mailing List Name which is suggested to the user.
        /// The validity is computed using a Lyris MailingListList API Request.
        /// </summary>
        /// <param name="currentMailingLists">the mailing lists to use to compute the suggestion</param>
        /// <param name="activityUid">the identifier of the activity to compute the suggestion</param>
        /// <returns>a suggested name from the current user entity</returns>
        string GetNewMailingListSuggestedName(RecordUid activityUid, LyrisMailingList[] currentMailingLists);

        /// <summary>
        /// Gets the activities from lyris mailing list id.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="messageId">The message id.</param>
        /// <returns></returns>
        IList<IBusinessObject> GetActivitiesFromLyrisMailingListId(string mailingListId, string messageId);

        /// <summary>
        /// Gets the target group entities to transfer to lyris.
        /// </summary>
        /// <param name="lyrisContactId">The lyris contact id.</param>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="messageId">The message id.</param>
        /// <returns></returns>
        IEnumerable<IBusinessObject> GetTargetGroupEntities(string lyrisContactId, string mailingListId, string messageId);

        /// <summary>
        /// Lyrises the message jobs has been started.
        /// </summary>
        /// <param name="activityExecutionUid">The activity execution uid.</param>
        /// <returns></returns>
        bool LyrisMessageSendoutHasBeenStarted(RecordUid activityExecutionUid);

        /// <summary>
        /// Saves the lyris email response URL.
        /// </summary>
        /// <param name="responseUid">The response uid.</param>
        /// <param name="lyrisEmailResponseUrl">The lyris email response URL.</param>
        void SaveLyrisEmailResponseUrl(RecordUid responseUid, string lyrisEmailResponseUrl);

        /// <summary>
        /// Gets the lyris email response URL.
        /// </summary>
        /// <param name="responseUid">The response uid.</param>
        /// <returns></returns>
        string GetLyrisEmailResponseUrl(RecordUid responseUid);

        /// <summary>
        /// Detaches the lyris message from the project.
        /// </summary>
        /// <param name="activityExecutionUid">The activity execution uid.</param>
        /// <returns></returns>
        bool DetachMessage(RecordUid activityExecutionUid);

        /// <summary>
        /// Gets the activity from segment id.
        /// </summary>
        /// <param name="segmentId">The lyris segment id.</param>
        /// <returns>CRM Activity corresponding to Lyris segment id.</returns>
        IBusinessObject GetActivityFromSegmentId(string segmentId);

        /// <summary>
        /// Refreshes the segment contacts.
        /// </summary>
        /// <param name="mailingListId">The mailing list id.</param>
        /// <param name="segmentIds">The segment ids.</param>
        void RefreshSegmentContacts(string mailingListId, IEnumerable<string> segmentIds);
    }
}
