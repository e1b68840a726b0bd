#pragma warning disable 1591

namespace update.Configuration.Contracts {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;
    
    [GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
    public class WebConfigValue : UnitBase, System.IEquatable<WebConfigValue> {
        
        private string _type;
        
        private string _value;
        
        private string _name;
        public WebConfigValue() {
        }
        
        public WebConfigValue(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string type, string value, string name) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._type = type;
            this._value = value;
            this._name = name;
        }
        
        public WebConfigValue(WebConfigValue toClone) : base(toClone) {
            this._type = ObjectTools.Clone(toClone._type);
            this._value = ObjectTools.Clone(toClone._value);
            this._name = ObjectTools.Clone(toClone._name);
        }
    
        
        [DataMember]
        public string Type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }

        [DataMember]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }

        [DataMember]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        public bool Equals(WebConfigValue other) {
            return Equals((object)other);
        }

        protected bool IsEquals(WebConfigValue other) {
            return base.IsEquals(other)
                && ObjectTools.Equals(this._type, other._type)
                && ObjectTools.Equals(this._value, other._value)
                && ObjectTools.Equals(this._name, other._name)
                ;
        }

        public override bool Equals(object obj) {
            WebConfigValue that = obj as WebConfigValue;
            return that != null && IsEquals(that);
        }

        public override int GetHashCode() {
            return base.GetHashCode()
				+ ObjectTools.GetHashCode(this._type)
				+ ObjectTools.GetHashCode(this._value)
				+ ObjectTools.GetHashCode(this._name)
				;
        }

        public void Apply(WebConfigValue other) {
			base.Apply(other);
            this._type = other._type;
            this._value = other._value;
            this._name = other._name;
        }

        public void ApplyNonNulls(WebConfigValue other) {
			base.ApplyNonNulls(other);
            if (!Equals(other._type, null)) {
                this._type = other._type;
            }
            if (!Equals(other._value, null)) {
                this._value = other._value;
            }
            if (!Equals(other._name, null)) {
                this._name = other._name;
            }
        }

        protected override object MakeClone() {
            return new WebConfigValue(this);
        }

        new public WebConfigValue Clone() {
            return (WebConfigValue) MakeClone();
        }
    }
}

#pragma warning restore 1591
