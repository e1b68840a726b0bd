/*
 * One key of an info area: its id, type mask, auto-numbering, key fields, and whether it is the
 * record id.
 */
using System.Collections.Generic;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Schema
{
    public interface IKeySchema
    {
        int KeyId { get; }

        KeyTypesMask KeyType { get; }
        bool IsAutoNumbered { get; }

        IList<KeyFieldSchema> Fields { get; }

        bool IsRecordId { get; }
    }
}
