namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AttributeList : UnitBase, System.IEquatable<AttributeList> {
        
        private string _name;
        
        private Attribute[] _attributes;

        private string _infoAreaId;
        
        public AttributeList() {
        }
        
        public AttributeList(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, Attribute[] attributes, string infoAreaId) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._name = name;
            this._attributes = attributes;
            this._infoAreaId = infoAreaId;
        }
        
        /// <summary>
        /// Copy constructor for AttributeList
        /// </summary>
        public AttributeList(AttributeList toClone) :
            base(toClone) {
            _name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            _attributes = update.Lib.Contracts.ObjectTools.Clone(toClone._attributes, update.Lib.Contracts.ObjectTools.Clone);
            _infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attribute[] Attributes {
            get {
                return this._attributes;
            }
            set {
                this._attributes = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InfoAreaId {
            get {
                return this._infoAreaId;
            }
            set {
                this._infoAreaId = value;
            }
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(AttributeList other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an AttributeList
        /// </remarks>
        protected bool IsEquals(AttributeList other) {
            return
                base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals(_name, other._name)
                && update.Lib.Contracts.ObjectTools.Equals(_attributes, other._attributes, update.Lib.Contracts.ObjectTools.Equals)
                && update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId);
        }

        public override bool Equals(object obj) {
            AttributeList c = obj as AttributeList;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return
                base.GetHashCode()
                + update.Lib.Contracts.ObjectTools.GetHashCode(_name)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_attributes, update.Lib.Contracts.ObjectTools.GetHashCode)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(AttributeList other) {
            base.Apply(other);
            this._name = other._name;
            this._attributes = other._attributes;
            this._infoAreaId = other._infoAreaId;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(AttributeList other) {
            base.ApplyNonNulls(other);
            if(!object.Equals(other._name, null)) {
                this._name = other._name;
            }
            if(!object.Equals(other._attributes, null)) {
                this._attributes = other._attributes;
            }
            if(!object.Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected override object MakeClone() {
            return new AttributeList(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public AttributeList Clone() {
            return (AttributeList)MakeClone();
        }
    }
}
