using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class Script : UnitBase, IEquatable<Script>
    {
        private string _name;
        private string _fileName;
        private int _displayOrder;
        private ScriptLoadType _loadType;

        public Script() { }
        public Script(Script toClone) :
            base(toClone)
        {
            this._name = ObjectTools.Clone<string>(toClone._name);
            this._fileName = ObjectTools.Clone<string>(toClone._fileName);
            this._displayOrder = ObjectTools.Clone<int>(toClone._displayOrder);
            this._loadType = ObjectTools.Clone<ScriptLoadType>(toClone._loadType);
        }
        public Script(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string fileName, int displayOrder, ScriptLoadType loadType)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._fileName = fileName;
            this._displayOrder = displayOrder;
            this._loadType = loadType;
        }


        [DataMember]
        public string Name { get { return this._name; } set { this._name = value; } }

        [DataMember]
        public string FileName { get { return this._fileName; } set { this._fileName = value; } }

        [DataMember]
        public int DisplayOrder { get { return this._displayOrder; } set { this._displayOrder = value; } }

        [DataMember]
        public ScriptLoadType LoadType { get { return this._loadType; } set { this._loadType = value; } }


        #region IEquatable<Script> Members

        public bool Equals(Script other) { return this.Equals((object)other); }

        // protected to allow for deriviation 
        protected bool IsEquals(Script other)
        {
            return base.IsEquals(other) &&
                ObjectTools.Equals<string>(this._name, other._name) &&
                ObjectTools.Equals<string>(this._fileName, other._fileName) &&
                ObjectTools.Equals<int>(this._displayOrder, other._displayOrder) &&
                ObjectTools.Equals<ScriptLoadType>(this._loadType, other._loadType);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Script;
            return other != null && IsEquals(other);
        }

        #endregion IEquatable<Script> Members

        #region Hashing

        public override int GetHashCode()
        {
            // long formula to create a hash based on the public values of this class
            // this returns the sum of the hash values of all the public fields of the class
            // that means that each class method that deals with hashes will recursively call all parent
            // classes to gather their hashes to construct a complete hash
            return base.GetHashCode() +
                ObjectTools.GetHashCode<string>(this._name) +
                ObjectTools.GetHashCode<string>(this._fileName) +
                ObjectTools.GetHashCode<int>(this._displayOrder) +
                ObjectTools.GetHashCode<ScriptLoadType>(this._loadType);
        }
        #endregion Hashing

        #region Applying

        public void Apply(Script other)
        {
            base.Apply(other);
            this._name = other._name;
            this._fileName = other._fileName;
            this._displayOrder = other._displayOrder;
            this._loadType = other._loadType;
        }
        /* valid for reference types only */
        public void ApplyNonNulls(Script other)
        {
            base.ApplyNonNulls(other);
            // null values are skipped
            // for all property values in this object and the object to apply, that are set, they are copied into this object
            // properties with null values are skipped
            if (!Object.Equals(other._name, null))
            {
                this._name = other._name;
            }
            if (!Object.Equals(other._fileName, null))
            {
                this._fileName = other._fileName;
            }
            this._displayOrder = other._displayOrder;
            if (!Object.Equals(other._loadType, null))
            {
                this._loadType = other._loadType;
            }
        }

        #endregion Applying

        #region Cloning

        protected override object MakeClone()
        {
            return new Script(this);
        }

        public new Script Clone()
        {
            return (Script)this.MakeClone();
        }
        #endregion Cloning
    }
}
