/*
 * Builds a tree of offline data sets by following each data set's links. It returns either the
 * whole tree down to a depth limit or only the paths that lead to a named target data set.
 * TreeForDataSetName recurses through linked data sets looked up in the configuration session. It
 * keeps only nodes on a path to the target and marks those nodes to skip conditions. Setting
 * KeyInfo on the root afterwards copies it down to every node.
 */
using System.Collections.Generic;

using update.Configuration.Contracts;
using update.Configuration.Units;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;

namespace update.Mobile.Services.Synchronization
{
    internal class DataSetNodeTree
    {
        #region Private Fields

        private IKeySchema _keyInfo;
        private string _explicitFilterName;

        #endregion Private Fields

        #region Public Constructors

        public DataSetNodeTree(OfflineDataSet dataSet, OfflineDataSetLink dataSetLink, IList<DataSetNodeTree> childNodes)
        {
            DataSet = dataSet;
            DataSetLink = dataSetLink;
            ChildNodes = childNodes;
        }

        #endregion Public Constructors

        #region Public Properties

        public IList<DataSetNodeTree> ChildNodes { get; private set; }

        public bool SkipConditions { get; set; }

        public string KeyConditionForRecordIdentification { get; set; }

        /// <summary>
        /// Non-empty names are stored trimmed; null and empty values are kept as given.
        /// </summary>
        public string ExplicitFilterName
        {
            get
            {
                return _explicitFilterName;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _explicitFilterName = value;
                }
                else
                {
                    _explicitFilterName = value.Trim();
                }
            }
        }

        /// <summary>
        /// Setting the key schema also sets it on each child, and through their setters on the
        /// whole subtree.
        /// </summary>
        public IKeySchema KeyInfo
        {
            get
            {
                return _keyInfo;
            }
            set
            {
                _keyInfo = value;

                if (ChildNodes != null)
                {
                    foreach (var childNode in ChildNodes)
                    {
                        childNode.KeyInfo = value;
                    }
                }
            }
        }

        public OfflineDataSetLink DataSetLink { get; private set; }

        public OfflineDataSet DataSet { get; private set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Each level passes maxDepth - 1 to its children, and a node is matched against the target
        /// before the depth check. With maxDepth 2, a target two links below the root is still
        /// found, but nothing deeper is searched.
        /// </summary>
        public static DataSetNodeTree TreeForDataSetName(
            OfflineDataSet dataSet,
            OfflineDataSetLink dataSetLink,
            string targetDataSetName,
            string targetRecordIdentification,
            int maxDepth,
            IConfigurationSession configSession)
        {
            if (string.IsNullOrEmpty(targetDataSetName) == false && dataSet.Name == targetDataSetName)
            {
                // A matching node becomes a leaf whose own links are not followed. It skips
                // conditions, takes the filter name of the link that reached it and, when one is
                // given, the record identification as its key condition.
                var node = new DataSetNodeTree(dataSet, dataSetLink, null)
                {
                    SkipConditions = true
                };

                if (dataSetLink != null)
                {
                    node.ExplicitFilterName = dataSetLink.FilterName;
                }

                if (string.IsNullOrEmpty(targetRecordIdentification) == false)
                {
                    node.KeyConditionForRecordIdentification = targetRecordIdentification;
                }

                return node;
            }

            if (maxDepth == 0)
            {
                return null;
            }

            List<DataSetNodeTree> childNodes = null;

            if (dataSet.Links != null)
            {
                foreach (var dsLink in dataSet.Links)
                {
                    // Linked data sets are resolved by name through the configuration hierarchy; a
                    // name that resolves to nothing is skipped.
                    var childDataSet = configSession.GetUnit<OfflineDataSet>(
                        UnitName.Create(dsLink.DataSetName), UnitLookupOptions.ConfigurationHierarchy);

                    if (childDataSet != null)
                    {
                        var childNode = TreeForDataSetName(
                            childDataSet, dsLink, targetDataSetName, targetRecordIdentification, maxDepth - 1, configSession);

                        if (childNode != null)
                        {
                            if (childNodes == null)
                            {
                                childNodes = new List<DataSetNodeTree>();
                            }

                            childNodes.Add(childNode);
                        }
                    }
                }
            }

            // With no target, nodes below the depth limit are dropped: with maxDepth 1 the root
            // comes back with no children, because its children are called with depth 0 and return
            // null.
            if (string.IsNullOrEmpty(targetDataSetName))
            {
                // this node is on every path to a target dataset name, return it & its subtree if any
                return new DataSetNodeTree(dataSet, dataSetLink, childNodes);
            }

            // this node is not a target, but may be on a path to a target
            if (childNodes != null)
            {
                // Intermediate nodes on a path to the target also skip conditions and carry their
                // link's filter name; the root has no link, so its filter name stays null.
                var node = new DataSetNodeTree(dataSet, dataSetLink, childNodes)
                {
                    SkipConditions = true
                };

                if (dataSetLink != null)
                {
                    node.ExplicitFilterName = dataSetLink.FilterName;
                }

                return node;
            }

            // this node does not lead to a target, return null
            return null;
        }

        /// <summary>
        /// Overload for a root data set, which has no incoming link.
        /// </summary>
        public static DataSetNodeTree TreeForDataSetName(
            OfflineDataSet dataSet, string targetDataSetName, string targetRecordIdentification, int maxDepth, IConfigurationSession configSession)
        {
            return TreeForDataSetName(dataSet, null, targetDataSetName, targetRecordIdentification, maxDepth, configSession);
        }

        #endregion Public Methods
    }
}
