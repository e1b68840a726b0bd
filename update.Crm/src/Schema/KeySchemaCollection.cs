/*
 * Holds an info area's keys indexed by key id. From rebuilds the collection from a data model info
 * area, turning each key and its key fields into KeySchema and KeyFieldSchema objects; lookups
 * then go through the indexer or TryGetKeyInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;

namespace update.Crm.Schema
{
    internal class KeySchemaCollection : IKeySchemaCollection
    {
        /// <summary>
        /// SortedList keeps the keys ordered by id, so enumeration runs in ascending key id.
        /// </summary>
        private SortedList<int, IKeySchema> _keys;

        public IKeySchema this[int keyId]
        {
            get
            {
                // Unlike TryGetKeyInfo, an unknown id throws ArgumentException here.
                if (!TryGetKeyInfo(keyId, out var keyInfo))
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A key with id '{0}' does not exist.", keyId), nameof(keyId));

                return keyInfo;
            }
        }

        public bool TryGetKeyInfo(int keyId, out IKeySchema keySchema)
        {
            keySchema = null;

            // Before From has run there are no keys, and every lookup returns false.
            if (_keys == null)
                return false;

            if (!_keys.TryGetValue(keyId, out keySchema))
                return false;

            return true;
        }

        public IEnumerator<IKeySchema> GetEnumerator() => _keys.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void From(IDataModelInfoArea dataModelInfoArea)
        {
            if (dataModelInfoArea == null) throw new ArgumentException("oDataModelInfoArea");

            // Each call replaces the previous contents; a null key list leaves the collection
            // empty.
            _keys = new SortedList<int, IKeySchema>();
            var keys = dataModelInfoArea.GetKeys();
            if (keys == null)
                return;

            foreach (var key in keys)
            {
                var keyInfo = new KeySchema
                {
                    KeyId = key.KeyIndex,
                    KeyType = key.KeyType,
                    IsAutoNumbered = key.IsAutoNumbered
                };

                var fields = new List<KeyFieldSchema>();
                foreach (var keyField in key.KeyFields)
                {
                    var fieldInfo = new KeyFieldSchema
                    {
                        KeyId = keyInfo.KeyId,
                        FieldId = keyField.FieldId,
                        KeyFieldType = keyField.KeyFieldType
                    };
                    fields.Add(fieldInfo);
                }
                // Key fields are stored as an array, so the Fields list has a fixed size.
                keyInfo.Fields = fields.ToArray();

                // Assigning by index means a repeated key index overwrites the earlier key instead
                // of throwing.
                _keys[keyInfo.KeyId] = keyInfo;
            }
        }
    }
}
