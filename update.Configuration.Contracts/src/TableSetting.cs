namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableSetting : UnitBase, System.IEquatable<TableSetting> {
        
        private string _infoAreaId;
        
        private int _recordCount;
        
        private string _filter;
        
        private int _linkFlags;
        
        private int _flags;
        
        private TableSettingDependency[] _dependencies;
        
        private string _filterName;
        
        public TableSetting() {
        }
        
        public TableSetting(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, int recordCount, string filter, int linkFlags, int flags, TableSettingDependency[] dependencies, string filterName) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._infoAreaId = infoAreaId;
            this._recordCount = recordCount;
            this._filter = filter;
            this._linkFlags = linkFlags;
            this._flags = flags;
            this._dependencies = dependencies;
            this._filterName = filterName;
        }
        
        /// <summary>
        /// Copy constructor for TableSetting
        /// </summary>
        public TableSetting(TableSetting toClone) :
            base(toClone) {
            _infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            _recordCount = update.Lib.Contracts.ObjectTools.Clone(toClone._recordCount);
            _filter = update.Lib.Contracts.ObjectTools.Clone(toClone._filter);
            _linkFlags = update.Lib.Contracts.ObjectTools.Clone(toClone._linkFlags);
            _flags = update.Lib.Contracts.ObjectTools.Clone(toClone._flags);
            _dependencies = update.Lib.Contracts.ObjectTools.Clone(toClone._dependencies, update.Lib.Contracts.ObjectTools.Clone);
            _filterName = update.Lib.Contracts.ObjectTools.Clone(toClone._filterName);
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
        public int RecordCount {
            get {
                return this._recordCount;
            }
            set {
                this._recordCount = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Filter {
            get {
                return this._filter;
            }
            set {
                this._filter = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LinkFlags {
            get {
                return this._linkFlags;
            }
            set {
                this._linkFlags = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Flags {
            get {
                return this._flags;
            }
            set {
                this._flags = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TableSettingDependency[] Dependencies {
            get {
                return this._dependencies;
            }
            set {
                this._dependencies = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterName {
            get {
                return this._filterName;
            }
            set {
                this._filterName = value;
            }
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(TableSetting other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an TableSetting
        /// </remarks>
        protected bool IsEquals(TableSetting other) {
            return
                base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_recordCount, other._recordCount)
                && update.Lib.Contracts.ObjectTools.Equals(_filter, other._filter)
                && update.Lib.Contracts.ObjectTools.Equals(_linkFlags, other._linkFlags)
                && update.Lib.Contracts.ObjectTools.Equals(_flags, other._flags)
                && update.Lib.Contracts.ObjectTools.Equals(_dependencies, other._dependencies, update.Lib.Contracts.ObjectTools.Equals)
                && update.Lib.Contracts.ObjectTools.Equals(_filterName, other._filterName);
        }

        public override bool Equals(object obj) {
            TableSetting c = obj as TableSetting;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return
                base.GetHashCode()
                + update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_recordCount)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_filter)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_linkFlags)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_flags)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_dependencies, update.Lib.Contracts.ObjectTools.GetHashCode)
                + update.Lib.Contracts.ObjectTools.GetHashCode(_filterName);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(TableSetting other) {
            base.Apply(other);
            this._infoAreaId = other._infoAreaId;
            this._recordCount = other._recordCount;
            this._filter = other._filter;
            this._linkFlags = other._linkFlags;
            this._flags = other._flags;
            this._dependencies = other._dependencies;
            this._filterName = other._filterName;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(TableSetting other) {
            base.ApplyNonNulls(other);
            if(!object.Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
            this._recordCount = other._recordCount;
            if(!object.Equals(other._filter, null)) {
                this._filter = other._filter;
            }
            this._linkFlags = other._linkFlags;
            this._flags = other._flags;
            if(!object.Equals(other._dependencies, null)) {
                this._dependencies = other._dependencies;
            }
            if(!object.Equals(other._filterName, null)) {
                this._filterName = other._filterName;
            }
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected override object MakeClone() {
            return new TableSetting(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public TableSetting Clone() {
            return (TableSetting)MakeClone();
        }
    }
}
