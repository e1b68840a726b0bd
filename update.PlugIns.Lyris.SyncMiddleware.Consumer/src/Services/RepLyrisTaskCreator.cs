/*
 * Creates CRM task records that tell a rep about failures in Lyris contact sync: a failed field
 * update, an unexpected error during a field update, or a failed trigger execution. Each public
 * method passes the record to link and a target group to the shared CreateTask, along with
 * callbacks that build the subject and text. CreateTask opens a special user session, reads the
 * target group's rep and switches the session language to that rep's language. Only then does it
 * run the callbacks, which fill localized templates by plain string replacement.
 */
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using System;
using update.Crm.Contracts;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;
using update.Lib.Extensions;
using update.Crm.Extensions;
using update.Crm.Filters;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    [Export(typeof (IRepLyrisTaskCreator), Scope = "update/Application/CrmBase")]
    internal class RepLyrisTaskCreator : IRepLyrisTaskCreator
    {
        private readonly IServiceLocator _services;

        public RepLyrisTaskCreator(IServiceLocator services)
        {
            _services = services;
        }

        public void CreateForFailedFieldUpdate(RecordUid recordToBeAffectedUid, RecordUid targetGroupUid,
            IFieldSchema crmField, DemographicValueType demographicValue)
        {
            // The task links to the affected record, while the target group only supplies the rep.
            // The lambdas delay building texts until the session language is set.
            CreateTask(recordToBeAffectedUid, targetGroupUid, services => GetTaskSubjectForFailedFieldUpdate(services, crmField),
                services => GetTaskTextForFailedFieldUpdate(services, crmField, demographicValue));
        }

        public void CreateForUnexpectedErrorDuringFieldUpdate(RecordUid targetGroupUid)
        {
            // Here the target group serves both as the linked record and as the source of the rep.
            CreateTask(targetGroupUid, targetGroupUid, GetTaskSubjectForUnexpectedErrorDuringFieldUpdate,
                GetTaskTextForUnexpectedErrorDuringFieldUpdate);
        }

        public void CreateForFailedTriggerExecution(RecordUid targetGroupUid, string triggerName, string lyrisContactStatus)
        {
            CreateTask(targetGroupUid, targetGroupUid, GetTaskSubjectForFailedTriggerExecution,
                services => GetTaskTextForFailedTriggerExecution(services, triggerName, lyrisContactStatus));
        }

        /// <summary>
        /// The subject and text come as callbacks, so they are built with the special session's
        /// services after its language has been switched.
        /// </summary>
        private void CreateTask(RecordUid taskLinkUid, RecordUid targetGroupUid, Func<IServiceLocator, string> getSubject, Func<IServiceLocator, string> getText)
        {
            var application = _services.Get<ICrmBaseApplication>();
            // The session is disposed when the block ends, after New has saved the task.
            using (var specialUserSession = application.CreateSpecialUserSession("Special"))
            {
                var targetgroup = specialUserSession.Services.Get<IActivityTargetGroupService>().GetActivity(targetGroupUid, new[] { 24 });
                var repLanguage = GetRepLanguage(specialUserSession.Services, targetgroup.RepID, application.DefaultLanguage);
                // This is set before getSubject and getText run, so any language the localizer
                // takes from this session is the rep's.
                specialUserSession.Language = repLanguage;

                var taskObject = new BusinessObject(specialUserSession.Services.GetInfoAreaService("A1"), null);
                // Catalog values set below are read with the Value encoding.
                taskObject.CatalogValueEncoding = CatalogValueEncoding.Value;
                taskObject.Set(46, 3);
                taskObject.Set(2, 0);
                taskObject.Set(58, getSubject(specialUserSession.Services)); // Subject
                taskObject.Set(20, getText(specialUserSession.Services)); // Description
                taskObject.Set(4, targetgroup.RepID); // Rep
                taskObject.SetLinkRecordUid(115, taskLinkUid);
                taskObject.New();
            }
        }

        private static string GetTaskSubjectForFailedFieldUpdate(IServiceLocator services, IFieldSchema crmField)
        {
            var text = GetLocalizedText(services, "TXT_Lyris_Integration_115",
                "Automatic update of '{infoAreaId}' record due to Lyris contact update failed.");
            // Replace is literal. If the translated template lacks the placeholder, the text comes
            // back unchanged.
            return text.Replace("{infoAreaId}", crmField.InfoAreaId);
        }

        private static string GetTaskTextForFailedFieldUpdate(IServiceLocator services, IFieldSchema crmField, DemographicValueType demographicValueType)
        {
            // The field schema is looked up again so the text can show the field's label.
            var crmFieldSchema = services.Get<IDatabaseService>().Schema.Get(crmField.InfoAreaId, crmField.FieldId);
            var text = GetLocalizedText(services, "TXT_Lyris_Integration_116", "Failed to update field '{crmField}' of '{infoAreaId}' record with value '{demographicValue}' communicated by Lyris Sync middleware.");
            // The replacements run in order, so a label that itself contains '{infoAreaId}' is
            // also replaced by the next call.
            return text.Replace("{crmField}", crmFieldSchema.Label).Replace("{infoAreaId}", crmFieldSchema.InfoAreaId).Replace("{demographicValue}", demographicValueType.Value);
        }

        private static string GetTaskSubjectForUnexpectedErrorDuringFieldUpdate(IServiceLocator services)
        {
            return GetLocalizedText(services, "TXT_Lyris_Integration_117",
                "Unexpected error occurred during Lyris contact update.");
        }

        private static string GetTaskTextForUnexpectedErrorDuringFieldUpdate(IServiceLocator services)
        {
            return GetLocalizedText(services, "TXT_Lyris_Integration_118",
                "Unexpected error occurred during Lyris contact update event consumption. Please contact administrator.");
        }

        private static string GetLocalizedText(IServiceLocator services, string textId, string defaultText)
        {
            // The default text is passed with the text ID for Translate to use.
            return services.Get<ILocalizer>().Translate(textId, defaultText);
        }

        private static string GetTaskSubjectForFailedTriggerExecution(IServiceLocator services)
        {
            return GetLocalizedText(services, "TXT_Lyris_Integration_119",
                "Failed to execute trigger for Lyris contact update status event.");
        }

        private static string GetTaskTextForFailedTriggerExecution(IServiceLocator services, string triggerName, string lyrisContactStatus)
        {
            var text = GetLocalizedText(services, "TXT_Lyris_Integration_120",
                "Execution of trigger '{triggerName}' configured to be executed on Lyris contact status set to '{lyrisContactStatus}' failed. Please contact administrator.");
            // A null triggerName or lyrisContactStatus would make Replace throw, so both must be
            // set.
            return text.Replace("{triggerName}", triggerName).Replace("{lyrisContactStatus}", lyrisContactStatus);
        }

        private static LanguageUid GetRepLanguage(IServiceLocator services, int repId, LanguageUid defaultApplicationLanguage)
        {
            // Selects field 57 of the record in info area ID whose field 0 equals repId, reads it
            // as an int defaulting to 0, and casts it to LanguageCode.
            var repLanguageCode = (LanguageCode)services.GetInfoAreaService("ID").Find().Where(Filter.Equals(Filter.Field(0), Filter.Value(repId))).Select(57).
                ExecuteSingle()
                .GetInt32(57, 0);

            // Any code that is not a defined LanguageCode member, such as the default 0 when 0 is
            // not defined, falls back to the application's default language.
            return Enum.IsDefined(typeof(LanguageCode), repLanguageCode)
                ? new LanguageUid(repLanguageCode)
                : defaultApplicationLanguage;
        }
    }
}
