/*
 * Enumerable key schemata, addressable by key id directly or through TryGetKeyInfo.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Schema
{
    public interface IKeySchemaCollection : IEnumerable<IKeySchema>
    {
        IKeySchema this[int keyId] { get; }

        bool TryGetKeyInfo(int keyId, out IKeySchema keySchema);
    }
}
