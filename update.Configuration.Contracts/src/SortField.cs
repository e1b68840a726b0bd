#pragma warning disable 1591

namespace update.Configuration.Contracts {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;
    
    [GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
    public class SortField : System.IEquatable<SortField>, System.ICloneable {
        
        private int _fieldId;
        
        private string _infoAreaId;
        
        private bool _ascending;
        
        private int _linkId;
        public SortField() {
        }
        
        public SortField(int fieldId, string infoAreaId, bool ascending, int linkId) {
            this._fieldId = fieldId;
            this._infoAreaId = infoAreaId;
            this._ascending = ascending;
            this._linkId = linkId;
        }
        
        public SortField(SortField toClone) {
            this._fieldId = ObjectTools.Clone(toClone._fieldId);
            this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
            this._ascending = ObjectTools.Clone(toClone._ascending);
            this._linkId = ObjectTools.Clone(toClone._linkId);
        }
    
        
        [DataMember]
        public int FieldId {
            get {
                return this._fieldId;
            }
            set {
                this._fieldId = value;
            }
        }

        [DataMember]
        public string InfoAreaId {
            get {
                return this._infoAreaId;
            }
            set {
                this._infoAreaId = value;
            }
        }

        [DataMember]
        public bool Ascending {
            get {
                return this._ascending;
            }
            set {
                this._ascending = value;
            }
        }

        [DataMember]
        public int LinkId {
            get {
                return this._linkId;
            }
            set {
                this._linkId = value;
            }
        }
        
        public bool Equals(SortField other) {
            return Equals((object)other);
        }

        protected bool IsEquals(SortField other) {
            return ObjectTools.Equals(this._fieldId, other._fieldId)
                && ObjectTools.Equals(this._infoAreaId, other._infoAreaId)
                && ObjectTools.Equals(this._ascending, other._ascending)
                && ObjectTools.Equals(this._linkId, other._linkId)
                ;
        }

        public override bool Equals(object obj) {
            SortField that = obj as SortField;
            return that != null && IsEquals(that);
        }

        public override int GetHashCode() {
            return ObjectTools.GetHashCode(this._fieldId)
				+ ObjectTools.GetHashCode(this._infoAreaId)
				+ ObjectTools.GetHashCode(this._ascending)
				+ ObjectTools.GetHashCode(this._linkId)
				;
        }

        public void Apply(SortField other) {
            this._fieldId = other._fieldId;
            this._infoAreaId = other._infoAreaId;
            this._ascending = other._ascending;
            this._linkId = other._linkId;
        }

        public void ApplyNonNulls(SortField other) {
            this._fieldId = other._fieldId;
            if (!Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
            this._ascending = other._ascending;
            this._linkId = other._linkId;
        }

        protected virtual object MakeClone() {
            return new SortField(this);
        }

        public SortField Clone() {
            return (SortField) MakeClone();
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
}

#pragma warning restore 1591
