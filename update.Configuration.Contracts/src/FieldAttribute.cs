using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class FieldAttribute : IEquatable<FieldAttribute>, ICloneable
    {
        public FieldAttribute()
        {
        }

        public FieldAttribute(FieldAttributeId attributeId, string additionalInfo, EditModes editMode)
        {
            this._attributeId = attributeId;
            this._additionalInfo = additionalInfo;
            this._editMode = editMode;
        }

        public FieldAttribute(FieldAttribute toClone)
        {
            this._attributeId = ObjectTools.Clone<FieldAttributeId>(toClone._attributeId);
            this._additionalInfo = ObjectTools.Clone(toClone._additionalInfo);
            this._editMode = ObjectTools.Clone<EditModes>(toClone._editMode);
        }

        [DataMember]
        public FieldAttributeId AttributeId
        {
            get { return _attributeId; }
            set { _attributeId = value; }
        }
        private FieldAttributeId _attributeId;

        [DataMember]
        public string AdditionalInfo
        {
            get { return _additionalInfo; }
            set { _additionalInfo = value; }
        }
        private string _additionalInfo;

        [DataMember]
        public EditModes EditMode
        {
            get { return _editMode; }
            set { _editMode = value; }
        }
        private EditModes _editMode;

        public bool Equals(FieldAttribute other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(FieldAttribute other)
        {
            return ObjectTools.Equals(_attributeId, other._attributeId)
                && ObjectTools.Equals(_additionalInfo, other._additionalInfo)
                && ObjectTools.Equals(_editMode, other._editMode);
        }

        public override bool Equals(object obj)
        {
            FieldAttribute other = obj as FieldAttribute;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_attributeId)
                + ObjectTools.GetHashCode(_additionalInfo)
                + ObjectTools.GetHashCode(_editMode);
        }

        public void Apply(FieldAttribute other)
        {
            this._attributeId = other._attributeId;
            this._additionalInfo = other._additionalInfo;
            this._editMode = other._editMode;
        }

        public void ApplyNonNulls(FieldAttribute other)
        {
            if (!Object.Equals(other._attributeId, null))
                this._attributeId = other._attributeId;
            if (!Object.Equals(other._additionalInfo, null))
                this._additionalInfo = other._additionalInfo;
            if (!Object.Equals(other._editMode, null))
                this._editMode = other._editMode;
        }

        protected virtual object MakeClone()
        {
            return new FieldAttribute(this);
        }

        public FieldAttribute Clone()
        {
            return (FieldAttribute)MakeClone();
        }

        object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
