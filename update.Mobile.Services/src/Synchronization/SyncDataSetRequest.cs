/*
 * Immutable pair of a data set name and the since value from which that data set is requested;
 * both are stored exactly as given.
 */
namespace update.Mobile.Services.Synchronization
{
    public class SyncDataSetRequest
    {
        private readonly string _dataSetName;
        private readonly string _since;

        public SyncDataSetRequest(string dataSetName, string since)
        {
            _dataSetName = dataSetName;
            _since = since;
        }

        public string DataSetName
        {
            get { return _dataSetName; }
        }

        public string Since
        {
            get { return _since; }
        }
    }
}
