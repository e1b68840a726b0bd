/*
 * Runs a named CRM trigger on one record for a mobile client and writes the outcome as one JSON
 * object. TriggerServiceRequestContext reads the trigger name, record identifier and field values
 * from the request. ExecuteTrigger applies those values to a business object and runs an
 * execute-trigger command in update mode. TriggerServiceTransformedResult then turns the changed
 * fields and records of the TriggerResult into collections, which ProcessRequest writes together
 * with each changed record's data. An exception during the run is written as a fault under
 * "StatusInfo" inside the same object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization.Json;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Mobile.Services.Extensions;
using update.Mobile.Services.Lib;
using update.Mobile.Services.Synchronization;
using update.Web.Base.Contracts.Channels;
using update.Lib.Extensions;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

namespace update.Mobile.Services
{
    #region class TriggerService
    [Export(Name = "MobileService/ExecuteTrigger", Scope = "update/Application")]
    public sealed class TriggerService : IMobileService, IVersionedService
    {
        private const String TheVersion = "1.0";
        private const String TheVersionInfo = "";

        /// <summary>
        /// Is Asynchronous execution supported
        /// </summary>
        public bool SupportsAsynchronousExecution => false;

        /// <summary>
        /// Version
        /// </summary>
        public String Version => TheVersion;

        /// <summary>
        /// VersionInfo
        /// </summary>
        public String VersionInfo => TheVersionInfo;

        /// <summary>
        /// Process trigger request
        /// </summary>
        public void ProcessRequest(RequestContext context)
        {
            // A null context produces no output at all, not even an empty object.
            if (context == null)
            {
                return;
            }

            // This is built before the writer and outside the try block. A bad request value, such
            // as a non-numeric field id, therefore throws out of ProcessRequest instead of
            // becoming a StatusInfo fault.
            var info = new TriggerServiceRequestContext(context);

            MobileJsonWriter mobileJsonWriter = new MobileJsonWriter(context.Output);
            mobileJsonWriter.WriteElementStart(null);
            
            // Without a trigger name the response is just an empty object.
            if (!String.IsNullOrEmpty(info.TriggerName))
            {
                try
                {
                    var executeTriggerResult = ExecuteTrigger(context, info.TriggerName, info.RecordIdentifier, info.Fields);
                    if (executeTriggerResult != null)
                    {
                        // Resolving the changed records runs one select per record, so this step
                        // can also throw and end in the catch below.
                        var result = new TriggerServiceTransformedResult(context.Services, executeTriggerResult);

                        mobileJsonWriter.Write("Success", executeTriggerResult.Success);
                        mobileJsonWriter.WriteArrayOfComplexType("ChangedFields", result.ChangedFields);
                        mobileJsonWriter.WriteArrayOfComplexType("ChangedRecords", result.ChangedRecords);

                        // ChangedRecordsData holds the full record data in the same order as the
                        // ChangedRecords identifiers written just above.
                        if (result.ChangedRecords != null)
                        {
                            mobileJsonWriter.WriteArrayStart("ChangedRecordsData");

                            var writer = new RecordDataWriter(context.Services, context.Configuration, null, String.Empty);
                            foreach (var item in result.ChangedRecords)
                            {
                                writer.WriteBlock(mobileJsonWriter, null, item.AsLink(), 2);
                            }

                            mobileJsonWriter.WriteArrayEnd();
                        }

                        mobileJsonWriter.WriteArrayOfComplexType("Messages", result.Messages);
                    }
                    else
                    {
                        mobileJsonWriter.Write("Success", false);
                    }
                }
                catch (Exception ex)
                {
                    // Keys written before the exception, such as Success, stay in the object ahead
                    // of StatusInfo.
                    Fault fault = new Fault(ex);
                    mobileJsonWriter.Write(fault, "StatusInfo");
                }
            }
            mobileJsonWriter.WriteElementEnd();
        }


        private static TriggerResult ExecuteTrigger(RequestContext context, String triggerName, RecordUid recordIdentifier, Collection<FieldAndValue> fields)
        {
            var businessObject = PrepareBusinessObject(context, recordIdentifier);

            // If fields are specified we alter the record according to these fields
            List<Int32> fieldIds = null;
            // With no field values the command gets no FieldIds, and the record is passed on
            // without changes.
            if (fields != null && fields.Count > 0)
            {
                fieldIds = new List<Int32>();
                foreach (var item in fields)
                {
                    // Values are set on the business object before the command is created, so the
                    // trigger runs against the record including the client's changes. fieldIds
                    // keeps the ids of those fields in request order.
                    businessObject.Set(item.FieldId, item.Value);
                    fieldIds.Add(item.FieldId);
                }
            }
            
            // The command is created from the business object's own info area and runs in update
            // mode against that object.
            var command = businessObject.InfoArea.CreateCommand<IExecuteTriggerCommand>();
            command.AccessMode = AccessMode.Update;
            command.TriggerName = triggerName;
            if (fieldIds != null)
            {
                command.FieldIds = fieldIds.ToArray();
            }
            command.BusinessObject = businessObject;

            return command.Execute();
        }


        private static IBusinessObject PrepareBusinessObject(RequestContext context, RecordUid recordIdentifier)
        {
            var result = new BusinessObject(context.Services, recordIdentifier);
            // The Number encoding is set before ExecuteTrigger assigns the client's values, so
            // those assignments use it for catalog fields.
            result.CatalogValueEncoding = CatalogValueEncoding.Number;

            return (result);
        }
    }
    #endregion

    #region class TriggerServiceRequestContext
    public class TriggerServiceRequestContext
    {
        private const String TriggerNameParameter = "TriggerName";
        private const String RecordIdParameter = "RecordIdentifier";
        private const String FieldsParameter = "FieldValues";

        public String TriggerName { get; protected set; }
        public RecordUid RecordIdentifier { get; protected set; }
        public Collection<FieldAndValue> Fields { get; protected set; }

        public TriggerServiceRequestContext(RequestContext context)
        {
            if (context != null)
            {
                TriggerName = context[TriggerNameParameter];
                RecordIdentifier = RecordUid.Parse(context[RecordIdParameter]);

                var adp = context[FieldsParameter];
                // Fields stays null when FieldValues is absent, but becomes an empty collection
                // when FieldValues is present and yields no pairs; ExecuteTrigger handles both the
                // same way.
                if (adp != null)
                {
                    // Build Fields
                    Fields = new Collection<FieldAndValue>();
                    foreach (var field in JsonTools.KeyValueArrayToDictionary(adp) ?? new Dictionary<string, string>())
                    {
                        // Keys must be integer field ids; Int32.Parse with the invariant culture
                        // throws on anything else. A key "4" with value "x" becomes FieldId 4 with
                        // Value "x".
                        Fields.Add(new FieldAndValue { FieldId = Int32.Parse(field.Key, System.Globalization.CultureInfo.InvariantCulture), Value = field.Value });
                    }
                }
            }
        }
    }
    #endregion

    #region class TriggerServiceTransformedResult
    public class TriggerServiceTransformedResult
    {
        public Collection<FieldAndValue> ChangedFields { get; set; }
        public Collection<String> Messages { get; set; }
        public IServiceLocator ServiceLocator { get; set; }
        public Collection<RecordUid> ChangedRecords { get; set; }

        public TriggerServiceTransformedResult(IServiceLocator serviceLocator, TriggerResult triggerResult)
        {
            ServiceLocator = serviceLocator;

            // The collections are created lazily, so ChangedFields and ChangedRecords stay null
            // when the trigger reports nothing, and the writer then receives null.
            if (triggerResult != null)
            {
                if (triggerResult.ChangedTriggerRecords != null)
                {
                    // Changed records arrive as an info area index and an Int64 id;
                    // AddChangedRecord turns them into RecordUids through the database schema.
                    triggerResult.ChangedTriggerRecords.ForEach(x => AddChangedRecord(x.InfoAreaIndex, RecordId.FromInt64(x.RecordId)));
                }

                if (triggerResult.ChangedFields != null)
                {
                    triggerResult.ChangedFields.ForEach(x => AddChangedField(x.FieldId, x.Value));
                }
            }
        }


        public void AddChangedField(int fieldId, string fieldValue)
        {
            if (ChangedFields == null)
            {
                ChangedFields = new Collection<FieldAndValue>();
            }

            var container = new FieldAndValue {
                FieldId = fieldId,
                Value = fieldValue
            };
            ChangedFields.Add(container);
        }


        public void AddChangedRecord(int infoAreaIndex, RecordId recordId)
        {
            if (ChangedRecords == null)
            {
                ChangedRecords = new Collection<RecordUid>();
            }

            var infoAreaId = ServiceLocator.Get<update.Crm.Contracts.Services.IDatabaseService>().Schema.ToInfoAreaId(infoAreaIndex);
            var uid = RecordUid.From(infoAreaId, recordId);

            // Each changed record is loaded to find the info area it actually belongs to, and a
            // record that cannot be loaded is dropped from the result.
            var businessObject = ServiceLocator.From(uid).Select().Execute();
            if (businessObject == null)
            {
                return;
            }

            // If the loaded record reports a different info area than the schema mapping, both
            // identifiers are added with the loaded one first. An index that maps to X but loads
            // as Y gives [Y:id, X:id]; otherwise only X:id is added.
            if (businessObject.InfoArea.InfoAreaId != infoAreaId)
            {
                ChangedRecords.Add(RecordUid.From(businessObject.InfoArea.InfoAreaId, recordId));
            }
            ChangedRecords.Add(RecordUid.From(infoAreaId, recordId));
        }
    }
    #endregion
}
