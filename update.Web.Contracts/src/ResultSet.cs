using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Crm.Contracts;
using update.Lib.Contracts;

namespace update.Web.Contracts {
    [DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultSet: IEquatable<ResultSet>, ICloneable {
        private bool _moreRowsExist;

        private int _skipRows;

        private CatalogValueEncoding _catalogValueEncoding;

        private ResultSetColumn[] _columns;

        private ResultSetRecord[] _recordsPerRow;

        private ResultSetRow[] _rows;

        public ResultSet() {
        }

        public ResultSet(bool moreRowsExist, int skipRows, CatalogValueEncoding catalogValueEncoding, ResultSetColumn[] columns, ResultSetRecord[] recordsPerRow, ResultSetRow[] rows) {
            _moreRowsExist = moreRowsExist;
            _skipRows = skipRows;
            _catalogValueEncoding = catalogValueEncoding;
            _columns = columns;
            _recordsPerRow = recordsPerRow;
            _rows = rows;
        }

        public ResultSet(ResultSet toClone) {
            _moreRowsExist = ObjectTools.Clone(toClone._moreRowsExist);
            _skipRows = ObjectTools.Clone(toClone._skipRows);
            _catalogValueEncoding = ObjectTools.Clone(toClone._catalogValueEncoding);
            _columns = ObjectTools.Clone(toClone._columns, ObjectTools.Clone<ResultSetColumn>);
            _recordsPerRow = ObjectTools.Clone(toClone._recordsPerRow, ObjectTools.Clone<ResultSetRecord>);
            _rows = ObjectTools.Clone(toClone._rows, ObjectTools.Clone<ResultSetRow>);
        }

        [DataMemberAttribute()]
        public bool MoreRowsExist {
            get {
                return _moreRowsExist;
            }
            set {
                _moreRowsExist = value;
            }
        }

        [DataMemberAttribute()]
        public int SkipRows {
            get {
                return _skipRows;
            }
            set {
                _skipRows = value;
            }
        }

        [DataMemberAttribute()]
        public CatalogValueEncoding CatalogValueEncoding {
            get {
                return _catalogValueEncoding;
            }
            set {
                _catalogValueEncoding = value;
            }
        }

        [DataMemberAttribute()]
        public ResultSetColumn[] Columns {
            get {
                return _columns;
            }
            set {
                _columns = value;
            }
        }

        [DataMemberAttribute()]
        public ResultSetRecord[] RecordsPerRow {
            get {
                return _recordsPerRow;
            }
            set {
                _recordsPerRow = value;
            }
        }

        [DataMemberAttribute()]
        public ResultSetRow[] Rows {
            get {
                return _rows;
            }
            set {
                _rows = value;
            }
        }

        public bool Equals(ResultSet other) { return Equals((object) other); }

        protected bool IsEquals(ResultSet other) {
            return
                ObjectTools.Equals(_moreRowsExist, other._moreRowsExist) &&
                ObjectTools.Equals(_skipRows, other._skipRows) &&
                ObjectTools.Equals(_catalogValueEncoding, other._catalogValueEncoding) &&
                ObjectTools.Equals(_columns, other._columns, ObjectTools.Equals<ResultSetColumn>) &&
                ObjectTools.Equals(_recordsPerRow, other._recordsPerRow, ObjectTools.Equals<ResultSetRecord>) &&
                ObjectTools.Equals(_rows, other._rows, ObjectTools.Equals<ResultSetRow>);
        }

        public override bool Equals(object obj) {
            ResultSet other = obj as ResultSet;
            return other != null && IsEquals(other);
        }

        public override int GetHashCode() {
            int hashCode = 0;
            hashCode += ObjectTools.GetHashCode(_moreRowsExist);
            hashCode += ObjectTools.GetHashCode(_skipRows);
            hashCode += ObjectTools.GetHashCode(_catalogValueEncoding);
            hashCode += ObjectTools.GetHashCode(_columns, ObjectTools.GetHashCode<ResultSetColumn>);
            hashCode += ObjectTools.GetHashCode(_recordsPerRow, ObjectTools.GetHashCode<ResultSetRecord>);
            hashCode += ObjectTools.GetHashCode(_rows, ObjectTools.GetHashCode<ResultSetRow>);
            return hashCode;
        }

        public void Apply(ResultSet other) {
            _moreRowsExist = other._moreRowsExist;
            _skipRows = other._skipRows;
            _catalogValueEncoding = other._catalogValueEncoding;
            _columns = other._columns;
            _recordsPerRow = other._recordsPerRow;
            _rows = other._rows;
        }

        public void ApplyNonNulls(ResultSet other) {
            _moreRowsExist = other._moreRowsExist;
            _skipRows = other._skipRows;
            if (!ReferenceEquals(other._catalogValueEncoding, null)) {
                _catalogValueEncoding = other._catalogValueEncoding;
            }

            if (!ReferenceEquals(other._columns, null)) {
                _columns = other._columns;
            }

            if (!ReferenceEquals(other._recordsPerRow, null)) {
                _recordsPerRow = other._recordsPerRow;
            }

            if (!ReferenceEquals(other._rows, null)) {
                _rows = other._rows;
            }
        }

        protected virtual object MakeClone() {
            return new ResultSet(this);
        }

        public ResultSet Clone() {
            return (ResultSet) MakeClone();
        }

        object ICloneable.Clone() {
            return MakeClone();
        }
    }

    [DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultSetColumn: IEquatable<ResultSetColumn>, ICloneable {
        private string _alias;

        private string _infoAreaId;

        private int _fieldId;

        private string _label;

        public ResultSetColumn() {
        }

        public ResultSetColumn(string alias, string infoAreaId, int fieldId, string label) {
            _alias = alias;
            _infoAreaId = infoAreaId;
            _fieldId = fieldId;
            _label = label;
        }

        public ResultSetColumn(ResultSetColumn toClone) {
            _alias = ObjectTools.Clone(toClone._alias);
            _infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
            _fieldId = ObjectTools.Clone(toClone._fieldId);
            _label = ObjectTools.Clone(toClone._label);
        }

        [DataMemberAttribute()]
        public string Alias {
            get {
                return _alias;
            }
            set {
                _alias = value;
            }
        }

        [DataMemberAttribute()]
        public string InfoAreaId {
            get {
                return _infoAreaId;
            }
            set {
                _infoAreaId = value;
            }
        }

        [DataMemberAttribute()]
        public int FieldId {
            get {
                return _fieldId;
            }
            set {
                _fieldId = value;
            }
        }

        [DataMemberAttribute()]
        public string Label {
            get {
                return _label;
            }
            set {
                _label = value;
            }
        }

        public bool Equals(ResultSetColumn other) { return Equals((object) other); }

        protected bool IsEquals(ResultSetColumn other) {
            return
                ObjectTools.Equals(_alias, other._alias) &&
                ObjectTools.Equals(_infoAreaId, other._infoAreaId) &&
                ObjectTools.Equals(_fieldId, other._fieldId) &&
                ObjectTools.Equals(_label, other._label);
        }

        public override bool Equals(object obj) {
            ResultSetColumn other = obj as ResultSetColumn;
            return other != null && IsEquals(other);
        }

        public override int GetHashCode() {
            int hashCode = 0;
            hashCode += ObjectTools.GetHashCode(_alias);
            hashCode += ObjectTools.GetHashCode(_infoAreaId);
            hashCode += ObjectTools.GetHashCode(_fieldId);
            hashCode += ObjectTools.GetHashCode(_label);
            return hashCode;
        }

        public void Apply(ResultSetColumn other) {
            _alias = other._alias;
            _infoAreaId = other._infoAreaId;
            _fieldId = other._fieldId;
            _label = other._label;
        }

        public void ApplyNonNulls(ResultSetColumn other) {
            if (!ReferenceEquals(other._alias, null)) {
                _alias = other._alias;
            }

            if (!ReferenceEquals(other._infoAreaId, null)) {
                _infoAreaId = other._infoAreaId;
            }

            _fieldId = other._fieldId;
            if (!ReferenceEquals(other._label, null)) {
                _label = other._label;
            }
        }

        protected virtual object MakeClone() {
            return new ResultSetColumn(this);
        }

        public ResultSetColumn Clone() {
            return (ResultSetColumn) MakeClone();
        }

        object ICloneable.Clone() {
            return MakeClone();
        }
    }

    [DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultSetRecord: IEquatable<ResultSetRecord>, ICloneable {
        private string _alias;

        private string _infoAreaId;

        private int _linkId;

        private string _label;

        public ResultSetRecord() {
        }

        public ResultSetRecord(string alias, string infoAreaId, int linkId, string label) {
            _alias = alias;
            _infoAreaId = infoAreaId;
            _linkId = linkId;
            _label = label;
        }

        public ResultSetRecord(ResultSetRecord toClone) {
            _alias = ObjectTools.Clone(toClone._alias);
            _infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
            _linkId = ObjectTools.Clone(toClone._linkId);
            _label = ObjectTools.Clone(toClone._label);
        }

        [DataMemberAttribute()]
        public string Alias {
            get {
                return _alias;
            }
            set {
                _alias = value;
            }
        }

        [DataMemberAttribute()]
        public string InfoAreaId {
            get {
                return _infoAreaId;
            }
            set {
                _infoAreaId = value;
            }
        }

        [DataMemberAttribute()]
        public int LinkId {
            get {
                return _linkId;
            }
            set {
                _linkId = value;
            }
        }

        [DataMemberAttribute()]
        public string Label {
            get {
                return _label;
            }
            set {
                _label = value;
            }
        }

        public bool Equals(ResultSetRecord other) { return Equals((object) other); }

        protected bool IsEquals(ResultSetRecord other) {
            return
                ObjectTools.Equals(_alias, other._alias) &&
                ObjectTools.Equals(_infoAreaId, other._infoAreaId) &&
                ObjectTools.Equals(_linkId, other._linkId) &&
                ObjectTools.Equals(_label, other._label);
        }

        public override bool Equals(object obj) {
            ResultSetRecord other = obj as ResultSetRecord;
            return other != null && IsEquals(other);
        }

        public override int GetHashCode() {
            int hashCode = 0;
            hashCode += ObjectTools.GetHashCode(_alias);
            hashCode += ObjectTools.GetHashCode(_infoAreaId);
            hashCode += ObjectTools.GetHashCode(_linkId);
            hashCode += ObjectTools.GetHashCode(_label);
            return hashCode;
        }

        public void Apply(ResultSetRecord other) {
            _alias = other._alias;
            _infoAreaId = other._infoAreaId;
            _linkId = other._linkId;
            _label = other._label;
        }

        public void ApplyNonNulls(ResultSetRecord other) {
            if (!ReferenceEquals(other._alias, null)) {
                _alias = other._alias;
            }

            if (!ReferenceEquals(other._infoAreaId, null)) {
                _infoAreaId = other._infoAreaId;
            }

            _linkId = other._linkId;
            if (!ReferenceEquals(other._label, null)) {
                _label = other._label;
            }
        }

        protected virtual object MakeClone() {
            return new ResultSetRecord(this);
        }

        public ResultSetRecord Clone() {
            return (ResultSetRecord) MakeClone();
        }

        object ICloneable.Clone() {
            return MakeClone();
        }
    }

    [DataContractAttribute(Namespace="http://schema.vendor.example/eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ResultSetRow: IEquatable<ResultSetRow>, ICloneable {
        private RecordUid[] _uids;

        private string[] _values;

        public ResultSetRow() {
        }

        public ResultSetRow(RecordUid[] uids, string[] values) {
            _uids = uids;
            _values = values;
        }

        public ResultSetRow(ResultSetRow toClone) {
            _uids = ObjectTools.Clone(toClone._uids, ObjectTools.Clone<RecordUid>);
            _values = ObjectTools.Clone(toClone._values, ObjectTools.Clone);
        }

        [DataMemberAttribute()]
        public RecordUid[] Uids {
            get {
                return _uids;
            }
            set {
                _uids = value;
            }
        }

        [DataMemberAttribute()]
        public string[] Values {
            get {
                return _values;
            }
            set {
                _values = value;
            }
        }

        public bool Equals(ResultSetRow other) { return Equals((object) other); }

        protected bool IsEquals(ResultSetRow other) {
            return
                ObjectTools.Equals(_uids, other._uids, ObjectTools.Equals<RecordUid>) &&
                ObjectTools.Equals(_values, other._values, ObjectTools.Equals<string>);
        }

        public override bool Equals(object obj) {
            ResultSetRow other = obj as ResultSetRow;
            return other != null && IsEquals(other);
        }

        public override int GetHashCode() {
            int hashCode = 0;
            hashCode += ObjectTools.GetHashCode(_uids, ObjectTools.GetHashCode<RecordUid>);
            hashCode += ObjectTools.GetHashCode(_values, ObjectTools.GetHashCode<string>);
            return hashCode;
        }

        public void Apply(ResultSetRow other) {
            _uids = other._uids;
            _values = other._values;
        }

        public void ApplyNonNulls(ResultSetRow other) {
            if (!ReferenceEquals(other._uids, null)) {
                _uids = other._uids;
            }

            if (!ReferenceEquals(other._values, null)) {
                _values = other._values;
            }
        }

        protected virtual object MakeClone() {
            return new ResultSetRow(this);
        }

        public ResultSetRow Clone() {
            return (ResultSetRow) MakeClone();
        }

        object ICloneable.Clone() {
            return MakeClone();
        }
    }

}
