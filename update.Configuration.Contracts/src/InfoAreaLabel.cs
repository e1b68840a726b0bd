using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class InfoAreaLabel : UnitBase, IEquatable<InfoAreaLabel>
    {
        private string _infoAreaId;
        private TextEntry _labelSingular;
        private TextEntry _labelPlural;

        public InfoAreaLabel() { }
        public InfoAreaLabel(InfoAreaLabel toClone) :
            base(toClone)
        {
            this._infoAreaId = ObjectTools.Clone<string>(toClone._infoAreaId);
            this._labelSingular = ObjectTools.Clone<TextEntry>(toClone._labelSingular);
            this._labelPlural = ObjectTools.Clone<TextEntry>(toClone._labelPlural);
        }
        public InfoAreaLabel(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, TextEntry labelSingular, TextEntry labelPlural)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._infoAreaId = infoAreaId;
            this._labelSingular = labelSingular;
            this._labelPlural = labelPlural;
        }


        [DataMember]
        public string InfoAreaId { get { return this._infoAreaId; } set { this._infoAreaId = value; } }

        [DataMember]
        public TextEntry LabelSingular { get { return this._labelSingular; } set { this._labelSingular = value; } }

        [DataMember]
        public TextEntry LabelPlural { get { return this._labelPlural; } set { this._labelPlural = value; } }


        #region IEquatable<InfoAreaLabel> Members

        public bool Equals(InfoAreaLabel other) { return this.Equals((object)other); }

        // protected to allow for deriviation 
        protected bool IsEquals(InfoAreaLabel other)
        {
            return base.IsEquals(other) &&
                ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId) &&
                ObjectTools.Equals<TextEntry>(this._labelSingular, other._labelSingular) &&
                ObjectTools.Equals<TextEntry>(this._labelPlural, other._labelPlural);
        }

        public override bool Equals(object obj)
        {
            var other = obj as InfoAreaLabel;
            return other != null && IsEquals(other);
        }

        #endregion IEquatable<InfoAreaLabel> Members

        #region Hashing

        public override int GetHashCode()
        {
            // long formula to create a hash based on the public values of this class
            // this returns the sum of the hash values of all the public fields of the class
            // that means that each class method that deals with hashes will recursively call all parent
            // classes to gather their hashes to construct a complete hash
            return base.GetHashCode() +
                ObjectTools.GetHashCode<string>(this._infoAreaId) +
                ObjectTools.GetHashCode<TextEntry>(this._labelSingular) +
                ObjectTools.GetHashCode<TextEntry>(this._labelPlural);
        }
        #endregion Hashing

        #region Applying

        public void Apply(InfoAreaLabel other)
        {
            base.Apply(other);
            this._infoAreaId = other._infoAreaId;
            this._labelSingular = other._labelSingular;
            this._labelPlural = other._labelPlural;
        }
        /* valid for reference types only */
        public void ApplyNonNulls(InfoAreaLabel other)
        {
            base.ApplyNonNulls(other);
            // null values are skipped
            // for all property values in this object and the object to apply, that are set, they are copied into this object
            // properties with null values are skipped
            if (!Object.Equals(other._infoAreaId, null))
            {
                this._infoAreaId = other._infoAreaId;
            }
            if (!Object.Equals(other._labelSingular, null))
            {
                this._labelSingular = other._labelSingular;
            }
            if (!Object.Equals(other._labelPlural, null))
            {
                this._labelPlural = other._labelPlural;
            }
        }

        #endregion Applying

        #region Cloning

        protected override object MakeClone()
        {
            return new InfoAreaLabel(this);
        }

        public new InfoAreaLabel Clone()
        {
            return (InfoAreaLabel)this.MakeClone();
        }
        #endregion Cloning
    }
}
