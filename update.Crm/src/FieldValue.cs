/*
 * Holds one field's string value for a record, together with three flags: whether it was assigned,
 * summed or changed. Assigning Value marks it set, even when the new value is empty. Clear resets
 * it to an empty string with no flags, which is also the starting state. Clone copies the id,
 * value and flags into a new, independent instance.
 */
using System;
using System.Globalization;
using update.Crm.Contracts.Schema;

namespace update.Crm
{
    internal sealed class FieldValue : ICloneable
    {
        [Flags]
        private enum Flags
        {
            None = 0,
            Set = 1 << 0,
            Summed = 1 << 1,
            Changed = 1 << 2,
        }

        private Flags _flags;
        private string _value;

        internal FieldValue(int fieldId)
        {
            FieldId = fieldId;
            Clear();
        }

        public int FieldId { get; private set; }

        public FieldCategory FieldCategory
        {
            // Derived from FieldId by the schema tools on each read; nothing is cached.
            get { return Schema.FieldCategoryTools.ToFieldCategory(FieldId); }
        }

        public string Value
        {
            get { return _value; }

            set
            {
                _value = value;
                // Only this setter raises Set. IsSet has no setter, so only Clear can drop the
                // flag.
                _flags |= Flags.Set;
            }
        }

        public bool IsSummed
        {
            get { return (_flags & Flags.Summed) == Flags.Summed; }

            set
            {
                if (value)
                {
                    _flags |= Flags.Summed;
                }
                else
                {
                    _flags &= ~Flags.Summed;
                }
            }
        }

        public bool IsChanged
        {
            get { return (_flags & Flags.Changed) == Flags.Changed; }

            set
            {
                if (value)
                {
                    _flags |= Flags.Changed;
                }
                else
                {
                    _flags &= ~Flags.Changed;
                }
            }
        }

        public bool IsSet
        {
            get { return (_flags & Flags.Set) == Flags.Set; }
        }

        public object Clone()
        {
            return new FieldValue(FieldId) { _flags = _flags, _value = _value };
        }

        public void Clear()
        {
            _value = string.Empty;
            _flags = Flags.None;
        }

        public override string ToString()
        {
            // Example: field 5 holding "abc" prints as "/5/abc".
            return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", FieldId, Value);
        }
    }
}
