namespace update.Configuration.Contracts {

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class PackageUnit : IUnitName, System.IEquatable<PackageUnit>, System.ICloneable {
        
        private bool _isNew;
        
        private bool _isRemoved;
        
        private bool _isModified;
        
        private UnitType _unitType;
        
        private string _unitName;
        
        private string _unitSubName;
        
        private int _unitNr;
        
        private int _import;
        
        private int _export;
        
        private int _flags;
        
        private string _description;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNew {
            get {
                return this._isNew;
            }
            set {
                this._isNew = value;
            }
        }

        public bool IsRemoved {
            get {
                return this._isRemoved;
            }
            set {
                this._isRemoved = value;
            }
        }

        public bool IsModified {
            get {
                return this._isModified;
            }
            set {
                this._isModified = value;
            }
        }
        
        public PackageUnit() {
        }
        
        public PackageUnit(UnitType unitType, string unitName, string unitSubName, int unitNr, int import, int export, int flags, string description) {
            this._unitType = unitType;
            this._unitName = unitName;
            this._unitSubName = unitSubName;
            this._unitNr = unitNr;
            this._import = import;
            this._export = export;
            this._flags = flags;
            this._description = description;
        }
        
        public PackageUnit(PackageUnit toClone) {
            this._unitType = update.Lib.Contracts.ObjectTools.Clone(toClone._unitType);
            this._unitName = update.Lib.Contracts.ObjectTools.Clone(toClone._unitName);
            this._unitSubName = update.Lib.Contracts.ObjectTools.Clone(toClone._unitSubName);
            this._unitNr = update.Lib.Contracts.ObjectTools.Clone(toClone._unitNr);
            this._import = update.Lib.Contracts.ObjectTools.Clone(toClone._import);
            this._export = update.Lib.Contracts.ObjectTools.Clone(toClone._export);
            this._flags = update.Lib.Contracts.ObjectTools.Clone(toClone._flags);
            this._description = update.Lib.Contracts.ObjectTools.Clone(toClone._description);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UnitType UnitType {
            get {
                return this._unitType;
            }
            set {
                this._unitType = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitName {
            get {
                return this._unitName;
            }
            set {
                this._unitName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UnitSubName {
            get {
                return this._unitSubName;
            }
            set {
                this._unitSubName = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UnitNr {
            get {
                return this._unitNr;
            }
            set {
                this._unitNr = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Import {
            get {
                return this._import;
            }
            set {
                this._import = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Export {
            get {
                return this._export;
            }
            set {
                this._export = value;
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
        public string Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }

        public bool Equals(PackageUnit other) {
            return Equals((object)other);
        }

        protected bool IsEquals(PackageUnit other) {
            return update.Lib.Contracts.ObjectTools.Equals(this._unitType, other._unitType) && update.Lib.Contracts.ObjectTools.Equals(this._unitName, other._unitName) && update.Lib.Contracts.ObjectTools.Equals(this._unitSubName, other._unitSubName) && update.Lib.Contracts.ObjectTools.Equals(this._unitNr, other._unitNr) && update.Lib.Contracts.ObjectTools.Equals(this._import, other._import) && update.Lib.Contracts.ObjectTools.Equals(this._export, other._export) && update.Lib.Contracts.ObjectTools.Equals(this._flags, other._flags) && update.Lib.Contracts.ObjectTools.Equals(this._description, other._description);
        }
        
        public override bool Equals(object obj) {
            PackageUnit c = (obj as PackageUnit);
            if (c == null) {
                return false;
            }
            return this.IsEquals(c);
        }
        
        public override int GetHashCode() {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._unitType) + update.Lib.Contracts.ObjectTools.GetHashCode(this._unitName) + update.Lib.Contracts.ObjectTools.GetHashCode(this._unitSubName) + update.Lib.Contracts.ObjectTools.GetHashCode(this._unitNr) + update.Lib.Contracts.ObjectTools.GetHashCode(this._import) + update.Lib.Contracts.ObjectTools.GetHashCode(this._export) + update.Lib.Contracts.ObjectTools.GetHashCode(this._flags) + update.Lib.Contracts.ObjectTools.GetHashCode(this._description));
        }
        
        public void Apply(PackageUnit other) {
            this._unitType = other._unitType;
            this._unitName = other._unitName;
            this._unitSubName = other._unitSubName;
            this._unitNr = other._unitNr;
            this._import = other._import;
            this._export = other._export;
            this._flags = other._flags;
            this._description = other._description;
        }
        
        public void ApplyNonNulls(PackageUnit other) {
            if ((object.Equals(other._unitType, null) == false)) {
                this._unitType = other._unitType;
            }
            if ((object.Equals(other._unitName, null) == false)) {
                this._unitName = other._unitName;
            }
            if ((object.Equals(other._unitSubName, null) == false)) {
                this._unitSubName = other._unitSubName;
            }
            this._unitNr = other._unitNr;
            this._import = other._import;
            this._export = other._export;
            this._flags = other._flags;
            if ((object.Equals(other._description, null) == false)) {
                this._description = other._description;
            }
        }
        
        protected virtual object MakeClone() {
            return new PackageUnit(this);
        }
        
        public PackageUnit Clone() {
            return ((PackageUnit)(this.MakeClone()));
        }
        
        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }

    public class ExternalCatalog {
        
        public System.Collections.Generic.IList<ExternalCatalogEntry> Entries {
            get;
            set;
        }
        
        public string Name {
            get;
            set;
        }
    }

    public class ExternalCatalogEntry {
        
        public bool AccessRights {
            get;
            set;
        }
        
        public string Key {
            get;
            set;
        }
        
        public string Text {
            get;
            set;
        }
    }

    /// <summary>
    /// Key options for unit lookups.  In code, use these as if they were normal enumerations,
    /// eg, UnitLookupScope.Public or UnitLookupOptions.Public.
    /// </summary>
    public struct UnitLookupOptions {
        
        private readonly UnitLookupScope _scope;
        
        private readonly ProcessState _state;

        private readonly CachePolicy _cachePolicy;

        public UnitLookupOptions(UnitLookupScope scope) {
            this._scope = scope;
            this._state = ProcessState.Enabled;
            this._cachePolicy = CachePolicy.UseDefault;
        }

        public UnitLookupOptions(ProcessState state) {
            this._scope = (UnitLookupScope.ConfigurationHierarchy);
            this._state = state;
            this._cachePolicy = CachePolicy.UseDefault;
        }

        public UnitLookupOptions(CachePolicy cachePolicy) {
            this._scope = (UnitLookupScope.ConfigurationHierarchy);
            this._state = ProcessState.Enabled;
            this._cachePolicy = cachePolicy;
        }
        
        public UnitLookupOptions(UnitLookupScope scope, ProcessState state) {
            this._scope = scope;
            this._state = state;
            this._cachePolicy = CachePolicy.UseDefault;
        }

        public UnitLookupOptions(UnitLookupScope scope, ProcessState state, CachePolicy cachePolicy) {
            this._scope = scope;
            this._state = state;
            this._cachePolicy = cachePolicy;
        }

        public UnitLookupOptions(UnitLookupScope scope, CachePolicy cachePolicy) {
            this._scope = scope;
            this._state = ProcessState.Enabled;
            this._cachePolicy = cachePolicy;
        }

        public static readonly UnitLookupOptions ConfigurationHierarchy = new UnitLookupOptions(UnitLookupScope.ConfigurationHierarchy);

        public static readonly UnitLookupOptions Private = new UnitLookupOptions(UnitLookupScope.Private);

        public static readonly UnitLookupOptions Public = new UnitLookupOptions(UnitLookupScope.Public);

        public override string ToString() {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Scope: {0}, State: {1}, CachePolicy: {2}", this._scope, this._state, this._cachePolicy);
        }

        public static implicit operator UnitLookupScope(UnitLookupOptions unitLookupOptions) {
            return unitLookupOptions.Scope;
        }

        public static implicit operator ProcessState(UnitLookupOptions unitLookupOptions) {
            return unitLookupOptions.State;
        }

        public static implicit operator CachePolicy(UnitLookupOptions unitLookupOptions) {
            return unitLookupOptions.CachePolicy;
        }
        
        public UnitLookupScope Scope {
            get {
                return this._scope;
            }
        }
        
        public ProcessState State {
            get {
                return this._state;
            }
        }

        public CachePolicy CachePolicy {
            get {
                return this._cachePolicy;
            }
        }

        public bool Equals(UnitLookupOptions other) {
            return object.Equals(other._scope, this._scope) && object.Equals(other._state, this._state) && object.Equals(other._cachePolicy, this._cachePolicy);
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (obj.GetType() != typeof(UnitLookupOptions)) {
                return false;
            }
            return this.Equals((UnitLookupOptions)(obj));
        }

        public override int GetHashCode() {
            return ((((this._scope.GetHashCode() * 397) ^ this._state.GetHashCode()) * 397) ^ this._cachePolicy.GetHashCode());
        }

        public static bool operator ==(UnitLookupOptions left, UnitLookupOptions right) {
            return left.Equals(right);
        }

        public static bool operator !=(UnitLookupOptions left, UnitLookupOptions right) {
            return !(left.Equals(right));
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisFlag : System.IEquatable<AnalysisFlag>, System.ICloneable {
        
        private int _mask;
        
        private string _name;
        
        private int _displayOrder;
        
        private string _func;
        
        private int _fieldTypes;

        public AnalysisFlag() {
        }

        public AnalysisFlag(int mask, string name, int displayOrder, string func, int fieldTypes) {
            this._mask = mask;
            this._name = name;
            this._displayOrder = displayOrder;
            this._func = func;
            this._fieldTypes = fieldTypes;
        }

        public AnalysisFlag(AnalysisFlag toClone) {
            this._mask = update.Lib.Contracts.ObjectTools.Clone(toClone._mask);
            this._name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._displayOrder = update.Lib.Contracts.ObjectTools.Clone(toClone._displayOrder);
            this._func = update.Lib.Contracts.ObjectTools.Clone(toClone._func);
            this._fieldTypes = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldTypes);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Mask {
            get {
                return this._mask;
            }
            set {
                this._mask = value;
            }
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
        public int DisplayOrder {
            get {
                return this._displayOrder;
            }
            set {
                this._displayOrder = value;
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
        public int FieldTypes {
            get {
                return this._fieldTypes;
            }
            set {
                this._fieldTypes = value;
            }
        }

        public bool Equals(AnalysisFlag other) {
            return Equals((object)other);
        }

        protected bool IsEquals(AnalysisFlag other) {
            return update.Lib.Contracts.ObjectTools.Equals(this._mask, other._mask) && update.Lib.Contracts.ObjectTools.Equals(this._name, other._name) && update.Lib.Contracts.ObjectTools.Equals(this._displayOrder, other._displayOrder) && update.Lib.Contracts.ObjectTools.Equals(this._func, other._func) && update.Lib.Contracts.ObjectTools.Equals(this._fieldTypes, other._fieldTypes);
        }

        public override bool Equals(object obj) {
            AnalysisFlag c = (obj as AnalysisFlag);
            if (c == null) {
                return false;
            }
            return this.IsEquals(c);
        }

        public override int GetHashCode() {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._mask) + update.Lib.Contracts.ObjectTools.GetHashCode(this._name) + update.Lib.Contracts.ObjectTools.GetHashCode(this._displayOrder) + update.Lib.Contracts.ObjectTools.GetHashCode(this._func) + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldTypes));
        }
        
        public void Apply(AnalysisFlag other) {
            this._mask = other._mask;
            this._name = other._name;
            this._displayOrder = other._displayOrder;
            this._func = other._func;
            this._fieldTypes = other._fieldTypes;
        }
        
        public void ApplyNonNulls(AnalysisFlag other) {
            this._mask = other._mask;
            if ((object.Equals(other._name, null) == false)) {
                this._name = other._name;
            }
            this._displayOrder = other._displayOrder;
            if ((object.Equals(other._func, null) == false)) {
                this._func = other._func;
            }
            this._fieldTypes = other._fieldTypes;
        }
        
        protected virtual object MakeClone() {
            return new AnalysisFlag(this);
        }
        
        public AnalysisFlag Clone() {
            return ((AnalysisFlag)(this.MakeClone()));
        }
        
        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisFieldType : System.IEquatable<AnalysisFieldType>, System.ICloneable {
        
        private int _mask;
        
        private string _name;
        
        private string _short;

        public AnalysisFieldType() {
        }

        public AnalysisFieldType(int mask, string name, string @short) {
            this._mask = mask;
            this._name = name;
            this._short = @short;
        }

        public AnalysisFieldType(AnalysisFieldType toClone) {
            this._mask = update.Lib.Contracts.ObjectTools.Clone(toClone._mask);
            this._name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._short = update.Lib.Contracts.ObjectTools.Clone(toClone._short);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Mask {
            get {
                return this._mask;
            }
            set {
                this._mask = value;
            }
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
        public string Short {
            get {
                return this._short;
            }
            set {
                this._short = value;
            }
        }

        public bool Equals(AnalysisFieldType other) {
            return Equals((object)other);
        }

        protected bool IsEquals(AnalysisFieldType other) {
            return update.Lib.Contracts.ObjectTools.Equals(this._mask, other._mask) && update.Lib.Contracts.ObjectTools.Equals(this._name, other._name) && update.Lib.Contracts.ObjectTools.Equals(this._short, other._short);
        }
        
        public override bool Equals(object obj) {
            AnalysisFieldType c = (obj as AnalysisFieldType);
            if (c == null) {
                return false;
            }
            return this.IsEquals(c);
        }
        
        public override int GetHashCode() {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._mask) + update.Lib.Contracts.ObjectTools.GetHashCode(this._name) + update.Lib.Contracts.ObjectTools.GetHashCode(this._short));
        }
        
        public void Apply(AnalysisFieldType other) {
            this._mask = other._mask;
            this._name = other._name;
            this._short = other._short;
        }
        
        public void ApplyNonNulls(AnalysisFieldType other) {
            this._mask = other._mask;
            if ((object.Equals(other._name, null) == false)) {
                this._name = other._name;
            }
            if ((object.Equals(other._short, null) == false)) {
                this._short = other._short;
            }
        }
        
        protected virtual object MakeClone() {
            return new AnalysisFieldType(this);
        }
        
        public AnalysisFieldType Clone() {
            return ((AnalysisFieldType)(this.MakeClone()));
        }
        
        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisSettings : System.IEquatable<AnalysisSettings>, System.ICloneable {
        
        private AnalysisChartType[] _chartTypes;
        
        private AnalysisFieldType[] _fieldTypes;
        
        private AnalysisFlag[] _flags;
        
        private AnalysisFunction[] _functions;
        
        private AnalysisCategory[] _categories;

        public AnalysisSettings() {
        }

        public AnalysisSettings(AnalysisChartType[] chartTypes, AnalysisFieldType[] fieldTypes, AnalysisFlag[] flags, AnalysisFunction[] functions, AnalysisCategory[] categories) {
            this._chartTypes = chartTypes;
            this._fieldTypes = fieldTypes;
            this._flags = flags;
            this._functions = functions;
            this._categories = categories;
        }

        public AnalysisSettings(AnalysisSettings toClone) {
            this._chartTypes = update.Lib.Contracts.ObjectTools.Clone(toClone._chartTypes, (update.Lib.Contracts.CloneMethod<AnalysisChartType>)update.Lib.Contracts.ObjectTools.Clone);
            this._fieldTypes = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldTypes, (update.Lib.Contracts.CloneMethod<AnalysisFieldType>)update.Lib.Contracts.ObjectTools.Clone);
            this._flags = update.Lib.Contracts.ObjectTools.Clone(toClone._flags, (update.Lib.Contracts.CloneMethod<AnalysisFlag>)update.Lib.Contracts.ObjectTools.Clone);
            this._functions = update.Lib.Contracts.ObjectTools.Clone(toClone._functions, (update.Lib.Contracts.CloneMethod<AnalysisFunction>)update.Lib.Contracts.ObjectTools.Clone);
            this._categories = update.Lib.Contracts.ObjectTools.Clone(toClone._categories, (update.Lib.Contracts.CloneMethod<AnalysisCategory>)update.Lib.Contracts.ObjectTools.Clone);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalysisChartType[] ChartTypes {
            get {
                return this._chartTypes;
            }
            set {
                this._chartTypes = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalysisFieldType[] FieldTypes {
            get {
                return this._fieldTypes;
            }
            set {
                this._fieldTypes = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalysisFlag[] Flags {
            get {
                return this._flags;
            }
            set {
                this._flags = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalysisFunction[] Functions {
            get {
                return this._functions;
            }
            set {
                this._functions = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalysisCategory[] Categories {
            get {
                return this._categories;
            }
            set {
                this._categories = value;
            }
        }

        public bool Equals(AnalysisSettings other) {
            return Equals((object)other);
        }

        protected bool IsEquals(AnalysisSettings other) {
            return update.Lib.Contracts.ObjectTools.Equals(this._chartTypes, other._chartTypes, (update.Lib.Contracts.EqualsPredicate<AnalysisChartType>)update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._fieldTypes, other._fieldTypes, (update.Lib.Contracts.EqualsPredicate<AnalysisFieldType>)update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._flags, other._flags, (update.Lib.Contracts.EqualsPredicate<AnalysisFlag>)update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._functions, other._functions, (update.Lib.Contracts.EqualsPredicate<AnalysisFunction>)update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._categories, other._categories, (update.Lib.Contracts.EqualsPredicate<AnalysisCategory>)update.Lib.Contracts.ObjectTools.Equals);
        }
        
        public override bool Equals(object obj) {
            AnalysisSettings c = (obj as AnalysisSettings);
            if (c == null) {
                return false;
            }
            return this.IsEquals(c);
        }
        
        public override int GetHashCode() {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._chartTypes, (update.Lib.Contracts.HashCoder<AnalysisChartType>)update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldTypes, (update.Lib.Contracts.HashCoder<AnalysisFieldType>)update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._flags, (update.Lib.Contracts.HashCoder<AnalysisFlag>)update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._functions, (update.Lib.Contracts.HashCoder<AnalysisFunction>)update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._categories, (update.Lib.Contracts.HashCoder<AnalysisCategory>)update.Lib.Contracts.ObjectTools.GetHashCode));
        }
        
        public void Apply(AnalysisSettings other) {
            this._chartTypes = other._chartTypes;
            this._fieldTypes = other._fieldTypes;
            this._flags = other._flags;
            this._functions = other._functions;
            this._categories = other._categories;
        }
        
        public void ApplyNonNulls(AnalysisSettings other) {
            if ((object.Equals(other._chartTypes, null) == false)) {
                this._chartTypes = other._chartTypes;
            }
            if ((object.Equals(other._fieldTypes, null) == false)) {
                this._fieldTypes = other._fieldTypes;
            }
            if ((object.Equals(other._flags, null) == false)) {
                this._flags = other._flags;
            }
            if ((object.Equals(other._functions, null) == false)) {
                this._functions = other._functions;
            }
            if ((object.Equals(other._categories, null) == false)) {
                this._categories = other._categories;
            }
        }
        
        protected virtual object MakeClone() {
            return new AnalysisSettings(this);
        }
        
        public AnalysisSettings Clone() {
            return ((AnalysisSettings)(this.MakeClone()));
        }
        
        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AnalysisFieldTable : System.IEquatable<AnalysisFieldTable>, System.ICloneable {
        
        private string _infoAreaId;
        
        private int _occurrence;
        
        private AnalysisField[] _fields;
        
        private int _id;

        public AnalysisFieldTable() {
        }

        public AnalysisFieldTable(string infoAreaId, int occurrence, AnalysisField[] fields, int id) {
            this._infoAreaId = infoAreaId;
            this._occurrence = occurrence;
            this._fields = fields;
            this._id = id;
        }

        public AnalysisFieldTable(AnalysisFieldTable toClone) {
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            this._occurrence = update.Lib.Contracts.ObjectTools.Clone(toClone._occurrence);
            this._fields = update.Lib.Contracts.ObjectTools.Clone(toClone._fields, (update.Lib.Contracts.CloneMethod<AnalysisField>)update.Lib.Contracts.ObjectTools.Clone);
            this._id = update.Lib.Contracts.ObjectTools.Clone(toClone._id);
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
        public int Occurrence {
            get {
                return this._occurrence;
            }
            set {
                this._occurrence = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalysisField[] Fields {
            get {
                return this._fields;
            }
            set {
                this._fields = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this._id;
            }
            set {
                this._id = value;
            }
        }

        public bool Equals(AnalysisFieldTable other) {
            return Equals((object)other);
        }

        protected bool IsEquals(AnalysisFieldTable other) {
            return update.Lib.Contracts.ObjectTools.Equals(this._infoAreaId, other._infoAreaId) && update.Lib.Contracts.ObjectTools.Equals(this._occurrence, other._occurrence) && update.Lib.Contracts.ObjectTools.Equals(this._fields, other._fields, (update.Lib.Contracts.EqualsPredicate<AnalysisField>)update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._id, other._id);
        }
        
        public override bool Equals(object obj) {
            AnalysisFieldTable c = (obj as AnalysisFieldTable);
            if (c == null) {
                return false;
            }
            return this.IsEquals(c);
        }
        
        public override int GetHashCode() {
            return (update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaId) + update.Lib.Contracts.ObjectTools.GetHashCode(this._occurrence) + update.Lib.Contracts.ObjectTools.GetHashCode(this._fields, (update.Lib.Contracts.HashCoder<AnalysisField>)update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._id));
        }
        
        public void Apply(AnalysisFieldTable other) {
            this._infoAreaId = other._infoAreaId;
            this._occurrence = other._occurrence;
            this._fields = other._fields;
            this._id = other._id;
        }
        
        public void ApplyNonNulls(AnalysisFieldTable other) {
            if ((object.Equals(other._infoAreaId, null) == false)) {
                this._infoAreaId = other._infoAreaId;
            }
            this._occurrence = other._occurrence;
            if ((object.Equals(other._fields, null) == false)) {
                this._fields = other._fields;
            }
            this._id = other._id;
        }
        
        protected virtual object MakeClone() {
            return new AnalysisFieldTable(this);
        }
        
        public AnalysisFieldTable Clone() {
            return ((AnalysisFieldTable)(this.MakeClone()));
        }
        
        object System.ICloneable.Clone() {
            return this.MakeClone();
        }
    }
}
