namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class Attribute : System.IEquatable<Attribute>, System.ICloneable {
        
        private string _name;
        
        private string _value;
        
        public Attribute() {
        }
        
        public Attribute(string name, string value) {
            this._name = name;
            this._value = value;
        }
        
        /// <summary>
        /// Copy constructor for Attribute
        /// </summary>
        public Attribute(Attribute toClone) {
            _name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            _value = update.Lib.Contracts.ObjectTools.Clone(toClone._value);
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
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(Attribute other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an Attribute
        /// </remarks>
        protected bool IsEquals(Attribute other) {
            return
                update.Lib.Contracts.ObjectTools.Equals(_name, other._name)
                && update.Lib.Contracts.ObjectTools.Equals(_value, other._value);
        }

        public override bool Equals(object obj) {
            Attribute c = obj as Attribute;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(_name)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_value);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(Attribute other) {
            this._name = other._name;
            this._value = other._value;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(Attribute other) {
            if(!object.Equals(other._name, null)) {
                this._name = other._name;
            }
            if(!object.Equals(other._value, null)) {
                this._value = other._value;
            }
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected virtual object MakeClone() {
            return new Attribute(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public Attribute Clone() {
            return (Attribute)MakeClone();
        }

        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }
}
