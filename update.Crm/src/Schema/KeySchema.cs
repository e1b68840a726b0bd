/*
 * Describes one key: its id, type flags, auto-numbering and ordered key fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;

namespace update.Crm.Schema
{
    internal class KeySchema : IKeySchema
    {
        public IEnumerable<int> FieldIds 
        {
            get
            {
                // Yields nothing when Fields is null, so callers get an empty sequence instead of
                // an exception.
                if (Fields == null)
                    yield break;

                foreach (var keyFieldInfo in Fields)
                    yield return keyFieldInfo.FieldId;
            }
        }

        public int KeyId { get; set; }

        public KeyTypesMask KeyType { get; set; }

        public bool IsAutoNumbered { get; set; }

        public IList<KeyFieldSchema> Fields { get; set; }

        /// <summary>
        /// HasFlag with the combined mask is true only when both Primary and RecId are set.
        /// </summary>
        public bool IsRecordId => KeyType.HasFlag(KeyTypesMask.Primary | KeyTypesMask.RecId);

        public override string ToString()
        {
            var s = new StringBuilder();
            // Example: key 2 with fields 3 and 5 and no field flags renders as Key(2,type,False) =
            // KeySegments[3,5]; a field with flags gets them appended in parentheses.
            s.AppendFormat("Key({0},{1},{2}) = KeySegments[", KeyId, KeyType, IsAutoNumbered);
            if (Fields != null)
            {
                var isFirst = true;
                foreach (var field in Fields)
                {
                    if (isFirst)
                        isFirst = false;
                    else
                        s.Append(",");

                    s.Append(field.FieldId);

                    if (field.KeyFieldType != KeyFieldTypesMask.NoFlag)
                        s.AppendFormat("({0})", field.KeyFieldType);
                }
            }
            s.Append("]");
            return s.ToString();
        }
    }
}
