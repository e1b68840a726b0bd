/*
 * Field schema for static info areas whose Clone keeps the concrete StaticFieldSchema type and
 * copies its state through CopyTo.
 */
using update.Crm.Contracts.Schema;

namespace update.Crm.Schema.Static
{
    internal class StaticFieldSchema : FieldSchemaBase
    {
        public override object Clone()
        {
            var clone = new StaticFieldSchema();
            CopyTo(clone);
            return clone;
        }
    }
}
