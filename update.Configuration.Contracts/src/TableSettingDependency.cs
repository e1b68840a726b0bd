namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableSettingDependency : System.IEquatable<TableSettingDependency>, System.ICloneable {
        
        private string _infoAreaId;
        
        private string _queryName;
        
        private int _maxResults;
        
        public TableSettingDependency() {
        }
        
        public TableSettingDependency(string infoAreaId, string queryName, int maxResults) {
            this._infoAreaId = infoAreaId;
            this._queryName = queryName;
            this._maxResults = maxResults;
        }
        
        /// <summary>
        /// Copy constructor for TableSettingDependency
        /// </summary>
        public TableSettingDependency(TableSettingDependency toClone) {
            _infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            _queryName = update.Lib.Contracts.ObjectTools.Clone(toClone._queryName);
            _maxResults = update.Lib.Contracts.ObjectTools.Clone(toClone._maxResults);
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
        public string QueryName {
            get {
                return this._queryName;
            }
            set {
                this._queryName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxResults {
            get {
                return this._maxResults;
            }
            set {
                this._maxResults = value;
            }
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(TableSettingDependency other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an TableSettingDependency
        /// </remarks>
        protected bool IsEquals(TableSettingDependency other) {
            return
                update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_queryName, other._queryName)
                && update.Lib.Contracts.ObjectTools.Equals(_maxResults, other._maxResults);
        }

        public override bool Equals(object obj) {
            TableSettingDependency c = obj as TableSettingDependency;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_queryName)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_maxResults);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(TableSettingDependency other) {
            this._infoAreaId = other._infoAreaId;
            this._queryName = other._queryName;
            this._maxResults = other._maxResults;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(TableSettingDependency other) {
            if(!object.Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
            if(!object.Equals(other._queryName, null)) {
                this._queryName = other._queryName;
            }
            this._maxResults = other._maxResults;
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected virtual object MakeClone() {
            return new TableSettingDependency(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public TableSettingDependency Clone() {
            return (TableSettingDependency)MakeClone();
        }

        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }
}
