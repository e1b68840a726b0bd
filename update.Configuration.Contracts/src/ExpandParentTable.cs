namespace update.Configuration.Contracts
{
using System.Runtime.Serialization;
    
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ExpandParentTable : System.IEquatable<ExpandParentTable>, System.ICloneable
    {
        
        private int _nr;
        
        private string _relationName;
        
        private string _tableCaptionName;
        
        private string _infoAreaId;
        
        private int _linkId;
        
        public ExpandParentTable()
        {
        }
        
        public ExpandParentTable(
                    int nr, 
                    string relationName, 
                    string tableCaptionName, 
                    string infoAreaId, 
                    int linkId)
        {
            this._nr = nr;
            this._relationName = relationName;
            this._tableCaptionName = tableCaptionName;
            this._infoAreaId = infoAreaId;
            this._linkId = linkId;
        }

        public ExpandParentTable(ExpandParentTable toClone)
        {
            this._nr = update.Lib.Contracts.ObjectTools.Clone(toClone._nr);
            this._relationName = update.Lib.Contracts.ObjectTools.Clone(toClone._relationName);
            this._tableCaptionName = update.Lib.Contracts.ObjectTools.Clone(toClone._tableCaptionName);
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            this._linkId = update.Lib.Contracts.ObjectTools.Clone(toClone._linkId);
        }
        
        [DataMember()]
        public int Nr
        {
            get
            {
                return this._nr;
            }
            set
            {
                this._nr = value;
            }
        }
        
        [DataMember()]
        public string RelationName
        {
            get
            {
                return this._relationName;
            }
            set
            {
                this._relationName = value;
            }
        }
        
        [DataMember()]
        public string TableCaptionName
        {
            get
            {
                return this._tableCaptionName;
            }
            set
            {
                this._tableCaptionName = value;
            }
        }
        
        [DataMember()]
        public string InfoAreaId
        {
            get
            {
                return this._infoAreaId;
            }
            set
            {
                this._infoAreaId = value;
            }
        }
        
        [DataMember()]
        public int LinkId
        {
            get
            {
                return this._linkId;
            }
            set
            {
                this._linkId = value;
            }
        }

        public bool Equals(ExpandParentTable other)
        {
            return ((object)(this)).Equals(other);
        }
        
        protected bool IsEquals(ExpandParentTable other)
        {
            return update.Lib.Contracts.ObjectTools.Equals(this._nr, other._nr)
                    && update.Lib.Contracts.ObjectTools.Equals(this._relationName, other._relationName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._tableCaptionName, other._tableCaptionName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._infoAreaId, other._infoAreaId)
                    && update.Lib.Contracts.ObjectTools.Equals(this._linkId, other._linkId);
        }
        
        public override bool Equals(object obj)
        {
            ExpandParentTable tmp = (obj as ExpandParentTable);
            return ((tmp != null) 
                        && this.IsEquals(tmp));
        }
        
        public override int GetHashCode()
        {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._nr) 
                    + (update.Lib.Contracts.ObjectTools.GetHashCode(this._relationName) 
                    + (update.Lib.Contracts.ObjectTools.GetHashCode(this._tableCaptionName) 
                    + (update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaId) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._linkId)))));
        }
        
        public void Apply(ExpandParentTable other)
        {
            this._nr = other._nr;
            this._relationName = other._relationName;
            this._tableCaptionName = other._tableCaptionName;
            this._infoAreaId = other._infoAreaId;
            this._linkId = other._linkId;
        }
        
        public void ApplyNonNulls(ExpandParentTable other)
        {
            this._nr = other._nr;
            if (!object.Equals(other._relationName, null))
            {
                this._relationName = other._relationName;
            }
            if (!object.Equals(other._tableCaptionName, null))
            {
                this._tableCaptionName = other._tableCaptionName;
            }
            if (!object.Equals(other._infoAreaId, null))
            {
                this._infoAreaId = other._infoAreaId;
            }
            this._linkId = other._linkId;
        }
        
        protected virtual object MakeClone()
        {
            return new ExpandParentTable(this);
        }

        public ExpandParentTable Clone()
        {
            return ((ExpandParentTable)(this.MakeClone()));
        }
        
        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
