namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class InfoAreaFieldList : System.IEquatable<InfoAreaFieldList>, System.ICloneable {
        
        private Field[] _fields;

        private string _infoAreaId;
        
        public InfoAreaFieldList() {
        }
        
        public InfoAreaFieldList(Field[] fields, string infoAreaId) {
            this._fields = fields;
            this._infoAreaId = infoAreaId;
        }
        
        /// <summary>
        /// Copy constructor for InfoAreaFieldList
        /// </summary>
        public InfoAreaFieldList(InfoAreaFieldList toClone) {
            _fields = update.Lib.Contracts.ObjectTools.Clone(toClone._fields, update.Lib.Contracts.ObjectTools.Clone);
            _infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Field[] Fields {
            get {
                return this._fields;
            }
            set {
                this._fields = value;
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
        public bool Equals(InfoAreaFieldList other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an InfoAreaFieldList
        /// </remarks>
        protected bool IsEquals(InfoAreaFieldList other) {
            return
                update.Lib.Contracts.ObjectTools.Equals(_fields, other._fields, update.Lib.Contracts.ObjectTools.Equals)
                && update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId);
        }

        public override bool Equals(object obj) {
            InfoAreaFieldList c = obj as InfoAreaFieldList;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(_fields, update.Lib.Contracts.ObjectTools.GetHashCode)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(InfoAreaFieldList other) {
            this._fields = other._fields;
            this._infoAreaId = other._infoAreaId;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(InfoAreaFieldList other) {
            if(!object.Equals(other._fields, null)) {
                this._fields = other._fields;
            }
            if(!object.Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected virtual object MakeClone() {
            return new InfoAreaFieldList(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public InfoAreaFieldList Clone() {
            return (InfoAreaFieldList)MakeClone();
        }

        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }
}
