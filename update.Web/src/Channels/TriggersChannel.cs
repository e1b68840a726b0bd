using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Channels;
using update.Web.Extensions;
using Message = update.Crm.Core.Contracts.Message;


namespace update.Web.Channels {
    [ChannelAttribute()]
    public class TriggersChannel : Channel {

        /// <summary>
        /// Execution mode of triggers
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public enum TriggerExecutionMode {
            /// <summary>
            /// Executes only triggers and none of calculations
            /// </summary>
            Default = 0,
            /// <summary>
            /// Executes only calculations and none of triggers
            /// </summary>
            Calculations = 1,
            /// <summary>
            /// Executes all calculations and triggers
            /// </summary>
            All = 2,
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class ExecuteTriggerOptions {

            public ExecuteTriggerOptions() {
                Severity = Severity.Error;
                AccessMode = AccessMode.Write;
                Target = "MessageBox";
            }

            public FieldAndValue[] Fields { get; set; }

            public LinkRecordUid[] Links { get; set; }

            public AccessMode AccessMode { get; set; }

            public string[] FieldsToCheck { get; set; }

            public string TriggerName { get; set; }

            public Severity Severity { get; set; }

            public string Target { get; set; }

            public TriggerExecutionMode ExecutionMode { get; set; }

            public string OldValue { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class FieldAndValue {

            public string Field { get; set; }

            public string Value { get; set; }

            public override string ToString() {
                return string.Format("Field: {0}, Value: {1}", this.Field, this.Value);
            }
        }

        [ChannelMethodAttribute()]
        public void Get(IChannelWriter writer, string infoAreaId, GetTriggerFieldsOptions options) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }
            if (infoAreaId == null) {
                throw new ArgumentNullException("infoAreaId");
            }
            IDatabaseSchema schema = CrmBaseSession.DatabaseSchema;
            TriggerFields triggerFields = schema[infoAreaId].GetTriggerFields(options);
            triggerFields.Feed(writer);
        }

        [ChannelMethodAttribute()]
        public void ExecuteBatch(IChannelWriter writer, RecordUid[] uids, ExecuteTriggerOptions options) {
            if (uids.Length == 0)
            {
                return;
            }
            writer.WriteArrayStart("triggerResults");
            foreach (RecordUid uid in uids) {
                writer.WriteElementStart("TriggerResult");
                uid.Feed(writer);
                Execute(writer, uid, options);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethodAttribute()]
        public void Execute(IChannelWriter writer, RecordUid uid, ExecuteTriggerOptions options) {
            if (!uid.IsNew && !uid.IsValid) {
                throw new ArgumentException("Failed to execute trigger! The uid must be valid or at least containing an info area id.", "uid");
            }
            var allChangedFields = new List<WriteCursorField>();
            if (options.ExecutionMode == TriggerExecutionMode.Calculations || options.ExecutionMode == TriggerExecutionMode.All)
            {
                ExecuteCalculationsResult result = this.ExecuteCalculations(uid, options);
                if (result != null && result.ChangedFields != null)
                {
                    allChangedFields.AddRange(result.ChangedFields);
                }
            }

            if (options.ExecutionMode == TriggerExecutionMode.Default || options.ExecutionMode == TriggerExecutionMode.All)
            {
                TriggerResult result = this.ExecuteTriggers(uid, options);
                if (result.ChangedFields != null)
                {
                    allChangedFields.AddRange(result.ChangedFields);
                }
                this.FeedChangedRecords(writer, result);
                this.FeedMessages(writer, result);
            }
            FeedChangedFields(writer, allChangedFields);
        }

        private TriggerResult ExecuteTriggers(RecordUid uid, ExecuteTriggerOptions options) {
            return (String.IsNullOrEmpty(options.TriggerName) == false) ?
                this.ExecuteTrigger(uid, options) :
                this.CheckPlausibility(uid, options);
        }

        private PlausibilityCheckResult CheckPlausibility(RecordUid uid, ExecuteTriggerOptions options) {
            IBusinessObject businessObject = PrepareBusinessObject(uid, options);
            IBusinessObjectLink[] links = PrepareBusinessObjectLinks(options);
            IEnumerable<int> fieldIds = businessObject.InfoArea.ToFieldIds(options.FieldsToCheck);
            return businessObject.CheckPlausibility(links, options.OldValue, fieldIds.ToArray<int>());
        }

        private TriggerResult ExecuteTrigger(RecordUid uid, ExecuteTriggerOptions options) {
            IBusinessObject businessObject = PrepareBusinessObject(uid, options);
            IBusinessObjectLink[] links = PrepareBusinessObjectLinks(options);
            IEnumerable<int> fieldIds = businessObject.InfoArea.ToFieldIds(options.FieldsToCheck);
            IExecuteTriggerCommand command = businessObject.InfoArea.CreateCommand<IExecuteTriggerCommand>();
            command.BusinessObject = businessObject;
            command.AccessMode = options.AccessMode;
            command.TriggerName = options.TriggerName;
            command.Links = links;
            command.FieldIds = fieldIds.ToArray<int>();
            return command.Execute();
        }

        private ExecuteCalculationsResult ExecuteCalculations(RecordUid uid, ExecuteTriggerOptions options)
        {
            IBusinessObject businessObject = PrepareBusinessObject(uid, options);
            IBusinessObjectLink[] links = PrepareBusinessObjectLinks(options);
            IEnumerable<int> fieldIds = businessObject.InfoArea.ToFieldIds(options.FieldsToCheck);
            return businessObject.ExecuteCalculations(links, fieldIds.ToArray<int>());
        }

        private IBusinessObject PrepareBusinessObject(RecordUid uid, ExecuteTriggerOptions options) {
            IInfoAreaService infoAreaService = this.Services.GetInfoAreaService(uid.InfoAreaId);
            var businessObject = new BusinessObject(infoAreaService, null) { Uid = uid, CatalogValueEncoding = CatalogValueEncoding.Default };
            if (options.Fields != null) {
                foreach (FieldAndValue field in options.Fields) {
                    int schemaFieldId = businessObject.InfoArea.ToFieldId(field.Field);
                    businessObject.Set(schemaFieldId, field.Value);
                }
            }
            return businessObject;
        }

        private void FeedMessages(IChannelWriter writer, TriggerResult result)
        {
            Message[] messages = result.Messages;
            if (messages != null)
            {
                var uniqueMessages =
                    messages.GroupBy(x => x.Text).Select(x => x.First()).ToList();

                IDatabaseSchema schema = CrmBaseSession.DatabaseSchema;
                writer.WriteArrayStart("messages");
                foreach (Message message in uniqueMessages)
                {
                    writer.WriteElementStart("Message");
                    writer.WriteIfNotNull("text", message.Text);
                    if (message.MessageType != MessageType.None)
                    {
                        writer.Write("messageType", message.MessageType.ToString());
                    }
                    if (message.InfoAreaIndex >= 0)
                    {
                        writer.Write("infoAreaId", schema.ToInfoAreaId(message.InfoAreaIndex));
                    }
                    writer.WriteIfNotNegative("fieldId", message.FieldId);
                    writer.WriteIfNotNull("source", message.Source);
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }
        }

        private void FeedChangedRecords(IChannelWriter writer, TriggerResult result)
        {
            ChangedTriggerRecord[] changedRecords = result.ChangedTriggerRecords;
            if (changedRecords == null || changedRecords.Length == 0)
            {
                return;
            }
            IDatabaseSchema schema = CrmBaseSession.DatabaseSchema;
            writer.WriteArrayStart("changedRecords");
            foreach (ChangedTriggerRecord record in changedRecords)
            {
                writer.WriteElementStart("ChangedRecord");
                writer.Write("accessMode", (int)record.AccessMode);
                RecordUid.From(schema.ToInfoAreaId(record.InfoAreaIndex), RecordId.FromInt64(record.RecordId)).Feed(writer);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }

        private static void FeedChangedFields(IChannelWriter writer, IEnumerable<WriteCursorField> changedFields)
        {
            // remove duplicates
            var uniqueFields = new SortedList<int, WriteCursorField>();
            foreach (WriteCursorField field in changedFields)
            {
                uniqueFields[field.FieldId] = field;
            }

            if (uniqueFields.Count > 0) {
                writer.WriteArrayStart("changedFields");
                foreach (WriteCursorField field in uniqueFields.Values) {
                    writer.WriteElementStart("ChangedField");
                    writer.Write("fieldId", field.FieldId);
                    writer.Write("value", field.Value);
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }
        }

        private static IBusinessObjectLink[] PrepareBusinessObjectLinks(ExecuteTriggerOptions options) {
            IBusinessObjectLink[] links = null;
            if (options.Links != null) {
                links = options.Links.Select(link => link.AsLink()).ToArray<IBusinessObjectLink>();
            }
            return links;
        }


    }
}
