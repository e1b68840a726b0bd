using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema;
using ILocalizer = update.Lib.Contracts.ILocalizer;
using Message = update.Crm.BusinessObjects.Message;
using update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Services;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Services
{
    /// <summary>
    /// Represents default implementation of <see cref="ILyrisMessageEventsHandler"/>
    /// </summary>
    [Export(typeof(ILyrisMessageEventsHandler), Scope = "update/Application/CrmBase")]
    public class LyrisMessageEventsHandler : ILyrisMessageEventsHandler
    {
        /// <summary>
        /// Text id for message text.
        /// </summary>
        private const string MessageTextTextId = "TXT_Lyris_Integration_101";

        /// <summary>
        /// Text id for message title.
        /// </summary>
        private const string MessageTitleTextId = "TXT_Lyris_Integration_102";

        /// <summary>
        /// Default text for message text in case localized text could not be retrieved.
        /// </summary>
        private const string MessageTextDefaultText = "Lyris message with id: {messageId} was deleted.";

        /// <summary>
        /// Default text for message title in case localized text could not be retrieved.
        /// </summary>
        private const string MessageTitleDefaultText = "Lyris message deleted.";

        /// <summary>
        /// Info area id of activity executions.
        /// </summary>
        private const string ActivityExecutionsInfoAreaId = "AD";

        /// <summary>
        /// Field id of Lyris message id on activity executions.
        /// </summary>
        private const int LyrisMessageIdFieldId = 110;

        /// <summary>
        /// Field id of rep group id.
        /// </summary>
        private const int RepGroupIdFieldId = 24;

        /// <summary>
        /// Field id of message context link.
        /// </summary>
        private const int MessageContextFieldId = 21;

        /// <summary>
        /// Message type of information messages.
        /// </summary>
        private const int InformationMessageType = 2;

        /// <summary>
        /// Handles message deleted event.
        /// </summary>
        /// <param name="services">Service locator.</param>
        /// <param name="messageDeleted">Event to handle.</param>
        public void Handle(IServiceLocator services, MessageDeletedMessage messageDeleted)
        {
            // Each Lyris message id gets its trigger run before its information messages are
            // created; ids with no matching records map to null and are skipped by both steps.
            var activityExecutions = GetActivityExecutions(services, messageDeleted.MessageDeletedDetail);
            
            foreach (var keyValuePair in activityExecutions)
            {
                ExecuteTrigger(services, keyValuePair.Value);
                CreateMessages(services, keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Gets instances of activity executions using received details of message deleted event.
        /// </summary>
        /// <param name="services">Service locator.</param>
        /// <param name="details">Details of message deleted event</param>
        /// <returns>Dictionary where key is id of Lyris message id and value is collection of activity executions.</returns>
        [NotNull]
        private static Dictionary<string, IEnumerable<IBusinessObject>> GetActivityExecutions(IServiceLocator services, IEnumerable<MessageDeletedDetailType> details)
        {
            // Builds one find command and reuses it for every detail, adding a new Where filter on
            // each pass.
            var infoAreaService = services.GetInfoAreaService(ActivityExecutionsInfoAreaId);

            var result = new Dictionary<string, IEnumerable<IBusinessObject>>();

            var command = infoAreaService.CreateCommand<IFindCommand>();

            foreach (var detail in details)
            {
                var findResult = command
                    .Where(Filter.Equals(
                        Filter.Field(LyrisMessageIdFieldId),
                        Filter.Value(detail.MessageID)))
                    .Execute();

                if (findResult?.ResultSet?.BusinessObjects == null || findResult.ResultSet.BusinessObjects.Count == 0)
                {
                    // Null marks an id that matched no records; ExecuteTrigger and CreateMessages
                    // treat it as "nothing to do".
                    result.Add(detail.MessageID, null);
                }
                else
                {
                    result.Add(detail.MessageID,
                        findResult.ResultSet.BusinessObjects.Values);
                }
            }

            return result;
        }

        /// <summary>
        /// Executes trigger configured for those activity executions to be executed when activity execution is deleted.
        /// </summary>
        /// <param name="services">Service locator.</param>
        /// <param name="activityExecutions">Activity executions.</param>
        private static void ExecuteTrigger(IServiceLocator services, IEnumerable<IBusinessObject> activityExecutions)
        {
            if (activityExecutions == null)
            {
                return;
            }

            var logger = services.Get<ILyrisLogger>();

            var configurationProvider = services
                .Get<ILyrisEventsConsumerConfigurationProvider>();

            var triggerName = configurationProvider.TriggerOnLyrisMessageDeleted;
            // With no trigger configured, a warning is logged for each message id and messages are
            // still created afterwards.
            if (string.IsNullOrEmpty(triggerName))
            {
                logger.Warning(
                    "Trigger 'Lyris.TriggerOnLyrisMessageDeleted' is not configured.");
                return;
            }

            var infoAreaService = services.GetInfoAreaService(ActivityExecutionsInfoAreaId);

            var command = infoAreaService.CreateCommand<IExecuteTriggerCommand>();
            command.TriggerName = triggerName;
            // Delete access mode runs the trigger as if the activity execution were being deleted.
            command.AccessMode = AccessMode.Delete;

            foreach (var activity in activityExecutions)
            {
                // One command is reused, so only BusinessObject changes between executions; a
                // failed trigger is logged and the loop moves on.
                command.BusinessObject = activity;

                var result = command.Execute();
                if (!result.Success)
                {
                    logger.Warning($"Failed to execute trigger {triggerName} configured to be executed on activity execution {activity.Uid}. Please review log file to identify potential reasons");
                }
                else
                {
                    logger.Debug($"Trigger {triggerName} was executed for activity execution {activity.Uid}");
                }
            }
        }

        /// <summary>
        /// Creates new messages reporting deactivation of activity execution.
        /// </summary>
        /// <param name="services">Service locator.</param>
        /// <param name="messageId">Id of message send via Lyris.</param>
        /// <param name="activityExecutions">Executions of activities related to message send via Lyris.</param>
        private static void CreateMessages(IServiceLocator services, string messageId, IEnumerable<IBusinessObject> activityExecutions)
        {
            if (activityExecutions == null)
            {
                return;
            }

            var localizer = services.Get<ILocalizer>();

            var message = localizer.Translate(MessageTextTextId, MessageTextDefaultText);
            var title = localizer.Translate(MessageTitleTextId, MessageTitleDefaultText);

            // Works on the localized text too; a translation without the "{messageId}" placeholder
            // just leaves the id out.
            var text = message.Replace("{messageId}", messageId);

            // Read once so every message created for this Lyris id carries the same creation date
            // and time.
            var now = DateTime.Now;

            var activityExecutionInfoService = services.Get<IActivityExecutionInfoService>();
            foreach (var activityExecution in activityExecutions)
            {
                var activity = activityExecutionInfoService.GetActivity(activityExecution);
                // Loads the rep group field only if it has not been read yet; GetInt32 then falls
                // back to 0 when it has no value.
                activity.ReadNotSet(new[] { RepGroupIdFieldId });

                var messageBusinessObject = new Message(services)
                {
                    CatalogValueEncoding = CatalogValueEncoding.NameValueSingular,
                    RepGrpID = activity.GetInt32(RepGroupIdFieldId, 0),
                    CreationDate = now,
                    CreationTime = now.TimeOfDay,
                    MessageType = InformationMessageType.ToString(CultureInfo.InvariantCulture),
                    Message_ = title,
                    Text = text
                };

                // Links each information message to the activity, not to the activity execution
                // record.
                messageBusinessObject.SetLinkRecordUid(MessageContextFieldId,
                    activity.Uid);

                // Each message is saved one at a time; a failure here stops the messages left for
                // this and later Lyris ids.
                messageBusinessObject.New();
            }
        }
    }
}
