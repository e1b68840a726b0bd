/*
 * Runs a named CRM workflow for a mobile client and writes the result as one JSON object.
 * WorkflowServiceRequestContext decodes the workflow name, a JSON array of parameters, one record
 * identifier and the execution flags from the request. ExecuteWorkflow passes these to the
 * workflow service of the current session. ProcessRequest then writes success, changed records
 * with their data, returned parameters and messages, or a fault under "StatusInfo" when execution
 * throws. WorkflowServiceTransformedResult builds a changed-record list that adds a record's
 * loaded info area next to its physical one.
 */
using System;
using System.Collections.Generic;
using update.Crm;
using update.Crm.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Mobile.Services.Extensions;
using update.Mobile.Services.Lib;
using update.Mobile.Services.Synchronization;
using update.Crm.Core.Contracts;
using update.Lib;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using update.Web.Base.Contracts.Channels;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Data;
using update.Lib.ComponentModel;
using ExecuteWorkflowRequest = update.Crm.Contracts.Services.ExecuteWorkflowRequest;

namespace update.Mobile.Services
{
    #region class WorkflowService
    [Export(Name = "MobileService/ExecuteWorkflow", Scope = "update/Application")]
    public sealed class WorkflowService : IMobileService, IVersionedService
    {
        private const String TheVersion = "1.0";
        private const String TheVersionInfo = "";

        /// <summary>
        /// Set from Session.Current at the start of each request. ExecuteWorkflow and the record
        /// writer read it, so ProcessRequest must assign it before either runs. A single service
        /// instance shares this field across calls.
        /// </summary>
        private IServiceLocator _serviceLocator;

        // Parameters
        // WorkflowName
        // RecordIdentifier
        // Parameter

        /// <summary>
        /// Not async.
        /// </summary> 
        public bool SupportsAsynchronousExecution
        {
            get { return (false); }
        }

        /// <summary>
        /// Version
        /// </summary>
        public String Version
        {
            get { return (TheVersion); }
        }

        /// <summary>
        /// VersionInfo
        /// </summary>
        public String VersionInfo
        {
            get { return (TheVersionInfo); }
        }

        public IServiceLocator ServiceLocator {
            get { return _serviceLocator; }
        }

        /// <summary>
        /// Process request
        /// </summary>
        public void ProcessRequest(RequestContext context)
        {
            // A null context produces no output at all.
            if (context == null)
            {
                return;
            }

            _serviceLocator = Session.Current;

            // Decoding swallows malformed parameters and unknown flags, so a faulty request still
            // reaches execution with those parts missing or empty.
            var info = new WorkflowServiceRequestContext(context);

            MobileJsonWriter mobileJsonWriter = new MobileJsonWriter(context.Output);
            mobileJsonWriter.WriteElementStart(null);

            // Without a workflow name the response is an empty object.
            if (!String.IsNullOrEmpty(info.WorkflowName))
            {
                try
                {
                    var executeWorkflowResult = ExecuteWorkflow(info);
                    if (executeWorkflowResult != null)
                    {
                        // Success is true for any non-null response; no further status from the
                        // response is checked here.
                        mobileJsonWriter.Write("Success", true);

                        if (executeWorkflowResult.ChangedRecords != null)
                        {
                            // Each changed record is written twice: here as its info area id and
                            // Int64 record id, and below as full record data in the same order.
                            mobileJsonWriter.WriteArrayStart("ChangedRecords");

                            foreach (var item in executeWorkflowResult.ChangedRecords)
                            {
                                mobileJsonWriter.WriteElementStart(null);
                                mobileJsonWriter.WriteValue("InfoAreaId", item.Uid.InfoAreaId);
                                mobileJsonWriter.WriteValue("RecordId", item.Uid.RecordId.ToInt64());
                                mobileJsonWriter.WriteElementEnd();
                            }

                            mobileJsonWriter.WriteArrayEnd();


                            mobileJsonWriter.WriteArrayStart("ChangedRecordsData");

                            var writer = new RecordDataWriter(_serviceLocator, context.Configuration, null, String.Empty);
                            foreach (var item in executeWorkflowResult.ChangedRecords)
                            {
                                writer.WriteBlock(mobileJsonWriter, null, item.Uid.AsLink(), 2);
                            }

                            mobileJsonWriter.WriteArrayEnd();
                        }

                        if (executeWorkflowResult.Parameters != null)
                        {
                            mobileJsonWriter.WriteArrayStart("Parameters");

                            foreach (var item in executeWorkflowResult.Parameters)
                            {
                                mobileJsonWriter.WriteElementStart(null);
                                mobileJsonWriter.WriteValue("Id", item.Id);
                                mobileJsonWriter.WriteValue("Name", item.Name);
                                // A parameter without values is written with an explicit "Values":
                                // null rather than as an empty array.
                                if (item.Values != null)
                                {
                                    mobileJsonWriter.WriteArrayStart("Values");
                                    foreach (var value in item.Values)
                                    {
                                        mobileJsonWriter.Write(value);
                                    }
                                    mobileJsonWriter.WriteArrayEnd();
                                }
                                else
                                {
                                    mobileJsonWriter.WriteNull("Values");
                                }
                                mobileJsonWriter.WriteElementEnd();
                            }

                            mobileJsonWriter.WriteArrayEnd();
                        }

                        if (executeWorkflowResult.Messages != null)
                        {
                            mobileJsonWriter.WriteArrayStart("Messages");

                            foreach (var item in executeWorkflowResult.Messages)
                            {
                                // Messages are reduced to their text; no other message property is
                                // written.
                                mobileJsonWriter.Write(item.Text);
                            }

                            mobileJsonWriter.WriteArrayEnd();
                        }
                    }
                    else
                    {
                        mobileJsonWriter.Write("Success", false);
                    }
                }
                catch (Exception ex)
                {
                    // Keys written before the exception, such as Success or ChangedRecords, stay
                    // in the object ahead of StatusInfo.
                    Fault fault = new Fault(ex);
                    mobileJsonWriter.Write(fault, "StatusInfo");
                }
            }
            mobileJsonWriter.WriteElementEnd();
        }


        private ExecuteWorkflowResponse ExecuteWorkflow(WorkflowServiceRequestContext context)
        {
            var workflowsService = ServiceLocator.Get<IWorkflowsService>();
            // Parameters and Records are null when the request omitted them or they failed to
            // decode, and ToArrayOrNull converts them for the request. The flags go over as an
            // int, which is zero when no flag parsed.
            var request = new ExecuteWorkflowRequest {
                Name = context.WorkflowName,
                Parameters = context.Parameters.ToArrayOrNull(),
                Uids = context.Records.ToArrayOrNull(),
                Flags = (int)context.ExecutionFlags
            };

            return workflowsService.Execute(request, null);
        }
    }
    #endregion
    #region class WorkflowServiceRequestContext
    class WorkflowServiceRequestContext
    {
        const String WorkflowNameParameter = "WorkflowName";
        const String ParametersParameter = "Parameter";
        const String RecordsParameter = "RecordIdentifier";
        const String ExecuteFlagParameter = "ExecutionFlags";

        public String WorkflowName { get; protected set; }
        public List<ExecuteParameter> Parameters { get; protected set; }
        public List<RecordUid> Records { get; protected set; }
        public ExecuteFlag ExecutionFlags { get; protected set; }


        public WorkflowServiceRequestContext(RequestContext context)
        {
            // There is no null check here, so callers must pass a non-null context, as
            // ProcessRequest does after its own check.
            WorkflowName = context[WorkflowNameParameter];

            // Parameters
            String rawParameters = context[ParametersParameter];
            if (!String.IsNullOrEmpty(rawParameters))
            {
                // Each decode step sets its property only on success, so a missing or bad value
                // leaves the property null, or zero in the case of flags.
                DecodeExecuteParameterRawValue(rawParameters);
            }

            // Decode records
            String rawValueRecords = context[RecordsParameter];
            if (!String.IsNullOrEmpty(rawValueRecords))
            {
                DecodeRecordsRawValue(rawValueRecords);
            }

            // ExecuteFlag — ExecutionFlags
            String rawValueExecuteFlag = context[ExecuteFlagParameter];
            if (!String.IsNullOrEmpty(rawValueExecuteFlag))
            {
                DecodeExecuteFlagRawValue(rawValueExecuteFlag);
            }
        }


        private void DecodeExecuteFlagRawValue(String rawValue)
        {
            // Spaces are removed and the value is split on '|', so "A | B" becomes "A" and "B",
            // and their values are ORed into ExecutionFlags.
            rawValue = rawValue.Replace(" ", String.Empty);
            var rawFlags = rawValue.Split('|');
            if (rawFlags != null && rawFlags.Length > 0)
            {
                foreach (var item in rawFlags)
                {
                    try
                    {
                        // Enum.Parse is case-sensitive and also accepts a numeric string, so "4"
                        // sets the bits of 4. An unknown or empty name, as produced by "A||B",
                        // throws and is skipped without affecting the other names.
                        var flag = (ExecuteFlag)Enum.Parse(typeof(ExecuteFlag), item);
                        ExecutionFlags |= flag;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void DecodeExecuteParameterRawValue(String rawValue)
        {
            MemoryStream memoryStream;

            try
            {
                // The string is turned into UTF-16 bytes because the serializer reads JSON from a
                // stream; the text must be a JSON array of ExecuteParameter.
                using (memoryStream = new MemoryStream(Encoding.Unicode.GetBytes(rawValue)))
                {
                    var array = (new DataContractJsonSerializer(typeof(ExecuteParameter[]))).ReadObject(memoryStream) as ExecuteParameter[];
                    if (array != null)
                    {
                        Parameters = new List<ExecuteParameter>(array);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void DecodeRecordsRawValue(String rawValue)
        {
            // Only one record identifier is read, so Records holds at most one entry. An
            // identifier whose RecordId equals RecordId.Invalid is ignored, and Records then stays
            // null.
            var rawRecordUid = RecordUid.Parse(rawValue);
            if (rawRecordUid.RecordId != RecordId.Invalid)
            {
                AddRecordReference(rawRecordUid);
            }
        }

        private void AddRecordReference(RecordUid recordUid)
        {
            // Created lazily, so Records is null rather than empty when no valid record was sent.
            if (Records == null)
            {
                Records = new List<RecordUid>();
            }

            Records.Add(recordUid);
        }
    }
    #endregion

    #region class WorkflowServiceTransformedResult
    /// <summary>
    /// Converts an ExecuteWorkflowResponse into plain lists: messages become their texts, and each
    /// changed record is resolved through AddChangedRecord.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    class WorkflowServiceTransformedResult
    {
        public IList<RecordUid> ChangedRecords { get; set; }
        public IList<String> Messages { get; set; }
        public IList<ExecuteParameter> Parameters { get; set; }
        public IServiceLocator ServiceLocator { get; set; }

        public WorkflowServiceTransformedResult(IServiceLocator serviceLocator, ExecuteWorkflowResponse executeWorkflowResult)
        {
            ServiceLocator = serviceLocator;

            if (executeWorkflowResult != null)
            {
                Parameters = executeWorkflowResult.Parameters;

                if (executeWorkflowResult.ChangedRecords != null)
                {
                    foreach (var changedRecord in executeWorkflowResult.ChangedRecords)
                    {
                        AddChangedRecord(changedRecord.Uid.InfoAreaId, changedRecord.Uid.RecordId);
                    }
                }
                if (executeWorkflowResult.Messages != null)
                {
                    // Messages is created only when the response carries messages, so it stays
                    // null otherwise.
                    Messages = new List<String>();
                    foreach (var item in executeWorkflowResult.Messages)
                    {
                        Messages.Add(item.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike TriggerServiceTransformedResult.AddChangedRecord, this always adds the physical
        /// identifier, even when the record cannot be loaded.
        /// </summary>
        public void AddChangedRecord(String physicalInfoAreaId, RecordId recordId)
        {
            if (ChangedRecords == null)
            {
                ChangedRecords = new List<RecordUid>();
            }

            // Get info area and record id
            var uid = RecordUid.From(physicalInfoAreaId, recordId);

            var executorClient = ServiceLocator.From(uid);
            // One select per changed record loads it to find the info area it reports.
            var businessObject = executorClient.Select().Execute();

            // Add info area
            if (businessObject != null && businessObject.InfoArea.InfoAreaId != physicalInfoAreaId) {
                ChangedRecords.Add(RecordUid.From(businessObject.InfoArea.InfoAreaId, recordId));
            }

            // Add changed data - Add physical info area
            ChangedRecords.Add(RecordUid.From(physicalInfoAreaId, recordId));
        }
    }
    #endregion
}
