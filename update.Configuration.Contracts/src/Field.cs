namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class Field : System.IEquatable<Field>, System.ICloneable {
        
        private string _infoAreaId;
        
        private int _fieldId;
        
        public Field() {
        }
        
        public Field(string infoAreaId, int fieldId) {
            this._infoAreaId = infoAreaId;
            this._fieldId = fieldId;
        }
        
        /// <summary>
        /// Copy constructor for Field
        /// </summary>
        public Field(Field toClone) {
            _infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            _fieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldId);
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId {
            get {
                return this._fieldId;
            }
            set {
                this._fieldId = value;
            }
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(Field other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an Field
        /// </remarks>
        protected bool IsEquals(Field other) {
            return
                update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_fieldId, other._fieldId);
        }

        public override bool Equals(object obj) {
            Field c = obj as Field;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_fieldId);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(Field other) {
            this._infoAreaId = other._infoAreaId;
            this._fieldId = other._fieldId;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(Field other) {
            if(!object.Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
            this._fieldId = other._fieldId;
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected virtual object MakeClone() {
            return new Field(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public Field Clone() {
            return (Field)MakeClone();
        }

        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }
}
