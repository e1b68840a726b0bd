/*
 * Turns a filter condition on a phonetic key field into key positioning on a query node. For each
 * key of the node's info area, TryEnablePhoneticKey looks for a filter leaf that tests that key's
 * phonetic field. It passes the leaf's right-hand value to EnablePhoneticKey and then removes the
 * leaf from the filter. The node is changed in place.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
    public static class QueryPhoneticTools
    {
        #region Public Members

        /// <summary>
        /// Keys are tried in schema order, and the first phonetic field whose filter leaf has a
        /// non-null RValue wins. Returns null and leaves the node unchanged when no key matches.
        /// The ICrmBaseSession must be available from services.
        /// </summary>
        public static IKeySchema TryEnablePhoneticKey(IServiceLocator services, IQueryNode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            var infoArea = services.Get<ICrmBaseSession>().DatabaseSchema[node.InfoAreaId];
            foreach (IKeySchema key in infoArea.Keys)
            {
                KeyFieldSchema keyField = key.FindPhoneticKeyField();
                if (keyField == null)
                    continue;
                IFieldSchema field = infoArea[keyField.FieldId];
                FilterLeafNode filterNode = node.Filter.FindNodeWithField(field);
                if (filterNode?.RValue != null)
                {
                    EnablePhoneticKey(node, key, filterNode.RValue.ToString());
                    // If the leaf was the whole filter, the filter is cleared. Otherwise the leaf
                    // is removed from its parent so the same condition is not applied twice.
                    if (node.Filter == filterNode)
                        node.Filter = null; // this node was the only node in the filter
                    else if (filterNode.Parent != null)
                        filterNode.Parent.Children.Remove(filterNode);
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// Any existing Key on the node is replaced, and the pattern becomes its only key value.
        /// </summary>
        public static void EnablePhoneticKey(IQueryNode node, IKeySchema phoneticKey, string searchPattern)
        {
            if (phoneticKey == null)
                throw new ArgumentNullException(nameof(phoneticKey));
            if (searchPattern == null)
                throw new ArgumentNullException(nameof(searchPattern));

            node.Key = new QueryKeyFilter
            {
                KeyId = phoneticKey.KeyId,
                KeyValues = new[] { searchPattern }
            };

            // The read direction is replaced, not combined with the node's earlier value.
            node.ReadDirection = CursorReadDirection.InclusiveBackward
                | CursorReadDirection.RepetitionAllowed | CursorReadDirection.FixedFieldValues;
        }
        #endregion Public Members
    }
}
