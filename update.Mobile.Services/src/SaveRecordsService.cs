/*
 * Saves a batch of records sent by an offline mobile client and writes each record's stored
 * identity and current data into one JSON response. ProcessRequest reads each numbered record
 * entry and hands it to ProcessRecord. It stops at the first entry that returns a non-zero status.
 * A dictionary shared across the batch lets later entries refer to records that earlier entries
 * created under client-side ids. When configured, a request-control object remembers the ids
 * created by each successful request number, so a resubmitted request reuses those ids instead of
 * saving again. A batch of more than one record runs in a transaction, and the transaction is told
 * whether every record succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using update.Configuration.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Mobile.Services.Extensions;
using update.Mobile.Services.Lib;
using update.Mobile.Services.Synchronization;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using Filter = update.Crm.Filters.Filter;

namespace update.Mobile.Services
{
    /// <summary>
    /// Registered as the "MobileService/SaveRecords" service. It keeps no instance state:
    /// everything for one request lives in the locals of ProcessRequest and in the parameters
    /// passed to ProcessRecord.
    /// </summary>
    [Export(Name = "MobileService/SaveRecords", Scope = "update/Application")]
    public sealed class SaveRecordsService : IMobileService, IVersionedService
    {
        // ProcessRequest ////////////////////////////////////////////////////////////

        public void ProcessRequest(RequestContext context)
        {
            // The record count drives the loop below. int.Parse throws when the parameter is
            // missing or not a number, and that happens before any response is written.
            var recordCount = int.Parse(context["RecordCount"]);
            // One serializer that reads a JSON array is reused for every record. Each record entry
            // is a JSON array holding the mode, the client record id, the field data, the links
            // and optional record options, in that order.
            var jsonSerializer = new DataContractJsonSerializer(typeof(Array));
            var writer = new MobileJsonWriter(context.Output);
            var crm = context.Services.Get<ICrmBaseSession>();
            var endUser = context.Services.Get<IConfigurationSession>();

            string version = context["Version"];
            bool isDuplicateRequest = false;
            RequestControl requestControl = null;
            string requestControlKey = context["RequestControlKey"];

            string requestNumberStr = context["RequestNumber"];
            // The client's request number defaults to 0 when absent. It is the key the
            // request-control object uses to check for, and store, the ids created by an earlier
            // submission.
            int requestNumber = string.IsNullOrEmpty(requestNumberStr) ? 0 : int.Parse(requestNumberStr);

            var user = crm?.User?.UserName;

            // Loading the request-control key can fail in any way. A thrown exception and an
            // invalid instance both leave requestControl null, and the request is then handled
            // exactly like a first submission.
            if (!string.IsNullOrEmpty(requestControlKey))
            {
                // A request-control key was specified.
                // Try to load the instance
                try
                {
                    requestControl = new RequestControl(requestControlKey, crm, endUser);
                    // CheckDuplicateRequestNumber reports whether this request number was already
                    // saved successfully. When it was, the ids stored for it are handed to the
                    // records below instead of saving them again.
                    isDuplicateRequest = requestControl.CheckDuplicateRequestNumber(requestNumber);

                    if (requestControl.IsValid)
                    {
                        Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RequestControl={0} loaded, RequestNumber={1} {2}.",
                            requestControlKey, requestNumber, isDuplicateRequest ? "-> ALREADY SUBMITTED": string.Empty));
                    }
                    else
                    {
                        requestControl = null;
                        Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RequestControl={0} invalid/ignored.", requestControlKey));
                    }
                }
                catch (Exception)
                {
                    requestControl = null;
                }
            }

            // Without a usable request-control object, the request number is reset to 0. If the
            // configuration asks for request control, a new object is created so the client
            // receives its key in the response and can send it with a retry. Creation may yield
            // null, and the batch then runs without request control.
            if (requestControl == null)
            {
                //this is the first iteration of this request

                requestNumber = 0;

                if (RequestControl.NeedsRequestControl(endUser.Configuration))
                {
                    // Create and save a new request-control file.
                    requestControl = RequestControl.CreateRequestControl(crm, endUser);
                    if (requestControl != null)
                    {
                        Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RequestControl={0} created", requestControl.RequestControlKey));
                    }
                    else
                    {
                        Log.Current.Debug(MobileServices.MobileServicesLog, "RequestControl could not be created");
                    }
                }
            }

            // Clients from version "1.4" on send zero-padded keys (Record0000, Record0001, ...);
            // older clients send Record0, Record1, .... Versions are compared numerically when they
            // parse, so "1.10" counts as later than "1.4".
            var record0032 = !string.IsNullOrEmpty(version) && AuthenticationService.CompareVersions(version, "1.4") >= 0;

            // Shared by every ProcessRecord call of this request. It maps a client record id such
            // as "FI.new1" to its server id, e.g. "FI.123", once known, or to the marker "RNF"
            // when a lookup for it found nothing. Later entries use it to resolve their own ids
            // and their links.
            var newRecordIdMapping = new Dictionary<string, string>();
            // Gets one entry per non-Sync record, in batch order. This is the list handed to
            // SaveSuccessfulRequest for this request number.
            var createdRecordIds = new List<string>();

            // Opens the response object. The request-control key is written first so the client
            // can send it back with a retry; each record then adds its own entry under its record
            // key.
            writer.WriteElementStart(null);

            if (requestControl != null)
            {
                writer.Write("RequestControlKey", requestControl.RequestControlKey);
            }

            // For a repeated request, holds the ids stored by the earlier successful run, in the
            // order of its non-Sync records. An empty stored list leaves this null, so every
            // record is processed normally.
            string[] committedRecords = null;
            if (isDuplicateRequest)
            {
                var recordList = new List<string>(requestControl.RecordIdListFromRequestNumber());
                if (recordList.Count > 0)
                {
                    committedRecords = new string[recordList.Count];
                    recordList.CopyTo(committedRecords);
                }
            }

            // Begin a transaction unless told not to.
            ITransaction trans = null;
            // A transaction is only opened for more than one record. The configuration entry
            // NoTransactions, set to any non-empty value, turns it off. A null result from
            // BeginTransaction means the records are saved without a transaction.
            if (recordCount > 1 && string.IsNullOrEmpty(context.Configuration["NoTransactions"]))
            {
                trans = context.Services.Get<ITransactionService>().BeginTransaction(false);    // may return null
            }

            // Process records
            bool errorFault = false;

            try
            {
                // The read position in committedRecords. It advances only for non-Sync records, so
                // the n-th non-Sync record of the retry receives the n-th stored id.
                var committedRecordCount = 0;
                for (var i = 0; i < recordCount; ++i)
                {
                    string recordKey;
                    if (record0032)
                    {
                        // For example, index 7 gives "Record0007" here and "Record7" below.
                        // Indexes above 9999 simply get more digits with either format.
                        recordKey = string.Format(CultureInfo.InvariantCulture, "Record{0:0000}", i);
                    }
                    else
                    {
                        recordKey = string.Format(CultureInfo.InvariantCulture, "Record{0}", i);
                    }

                    // A missing entry aborts the whole request. The exception reaches the catch
                    // below, which rolls back any transaction and rethrows.
                    if (context[recordKey] == null)
                    {
                        throw new InvalidOperationException(string.Format("context should contain non-null {0} value", recordKey));
                    }

                    object[] recordObjects;
                    {
                        var recordJsonArray = context[recordKey];
                        using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(recordJsonArray)))
                        {
                            // ReadObject turns the JSON array into an object array whose nested
                            // arrays are object arrays as well. ProcessRecord casts their elements
                            // directly, for example field ids to int.
                            recordObjects = jsonSerializer.ReadObject(stream) as object[];
                        }
                    }

                    // Sync entries neither consume a stored id nor add to createdRecordIds, so
                    // they do not shift the pairing. Example: stored ids ["FI.1", ""] with entries
                    // New, Sync, Update give the New "FI.1", the Sync nothing, and the Update the
                    // empty string, which makes ProcessRecord skip the update itself.
                    string committedRecordId = null;
                    var mode = recordObjects[0] as string;
                    if (mode != "Sync")
                    {
                        if (committedRecords != null && committedRecords.Length > committedRecordCount)
                        {
                            committedRecordId = committedRecords[committedRecordCount++];
                        }
                    }

                    string createdRecordId;
                    // ProcessRecord writes this record's response entry or a fault and returns 0
                    // or 1. createdRecordId comes back as the new or found server id, the stored
                    // id on a retry, an empty string when nothing was created, or null for a Sync
                    // entry.
                    var status = ProcessRecord(writer, context, recordKey, mode, recordObjects, newRecordIdMapping, committedRecordId, out createdRecordId);
                    // The first failing record stops the batch. The transaction is then ended as
                    // not successful, and the request is not recorded as successful; without a
                    // transaction the records saved so far are recorded.
                    if (status != 0)
                    {
                        //error
                        errorFault = true;
                        break;
                    }

                    // except if remote Sync record
                    if (mode != "Sync")
                    {
                        if (createdRecordId != null)
                        {
                            createdRecordIds.Add(createdRecordId);
                        }
                        else
                        {
                            createdRecordIds.Add(string.Empty);
                        }
                    }
                }

                // requestNumber is always 0 here when this call created the control object, so a
                // first submission is stored under request number 0.
                if (requestControl != null && (!errorFault || trans == null))
                {
                    // Save the reply in the request-control file if it exists.
                    requestControl.SaveSuccessfulRequest(requestNumber, createdRecordIds);
                }
            }
            catch (Exception)
            {
                // Any exception from a record rolls the transaction back before rethrowing,
                // discarding this batch's saves. On this path the response element opened above is
                // not closed.
                if (trans != null)
                {
                    trans.Rollback();
                }
                throw;
            }

            if (trans != null)
            {
                // End receives whether every record succeeded. It runs after the request-control
                // object has already saved the reply.
                trans.End(!errorFault);
            }

            writer.WriteElementEnd();
        }

        // IMobileService implementation /////////////////////////////////////////////

        public bool SupportsAsynchronousExecution
        {
            // Always true, so the host may run this service asynchronously.
            get { return true; }
        }

        // IVersionedService implementation ////////////////////////////////////

        public string Version
        {
            // The version this service reports. It is unrelated to the client version that
            // ProcessRequest compares against "1.4".
            get { return "1.2"; }
        }

        public string VersionInfo
        {
            get { return string.Empty; }
        }

        // ProcessRecord /////////////////////////////////////////////////////////////
        // newRecordIdMapping: Maps a new record id as generated within the client offline environment, to a "real" record id generated on the server.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "7#")]
        private static int ProcessRecord(IChannelWriter writer, RequestContext context, string responseKey, string mode, IReadOnlyList<object> recordArray,
            IDictionary<string, string> newRecordIdMapping, string committedRecordId, out string createdRecordId)
        {
            // Returns 0 when the record was handled, including entries skipped on purpose, and 1
            // after writing a fault; the caller stops the batch on 1. fields starts empty, so the
            // denied-fields list in the response is empty for deletes, syncs and replays, which
            // never call New or Update.
            var fields = new int[0];                        // an array of type int; new empty array.
            object[] recordOptions = null;
            var removedRecord = RecordId.Invalid;

            // The optional fifth element is an array of [name, value] option pairs, read by
            // GetRecordOptionValue for KeyFields and syncStrategy.
            if (recordArray.Count > 4)
            {
                recordOptions = recordArray[4] as object[];
            }

            var crm = context.Services.Get<ICrmBaseSession>();

            // The client id has the form infoArea.idPart. idPart is either a server record id or a
            // client placeholder containing "new".
            string recordId = (string)recordArray[1];      // eg. "Organization.new"

            createdRecordId = null;

            // A Sync entry is never treated as a replay, so it ignores any stored id and always
            // runs its lookup and read-back.
            if (mode == "Sync")
            {
                committedRecordId = null;
            }

            // A New whose stored id is empty created nothing on the earlier run, so it is run
            // again. For Update or Delete, an empty stored id stays non-null, which later skips
            // the update or the delete and only reads the record back.
            if (string.IsNullOrEmpty(committedRecordId) && mode == "New")
            {
                committedRecordId = null;
            }

            if (committedRecordId != null)
            {
                Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "Processing Record {0}: {1} {2} (committed={3})", responseKey, recordId, mode, committedRecordId));
            }
            else
            {
                Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "Processing Record {0}: {1} {2}", responseKey, recordId, mode));
            }

            if (mode != "Sync")
            {
                // On a replay, the stored id is returned unchanged so the caller stores the same
                // list again. A fresh non-Sync entry starts with an empty string, which is
                // replaced below only when New creates a record or finds a duplicate.
                if (committedRecordId != null)
                {
                    createdRecordId = committedRecordId;

                    // These branches only choose the log text; the actions further down decide by
                    // whether committedRecordId is null.
                    if (!string.IsNullOrEmpty(committedRecordId))
                    {
                        Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RequestControl: RecordId={0} will be mapped to committed recordid={1}", recordId, committedRecordId));
                    }
                    else if (mode == "Delete")
                    {
                        Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RequestControl: RecordId={0} will not be deleted (already executed)", recordId));
                    }
                    else if (mode != "Sync")
                    {
                        Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RequestControl: RecordId={0} with mode={1} will just be synced", recordId, mode));
                    }
                }
                else
                {
                    createdRecordId = string.Empty;
                }
            }

            // remap record id reference from "new" to a real one
            string mappedRecordId;
            // An id already resolved in this batch is redirected to its server id. Example: an
            // earlier entry saved "FI.newid1" as "FI.123", so a later New for "FI.newid1" becomes
            // an Update of "FI.123" instead of a second insert.
            if (newRecordIdMapping.TryGetValue(recordId, out mappedRecordId))
            {
                if (mode == "New")
                {
                    mode = "Update";
                }

                // switch
                recordId = mappedRecordId;

                Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(CultureInfo.InvariantCulture, "RecordMapping -> {0} {1}", recordId, mode));
            }

            // Index 0 is the info area for the business object and the response. Index 1, when
            // present, is a server id or a "new" placeholder. The split uses the mapped id, so a
            // mapped record already carries its server id here.
            string[] mobileOfflineRecordIdParts = recordId.Split('.');

            // The object starts without a record id. The branches below set it from the stored id,
            // the client id, a link lookup or a duplicate match.
            var record = new BusinessObject(context.Services, mobileOfflineRecordIdParts[0]); //Create a new, empty business object - for deletion or update

            //set the "real" recordid in the "real" buisness object, so when calling a service will have the right recordid.
            if (committedRecordId != null && mode == "New")
            {
                // On a replayed New, a stored id such as "FI.123" supplies record id "123" and is
                // added to the mapping. Later entries that name the client id then resolve to it,
                // even though nothing is inserted.
                var committedIds = committedRecordId.Split('.');
                record.RecordId = RecordId.FromString(committedIds[1]);
                newRecordIdMapping[recordId] = committedRecordId;
            }

            // Update, Delete and Sync need an existing record. A concrete id part without "new" is
            // used directly. Otherwise the record is located through its first link as the first
            // record of this info area found for that parent.
            if (mode == "Update" || mode == "Delete" || mode == "Sync")
            {
                if (mobileOfflineRecordIdParts.Length > 1 && !string.IsNullOrEmpty(mobileOfflineRecordIdParts[1]) && !mobileOfflineRecordIdParts[1].Contains("new"))
                {
                    record.RecordId = RecordId.FromString(mobileOfflineRecordIdParts[1]);
                }
                else
                {
                    // Each link is a [recordId, linkInfoAreaId] pair, and only the first pair is
                    // used for this lookup. The parent id is first passed through the batch
                    // mapping.
                    var links = (object[])recordArray[3];
                    if (links.Length > 0)
                    {
                        var linkLongForm = (object[])links[0];
                        var linkRecordId = (string)linkLongForm[0];
                        string[] linkRecordIdParts = null;

                        if (!string.IsNullOrEmpty(linkRecordId))
                        {
                            string mappedLinkRecordId;
                            if (newRecordIdMapping.TryGetValue(linkRecordId, out mappedLinkRecordId))
                            {
                                // switch
                                linkRecordId = mappedLinkRecordId;
                            }

                            // A parent already marked "RNF" in this batch marks this entry "RNF"
                            // too. It then returns 0 without writing a response entry, so entries
                            // depending on an unresolved record are skipped rather than failing
                            // the batch.
                            if (linkRecordId != "RNF")
                            {
                                linkRecordIdParts = string.IsNullOrEmpty(linkRecordId) ? null : linkRecordId.Split('.');
                            }
                            else
                            {
                                newRecordIdMapping[recordId] = "RNF";

                                // leave without doing nothing - possible deletion after allocating other
                                return 0;
                            }
                        }

                        var linkInfoAreaId = (int)linkLongForm[1];
                        if (linkRecordIdParts != null)
                        {
                            // MaxRows 1 keeps only the first linked record that the find command
                            // returns.
                            var command = record.InfoArea.CreateCommand<IFindCommand>();
                            command.Links = new List<IBusinessObjectLink> { RecordUid.Parse(linkRecordIdParts[0], linkRecordIdParts[1]).AsLink(linkInfoAreaId) };
                            command.MaxRows = 1;
                            IFindResultsCollection rs = command.Execute();
                            if (rs.IsEmpty() == false)
                            {
                                record.RecordId = rs[0].RecordId;

                                // Only placeholder ids are remembered, as "infoAreaId.recordId"
                                // built from the business object's info area. Later entries with
                                // the same placeholder then take the mapping above and skip this
                                // lookup.
                                if (mobileOfflineRecordIdParts.Length > 1 && mobileOfflineRecordIdParts[1].Contains("new"))
                                {
                                    newRecordIdMapping[recordId] = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", record.InfoArea.InfoAreaId, record.RecordId);
                                }

                                Log.Current.Debug(MobileServices.MobileServicesLog, string.Format(
                                    CultureInfo.InvariantCulture, "Found RecordId={0} (from link={1}/{2}/{3})", rs[0].RecordId, linkRecordIdParts[0], linkRecordIdParts[1], linkInfoAreaId));
                            }
                            else
                            {
                                // With no match, a placeholder id is marked "RNF" so that
                                // dependent entries return early. The record id of this object
                                // stays unset.
                                if (mobileOfflineRecordIdParts.Length > 1 && mobileOfflineRecordIdParts[1].Contains("new"))
                                {
                                    newRecordIdMapping[recordId] = "RNF";
                                }

                                Log.Current.Warning(MobileServices.MobileServicesLog, string.Format(
                                    CultureInfo.InvariantCulture, "No recordId found for link {0}/{1}/{2}", linkRecordIdParts[0], linkRecordIdParts[1], linkInfoAreaId));
                            }
                        }
                        else
                        {
                            // Reached when the first link's id is empty; the record keeps no id.
                            Log.Current.Warning(MobileServices.MobileServicesLog, "No recordId and no link record set");
                        }
                    }
                }
            }
            else
            {
                // Any mode other than New, Update, Delete or Sync is answered with an empty array
                // under its key and counted as success.
                if (mode != "New")
                {
                    writer.WriteArrayStart(responseKey);
                    writer.WriteArrayEnd();
                    return 0;
                }
            }

            // Record actions
            if (mode == "Delete")
            {
                // Delete
                try
                {
                    // On a replay the delete already happened, so only the response is written. A
                    // record without a valid id is not deleted either. removedRecord keeps the id
                    // so the response reports the id of the record that was deleted.
                    if (committedRecordId == null)
                    {
                        var uid = record.Uid;
                        if (!uid.RecordId.IsInvalid)
                        {
                            removedRecord = record.RecordId;
                            record.Delete();
                        }
                    }
                }
                catch (Exception exception)
                {
                    // A failed delete writes a fault naming the client id under StatusInfo and
                    // returns 1, which ends the batch.
                    var fault = new Fault(exception) { RecordIdentification = recordId };
                    writer.Write(fault, "StatusInfo");
                    return 1;  // leave early
                }
            }
            else
            {
                // Save
                if (committedRecordId == null && mode != "Sync")
                {
                    // The whole save runs inside one try: field conversion, the duplicate search,
                    // the catalog checks and New or Update. Any exception from these steps becomes
                    // a fault under StatusInfo with status 1.
                    try
                    {
                        // Field data is an array of [fieldId, value] pairs with the value
                        // optional. controlFields remembers, per catalog field, the first value
                        // seen for it, either sent directly or taken as the parent part of a child
                        // value. blankCatalogFields lists parent fields whose value so far came
                        // only from a child.
                        var saveData = (object[])recordArray[2];
                        var controlFields = new Dictionary<int, int>();
                        var blankCatalogFields = new List<int>();
                        if (saveData != null)
                        {
                            // Lists every field id sent in this entry. When an image field is
                            // cleared below, its link fields that the client sets itself are left
                            // alone.
                            var fieldsHandled = GetFieldIds(saveData);

                            // Write each field that has been changed.
                            foreach (object[] saveField in saveData)     // works only for array of fieldIds and their values
                            {
                                var fieldId = (int)saveField[0];
                                // A pair without a value counts as an empty string. Values are
                                // handled as strings until converted by data type below.
                                var fieldValue = saveField.Length > 1 ? saveField[1].ToString() : string.Empty;

                                var fieldSchema = record.InfoArea.Schema[fieldId];

                                if (fieldSchema.DataType == FieldDataType.Catalog)
                                {
                                    string value = fieldValue;
                                    // An empty catalog value becomes 0. Any other value must parse
                                    // as an integer, or the save fails through the catch.
                                    var intValue = value.Length == 0 ? 0 : int.Parse(value);
                                    if (fieldSchema.HasParentCatalog())
                                    {
                                        // This catalog field has a parent catalog. The packed value
                                        // for the parent catalog must be taken from the parent value.

                                        if (intValue > 0)
                                        {
                                            // A child catalog value packs the parent code into the
                                            // upper 16 bits and its own code into the lower 16.
                                            // Example: 196613 is 0x00030005, giving parent part 3
                                            // and child code 5. A value below 65536 gives parent
                                            // part 0.
                                            var newParentPackedValue = intValue >> 16;

                                            var firstParentPackedValue = 0;
                                            var parentFieldId = fieldSchema.CatalogParentFieldId;
                                            // The first child naming this parent stores the parent
                                            // part and marks the parent as blank until the parent
                                            // field itself arrives. Any later child of the same
                                            // parent must agree: two children of parent field 10
                                            // with parent parts 3 and 4 fail with -4001.
                                            if (!controlFields.TryGetValue(parentFieldId, out firstParentPackedValue))
                                            {
                                                // First time, so save the control value
                                                controlFields.Add(parentFieldId, newParentPackedValue);
                                                blankCatalogFields.Add(parentFieldId);      // to track wether the child field has been modified (condition 3.)
                                            }
                                            else if (firstParentPackedValue != newParentPackedValue)
                                            {
                                                var fault = CreateServerError(recordId, fieldId, -4001);
                                                writer.Write(fault, string.Format(CultureInfo.InvariantCulture, "StatusInfo.{0}", responseKey));
                                                // This path returns 1, so the batch stops and the
                                                // transaction is not committed. The fault
                                                // goes under a key that includes responseKey, unlike
                                                // the other catalog faults.
                                                return 1;
                                            }
                                        }

                                        // After setting the parent field above, prepare the child field
                                        intValue = intValue & 0xffff;

                                    }
                                    else
                                    {
                                        // A plain catalog field, which may also be a parent. If a
                                        // child already supplied a parent part, the sent value
                                        // must match it, and a match clears the blank mark.
                                        // Example: a child sends 196613 first, storing 3 for
                                        // parent 10; parent 10 then passes with 3 and fails with
                                        // 4. When the parent comes first, the child is checked
                                        // against it in the branch above instead.
                                        var firstValue = 0;
                                        if (!controlFields.TryGetValue(fieldId, out firstValue))
                                        {
                                            // First time, so save the control value
                                            controlFields.Add(fieldId, intValue);
                                        }
                                        else
                                        {
                                            if (firstValue != intValue)
                                            {
                                                var fault = CreateServerError(recordId, fieldId, -4001);     //catalog inconsistent
                                                writer.Write(fault, "StatusInfo");
                                                return 1;
                                            }

                                            if (blankCatalogFields.Contains(fieldId))
                                            {
                                                blankCatalogFields.Remove(fieldId);
                                            }
                                        }
                                    }

                                    // A child is set with its own 16-bit code only; parent and
                                    // plain catalog fields are set with their full integer value.
                                    record.Set(fieldId, intValue);
                                }
                                else
                                {
                                    if (fieldSchema.DataType == FieldDataType.Boolean)
                                    {
                                        // The client sends booleans as "true" or "false". These
                                        // become the CRM type converter's own boolean values; any
                                        // other text is stored as sent.
                                        if (fieldValue == "true")
                                        {
                                            record.Set(fieldId, crm.TypeConverter.BooleanTrue.ToString(CultureInfo.InvariantCulture));
                                        }
                                        else if (fieldValue == "false")
                                        {
                                            record.Set(fieldId, crm.TypeConverter.BooleanFalse.ToString(CultureInfo.InvariantCulture));
                                        }
                                        else
                                        {
                                            record.Set(fieldId, fieldValue);
                                        }
                                    }
                                    else if (fieldSchema.DataType == FieldDataType.Number)
                                    {
                                        //might be a percentage
                                        if (fieldValue != null)
                                        {
                                            double numberValue;
                                            // Parsing uses the invariant culture with
                                            // NumberStyles.Any, so "1.5" is one and a half. A
                                            // percentage-formatted field is scaled by 100, so
                                            // "0.25" is stored as 25. Text that does not parse,
                                            // including the empty string, is passed to Set
                                            // unchanged.
                                            if (double.TryParse(fieldValue, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out numberValue))
                                            {
                                                if ((fieldSchema.Format & FieldFormats.Percentage) != 0)
                                                {
                                                    record.Set(fieldId, numberValue * 100);
                                                }
                                                else
                                                {
                                                    record.Set(fieldId, numberValue);
                                                }
                                            }
                                            else
                                            {
                                                //handle empty string as well as numbers.
                                                record.Set(fieldId, fieldValue);
                                            }
                                        }
                                    }
                                    else if (fieldSchema.DataType == FieldDataType.String && fieldSchema.Attributes == FieldAttributes.Base64)
                                    {
                                        // Fields whose attributes equal exactly Base64 arrive
                                        // URL-encoded and are decoded with HttpUtility before
                                        // being stored.
                                        if (fieldValue != null)
                                        {
                                            record.Set(fieldId, HttpUtility.UrlDecode(fieldValue));
                                        }
                                    }
                                    else if (fieldSchema.DataType == FieldDataType.ImageOrBinary && fieldValue == string.Empty)
                                    {
                                        // An empty value for an image or binary field clears it.
                                        // The source fields of its link are cleared too, except
                                        // those this entry sends itself.
                                        record.Set(fieldId, (string)null);
                                        // Any link fields must be cleared too - if existing
                                        // and not in field list
                                        if (fieldSchema.Link != null && fieldSchema.Link.Fields != null)
                                        {
                                            var linkFieldList = fieldSchema.Link.Fields.Select(f => f.SourceFieldId).ToList();
                                            foreach (var linkFieldId in linkFieldList)
                                            {
                                                if (fieldsHandled != null && !fieldsHandled.Contains(linkFieldId))
                                                {
                                                    record.Set(linkFieldId, (string)null);
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        record.Set(fieldId, fieldValue);
                                    }
                                }
                            }
                        }

                        // For a New with a KeyFields option, an existing record that matches all
                        // key fields is reused instead of inserting another one.
                        if (mode == "New")
                        {
                            // Find a record where all key fields have the same value
                            var keyFields = GetRecordOptionValue(recordOptions, "KeyFields");
                            if (keyFields != null)
                            {
                                // Create a new key record with no recordid but copy the infoareaid.
                                var keyRecord = new BusinessObject(record.InfoArea);

                                // The first link, passed through the batch mapping, restricts the
                                // duplicate search to records under that parent. An empty id after
                                // mapping leaves the search unrestricted.
                                var recordLink = recordArray[3] as object[];
                                IBusinessObjectLink recordLinkLink = null;

                                //assemble record link a.k.a parentfield

                                if (recordLink != null && recordLink.Length > 0)
                                {
                                    var recordLinkLongForm = recordLink[0] as object[];
                                    var recordLinkRecordIdMappedOriginal = recordLinkLongForm[0] as string;     // mappedRecordId

                                    string recordLinkRecordIdMappedVerified;
                                    if (newRecordIdMapping.TryGetValue(recordLinkRecordIdMappedOriginal, out recordLinkRecordIdMappedVerified))
                                    {
                                        recordLinkRecordIdMappedOriginal = recordLinkRecordIdMappedVerified;
                                    }
                                    if (recordLinkRecordIdMappedOriginal.Length > 0)
                                    {
                                        var idParts = recordLinkRecordIdMappedOriginal.Split('.');
                                        var infoAreaId = (int)recordLinkLongForm[1];

                                        recordLinkLink = RecordUid.Parse(idParts[0], idParts[1]).AsLink(infoAreaId);
                                    }
                                }

                                IFilterNode filter = null;
                                // Each key field is compared for equality with the value just set
                                // on the record, and the conditions are joined with AND. Non-empty
                                // catalog values get a leading "#". Example: key fields 2 and 5
                                // holding "X1" and catalog code "7" give (2 = "X1") AND (5 =
                                // "#7").
                                foreach (int keyFieldId in keyFields as object[])
                                {
                                    var dataValue = record.Get(keyFieldId);

                                    //fields are added to an infoarea in an "AND" sense.
                                    IFilterNode filterStatement;

                                    var schema = record.InfoArea.Schema[keyFieldId];
                                    if ((!string.IsNullOrEmpty(dataValue)) && (schema.IsCatalog()))
                                    {
                                        filterStatement = Filter.Create(keyFieldId, ComparisonOperator.Equals, Filter.Value("#" + dataValue));
                                    }
                                    else
                                    {
                                        filterStatement = Filter.Create(keyFieldId, ComparisonOperator.Equals, Filter.Value(dataValue));
                                    }
                                    if (filter != null)
                                    {
                                        filter = Filter.And(filter, filterStatement);
                                    }
                                    else
                                    {
                                        filter = filterStatement;
                                    }
                                }

                                {
                                    var command = keyRecord.InfoArea.CreateCommand<IFindCommand>();
                                    if (filter != null)
                                    {
                                        command.Filter = filter;
                                    }

                                    IBusinessObject dupRecord = null;

                                    {
                                        IFindResultsCollection results = null;
                                        // With a parent link, the search returns all matches, and
                                        // a duplicate is accepted only when exactly one record
                                        // matches. Without a link, at most two rows are read and
                                        // the first is accepted whenever any record matches.
                                        if (recordLinkLink != null)
                                        {
                                            //optimization only query records that are connected to the "parent fields"

                                            command.Links = new List<IBusinessObjectLink> { recordLinkLink };

                                            var localResults = command.Execute();
                                            if (localResults.Count == 1)
                                            {
                                                results = localResults;
                                            }
                                        }
                                        else
                                        {
                                            command.MaxRows = 2;

                                            results = command.Execute();
                                        }

                                        if (results != null && results.Count > 0)
                                        {
                                            dupRecord = results[0];
                                        }

                                        //Found a duplicate which can be the result of many to one offline connections
                                        //or the client may request a new recordid but the keyfield actually exists.
                                        if (dupRecord != null)
                                        {
                                            // We have found a duplicate, so return that recordid.
                                            record.RecordId = dupRecord.RecordId;

                                            // The existing record takes the place of the new one:
                                            // its "infoAreaId.recordId" is mapped and returned,
                                            // and mode becomes Sync, so nothing is inserted. The
                                            // save below then takes its update branch, writing the
                                            // sent field values to that record without links, and
                                            // the response reads it back as a synced record.
                                            var dupId = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", record.InfoArea.InfoAreaId, record.RecordId);
                                            newRecordIdMapping[recordId] = dupId;
                                            createdRecordId = dupId;
                                            mode = "Sync";
                                        }
                                    }
                                }
                            }
                        }

                        record.CatalogValueEncoding = CatalogValueEncoding.Raw;

                        if (mode == "New")
                        {
                            // Control fields with a zero value are set explicitly and no longer count as blank
                            if (controlFields != null && controlFields.Count > 0)
                            {
                                foreach (var type in controlFields)
                                {
                                    if (type.Value == 0)
                                    {
                                        blankCatalogFields.Remove(type.Key);
                                        record.Set(type.Key, "0");
                                    }
                                }
                            }

                            // Any parent still marked blank got a non-zero parent part from a
                            // child but no value of its own, so the first such field is reported
                            // with -4002. Example: child 196613 alone leaves parent 10 blank and
                            // fails. Child 5 alone has parent part 0, so parent 10 is set to "0"
                            // above and the save passes.
                            if (blankCatalogFields.Count > 0)
                            {
                                var faultLocal = CreateServerError(recordId, blankCatalogFields[0], -4002);
                                writer.Write(faultLocal, "StatusInfo");
                                return 1;
                            }
                        }

                        IBusinessObjectLink[] linkList = null;
                        if (mode == "New" || mode == "Update")
                        {
                            // Every link pair is passed through the batch mapping and turned into
                            // a link, with the pair's second element given to AsLink. Example:
                            // ["FI.newid1", 3], with "FI.newid1" mapped to "FI.123", becomes a
                            // link to FI record 123.
                            var links = recordArray[3] as object[];
                            if (links != null && links.Length > 0)
                            {
                                var newLinks = new List<IBusinessObjectLink>();
                                for (var i = 0; i < links.Length; ++i)
                                {
                                    var linkLongForm = (object[])links[i];
                                    var linkRecordId = (string)linkLongForm[0];
                                    string mappedLinkRecordId;
                                    if (newRecordIdMapping.TryGetValue(linkRecordId, out mappedLinkRecordId))
                                    {
                                        linkRecordId = mappedLinkRecordId;
                                    }

                                    var idParts = linkRecordId.Split('.');
                                    var infoAreaId = (int)linkLongForm[1];

                                    newLinks.Add(RecordUid.Parse(idParts[0], idParts[1]).AsLink(infoAreaId));
                                }

                                linkList = new IBusinessObjectLink[newLinks.Count];
                                newLinks.CopyTo(linkList);
                            }
                        }

                        //insert row
                        if (mode == "New")
                        {
                            if (linkList != null)
                            {
                                // New returns a result whose FieldIdsThatAreDeniedByFieldRights is
                                // sent back to the client at the end of the entry.
                                fields = record.New(linkList).FieldIdsThatAreDeniedByFieldRights;
                            }
                            else
                            {
                                fields = record.New().FieldIdsThatAreDeniedByFieldRights;
                            }

                            // The created id is reported as the client's info area plus the new
                            // server id. Example: "FI.newid5" saved as 123 gives "FI.123", which
                            // is also mapped. A plain "FI.new" is reported but not mapped, so a
                            // later "FI.new" entry is not redirected to this record.
                            if (mobileOfflineRecordIdParts.Length >= 2)
                            {
                                var defLocalId = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", mobileOfflineRecordIdParts[0], record.RecordId);
                                if (recordId.Contains("newid") || !recordId.EndsWith(".new", StringComparison.Ordinal))      //old offline iteration mechanism
                                {
                                    //Do not replace *.new with *.newID - already done
                                    newRecordIdMapping[recordId] = defLocalId;
                                }

                                createdRecordId = defLocalId;
                            }
                        }
                        //update
                        else
                        {
                            // For an update, parents whose value came only from a child are read
                            // back raw from the stored record and compared with the inferred
                            // parent part. A mismatch means the new child belongs to a different
                            // parent than the stored one, and the save fails with -4001. If the
                            // read returns nothing, the update proceeds without this check.
                            if (blankCatalogFields.Count > 0)
                            {
                                var fieldsToReadBack = new int[blankCatalogFields.Count];
                                blankCatalogFields.CopyTo(fieldsToReadBack);
                                var parentCatalogNotSpecifiedReadCommand = context.Services.GetInfoAreaService(mobileOfflineRecordIdParts[0]).CreateCommand<IReadCommand>();
                                parentCatalogNotSpecifiedReadCommand.RecordId = record.RecordId;
                                parentCatalogNotSpecifiedReadCommand.OutputFields.Add(fieldsToReadBack);
                                parentCatalogNotSpecifiedReadCommand.CatalogValueEncoding = CatalogValueEncoding.Raw;
                                var recordNewData = (IBusinessObject)parentCatalogNotSpecifiedReadCommand.Execute();
                                if (recordNewData != null)
                                {
                                    foreach (var fieldIdToTest in fieldsToReadBack)
                                    {
                                        var actualCatalogFieldValue = recordNewData.Get(fieldIdToTest);
                                        var modifiedCatalogFieldValue = string.IsNullOrEmpty(actualCatalogFieldValue) ? 0 : int.Parse(actualCatalogFieldValue);
                                        if (modifiedCatalogFieldValue != controlFields[fieldIdToTest])
                                        {
                                            var fault = CreateServerError(recordId, fieldIdToTest, -4001);
                                            writer.Write(fault, "StatusInfo");
                                            return 1;
                                        }
                                    }
                                }
                                //else fall back and update
                            }

                            // Without links an empty link array is passed. The denied field ids
                            // are again kept for the response.
                            if (linkList != null)
                            {
                                fields = record.Update(linkList).FieldIdsThatAreDeniedByFieldRights;
                            }
                            else
                            {
                                fields = record.Update(new IBusinessObjectLink[] { }).FieldIdsThatAreDeniedByFieldRights;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // This fault carries only what Fault takes from the exception, with no
                        // record identification or field id.
                        var fault = new Fault(exception);
                        writer.Write(fault, "StatusInfo");
                        return 1;  //leave early
                    }
                }
            }

            // Write the record identity that was saved.
            writer.WriteArrayStart(responseKey);

            // The entry under the record key is an array holding, in order: the info area id, the
            // record id, a null, the data blocks (null for a delete), and an object with the
            // denied field ids.
            writer.Write(record.Uid.InfoAreaId);
            // After a delete, the id captured before deletion is reported.
            if (removedRecord != RecordId.Invalid)
            {
                writer.Write(removedRecord.ToString());
            }
            else
            {
                writer.Write(record.RecordId.ToString());
            }
            writer.WriteNull();

            // Names the info area under which the main data block is written. It can differ from
            // the saved record's info area when a Sync entry resolves to a record found through
            // its link.
            string origInfoArea = null;       // if after a "Sync" a record is added to the client with a differen infoarea

            var schemas = context.Services.Get<IDatabaseSchema>();
            IInfoAreaSchema newRecordInfoArea = null;
            // Supplies the base info area id used to read the saved record back.
            schemas.TryGetInfoArea(record.InfoArea.InfoAreaId, out newRecordInfoArea);

            if (mode == "Delete")
            {
                writer.WriteNull();
            }
            else
            {
                // Write the info about the record that was saved.
                var dataWriter = new RecordDataWriter(context.Services, context.Configuration, null, string.Empty);

                writer.WriteArrayStart(null);

                // Write a block of data starting with the current record.
                IBusinessObjectLink recordToRead = null;

                // Any failure while choosing what to read, such as an empty link array, only drops
                // the data block; the rest of the entry is still written.
                try
                {
                    // A Sync entry with links reads back the record of this info area linked to
                    // its first link's target. Exactly one match switches the read to that record
                    // in its base info area. Two matches keep reading through the parent link, but
                    // under the first match's base info area. No match writes no block.
                    if (mode == "Sync")
                    {
                        var recordLink = recordArray[3] as object[];
                        if (recordLink != null)
                        {
                            var recordLinkLongForm = recordLink[0] as object[];
                            var recordLinkRecordId = recordLinkLongForm[0] as string;     // mappedRecordId
                            string recordLinkRecordIdMapped;
                            if (newRecordIdMapping.TryGetValue(recordLinkRecordId, out recordLinkRecordIdMapped))
                            {
                                recordLinkRecordId = recordLinkRecordIdMapped;
                            }
                            var idParts = recordLinkRecordId.Split('.');
                            var infoAreaId = (int)recordLinkLongForm[1];

                            recordToRead = RecordUid.Parse(idParts[0], idParts[1]).AsLink(infoAreaId);

                            // switch infoarea - A Filter Entity or a Layout may be linked to another object
                            var command = record.InfoArea.CreateCommand<IFindCommand>();
                            command.Links = new List<IBusinessObjectLink>
                            {
                                recordToRead
                            };
                            command.MaxRows = 2;

                            var rs = command.Execute();

                            if (rs.Count >= 1)
                            {
                                var rn = rs[0];
                                IInfoAreaSchema schema;
                                schemas.TryGetInfoArea(rn.InfoArea.InfoAreaId, out schema);

                                if (rn != null)
                                {
                                    if (rs.Count == 1)
                                    {
                                        recordToRead = RecordUid.From(schema.BaseInfoAreaId(), rn.RecordId).AsLink();     //transfer the data to the new infoarea
                                        origInfoArea = schema.BaseInfoAreaId();
                                    }
                                    else
                                    {
                                        origInfoArea = schema.BaseInfoAreaId();
                                    }
                                }
                                else
                                {
                                    recordToRead = null;
                                }
                            }
                            else
                            {
                                recordToRead = null;    //fallback - but probably unable to sync more data
                            }
                        }
                        else
                        {
                            recordToRead = RecordUid.From(newRecordInfoArea.BaseInfoAreaId(), record.RecordId).AsLink();
                            origInfoArea = newRecordInfoArea.BaseInfoAreaId();
                        }
                    }
                    else
                    {
                        // New and Update read the saved record back through the base info area id
                        // of its schema.
                        recordToRead = RecordUid.From(newRecordInfoArea.BaseInfoAreaId(), record.RecordId).AsLink();
                        origInfoArea = newRecordInfoArea.BaseInfoAreaId(); //default, unless codeblock above switches
                    }
                }
                catch (Exception)
                {
                    recordToRead = null;
                }

                if (recordToRead != null)
                {
                    // The main block carries the current data of the chosen record under
                    // origInfoArea.
                    dataWriter.WriteBlock(writer, null, recordToRead,
                        1000,
                        null, null, origInfoArea);

                    // sytemcurrent sent to client
                    if (recordToRead.Uid.InfoAreaId == origInfoArea && record.Uid.InfoAreaId != newRecordInfoArea.BaseInfoAreaId())
                    {
                        // Added when the read target is in origInfoArea but the record's own info
                        // area id differs from its schema's base info area id. The same data is
                        // then also sent under the record's own id.
                        dataWriter.WriteBlock(writer, null, recordToRead, 100, null, null, record.Uid.InfoAreaId);
                    }
                }

                // syncStrategy is a comma-separated list of info area ids, each optionally
                // followed by ":" and a numeric link id. Each entry adds a block for that info
                // area linked to the saved record. Example: "A1,B2:2" writes an A1 block through
                // the default link and a B2 block through link 2. A non-numeric link id throws
                // here, outside the try above, and ends the request through ProcessRequest's
                // catch.
                var syncAfterSave = GetRecordOptionValueAsString(recordOptions, "syncStrategy");
                if (!string.IsNullOrEmpty(syncAfterSave))
                {
                    var infoAreas = syncAfterSave.Split(',');

                    foreach (var infoAreaDef in infoAreas)
                    {
                        var parts = infoAreaDef.Split(':');

                        if (parts.Length > 1)
                        {
                            recordToRead = record.Uid.AsLink(int.Parse(parts[1]));
                        }
                        else
                        {
                            recordToRead = record.Uid.AsLink();
                        }

                        var localDef = new OfflineDataSet { InfoAreaId = parts[0] };

                        dataWriter.WriteBlock(writer, localDef, recordToRead, 100, null, null, null);
                    }
                }

                writer.WriteArrayEnd();
            }

            // Lists the field ids denied by field rights during New or Update, or an empty list
            // when neither ran.
            writer.WriteElementStart(null);
            writer.WriteArray("fieldsDeniedWithAccessRights", fields);
            writer.WriteElementEnd();

            writer.WriteArrayEnd();

            // Success also covers replays, deletes and synced records, for which only this
            // response entry was written.
            return 0;
        }

        // CreateServerError /////////////////////////////////////////////////////////

        private static Fault CreateServerError(string recordIdentification, int fieldId, int code)
        {
            // Create articifial exception for client use.
            var fault = new Fault
            {
                Code = code,
                RecordIdentification = recordIdentification,
                FieldId = fieldId
            };

            // -4001 marks a parent catalog value that disagrees with another sent value or with
            // the stored record. -4002 marks a child value without a parent on a new record. Any
            // other code gets the general text, and the user text always equals the technical
            // text.
            switch (code)
            {
                case -4001:
                    fault.Text = "Error saving record - inconsistent parent catalog value";
                    break;
                case -4002:
                    fault.Text = "Cannot create record - child catalog value without parent";
                    break;
                default:
                    fault.Text = "Error saving record";
                    break;
            }

            fault.UserText = fault.Text;
            return fault;
        }

        // GetFieldIds
        // Returns a list of IDs from an array of version 2.2 field values, or
        // null if supplied with null.
        private static List<int> GetFieldIds(object[] fieldValues)
        {
            if (fieldValues == null)
            {
                return null;
            }

            // Each element must be an object array whose first element is an int field id;
            // anything else throws an InvalidCastException.
            return fieldValues.Select(fieldValue => (int)((object[])fieldValue)[0]).ToList();
        }

        private static object GetRecordOptionValue(IEnumerable<object> options, string optionName)
        {
            if (options == null)
            {
                return null;
            }

            // Options are [name, value] pairs matched by exact, case-sensitive name. The first
            // match's value is returned, or null when none matches; an element that is not an
            // array throws.
            return (from object[] option in options where option[0] as string == optionName select option[1]).FirstOrDefault();
        }
        private static string GetRecordOptionValueAsString(object[] options, string optionName)
        {
            // A value that is not a string, such as the array used for KeyFields, yields null
            // here.
            return GetRecordOptionValue(options, optionName) as string;
        }
    }
}
