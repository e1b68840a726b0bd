using System.Collections;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;

namespace update.Crm.Services
{
    /// <summary>
    /// One record read by <see cref="CrudService"/>: its business object (null when the record or the link was not
    /// found), the fields asked for it, and the records read over links below it.
    /// </summary>
    internal sealed class CrudReadEntity : ICrudReadEntity
    {
        private readonly List<ICrudReadEntity> _linked = new List<ICrudReadEntity>();

        public CrudReadEntity(string alias, string linkName, IBusinessObject businessObject, CrudReadEntity parent)
        {
            Alias = alias;
            LinkName = linkName;
            BusinessObject = businessObject;
            Parent = parent;
            Fields = new CrudReadFieldsCollection();
            if (parent != null)
            {
                parent._linked.Add(this);
            }
        }

        public string Alias { get; private set; }

        public string LinkName { get; private set; }

        public IBusinessObject BusinessObject { get; private set; }

        public ICrudReadEntity Parent { get; private set; }

        public IEnumerable<ICrudReadEntity> Linked
        {
            get { return _linked; }
        }

        ICrudReadFieldsCollection ICrudReadEntity.Fields
        {
            get { return Fields; }
        }

        /// <summary>
        /// The fields in the order they were asked for; the root's collection also holds the fields asked for its
        /// linked records ("Alias.Field"), whose parent is the linked record.
        /// </summary>
        public CrudReadFieldsCollection Fields { get; private set; }
    }

    internal sealed class CrudReadFieldsCollection : ICrudReadFieldsCollection
    {
        private readonly List<ICrudReadField> _fields = new List<ICrudReadField>();

        public void Add(ICrudReadField field)
        {
            _fields.Add(field);
        }

        public IEnumerator<ICrudReadField> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A field as it was asked for (a name, an id or an alias such as "$All") and the values of the field ids it stands
    /// for.
    /// </summary>
    internal sealed class CrudReadField : ICrudReadField
    {
        public CrudReadField(ICrudReadEntity parent, string field)
        {
            Parent = parent;
            Field = field;
            Values = new List<ICrudReadFieldValue>();
        }

        public ICrudReadEntity Parent { get; private set; }

        public string Field { get; set; }

        public ICollection<ICrudReadFieldValue> Values { get; private set; }

        public IBusinessObject BusinessObject
        {
            get { return Parent.BusinessObject; }
        }
    }

    internal sealed class CrudReadFieldValue : ICrudReadFieldValue
    {
        public CrudReadFieldValue(int fieldId, string value)
        {
            FieldId = fieldId;
            Value = value;
        }

        public int FieldId { get; private set; }

        public string Value { get; private set; }
    }
}
