// Stands in for the product's native CRM core engine: its read and write cursors over the records in memory.
// The multi-dimensional cursor runs a tree of info-area nodes: each node's filter, key, sort and MaxRecords select
// its records, a child node takes the records linked to its parent row (by ParentLinkId; InfoAreaCursorFlags.NotExisting
// keeps only parents without one), and every combination becomes a row with one result per node in tree order.
namespace update.Crm.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using update.Crm.Core.Contracts;

    internal static class RecordTools
    {
        /// <summary>A field's value as a cursor returns it: catalog codes become their texts unless codes are asked for.</summary>
        public static string Output(DataStore store, InfoArea area, Record record, int fieldId, CursorFlags flags)
        {
            string value = record == null ? string.Empty : record.Get(fieldId);
            CatalogDef catalog = store.Catalog(area.Field(fieldId));
            if (catalog == null || value.Length == 0 || (flags & (CursorFlags.NoCatalogs | CursorFlags.NoCatalogExpansion | CursorFlags.TranslatedCatalogId)) != 0)
            {
                return value;
            }

            CatalogEntry entry = catalog.Entries.FirstOrDefault(e => e.NumericValue.ToString(CultureInfo.InvariantCulture) == value);
            return entry == null ? value : entry.TextValue;
        }

        public static Record Find(InfoArea area, long recordId)
        {
            Record record;
            if (!area.Records.TryGetValue(recordId, out record))
            {
                throw new CoreException(Errors.RecordNotFound, string.Format(CultureInfo.InvariantCulture, "Record {0} of info area {1} does not exist.", new StatSeqNo(recordId), area.InfoAreaId));
            }

            return record;
        }

        public static Link FindLink(InfoArea area, InfoArea other, int linkId)
        {
            Link link = area.FindLink(other, linkId);
            if (link == null)
            {
                throw Errors.Internal("Info area {0} has no link {1} to info area {2}.", area.InfoAreaId, linkId, other.InfoAreaId);
            }

            return link;
        }

        /// <summary>The records of the other info area that are linked to the record.</summary>
        public static IEnumerable<Record> Linked(InfoArea area, Record record, InfoArea other, int linkId)
        {
            Link link = FindLink(area, other, linkId);
            return other.Records.Values.Where(o => link.Links(record, o));
        }

        /// <summary>The test that a record is linked to each of the references (or is the referenced record of its own info area); a reference to a missing record fails at once.</summary>
        public static Func<Record, bool> LinkedTo(DataStore store, InfoArea area, LinkRecordReference[] references)
        {
            Func<Record, bool> test = r => true;
            foreach (LinkRecordReference reference in references ?? new LinkRecordReference[0])
            {
                InfoArea other = store.Area(reference.InfoAreaIndex);
                Record linked = Find(other, reference.RecordId);
                Func<Record, bool> previous = test;
                if (other == area && area.FindLink(other, reference.LinkId) == null)
                {
                    // a record of the info area itself, where it has no link to itself, is that record
                    test = r => previous(r) && r.Id == linked.Id;
                    continue;
                }

                Link link = FindLink(area, other, reference.LinkId);
                test = r => previous(r) && link.Links(r, linked);
            }

            return test;
        }

        public static IEnumerable<Record> Sort(DataStore store, InfoArea area, IEnumerable<Record> records, SortField[] sortFields, CursorFlags flags)
        {
            var list = records.ToList();
            list.Sort((x, y) =>
                {
                    foreach (SortField sort in sortFields ?? new SortField[0])
                    {
                        bool codes = (sort.Flags & SortFieldFlags.CatalogCode) != 0;
                        int result = FilterExpression.Compare(
                            codes ? x.Get(sort.FieldId) : Output(store, area, x, sort.FieldId, flags),
                            codes ? y.Get(sort.FieldId) : Output(store, area, y, sort.FieldId, flags),
                            codes || FilterExpression.IsNumeric(area.Field(sort.FieldId)));
                        if (result != 0)
                        {
                            return sort.Descending ? -result : result;
                        }
                    }

                    return x.Id.CompareTo(y.Id);
                });
            return list;
        }

        /// <summary>The key ranges of a cursor key: a field's value from MinValue to MaxValue, or equal to MinValue alone.</summary>
        public static Func<Record, bool> KeyTest(InfoArea area, CursorKey key)
        {
            if (key == null || key.KeyFieldRanges == null)
            {
                return r => true;
            }

            return r => key.KeyFieldRanges.All(range =>
                {
                    bool numeric = FilterExpression.IsNumeric(area.Field(range.FieldId));
                    string value = r.Get(range.FieldId);
                    return range.MaxValue == null
                        ? range.MinValue == null || FilterExpression.Compare(value, range.MinValue, numeric) == 0
                        : (range.MinValue == null || FilterExpression.Compare(value, range.MinValue, numeric) >= 0) && FilterExpression.Compare(value, range.MaxValue, numeric) <= 0;
                });
        }
    }

    internal sealed class ResultRow : ICursorResultRow
    {
        public string[] Values { get; set; }
    }

    internal sealed class ReadCursor : IReadCursor
    {
        private readonly CoreSession _session;
        private readonly InfoArea _area;

        public ReadCursor(CoreSession session, InfoArea area)
        {
            _session = session;
            _area = area;
            Flags = CursorFlags.ReadRecordCheckViewRights;
        }

        public CursorFlags Flags { get; set; }
        public int[] FieldIds { get; set; }
        public int MaxRecords { get; set; }
        public LinkRecordReference[] LinkRecordReferences { get; set; }
        public Message[] Messages { get { return new Message[0]; } }

        public void Open() { }
        public void Close() { }
        public void Dispose() { }
        public ICursorResultRow CreateResultRow() { return new ResultRow(); }

        public bool Read(long recordId, ICursorResultRow row)
        {
            DataStore store = _session.Store;
            lock (store)
            {
                Record record;
                if (!_area.Records.TryGetValue(recordId, out record) || !RecordTools.LinkedTo(store, _area, LinkRecordReferences)(record))
                {
                    return false;
                }

                ((ResultRow)row).Values = (FieldIds ?? new int[0]).Select(f => RecordTools.Output(store, _area, record, f, Flags)).ToArray();
                return true;
            }
        }

        public BlobInfo ReadBlob(long recordId, Stream output)
        {
            byte[] blob = Blob(recordId);
            output.Write(blob, 0, blob.Length);
            return new BlobInfo { Length = blob.Length };
        }

        public BlobInfo ReadBlob(long recordId, XmlWriter output)
        {
            byte[] blob = Blob(recordId);
            if (blob.Length > 0)
            {
                using (XmlReader reader = XmlReader.Create(new MemoryStream(blob)))
                {
                    output.WriteNode(reader, true);
                }
            }

            return new BlobInfo { Length = blob.Length };
        }

        public ConditionalRight[] CheckConditionalRights(long recordId, FieldAndValue[] values, CheckConditionalRightsOptions options)
        {
            lock (_session.Store)
            {
                return ConditionalRights(RecordTools.Find(_area, recordId).Clone(), values);
            }
        }

        public ConditionalRight[] CheckConditionalRights(FieldAndValue[] values, CheckConditionalRightsOptions options)
        {
            lock (_session.Store)
            {
                return ConditionalRights(new Record(), values);
            }
        }

        /// <summary>The conditional rights whose filter the record passes, with the values given ("#code" for a catalog) in place of its own.</summary>
        private ConditionalRight[] ConditionalRights(Record record, FieldAndValue[] values)
        {
            foreach (FieldAndValue value in values ?? new FieldAndValue[0])
            {
                record.Values[value.FieldId] = value.Value != null && value.Value.StartsWith("#", StringComparison.Ordinal) ? value.Value.Substring(1) : value.Value;
            }

            DataStore store = _session.Store;
            return store.ConditionalRights.Where(r => r.InfoAreaId == _area.InfoAreaId && FilterExpression.Parse(r.Filter, _area, store)(record)).Select(r => r.Right).ToArray();
        }

        public void Delete(long feContactRecordId, int flags = 0)
        {
            lock (_session.Store)
            {
                RecordTools.Find(_area, feContactRecordId);
                _area.Records.Remove(feContactRecordId);
                _session.Store.Save();
            }
        }

        private byte[] Blob(long recordId)
        {
            lock (_session.Store)
            {
                return RecordTools.Find(_area, recordId).Blob ?? new byte[0];
            }
        }
    }

    internal sealed class InfoAreaSettings : IReadCursorMDInfoAreaSettings
    {
        public int InfoAreaIndex { get; set; }
        public string Alias { get; set; }
        public int[] FieldIds { get; set; }
        public string Filter { get; set; }
        public SortField[] SortFields { get; set; }
        public CursorReadDirection ReadDirection { get; set; }
        public CursorKey Key { get; set; }
        public int ParentLinkId { get; set; }
        public int MaxRecords { get; set; }
        public InfoAreaCursorFlags Flags { get; set; }
        public InfoAreaCursorFlags2 Flags2 { get; set; }
        public IReadCursorMDInfoAreaSettings[] Children { get; set; }
    }

    internal sealed class ReadCursorMD : IReadCursorMD
    {
        private readonly CoreSession _session;
        private readonly Dictionary<IReadCursorMDInfoAreaSettings, Func<Record, bool>> _tests = new Dictionary<IReadCursorMDInfoAreaSettings, Func<Record, bool>>();
        private List<ReadCursorMDInfoAreaResult[]> _rows;
        private int _position;

        public ReadCursorMD(CoreSession session)
        {
            _session = session;
        }

        public CursorFlags Flags { get; set; }
        public CursorFlags2 Flags2 { get; set; }
        public int MaxRecords { get; set; }
        public int SkipRows { get; set; }
        public RecordReference SelectionRecord { get; set; }
        public LinkRecordReference[] LinkRecordReferences { get; set; }
        public IReadCursorMDInfoAreaSettings InfoAreaSettings { get; set; }
        public int TotalRows { get; private set; }
        public int SkippedRows { get; private set; }

        public IReadCursorMDInfoAreaSettings CreateInfoAreaSettings()
        {
            return new InfoAreaSettings { ParentLinkId = -1 };
        }

        public void Open()
        {
            if (InfoAreaSettings == null)
            {
                throw Errors.Internal("The cursor has no info area settings.");
            }

            DataStore store = _session.Store;
            lock (store)
            {
                _tests.Clear();
                InfoArea area = store.Area(InfoAreaSettings.InfoAreaIndex);
                Func<Record, bool> linked = RecordTools.LinkedTo(store, area, LinkRecordReferences);
                var rows = new List<ReadCursorMDInfoAreaResult[]>();
                foreach (Record record in Select(InfoAreaSettings, area, area.Records.Values.Where(linked)))
                {
                    rows.AddRange(Expand(InfoAreaSettings, area, record));
                }

                TotalRows = rows.Count;
                if (MaxRecords > 0 && rows.Count > MaxRecords)
                {
                    rows.RemoveRange(MaxRecords, rows.Count - MaxRecords);
                }

                SkippedRows = Math.Min(Math.Max(SkipRows, 0), rows.Count);
                _rows = rows.Skip(SkippedRows).ToList();
                _position = 0;
            }
        }

        public bool Read(CursorMDResultRow row)
        {
            if (_rows == null)
            {
                Open();
            }

            if (_position >= _rows.Count)
            {
                return false;
            }

            row.InfoAreaResults = _rows[_position++];
            return true;
        }

        public int ReadCount()
        {
            if (_rows == null)
            {
                Open();
            }

            return TotalRows;
        }

        public void Close()
        {
            _rows = null;
        }

        public void Dispose()
        {
            Close();
        }

        public IJob<IReadCursorMDReader> CreateJob()
        {
            return new Job<IReadCursorMDReader>(() =>
                {
                    if (_rows == null)
                    {
                        Open();
                    }

                    return this;
                });
        }

        public void WriteTo(TextWriter writer)
        {
            writer.Write(string.Format(CultureInfo.InvariantCulture, "MaxRecords={0}, SkipRows={1}, Flags={2}: ", MaxRecords, SkipRows, Flags));
            Write(writer, InfoAreaSettings);
        }

        private static void Write(TextWriter writer, IReadCursorMDInfoAreaSettings settings)
        {
            if (settings == null)
            {
                return;
            }

            writer.Write(string.Format(CultureInfo.InvariantCulture, "{0}#{1}({2})", settings.InfoAreaIndex, settings.ParentLinkId, string.Join(",", settings.FieldIds ?? new int[0])));
            if (!string.IsNullOrEmpty(settings.Filter))
            {
                writer.Write(" WHERE " + settings.Filter);
            }

            foreach (IReadCursorMDInfoAreaSettings child in settings.Children ?? new IReadCursorMDInfoAreaSettings[0])
            {
                writer.Write(" [");
                Write(writer, child);
                writer.Write("]");
            }
        }

        /// <summary>The node and its descendants in tree order (the order of a row's results).</summary>
        internal static IEnumerable<IReadCursorMDInfoAreaSettings> Nodes(IReadCursorMDInfoAreaSettings settings)
        {
            return new[] { settings }.Concat((settings.Children ?? new IReadCursorMDInfoAreaSettings[0]).SelectMany(Nodes));
        }

        private IEnumerable<Record> Select(IReadCursorMDInfoAreaSettings settings, InfoArea area, IEnumerable<Record> candidates)
        {
            Func<Record, bool> test;
            if (!_tests.TryGetValue(settings, out test))
            {
                Func<Record, bool> filter = FilterExpression.Parse(settings.Filter, area, _session.Store), key = RecordTools.KeyTest(area, settings.Key);
                _tests[settings] = test = r => filter(r) && key(r);
            }

            IEnumerable<Record> result = RecordTools.Sort(_session.Store, area, candidates.Where(test), settings.SortFields, Flags);
            if (settings.ReadDirection == CursorReadDirection.InclusiveBackward)
            {
                result = result.Reverse();
            }

            return settings.MaxRecords > 0 ? result.Take(settings.MaxRecords) : result;
        }

        private List<ReadCursorMDInfoAreaResult[]> Expand(IReadCursorMDInfoAreaSettings settings, InfoArea area, Record record)
        {
            var rows = new List<ReadCursorMDInfoAreaResult[]> { new[] { Result(settings, area, record) } };
            foreach (IReadCursorMDInfoAreaSettings child in settings.Children ?? new IReadCursorMDInfoAreaSettings[0])
            {
                InfoArea childArea = _session.Store.Area(child.InfoAreaIndex);
                var linked = Select(child, childArea, RecordTools.Linked(area, record, childArea, child.ParentLinkId)).ToList();
                List<ReadCursorMDInfoAreaResult[]> childRows;
                if ((child.Flags & InfoAreaCursorFlags.NotExisting) != 0)
                {
                    if (linked.Count > 0)
                    {
                        return new List<ReadCursorMDInfoAreaResult[]>();
                    }

                    childRows = new List<ReadCursorMDInfoAreaResult[]> { Nodes(child).Select(n => Result(n, null, null)).ToArray() };
                }
                else
                {
                    childRows = linked.SelectMany(r => Expand(child, childArea, r)).ToList();
                }

                rows = rows.SelectMany(parent => childRows.Select(c => parent.Concat(c).ToArray())).ToList();
            }

            return rows;
        }

        private ReadCursorMDInfoAreaResult Result(IReadCursorMDInfoAreaSettings settings, InfoArea area, Record record)
        {
            return new ReadCursorMDInfoAreaResult
                {
                    InfoAreaSettings = settings,
                    RecordId = record == null ? 0 : record.Id,
                    Values = (settings.FieldIds ?? new int[0]).Select(f => record == null ? string.Empty : RecordTools.Output(_session.Store, area, record, f, Flags)).ToArray()
                };
        }
    }

    /// <summary>Engine work that runs when executed; its error is kept and thrown on.</summary>
    internal sealed class Job<T> : IJob<T>
    {
        private readonly Func<T> _work;

        public Job(Func<T> work)
        {
            _work = work;
        }

        public bool IsComplete { get; private set; }
        public bool IsAborted { get; private set; }
        public Exception Error { get; private set; }
        public T Result { get; private set; }

        public void Execute()
        {
            if (IsAborted || IsComplete)
            {
                return;
            }

            try
            {
                Result = _work();
                IsComplete = true;
            }
            catch (Exception error)
            {
                Error = error;
                throw;
            }
        }

        public void Abort() { IsAborted = !IsComplete; }
        public void Dispose() { }
    }

    /// <summary>
    /// Reads the records of each info area's record ids; a row holds a result for every info area of the cursor: the
    /// record's own, and an empty one (record id 0) for each other info area.
    /// </summary>
    internal sealed class FavoritesCursor : IFavoritesCursor
    {
        private readonly CoreSession _session;
        private Queue<FavoritesCursorInfoAreaResult[]> _results;

        public FavoritesCursor(CoreSession session)
        {
            _session = session;
        }

        public int Flags { get; set; }
        public FavoritesCursorInfoAreaSettings[] InfoAreas { get; set; }

        public void Open()
        {
            DataStore store = _session.Store;
            lock (store)
            {
                _results = new Queue<FavoritesCursorInfoAreaResult[]>();
                FavoritesCursorInfoAreaSettings[] all = InfoAreas ?? new FavoritesCursorInfoAreaSettings[0];
                for (int k = 0; k < all.Length; k++)
                {
                    FavoritesCursorInfoAreaSettings settings = all[k];
                    InfoArea area = store.Area(settings.InfoAreaIndex);
                    var records = (settings.RecordIds ?? new long[0]).Where(area.Records.ContainsKey).Select(id => area.Records[id]);
                    foreach (Record record in RecordTools.Sort(store, area, records, settings.SortFields, CursorFlags.None))
                    {
                        _results.Enqueue(all.Select((other, j) => new FavoritesCursorInfoAreaResult
                            {
                                InfoAreaSettings = other,
                                RecordId = j == k ? record.Id : 0,
                                Values = (other.FieldIds ?? new int[0]).Select(f => j == k ? RecordTools.Output(store, area, record, f, CursorFlags.None) : string.Empty).ToArray()
                            }).ToArray());
                    }
                }
            }
        }

        public bool Fetch(FavoritesCursorResultRow row)
        {
            if (_results == null || _results.Count == 0)
            {
                return false;
            }

            row.InfoAreaResults = _results.Dequeue();
            return true;
        }

        public void Close() { _results = null; }
        public void Dispose() { Close(); }
    }

    internal sealed class WriteCursor : IWriteCursor
    {
        private readonly CoreSession _session;
        private readonly InfoArea _area;
        private long _recordId;

        public WriteCursor(CoreSession session, InfoArea area, long recordId)
        {
            _session = session;
            _area = area;
            _recordId = recordId;
        }

        public CursorFlags Flags { get; set; }
        public CursorFlags2 Flags2 { get; set; }
        public WriteCursorField[] Fields { get; set; }
        public WriteCursorField[] OldFields { get; set; }
        public LinkRecordReference[] LinkRecordReferences { get; set; }
        public Message[] Messages { get { return new Message[0]; } }
        public int[] FieldIdsThatAreDeniedByFieldRights { get { return new int[0]; } }

        public void Open()
        {
            if (_recordId != 0)
            {
                lock (_session.Store)
                {
                    RecordTools.Find(_area, _recordId);
                }
            }
        }

        public void Close() { }
        public void Dispose() { }

        /// <summary>Creates (record id 0) or updates the record with the fields and links, and keeps the system dates.</summary>
        public long Write()
        {
            DataStore store = _session.Store;
            lock (store)
            {
                bool isNew = _recordId == 0;
                Record record = isNew ? NewRecord() : RecordTools.Find(_area, _recordId);
                var values = (Fields ?? new WriteCursorField[0]).ToDictionary(f => f.FieldId, f => StoredValue(f.FieldId, f.Value));
                var links = (LinkRecordReferences ?? new LinkRecordReference[0])
                    .Select(l => new { Link = RecordTools.FindLink(_area, store.Area(l.InfoAreaIndex), l.LinkId), Record = RecordTools.Find(store.Area(l.InfoAreaIndex), l.RecordId) })
                    .ToList();

                foreach (var value in values)
                {
                    record.Values[value.Key] = value.Value;
                }

                if (isNew && _area.KeyCopyFields.Length == 2 && new[] { string.Empty, "0" }.Contains(record.Get(_area.KeyCopyFields[0])))
                {
                    var key = new StatSeqNo(record.Id);
                    record.Values[_area.KeyCopyFields[0]] = key.StatNo.ToString(CultureInfo.InvariantCulture);
                    record.Values[_area.KeyCopyFields[1]] = unchecked((uint)key.SeqNo).ToString(CultureInfo.InvariantCulture);
                }

                DateTime now = DateTime.Now;
                record.Values[isNew ? 4010 : 4011] = now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                record.Values[isNew ? 4015 : 4016] = now.ToString("HHmmssfff", CultureInfo.InvariantCulture);
                foreach (var link in links)
                {
                    // the declared direction's source record takes the other record's key into its link fields
                    Link declared = link.Link.Declared;
                    Record holder = declared == link.Link ? record : link.Record, keyed = declared == link.Link ? link.Record : record;
                    for (int i = 0; i < declared.SourceFields.Length; i++)
                    {
                        holder.Values[declared.SourceFields[i]] = keyed.Get(declared.TargetFields[i]);
                    }

                    foreach (var constant in declared.Constants)
                    {
                        holder.Values[constant.Key] = constant.Value;
                    }
                }

                _area.Records[record.Id] = record;
                store.Save();
                return _recordId = record.Id;
            }
        }

        public void WriteBlob(Stream input)
        {
            var buffer = new MemoryStream();
            input.CopyTo(buffer);
            SetBlob(buffer.ToArray());
        }

        public void WriteBlob(XmlReader input)
        {
            var buffer = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteNode(input, true);
            }

            SetBlob(buffer.ToArray());
        }

        public void ClearBlob()
        {
            SetBlob(null);
        }

        public PlausibilityCheckResult CheckPlausibility()
        {
            return CheckPlausibility(null);
        }

        /// <summary>The data model's must fields that are empty.</summary>
        public PlausibilityCheckResult CheckPlausibility(int[] fieldIds)
        {
            var messages = _area.Fields.Where(f => f.MustField && (fieldIds == null || fieldIds.Contains(f.FieldId)) && Value(f.FieldId).Length == 0)
                .Select(f => new Message
                    {
                        InfoAreaIndex = _area.InfoAreaIndex,
                        FieldId = f.FieldId,
                        MessageType = MessageType.Warning,
                        Source = _area.InfoAreaId,
                        Text = string.Format(CultureInfo.InvariantCulture, "The field '{0}' must not be empty.", f.Label)
                    }).ToArray();
            return new PlausibilityCheckResult { Success = messages.Length == 0, ChangedFields = new WriteCursorField[0], ChangedTriggerRecords = new ChangedTriggerRecord[0], Messages = messages };
        }

        public TriggerResult ExecuteTrigger(AccessMode accessMode, string triggerName, int[] fieldIds)
        {
            return new TriggerResult { Success = true, ChangedFields = new WriteCursorField[0], ChangedTriggerRecords = new ChangedTriggerRecord[0], Messages = new Message[0] };
        }

        public ExecuteCalculationsResult ExecuteCalculations(int[] fieldIds) { return new ExecuteCalculationsResult { ChangedFields = new WriteCursorField[0] }; }
        public long Matchup() { return 0; }
        public MatchupResponse[] ExternalMatchup() { return new MatchupResponse[0]; }

        /// <summary>
        /// The address check: the cities (info area OR) whose postcode or name is the written ZipCode or City; both
        /// matching scores 100, one 50. Each suggestion gives the city's postcode and name; a written value that
        /// differs from the suggestion is a bad field.
        /// </summary>
        public FindAddressResponseItem[] ExternalFindAddress()
        {
            DataModelFieldDetails zip = _area.Fields.FirstOrDefault(f => f.XmlName == "ZipCode"), city = _area.Fields.FirstOrDefault(f => f.XmlName == "City");
            InfoArea cities = _session.Store.InfoAreas.FirstOrDefault(a => a.InfoAreaId == "OR");
            if (zip == null || city == null || cities == null)
            {
                return new FindAddressResponseItem[0];
            }

            string zipValue = Value(zip.FieldId).Trim(), cityValue = Value(city.FieldId).Trim();
            lock (_session.Store)
            {
                return cities.Records.Values
                    .Select(r => new { Zip = r.Get(3), City = r.Get(5) })
                    .Select(c => new { c.Zip, c.City, ZipMatch = c.Zip == zipValue, CityMatch = string.Equals(c.City, cityValue, StringComparison.OrdinalIgnoreCase) })
                    .Where(c => c.ZipMatch || c.CityMatch)
                    .OrderByDescending(c => (c.ZipMatch ? 1 : 0) + (c.CityMatch ? 1 : 0))
                    .Select(c => new FindAddressResponseItem
                        {
                            Score = c.ZipMatch && c.CityMatch ? 100 : 50,
                            Fields = new[] { new FieldAndValue { FieldId = zip.FieldId, Value = c.Zip }, new FieldAndValue { FieldId = city.FieldId, Value = c.City } },
                            BadFields = (c.ZipMatch ? new FieldAndValue[0] : new[] { new FieldAndValue { FieldId = zip.FieldId, Value = zipValue } })
                                .Concat(c.CityMatch ? new FieldAndValue[0] : new[] { new FieldAndValue { FieldId = city.FieldId, Value = cityValue } }).ToArray()
                        })
                    .ToArray();
            }
        }

        private Record NewRecord()
        {
            int station = _session.Application.StationNumber;
            // A deleted record's key is not given again, so links that still name it find no other record.
            uint seqNo = 1 + Math.Max(_area.LastSeqNo, _area.Records.Keys.Select(id => new StatSeqNo(id)).Where(id => id.StatNo == station).Select(id => unchecked((uint)id.SeqNo)).DefaultIfEmpty(0u).Max());
            _area.LastSeqNo = seqNo;
            var record = new Record { Id = new StatSeqNo(station, seqNo).ToInt64() };
            if (_area.StatNoField >= 0 && _area.SeqNoField >= 0)
            {
                record.Values[_area.StatNoField] = station.ToString(CultureInfo.InvariantCulture);
                record.Values[_area.SeqNoField] = seqNo.ToString(CultureInfo.InvariantCulture);
            }

            return record;
        }

        /// <summary>
        /// A catalog field keeps the value's code: "#n", a code when codes are written, or the code of the text. A date,
        /// time or Boolean field keeps its raw form (yyyyMMdd, HHmm or HHmmss, Y or N), whether it is written raw or in the
        /// session's display form (e.g. 08:06 pm or true).
        /// </summary>
        private string StoredValue(int fieldId, string value)
        {
            DataModelFieldDetails field = _area.Field(fieldId);
            if (field != null && !string.IsNullOrEmpty(value) && (field.DataType == FieldDataType.Date || field.DataType == FieldDataType.Time || field.DataType == FieldDataType.Boolean))
            {
                return RawValue(field.DataType, value);
            }

            CatalogDef catalog = _session.Store.Catalog(field);
            if (catalog == null || string.IsNullOrEmpty(value))
            {
                return value ?? string.Empty;
            }

            int code;
            bool isCode = int.TryParse(value.TrimStart('#'), NumberStyles.Integer, CultureInfo.InvariantCulture, out code) && catalog.Entries.Any(e => e.NumericValue == code);
            if (isCode && (value[0] == '#' || (Flags & (CursorFlags.Translation_Code | CursorFlags.Translation_UID | CursorFlags.NoCatalogs)) != 0))
            {
                return code.ToString(CultureInfo.InvariantCulture);
            }

            CatalogEntry entry = catalog.Entries.FirstOrDefault(e => string.Equals(e.TextValue, value, StringComparison.OrdinalIgnoreCase));
            if (entry != null || isCode)
            {
                return (entry == null ? code : entry.NumericValue).ToString(CultureInfo.InvariantCulture);
            }

            if ((Flags & CursorFlags.Creation_CatalogValues) != 0 && !catalog.Fixed)
            {
                return CoreCatalogs.AddEntry(_session.Store, catalog, value, 0).ToString(CultureInfo.InvariantCulture);
            }

            throw Errors.Internal("'{0}' is not a value of catalog {1} (field F{2} of info area {3}).", value, catalog.No, fieldId, _area.InfoAreaId);
        }

        /// <summary>
        /// The raw form of a date (day, month and year in the order of the session's date format, a two-digit year in
        /// this century), a time (hours, minutes and seconds, am/pm of a 12-hour time) or a Boolean (true, t, 1 or the
        /// yes character); a value that is none of these is kept as written.
        /// </summary>
        private string RawValue(FieldDataType type, string value)
        {
            if (type == FieldDataType.Boolean)
            {
                return FilterExpression.Truth(value) == "1" ? _session.YesCharacter.ToString() : _session.NoCharacter.ToString();
            }

            if (value.All(char.IsDigit))
            {
                return value;
            }

            int[] parts = Regex.Matches(value, @"\d+").Cast<Match>().Select(m => int.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
            if (type == FieldDataType.Time && parts.Length >= 2 && parts.Length <= 3 && parts[0] <= 24 && parts[1] < 60)
            {
                bool pm = Regex.IsMatch(value, @"\d\s*p", RegexOptions.IgnoreCase), am = Regex.IsMatch(value, @"\d\s*a", RegexOptions.IgnoreCase);
                int hours = pm || am ? parts[0] % 12 + (pm ? 12 : 0) : parts[0];
                return string.Concat(parts.Select((p, i) => (i == 0 ? hours : p).ToString("00", CultureInfo.InvariantCulture)));
            }

            if (type == FieldDataType.Date && parts.Length == 3)
            {
                string order = _session.GetLocaleSettings().DateFormat.ToString().ToUpperInvariant();
                int year = parts[order.IndexOf('Y')];
                DateTime date;
                if (DateTime.TryParseExact(string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}", year < 100 ? 2000 + year : year, parts[order.IndexOf('M')], parts[order.IndexOf('D')]), "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                }
            }

            return value;
        }

        private string Value(int fieldId)
        {
            WriteCursorField field = (Fields ?? new WriteCursorField[0]).FirstOrDefault(f => f.FieldId == fieldId);
            if (field != null)
            {
                return field.Value ?? string.Empty;
            }

            lock (_session.Store)
            {
                Record record;
                return _recordId != 0 && _area.Records.TryGetValue(_recordId, out record) ? record.Get(fieldId) : string.Empty;
            }
        }

        private void SetBlob(byte[] blob)
        {
            lock (_session.Store)
            {
                Record record = RecordTools.Find(_area, _recordId);
                record.Blob = blob;
                // a document's length field follows its content
                DataModelFieldDetails length = _area.Fields.FirstOrDefault(f => f.XmlName == "Length");
                if (length != null)
                {
                    record.Values[length.FieldId] = blob == null ? string.Empty : blob.Length.ToString(CultureInfo.InvariantCulture);
                }

                _session.Store.Save();
            }
        }
    }
}
