/*
 * Reads, writes and deletes records in the QueryInformation (Q5) info area, and reads or updates
 * records in the FormatTemplate info area, through the core session's raw cursors. Each public
 * method first gets ISession and the info area service from the service locator. It quietly
 * returns, or returns false or null, when either is missing. The save and delete methods first
 * call FindExistingQ5RecordId to look up the one record that matches a query information type and
 * entity id. The save methods may then read that record back so its sharing and description values
 * are kept. All cursors share one flag set that switches off rights checks and data events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.BusinessObjects.InfoAreas;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data.Analysis;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Data
{
    public static class FormatFlagWriter
    {
        /// <summary>
        /// Flag set used by every cursor in this class. It disables data events, rights checks and
        /// exclusive locking, and enables validation and relevance locking, which the
        /// WithoutRightsCheck method names reflect.
        /// </summary>
        private const CursorFlags ReadAndWriteCursorFlags = CursorFlags.DataEventsDisabled | CursorFlags.RightsCheckDisabled |
                                                            CursorFlags.ValidationEnabled |
                                                            CursorFlags.ExclusiveLockDisabled |
                                                            CursorFlags.RelevanceLockEnabled;
        /// <summary>
        /// Stores formatFlag as its decimal string in the flags field of the FormatTemplate record
        /// identified by recordId, so 5 is written as "5". It returns without writing when the
        /// session or the FormatTemplate service is unavailable, and the caller gets no signal that
        /// the write was skipped.
        /// </summary>
        public static void WriteFormatFlag(IServiceLocator services, RecordId recordId, int formatFlag)
        {
            var session = services.Get<ISession>();
            if (session == null) return;

            var formatInfoArea = services.GetInfoAreaService(InfoArea.FormatTemplate);
            if (formatInfoArea == null) return;
            var infoAreaIndex = formatInfoArea.Schema.InfoAreaIndex;

            // The write cursor is bound to the target record through its 64-bit id, and only the
            // single flags field listed below is sent.
            using (var cursor = session.CreateWriteCursor(infoAreaIndex, recordId.ToInt64()))
            {
                cursor.Fields = new[]
                {
                    new WriteCursorField
                    {
                        FieldId = (int) GeminiFormat.FlagsField,
                        Value = formatFlag.ToString()
                    }
                };
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                // Fields and flags are set before Open. The using block still disposes the cursor
                // if Write throws before Close is reached.
                cursor.Open();
                cursor.Write();
                cursor.Close();
            }
        }

        /// <summary>
        /// Writes the Q5 record keyed by queryInformationType and entityId from the values of
        /// query. If doNotOverwriteExistingValues is set and a record exists, the stored
        /// SharedWith, Description, IsReadOnly and SharedToAll values are first copied into query.
        /// So query changes as a side effect, and those four values are written back unchanged.
        /// Name, owner, privacy and the used id lists still come from query.
        /// </summary>
        public static void SaveQ5RecordForQueryWithoutRightsCheck(IServiceLocator services, long entityId, IBookmark query, QueryInformationType queryInformationType, bool doNotOverwriteExistingValues)
        {
            var coreSession = services.Get<ISession>();
            if (coreSession == null)
                return;

            var infoAreaService = services.GetInfoAreaService(InfoArea.QueryInformation);
            if (infoAreaService == null)
                return;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;
            // 0 means that no record matched the type and entity id.
            var existingRecordId = FindExistingQ5RecordId(coreSession, entityId, queryInformationType, infoAreaIndex);

            if (doNotOverwriteExistingValues && existingRecordId != 0) // read values and copy them to the query
            {
                var queryInformationRecord = new Bookmark();
                // This repeats the same type/entity lookup to fetch the stored values into a
                // temporary Bookmark. Its bool result is ignored because existingRecordId has
                // already shown a match.
                ReadQ5RecordDataForQueryWithoutRightsCheck(services, entityId, queryInformationRecord, queryInformationType);
                query.SharedWith = queryInformationRecord.SharedWith;
                query.Description = queryInformationRecord.Description;
                query.IsReadOnly = queryInformationRecord.IsReadOnly;
                query.SharedToAll = queryInformationRecord.SharedToAll;
            }

            // existingRecordId is passed as it is, including 0 when nothing matched, so a save for
            // a type and entity that already has a record addresses that record.
            using (var cursor = coreSession.CreateWriteCursor(infoAreaIndex, feContactRecordId: existingRecordId))
            {
                // Booleans are stored as the session's yes or no character. The read methods treat
                // any value other than the yes character, including empty, as false.
                cursor.Fields = new[]
                {
                    new WriteCursorField { FieldId = (int) QueryInformationField.Type, Value = ((int) queryInformationType).ToString() }, // typ e.g. KM,KA
                    new WriteCursorField { FieldId = (int) QueryInformationField.EntityId, Value = entityId.ToString() }, // entity id (e.g. kampgnid or aktionnr)
                    new WriteCursorField { FieldId = (int) QueryInformationField.SharedWith, Value = query.SharedWith }, // shared with username
                    new WriteCursorField { FieldId = (int) QueryInformationField.UsedInfoAreaIds, Value = query.UsedInfoAreaIds }, // used info areas, e.g. 48,27
                    new WriteCursorField { FieldId = (int) QueryInformationField.IsReadOnly, Value = (query.IsReadOnly ? coreSession.YesCharacter : coreSession.NoCharacter).ToString() }, // readonly
                    new WriteCursorField { FieldId = (int) QueryInformationField.Description, Value = query.Description }, // description
                    new WriteCursorField { FieldId = (int) QueryInformationField.Name, Value = query.Name }, // name
                    new WriteCursorField { FieldId = (int) QueryInformationField.OwnerUsername, Value = query.OwnerUserName }, // owner
                    new WriteCursorField { FieldId = (int) QueryInformationField.IsPrivate, Value = (query.IsPrivate ? coreSession.YesCharacter : coreSession.NoCharacter).ToString() }, // is private
                    new WriteCursorField { FieldId = (int) QueryInformationField.UsedFieldIds, Value = query.UsedFieldIds }, // used fields, e.g. 40001,40002...
                    new WriteCursorField { FieldId = (int) QueryInformationField.SharedToAll, Value = (query.SharedToAll ? coreSession.YesCharacter : coreSession.NoCharacter).ToString() } // shared to all
                };
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                cursor.Open();
                cursor.Write();
                cursor.Close();
            }
        }

        /// <summary>
        /// Returns the 64-bit record id of the first Q5 record whose type and entity id fields
        /// match, or 0 when none does. Fields 0 and 1 are read and parsed as the stat number and
        /// sequence number that RecordId.FromStatNoSeqNo combines. int.Parse throws if either value
        /// is not numeric.
        /// </summary>
        private static long FindExistingQ5RecordId(ISession coreSession, long entityId, QueryInformationType queryInformationType, int infoAreaIndex)
        {
            long existingRecordId = 0;
            using (var cursor = coreSession.CreateReadCursorMD())
            {
                var infoAreaConfig = cursor.CreateInfoAreaSettings();
                infoAreaConfig.FieldIds = new[] { 0, 1 }; //read recordId of InfoAreaQ5
                infoAreaConfig.InfoAreaIndex = infoAreaIndex;
                infoAreaConfig.MaxRecords = 1;
                infoAreaConfig.ReadDirection = CursorReadDirection.Forward;
                infoAreaConfig.Flags = 0;

                //Q5: FT, FID
                infoAreaConfig.Filter = string.Format("F{0}={1} AND F{2}={3}", (int)QueryInformationField.Type, (int)queryInformationType, (int)QueryInformationField.EntityId, entityId);

                // The filter above compares the type field with the enum's integer value and the
                // entity id field with entityId. For example, type value 3 and entity 42 give
                // "F<type>=3 AND F<entity>=42", with the two field numbers filled in.
                cursor.InfoAreaSettings = infoAreaConfig;
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                // MaxRecords is 1 on both the info area settings and the cursor, so only the first
                // match counts even if several records share a type and entity.
                cursor.MaxRecords = 1;

                cursor.Open();

                var result = new CursorMDResultRow();
                if (cursor.Read(result))
                {
                    // Values come back in FieldIds order, so data[0] is field 0 and data[1] is
                    // field 1.
                    var data = result.InfoAreaResults.First().Values;
                    var statNo = int.Parse(data[0]);
                    var subSeqNo = int.Parse(data[1]);
                    existingRecordId = RecordId.FromStatNoSeqNo(statNo, subSeqNo).ToInt64();
                }
                cursor.Close();
            }
            return existingRecordId;
        }

        /// <summary>
        /// Fills query with the stored used info area ids, SharedWith, IsReadOnly, Description,
        /// used field ids and SharedToAll of the Q5 record that matches queryInformationType and
        /// entityId, and returns whether a record was found. It returns false without touching
        /// query when the session or service is missing or nothing matches. Name, owner and privacy
        /// are not read.
        /// </summary>
        public static bool ReadQ5RecordDataForQueryWithoutRightsCheck(IServiceLocator services, long entityId, IBookmark query, QueryInformationType queryInformationType)
        {
            var coreSession = services.Get<ISession>();
            if (coreSession == null)
                return false;

            var infoAreaService = services.GetInfoAreaService(InfoArea.QueryInformation);
            if (infoAreaService == null)
                return false;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;

            bool result;
            using (var cursor = coreSession.CreateReadCursorMD())
            {
                var infoAreaConfig = cursor.CreateInfoAreaSettings();
                // Values are returned in this order, so data[0] to data[5] are fields 5, 4, 6, 7,
                // 11 and 12. Reordering this array means the assignments below must change with
                // it.
                infoAreaConfig.FieldIds = new[] { 5, 4, 6, 7, 11, 12 };
                infoAreaConfig.InfoAreaIndex = infoAreaIndex;
                infoAreaConfig.MaxRecords = 1;
                infoAreaConfig.ReadDirection = CursorReadDirection.Forward;
                infoAreaConfig.Flags = 0;

                //Q5: FT, FID
                infoAreaConfig.Filter = string.Format("F{0}={1} AND F{2}={3}", (int)QueryInformationField.Type, (int)queryInformationType, (int)QueryInformationField.EntityId, entityId);

                cursor.InfoAreaSettings = infoAreaConfig;
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                cursor.MaxRecords = 1;

                cursor.Open();

                var cursorRow = new CursorMDResultRow();
                // Only the first matching record is read, and result also serves as the method's
                // return value.
                result = cursor.Read(cursorRow);
                if (result)
                {
                    var data = cursorRow.InfoAreaResults.First().Values;
                    query.UsedInfoAreaIds = data[0];
                    query.SharedWith = data[1];
                    // A flag field is true only when it equals the session's yes character. An
                    // empty value or any other value reads as false.
                    query.IsReadOnly = data[2] == coreSession.YesCharacter.ToString();
                    query.Description = data[3];
                    query.UsedFieldIds = data[4];
                    query.SharedToAll = data[5] == coreSession.YesCharacter.ToString();
                }
                cursor.Close();
            }

            return result;
        }

        //used for analysis

        public static void SaveQ5RecordForAnalysisWithoutRightsCheck(IServiceLocator services, UnitListItem item, IAnalysisListEntry analysisListEntry, QueryInformationType queryInformationType, bool doNotOverwriteExistingValues)
        {
            // Analysis counterpart of SaveQ5RecordForQueryWithoutRightsCheck. The entity id and
            // owner come from item, and every other field comes from analysisListEntry. With
            // doNotOverwriteExistingValues set and an existing record, the stored SharedWith,
            // Description, IsReadOnly and SharedToAll values are copied into analysisListEntry
            // before the write.
            var coreSession = services.Get<ISession>();
            if (coreSession == null)
                return;

            var infoAreaService = services.GetInfoAreaService(InfoArea.QueryInformation);
            if (infoAreaService == null)
                return;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;
            var existingRecordId = FindExistingQ5RecordId(coreSession, item.EntityId, queryInformationType, infoAreaIndex);

            if (doNotOverwriteExistingValues && existingRecordId != 0) // read values and copy them to the query
            {
                var queryInformationRecord = new Bookmark();
                // The stored values are read through the query read method into a temporary
                // Bookmark and then copied across. ReadQ5RecordDataForAnalysisWithoutRightsCheck
                // is not used here.
                ReadQ5RecordDataForQueryWithoutRightsCheck(services, item.EntityId, queryInformationRecord, queryInformationType);
                analysisListEntry.SharedWith = queryInformationRecord.SharedWith;
                analysisListEntry.Description = queryInformationRecord.Description;
                analysisListEntry.IsReadOnly = queryInformationRecord.IsReadOnly;
                analysisListEntry.SharedToAll = queryInformationRecord.SharedToAll;
            }

            // As in the query save, the id found above, or 0, selects the record to write.
            using (var cursor = coreSession.CreateWriteCursor(infoAreaIndex, feContactRecordId: existingRecordId))
            {
                cursor.Fields = new[]
                {
                    new WriteCursorField { FieldId = (int) QueryInformationField.Type, Value = ((int) queryInformationType).ToString() }, // typ e.g. KM,KA
                    new WriteCursorField { FieldId = (int) QueryInformationField.EntityId, Value = item.EntityId.ToString() }, // entity id (e.g. kampgnid or aktionnr)
                    new WriteCursorField { FieldId = (int) QueryInformationField.SharedWith, Value = analysisListEntry.SharedWith }, // shared with username
                    new WriteCursorField { FieldId = (int) QueryInformationField.UsedInfoAreaIds, Value = analysisListEntry.UsedInfoAreaIds }, // used info areas, e.g. 48,27
                    new WriteCursorField { FieldId = (int) QueryInformationField.IsReadOnly, Value = (analysisListEntry.IsReadOnly ? coreSession.YesCharacter : coreSession.NoCharacter).ToString() }, // readonly
                    new WriteCursorField { FieldId = (int) QueryInformationField.Description, Value = analysisListEntry.Description }, // description
                    new WriteCursorField { FieldId = (int) QueryInformationField.Name, Value = analysisListEntry.Name }, // name
                    new WriteCursorField { FieldId = (int) QueryInformationField.OwnerUsername, Value = item.UserName }, // owner
                    new WriteCursorField { FieldId = (int) QueryInformationField.IsPrivate, Value = (analysisListEntry.Private ? coreSession.YesCharacter : coreSession.NoCharacter).ToString() }, // is private
                    new WriteCursorField { FieldId = (int) QueryInformationField.UsedFieldIds, Value = analysisListEntry.UsedFieldIds }, // used fields, e.g. 40001,40002...
                    new WriteCursorField { FieldId = (int) QueryInformationField.SharedToAll, Value = (analysisListEntry.SharedToAll ? coreSession.YesCharacter : coreSession.NoCharacter).ToString() } // shared to all
                };
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                cursor.Open();
                cursor.Write();
                cursor.Close();
            }
        }

        /// <summary>
        /// Same read as ReadQ5RecordDataForQueryWithoutRightsCheck, but it fills analysisListEntry
        /// and takes an int entity id, which is formatted into the filter the same way.
        /// </summary>
        public static bool ReadQ5RecordDataForAnalysisWithoutRightsCheck(IServiceLocator services, int entityId, IAnalysisListEntry analysisListEntry, QueryInformationType queryInformationType)
        {
            var coreSession = services.Get<ISession>();
            if (coreSession == null)
                return false;

            var infoAreaService = services.GetInfoAreaService(InfoArea.QueryInformation);
            if (infoAreaService == null)
                return false;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;

            bool result;
            using (var cursor = coreSession.CreateReadCursorMD())
            {
                var infoAreaConfig = cursor.CreateInfoAreaSettings();
                // Same field order as the query read: data[0] to data[5] are fields 5, 4, 6, 7, 11
                // and 12.
                infoAreaConfig.FieldIds = new[] { 5, 4, 6, 7, 11, 12 };
                infoAreaConfig.InfoAreaIndex = infoAreaIndex;
                infoAreaConfig.MaxRecords = 1;
                infoAreaConfig.ReadDirection = CursorReadDirection.Forward;
                infoAreaConfig.Flags = 0;

                //Q5: FT, FID
                infoAreaConfig.Filter = string.Format("F{0}={1} AND F{2}={3}", (int)QueryInformationField.Type, (int)queryInformationType, (int)QueryInformationField.EntityId, entityId);

                cursor.InfoAreaSettings = infoAreaConfig;
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                cursor.MaxRecords = 1;

                cursor.Open();

                var cursorRow = new CursorMDResultRow();
                result = cursor.Read(cursorRow);
                if (result)
                {
                    var data = cursorRow.InfoAreaResults.First().Values;
                    analysisListEntry.UsedInfoAreaIds = data[0];
                    analysisListEntry.SharedWith = data[1];
                    analysisListEntry.IsReadOnly = data[2] == coreSession.YesCharacter.ToString();
                    analysisListEntry.Description = data[3];
                    analysisListEntry.UsedFieldIds = data[4];
                    analysisListEntry.SharedToAll = data[5] == coreSession.YesCharacter.ToString();
                }
                cursor.Close();
            }
            return result;
        }

        /// <summary>
        /// Deletes the Q5 record that matches queryInformationType and entityId. Nothing happens
        /// when the session or service is missing or no record matches.
        /// </summary>
        public static void DeleteQ5Record(IServiceLocator services, long entityId, QueryInformationType queryInformationType)
        {
            var coreSession = services.Get<ISession>();
            if (coreSession == null)
                return;

            var infoAreaService = services.GetInfoAreaService(InfoArea.QueryInformation);
            if (infoAreaService == null)
                return;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;
            var existingRecordId = FindExistingQ5RecordId(coreSession, entityId, queryInformationType, infoAreaIndex);
            if (existingRecordId == 0) // no record to delete
                return;

            // Deletion goes through a read cursor opened on the Q5 info area with the shared
            // flags. The record is chosen by the id found above, not by the cursor's position.
            using (var cursor = coreSession.CreateReadCursor(infoAreaIndex))
            {
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Open();
                cursor.Delete(feContactRecordId: existingRecordId);
                cursor.Close();
            }
        }

        /// <summary>
        /// Lists the Q5 records whose SharedWith field is the literal '$curRep' or '$curGroup' and
        /// non-empty, or whose SharedToAll field holds the session's yes character. The list can be
        /// narrowed by entityId, where -1 means no entity filter, and by queryInformationType,
        /// where null means no type filter. It returns null when the session or service is missing,
        /// and an empty list when nothing matches.
        /// </summary>
        public static IReadOnlyList<InfoAreaQ5> ReadQ5QueryRecordsSharedToCurrentRep(IServiceLocator services, long entityId = -1, QueryInformationType? queryInformationType = null) //optional filters
        {
            var result = new List<InfoAreaQ5>();

            var coreSession = services.Get<ISession>();

            if (coreSession == null)
                return null;

            var infoAreaService = services.GetInfoAreaService(InfoArea.QueryInformation);
            if (infoAreaService == null)
                return null;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;

            using (var cursor = coreSession.CreateReadCursorMD())
            {
                var infoAreaConfig = cursor.CreateInfoAreaSettings();

                // Read order: data[0] to data[10] are fields 3, 9, 10, 8, 2, 5, 4, 6, 7, 11 and
                // 12, matching the InfoAreaQ5 initializer below.
                infoAreaConfig.FieldIds = new[] {3, 9, 10, 8, 2, 5, 4, 6, 7, 11, 12,};

                infoAreaConfig.InfoAreaIndex = infoAreaIndex;
                infoAreaConfig.MaxRecords = int.MaxValue;
                infoAreaConfig.ReadDirection = CursorReadDirection.Forward;
                infoAreaConfig.Flags = 0;

                // In the format string, {0} is the yes character, {1} the SharedWith field number
                // and {2} the SharedToAll field number. The whole OR is wrapped in parentheses, so
                // the optional conditions prefixed below apply to both branches.
                var filter = string.Format("(((F{1}='$curRep' OR (F{1}='$curGroup')) AND F{1}<>'') OR F{2}='{0}')",
                    coreSession.YesCharacter,(int)QueryInformationField.SharedWith, (int)QueryInformationField.SharedToAll);

                if (queryInformationType != null)
                {
                    filter = string.Format("F{0}={1} AND ", (int) QueryInformationField.Type, (int)queryInformationType) + filter;
                }

                // The entity condition is prepended after the type condition. With both set,
                // entityId 7 and type value 3 give "F<entity>=7 AND F<type>=3 AND (...)".
                if (entityId !=-1)
                {
                    filter = string.Format("F{0}={1} AND ", (int)QueryInformationField.EntityId, entityId) + filter;
                }

                infoAreaConfig.Filter = filter;

                cursor.InfoAreaSettings = infoAreaConfig;
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                cursor.MaxRecords = int.MaxValue;

                cursor.Open();

                var cursorRow = new CursorMDResultRow();
                // Rows are read until the cursor reports no more. MaxRecords is int.MaxValue on
                // both the settings and the cursor, so the read is effectively unbounded.
                while (cursor.Read(cursorRow))
                {
                    var data = cursorRow.InfoAreaResults.First().Values;
                    // long.Parse and int.Parse throw when the entity id or type field is not
                    // numeric, and that aborts the whole list.
                    var query = new InfoAreaQ5
                    {
                        EntityId = long.Parse(data[0]),
                        CreatedBy = data[1],
                        IsPrivate = data[2] == coreSession.YesCharacter.ToString(),
                        Name = data[3],
                        Type = (QueryInformationType)int.Parse(data[4]),
                        UsedInfoArea = data[5],
                        SharedWith = data[6],
                        ReadOnly = data[7] == coreSession.YesCharacter.ToString(),
                        Description = data[8],
                        UsedFields = data[9],
                        SharedToAll = data[10] == coreSession.YesCharacter.ToString(),

                    };
                    result.Add(query);
                }
                cursor.Close();
            }
            return result;
        }

        /// <summary>
        /// Reads the FormatTemplate records whose field 1 equals 32 and whose id is among
        /// entityIds, and turns each into a Bookmark marked private and shared from external
        /// storage. A null or empty entityIds yields an empty list. A missing session, service or
        /// ITypeConverter yields null.
        /// </summary>
        public static IReadOnlyList<IBookmark> ReadFormatQueriesViaEntityIdsWithoutRightsCheck(IServiceLocator services, long[] entityIds)
        {
            var result = new List<Bookmark>();
            if (entityIds == null || !entityIds.Any())
                return result;

            var recordIds = entityIds.Select(RecordId.FromInt64).ToArray();

            var session = services.Get<ISession>();
            if (session == null)
                return null;

            var infoAreaService = services.GetInfoAreaService(InfoArea.FormatTemplate);
            if (infoAreaService == null)
                return null;
            var typeConverter = services.Get<ITypeConverter>();
            if (typeConverter == null)
                return null;
            var infoAreaIndex = infoAreaService.Schema.InfoAreaIndex;

            using (var cursor = session.CreateReadCursorMD())
            {
                var infoAreaConfig = cursor.CreateInfoAreaSettings();
                // Values come back in this order: data[1] and data[2] are the last write date and
                // time, data[3] and data[4] the creation date and time, data[5] the owner, data[7]
                // the name and data[8] the flags.
                infoAreaConfig.FieldIds = new[]
                {
                    2,
                    4011, // last write date
                    4016, // last write time
                    4010, // creation date
                    4015, // creation time
                    8, // owner
                    1,
                    4, // name
                    25, // flags
                    0,
                    3
                };
                infoAreaConfig.InfoAreaIndex = infoAreaIndex;
                infoAreaConfig.MaxRecords = int.MaxValue;
                infoAreaConfig.ReadDirection = CursorReadDirection.Forward;
                infoAreaConfig.Flags = 0;
                // The entityIds are joined with commas into the id list, so {10, 20} gives "F1=32
                // AND FID=(10,20)".
                infoAreaConfig.Filter = string.Format("F{0}=32 AND FID=({1})",
                    1,
                    string.Join(",", entityIds));

                cursor.InfoAreaSettings = infoAreaConfig;
                cursor.Flags = ReadAndWriteCursorFlags;
                cursor.Flags2 = CursorFlags2.ProtocolEnabled;
                cursor.MaxRecords = int.MaxValue;

                cursor.Open();

                var cursorRow = new CursorMDResultRow();
                while (cursor.Read(cursorRow))
                {
                    // The row's RecordId is used both for the Uri and for EnityId.
                    var record = cursorRow.InfoAreaResults.First();
                    var data = record.Values;
                    // Flag bits are tested with a bitwise AND against FormatFlags values, so one
                    // record can be both a quick query and used by mail merge. FormatFlag keeps
                    // the raw number, with 0 passed as the converter's default. The name is used
                    // for both Name and Label.
                    var query = new Bookmark
                    {
                        Name = data[7],
                        OwnerUserName = data[5],
                        Label = data[7],
                        LastWriteTime = typeConverter.ToDateTime(data[1], data[2]),
                        CreationTime = typeConverter.ToDateTime(data[3], data[4]),
                        IsPrivate = true, // always true for formats
                        IsQuickQuery = ((data[8].To<int>() & FormatFlags.QuickQuery.To<int>()) != 0),
                        IsUsedByMailMerge = ((data[8].To<int>() & FormatFlags.UsedByMailMerge.To<int>()) != 0),
                        FormatFlag = typeConverter.ToInt32(data[8], 0),
                        SharedFromExternalStorage = true,
                        Uri = UriTools.CreateUri(FormatType.Input, RecordId.FromInt64(record.RecordId)),
                        EnityId = record.RecordId
                    };
                    result.Add(query);
                }
                cursor.Close();
            }
            return result;
        }
    }
}
