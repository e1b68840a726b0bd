namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class Link : UnitBase, System.IEquatable<Link> {
        
        private string _infoAreaId;
        
        private string _relatedAreaId;
        
        private int _linkId;
        
        private TextEntry _text;
        
        public Link() {
        }
        
        public Link(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, string relatedAreaId, int linkId, TextEntry text) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._infoAreaId = infoAreaId;
            this._relatedAreaId = relatedAreaId;
            this._linkId = linkId;
            this._text = text;
        }
        
        /// <summary>
        /// Copy constructor for Link
        /// </summary>
        public Link(Link toClone) :
            base(toClone) {
            _infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            _relatedAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._relatedAreaId);
            _linkId = update.Lib.Contracts.ObjectTools.Clone(toClone._linkId);
            _text = update.Lib.Contracts.ObjectTools.Clone(toClone._text);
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
        public string RelatedAreaId {
            get {
                return this._relatedAreaId;
            }
            set {
                this._relatedAreaId = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LinkId {
            get {
                return this._linkId;
            }
            set {
                this._linkId = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextEntry Text {
            get {
                return this._text;
            }
            set {
                this._text = value;
            }
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(Link other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an Link
        /// </remarks>
        protected bool IsEquals(Link other) {
            return
                base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_relatedAreaId, other._relatedAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_linkId, other._linkId)
                && update.Lib.Contracts.ObjectTools.Equals(_text, other._text);
        }

        public override bool Equals(object obj) {
            Link c = obj as Link;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return 
                base.GetHashCode()
                + update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_relatedAreaId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_linkId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_text);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(Link other) {
            base.Apply(other);
            this._infoAreaId = other._infoAreaId;
            this._relatedAreaId = other._relatedAreaId;
            this._linkId = other._linkId;
            this._text = other._text;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(Link other) {
            base.ApplyNonNulls(other);
            if(!object.Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
            if(!object.Equals(other._relatedAreaId, null)) {
                this._relatedAreaId = other._relatedAreaId;
            }
            this._linkId = other._linkId;
            if(!object.Equals(other._text, null)) {
                this._text = other._text;
            }
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected override object MakeClone() {
            return new Link(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public Link Clone() {
            return (Link)MakeClone();
        }
    }
}
