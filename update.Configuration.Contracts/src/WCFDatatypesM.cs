namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class LegacyFormRow : object, System.IEquatable<LegacyFormRow>, ICloneable {
        
        private string _attributes;
        
        private int _rowId;
        
        private bool _isHidden;
        
        private ProcessState _state;
        
        private LegacyFormCell[] _cells;
        
        public LegacyFormRow() {
        }

        public LegacyFormRow(string attributes, int rowId, bool isHidden, ProcessState state, LegacyFormCell[] cells) {
            this._attributes = attributes;
            this._rowId = rowId;
            this._isHidden = isHidden;
            this._state = state;
            this._cells = cells;
        }

        public LegacyFormRow(LegacyFormRow toClone) {
            this._attributes = update.Lib.Contracts.ObjectTools.Clone(toClone._attributes);
            this._rowId = update.Lib.Contracts.ObjectTools.Clone(toClone._rowId);
            this._isHidden = update.Lib.Contracts.ObjectTools.Clone(toClone._isHidden);
            this._state = update.Lib.Contracts.ObjectTools.Clone(toClone._state);
            this._cells = update.Lib.Contracts.ObjectTools.Clone(toClone._cells, update.Lib.Contracts.ObjectTools.Clone);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Attributes {
            get {
                return this._attributes;
            }
            set {
                this._attributes = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RowId {
            get {
                return this._rowId;
            }
            set {
                this._rowId = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHidden {
            get {
                return this._isHidden;
            }
            set {
                this._isHidden = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessState State {
            get {
                return this._state;
            }
            set {
                this._state = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LegacyFormCell[] Cells {
            get {
                return this._cells;
            }
            set {
                this._cells = value;
            }
        }
        
        public bool Equals(LegacyFormRow other) {
            return this.Equals((object)other);
        }
        
        protected bool IsEquals(LegacyFormRow other) {
            return 
                update.Lib.Contracts.ObjectTools.Equals(this._attributes, other._attributes) && 
                update.Lib.Contracts.ObjectTools.Equals(this._rowId, other._rowId) && 
                update.Lib.Contracts.ObjectTools.Equals(this._isHidden, other._isHidden) && 
                update.Lib.Contracts.ObjectTools.Equals(this._state, other._state) && 
                update.Lib.Contracts.ObjectTools.Equals(this._cells, other._cells, update.Lib.Contracts.ObjectTools.Equals);
        }
        
        public override bool Equals(object obj) {
            var value = obj as LegacyFormRow;
            return value != null && this.IsEquals(value);
        }
        
        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._attributes) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._rowId) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._isHidden) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._state) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._cells, update.Lib.Contracts.ObjectTools.GetHashCode);
        }
        
        public void Apply(LegacyFormRow other) {
            this._attributes = other._attributes;
            this._rowId = other._rowId;
            this._isHidden = other._isHidden;
            this._state = other._state;
            this._cells = other._cells;
        }
        
        public void ApplyNonNulls(LegacyFormRow other) {
            if ((object.Equals(other._attributes, null) == false)) {
                this._attributes = other._attributes;
            }
            this._rowId = other._rowId;
            this._isHidden = other._isHidden;
            if ((object.Equals(other._state, null) == false)) {
                this._state = other._state;
            }
            if ((object.Equals(other._cells, null) == false)) {
                this._cells = other._cells;
            }
        }
        
        protected virtual object MakeClone() {
            return new LegacyFormRow(this);
        }
        
        public LegacyFormRow Clone() {
            return (LegacyFormRow)this.MakeClone();
        }
        
        object ICloneable.Clone() {
            return this.MakeClone();
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class LegacyFormCell : object, System.IEquatable<LegacyFormCell>, ICloneable {
        
        private int _cellId;
        
        private TextEntry _label;
        
        private string _func;
        
        private string _valueName;
        
        private int _fieldType;
        
        private int _colSpan;
        
        private string _attributes;
        
        private string _itemAttributes;
        
        private string _queryString;
        
        private string _addInfo1;
        
        private string _addInfo2;
        
        private string _controlClassName;
        
        private LegacyFormControl _controlClass;
        
        private string _hook;
        
        private int _flags;
        
        public LegacyFormCell() {
        }

        public LegacyFormCell(int cellId, TextEntry label, string func, string valueName, int fieldType, int colSpan, string attributes, string itemAttributes, string queryString, string addInfo1, string addInfo2, string controlClassName, LegacyFormControl controlClass, string hook, int flags) {
            this._cellId = cellId;
            this._label = label;
            this._func = func;
            this._valueName = valueName;
            this._fieldType = fieldType;
            this._colSpan = colSpan;
            this._attributes = attributes;
            this._itemAttributes = itemAttributes;
            this._queryString = queryString;
            this._addInfo1 = addInfo1;
            this._addInfo2 = addInfo2;
            this._controlClassName = controlClassName;
            this._controlClass = controlClass;
            this._hook = hook;
            this._flags = flags;
        }

        public LegacyFormCell(LegacyFormCell toClone) {
            this._cellId = update.Lib.Contracts.ObjectTools.Clone(toClone._cellId);
            this._label = update.Lib.Contracts.ObjectTools.Clone(toClone._label);
            this._func = update.Lib.Contracts.ObjectTools.Clone(toClone._func);
            this._valueName = update.Lib.Contracts.ObjectTools.Clone(toClone._valueName);
            this._fieldType = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldType);
            this._colSpan = update.Lib.Contracts.ObjectTools.Clone(toClone._colSpan);
            this._attributes = update.Lib.Contracts.ObjectTools.Clone(toClone._attributes);
            this._itemAttributes = update.Lib.Contracts.ObjectTools.Clone(toClone._itemAttributes);
            this._queryString = update.Lib.Contracts.ObjectTools.Clone(toClone._queryString);
            this._addInfo1 = update.Lib.Contracts.ObjectTools.Clone(toClone._addInfo1);
            this._addInfo2 = update.Lib.Contracts.ObjectTools.Clone(toClone._addInfo2);
            this._controlClassName = update.Lib.Contracts.ObjectTools.Clone(toClone._controlClassName);
            this._controlClass = update.Lib.Contracts.ObjectTools.Clone(toClone._controlClass);
            this._hook = update.Lib.Contracts.ObjectTools.Clone(toClone._hook);
            this._flags = update.Lib.Contracts.ObjectTools.Clone(toClone._flags);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CellId {
            get {
                return this._cellId;
            }
            set {
                this._cellId = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextEntry Label {
            get {
                return this._label;
            }
            set {
                this._label = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Func {
            get {
                return this._func;
            }
            set {
                this._func = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueName {
            get {
                return this._valueName;
            }
            set {
                this._valueName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldType {
            get {
                return this._fieldType;
            }
            set {
                this._fieldType = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ColSpan {
            get {
                return this._colSpan;
            }
            set {
                this._colSpan = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Attributes {
            get {
                return this._attributes;
            }
            set {
                this._attributes = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ItemAttributes {
            get {
                return this._itemAttributes;
            }
            set {
                this._itemAttributes = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string QueryString {
            get {
                return this._queryString;
            }
            set {
                this._queryString = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddInfo1 {
            get {
                return this._addInfo1;
            }
            set {
                this._addInfo1 = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AddInfo2 {
            get {
                return this._addInfo2;
            }
            set {
                this._addInfo2 = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ControlClassName {
            get {
                return this._controlClassName;
            }
            set {
                this._controlClassName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LegacyFormControl ControlClass {
            get {
                return this._controlClass;
            }
            set {
                this._controlClass = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hook {
            get {
                return this._hook;
            }
            set {
                this._hook = value;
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
        
        public bool Equals(LegacyFormCell other) {
            return this.Equals((object)other);
        }
        
        protected bool IsEquals(LegacyFormCell other) {
            return 
                update.Lib.Contracts.ObjectTools.Equals(this._cellId, other._cellId) && 
                update.Lib.Contracts.ObjectTools.Equals(this._label, other._label) && 
                update.Lib.Contracts.ObjectTools.Equals(this._func, other._func) && 
                update.Lib.Contracts.ObjectTools.Equals(this._valueName, other._valueName) && 
                update.Lib.Contracts.ObjectTools.Equals(this._fieldType, other._fieldType) && 
                update.Lib.Contracts.ObjectTools.Equals(this._colSpan, other._colSpan) && 
                update.Lib.Contracts.ObjectTools.Equals(this._attributes, other._attributes) && 
                update.Lib.Contracts.ObjectTools.Equals(this._itemAttributes, other._itemAttributes) && 
                update.Lib.Contracts.ObjectTools.Equals(this._queryString, other._queryString) && 
                update.Lib.Contracts.ObjectTools.Equals(this._addInfo1, other._addInfo1) && 
                update.Lib.Contracts.ObjectTools.Equals(this._addInfo2, other._addInfo2) && 
                update.Lib.Contracts.ObjectTools.Equals(this._controlClassName, other._controlClassName) && 
                update.Lib.Contracts.ObjectTools.Equals(this._controlClass, other._controlClass) && 
                update.Lib.Contracts.ObjectTools.Equals(this._hook, other._hook) && 
                update.Lib.Contracts.ObjectTools.Equals(this._flags, other._flags);
        }
        
        public override bool Equals(object obj) {
            var value = obj as LegacyFormCell;
            return value != null && this.IsEquals(value);
        }
        
        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._cellId) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._label) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._func) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._valueName) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldType) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._colSpan) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._attributes) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._itemAttributes) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._queryString) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._addInfo1) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._addInfo2) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._controlClassName) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._controlClass) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._hook) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this._flags);
        }
        
        public void Apply(LegacyFormCell other) {
            this._cellId = other._cellId;
            this._label = other._label;
            this._func = other._func;
            this._valueName = other._valueName;
            this._fieldType = other._fieldType;
            this._colSpan = other._colSpan;
            this._attributes = other._attributes;
            this._itemAttributes = other._itemAttributes;
            this._queryString = other._queryString;
            this._addInfo1 = other._addInfo1;
            this._addInfo2 = other._addInfo2;
            this._controlClassName = other._controlClassName;
            this._controlClass = other._controlClass;
            this._hook = other._hook;
            this._flags = other._flags;
        }
        
        public void ApplyNonNulls(LegacyFormCell other) {
            this._cellId = other._cellId;
            if ((object.Equals(other._label, null) == false)) {
                this._label = other._label;
            }
            if ((object.Equals(other._func, null) == false)) {
                this._func = other._func;
            }
            if ((object.Equals(other._valueName, null) == false)) {
                this._valueName = other._valueName;
            }
            this._fieldType = other._fieldType;
            this._colSpan = other._colSpan;
            if ((object.Equals(other._attributes, null) == false)) {
                this._attributes = other._attributes;
            }
            if ((object.Equals(other._itemAttributes, null) == false)) {
                this._itemAttributes = other._itemAttributes;
            }
            if ((object.Equals(other._queryString, null) == false)) {
                this._queryString = other._queryString;
            }
            if ((object.Equals(other._addInfo1, null) == false)) {
                this._addInfo1 = other._addInfo1;
            }
            if ((object.Equals(other._addInfo2, null) == false)) {
                this._addInfo2 = other._addInfo2;
            }
            if ((object.Equals(other._controlClassName, null) == false)) {
                this._controlClassName = other._controlClassName;
            }
            if ((object.Equals(other._controlClass, null) == false)) {
                this._controlClass = other._controlClass;
            }
            if ((object.Equals(other._hook, null) == false)) {
                this._hook = other._hook;
            }
            this._flags = other._flags;
        }
        
        protected virtual object MakeClone() {
            return new LegacyFormCell(this);
        }
        
        public LegacyFormCell Clone() {
            return (LegacyFormCell)this.MakeClone();
        }
        
        object ICloneable.Clone() {
            return this.MakeClone();
        }
    }
    
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(QuerySortField))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QuerySortField))]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class QueryOutputField : object, System.IEquatable<QueryOutputField>, ICloneable {
        
        public QueryOutputField() {
        }

        public QueryOutputField(int fieldId, string fieldName, string alias, int flags) {
            this.FieldId = fieldId;
            this.FieldName = fieldName;
            this.Alias = alias;
            this.Flags = flags;
        }

        public QueryOutputField(QueryOutputField toClone) {
            this.FieldId = update.Lib.Contracts.ObjectTools.Clone(toClone.FieldId);
            this.FieldName = update.Lib.Contracts.ObjectTools.Clone(toClone.FieldName);
            this.Alias = update.Lib.Contracts.ObjectTools.Clone(toClone.Alias);
            this.Flags = update.Lib.Contracts.ObjectTools.Clone(toClone.Flags);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FieldName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Alias { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Flags { get; set; }
        
        public bool Equals(QueryOutputField other) {
            return this.Equals((object)other);
        }
        
        protected bool IsEquals(QueryOutputField other) {
            return 
                update.Lib.Contracts.ObjectTools.Equals(this.FieldId, other.FieldId) && 
                update.Lib.Contracts.ObjectTools.Equals(this.FieldName, other.FieldName) && 
                update.Lib.Contracts.ObjectTools.Equals(this.Alias, other.Alias) && 
                update.Lib.Contracts.ObjectTools.Equals(this.Flags, other.Flags);
        }
        
        public override bool Equals(object obj) {
            var value = obj as QueryOutputField;
            return value != null && this.IsEquals(value);
        }
        
        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.FieldId) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.FieldName) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.Alias) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.Flags);
        }
        
        public void Apply(QueryOutputField other) {
            this.FieldId = other.FieldId;
            this.FieldName = other.FieldName;
            this.Alias = other.Alias;
            this.Flags = other.Flags;
        }
        
        public void ApplyNonNulls(QueryOutputField other) {
            this.FieldId = other.FieldId;
            if ((object.Equals(other.FieldName, null) == false)) {
                this.FieldName = other.FieldName;
            }
            if ((object.Equals(other.Alias, null) == false)) {
                this.Alias = other.Alias;
            }
            this.Flags = other.Flags;
        }
        
        protected virtual object MakeClone() {
            return new QueryOutputField(this);
        }
        
        public QueryOutputField Clone() {
            return (QueryOutputField)this.MakeClone();
        }
        
        object ICloneable.Clone() {
            return this.MakeClone();
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class QueryNode : object, System.IEquatable<QueryNode>, ICloneable {
        
        public QueryNode() {
            this.MaxRows = -1;
        }

        public QueryNode(string alias, string infoAreaId, string linkType, string linkPath, int maxRows, int linkId, FilterNode filter, QueryNode[] children) {
            this.Alias = alias;
            this.InfoAreaId = infoAreaId;
            this.LinkType = linkType;
            this.LinkPath = linkPath;
            this.MaxRows = maxRows;
            this.LinkId = linkId;
            this.Filter = filter;
            this.Children = children;
        }

        public QueryNode(QueryNode toClone) {
            this.Alias = update.Lib.Contracts.ObjectTools.Clone(toClone.Alias);
            this.InfoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone.InfoAreaId);
            this.LinkType = update.Lib.Contracts.ObjectTools.Clone(toClone.LinkType);
            this.LinkPath = update.Lib.Contracts.ObjectTools.Clone(toClone.LinkPath);
            this.MaxRows = update.Lib.Contracts.ObjectTools.Clone(toClone.MaxRows);
            this.LinkId = update.Lib.Contracts.ObjectTools.Clone(toClone.LinkId);
            this.Filter = update.Lib.Contracts.ObjectTools.Clone(toClone.Filter);
            this.Children = update.Lib.Contracts.ObjectTools.Clone(toClone.Children, update.Lib.Contracts.ObjectTools.Clone);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Alias { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InfoAreaId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkType { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkPath { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxRows { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LinkId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterNode Filter { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public QueryNode[] Children { get; set; }
        
        public bool Equals(QueryNode other) {
            return this.Equals((object)other);
        }
        
        protected bool IsEquals(QueryNode other) {
            return 
                update.Lib.Contracts.ObjectTools.Equals(this.Alias, other.Alias) && 
                update.Lib.Contracts.ObjectTools.Equals(this.InfoAreaId, other.InfoAreaId) && 
                update.Lib.Contracts.ObjectTools.Equals(this.LinkType, other.LinkType) && 
                update.Lib.Contracts.ObjectTools.Equals(this.LinkPath, other.LinkPath) && 
                update.Lib.Contracts.ObjectTools.Equals(this.MaxRows, other.MaxRows) && 
                update.Lib.Contracts.ObjectTools.Equals(this.LinkId, other.LinkId) && 
                update.Lib.Contracts.ObjectTools.Equals(this.Filter, other.Filter) && 
                update.Lib.Contracts.ObjectTools.Equals(this.Children, other.Children, update.Lib.Contracts.ObjectTools.Equals);
        }
        
        public override bool Equals(object obj) {
            var value = obj as QueryNode;
            return value != null && this.IsEquals(value);
        }
        
        public override int GetHashCode() {
            return 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.Alias) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.InfoAreaId) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.LinkType) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.LinkPath) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.MaxRows) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.LinkId) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.Filter) + 
                update.Lib.Contracts.ObjectTools.GetHashCode(this.Children, update.Lib.Contracts.ObjectTools.GetHashCode);
        }
        
        public void Apply(QueryNode other) {
            this.Alias = other.Alias;
            this.InfoAreaId = other.InfoAreaId;
            this.LinkType = other.LinkType;
            this.LinkPath = other.LinkPath;
            this.MaxRows = other.MaxRows;
            this.LinkId = other.LinkId;
            this.Filter = other.Filter;
            this.Children = other.Children;
        }
        
        public void ApplyNonNulls(QueryNode other) {
            if ((object.Equals(other.Alias, null) == false)) {
                this.Alias = other.Alias;
            }
            if ((object.Equals(other.InfoAreaId, null) == false)) {
                this.InfoAreaId = other.InfoAreaId;
            }
            if ((object.Equals(other.LinkType, null) == false)) {
                this.LinkType = other.LinkType;
            }
            if ((object.Equals(other.LinkPath, null) == false)) {
                this.LinkPath = other.LinkPath;
            }
            this.MaxRows = other.MaxRows;
            this.LinkId = other.LinkId;
            if ((object.Equals(other.Filter, null) == false)) {
                this.Filter = other.Filter;
            }
            if ((object.Equals(other.Children, null) == false)) {
                this.Children = other.Children;
            }
        }
        
        protected virtual object MakeClone() {
            return new QueryNode(this);
        }
        
        public QueryNode Clone() {
            return (QueryNode)this.MakeClone();
        }
        
        object ICloneable.Clone() {
            return this.MakeClone();
        }
    }
}
