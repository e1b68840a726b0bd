using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class FieldLabel : UnitBase, IEquatable<FieldLabel>
    {
        public FieldLabel()
        {
        }

        public FieldLabel(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, int fieldId, TextEntry label)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._infoAreaId = infoAreaId;
            this._fieldId = fieldId;
            this._label = label;
        }

        public FieldLabel(FieldLabel toClone)
            : base(toClone)
        {
            this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
            this._fieldId = ObjectTools.Clone(toClone._fieldId);
            this._label = ObjectTools.Clone<TextEntry>(toClone._label);
        }

        [DataMember]
        public string InfoAreaId
        {
            get { return _infoAreaId; }
            set { _infoAreaId = value; }
        }
        private string _infoAreaId;

        [DataMember]
        public int FieldId
        {
            get { return _fieldId; }
            set { _fieldId = value; }
        }
        private int _fieldId;

        [DataMember]
        public TextEntry Label
        {
            get { return _label; }
            set { _label = value; }
        }
        private TextEntry _label;

        public bool Equals(FieldLabel other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(FieldLabel other)
        {
            return base.IsEquals(other)
                && ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && ObjectTools.Equals(_fieldId, other._fieldId)
                && ObjectTools.Equals(_label, other._label);
        }

        public override bool Equals(object obj)
        {
            FieldLabel other = obj as FieldLabel;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode()
                + ObjectTools.GetHashCode(_infoAreaId)
                + ObjectTools.GetHashCode(_fieldId)
                + ObjectTools.GetHashCode(_label);
        }

        public void Apply(FieldLabel other)
        {
            base.Apply(other);
            this._infoAreaId = other._infoAreaId;
            this._fieldId = other._fieldId;
            this._label = other._label;
        }

        public void ApplyNonNulls(FieldLabel other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._infoAreaId, null))
                this._infoAreaId = other._infoAreaId;
            this._fieldId = other._fieldId;
            if (!Object.Equals(other._label, null))
                this._label = other._label;
        }

        protected override object MakeClone()
        {
            return new FieldLabel(this);
        }

        public new FieldLabel Clone()
        {
            return (FieldLabel)MakeClone();
        }

    }
}
