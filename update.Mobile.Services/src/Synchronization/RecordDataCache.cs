/*
 * Holds a query's full result for one info area and data set and writes it to the client one
 * package of rows at a time. Each WriteNextPackage call writes the header values and passes the
 * rows to RecordDataWriter.WriteResult starting at the current offset. It then advances the offset
 * by the package size and sets Completed once no rows remain.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Data;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services.Synchronization
{
    /// <summary>
    /// Caches record data for a syncronization, so that it can be sent to
    /// the client step by step.
    /// </summary>
    internal class RecordDataCache
    {
        #region Private Fields

        private string _syncTimestamp;
        private string _infoAreaId;
        private string _dataSetName;
        private int _maxRecords;
        private List<OutputField> _outputFields;
        private SortedDictionary<string, SyncLinkInfo> _syncLinkInfo;
        private IQueryCommand _container;
        private IResultSet _result;
        private int _deletedFieldIndex;
        private int _packageSize;

        private int _transmitted;
        private bool _completed;

        #endregion Private Fields

        #region Internal Constructors

        internal RecordDataCache(
            string syncTimestamp,
            string infoAreaId,
            string dataSetName,
            int maxRecords,
            List<OutputField> outputFields,
            SortedDictionary<string, SyncLinkInfo> linkInfos,
            IQueryCommand container,
            IResultSet result,
            int deletedFieldIndex,
            int packageSize)
        {
            _syncTimestamp = syncTimestamp;
            _infoAreaId = infoAreaId;
            _dataSetName = dataSetName;
            _maxRecords = maxRecords;
            _outputFields = outputFields;
            _syncLinkInfo = linkInfos;
            _container = container;
            _result = result;
            _deletedFieldIndex = deletedFieldIndex;
            _packageSize = packageSize;

            // The offset starts at one package, so the first WriteNextPackage call writes
            // skipRecords equal to packageSize, not 0.
            _transmitted = packageSize;
            _completed = false;
        }

        #endregion Internal Constructors

        #region Internal Properties

        internal bool Completed
        {
            get { return _completed; }
        }

        internal string InfoAreaId
        {
            get { return _infoAreaId; }
        }

        internal string DataSetName
        {
            get { return _dataSetName; }
        }

        internal int PackageSize
        {
            get { return _packageSize; }
        }

        /// <summary>
        /// Counts every row of the whole result, not the rows of one package.
        /// </summary>
        internal int RecordCount
        {
            get { return _result.Rows.Count; }
        }

        internal int Transmitted
        {
            get { return _transmitted; }
        }

        #endregion Internal Properties

        /// <summary>
        /// With packageSize 100 and 250 rows, the first call writes skipRecords 100, moves the
        /// offset to 200 and writes RemainingRecordCount 50. The second call writes skipRecords
        /// 200, moves the offset to 300 and sets Completed without a remaining count.
        /// </summary>
        public void WriteNextPackage(IChannelWriter writer)
        {
            writer.WriteElementStart(null);

            writer.Write("fullSyncTimestamp", _syncTimestamp);
            writer.Write("infoareaid", _infoAreaId);
            writer.Write("datasetName", _dataSetName);
            writer.Write("maxRecords", _maxRecords);
            writer.Write("skipRecords", _transmitted);

            RecordDataWriter.WriteResult(writer, _outputFields, _syncLinkInfo, _container, _result, _deletedFieldIndex, _packageSize, _transmitted);

            _transmitted += _packageSize;

            // When the row count equals the new offset, nothing remains, so Completed is set and
            // no remaining count is written.
            if (_result.Rows.Count > _transmitted)
            {
                writer.Write("RemainingRecordCount", _result.Rows.Count - _transmitted);
            }
            else
            {
                _completed = true;
            }

            writer.WriteElementEnd();
        }
    }
}
