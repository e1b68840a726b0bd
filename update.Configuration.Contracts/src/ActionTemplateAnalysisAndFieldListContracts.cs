#pragma warning disable 1591

namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    public class ActionArgument: System.IEquatable<ActionArgument>, ICloneable {
        private ActionArgumentType _type;

        private string _name;

        private string _name2;

        private string _value;

        private ActionArgumentDirection _direction;

        private string _dataProvider;

        private bool _isFixed;

        private bool _isMandatory;

        private string _valueType;

        public override string ToString() {
            string pos = Name;
            if (!String.IsNullOrEmpty(Name2))
            {
                pos += "/" + Name2;
            }
            if (DataProvider != null)
            {
                pos = DataProvider + "(" + pos + ")";
            }
            if (Direction == ActionArgumentDirection.@out)
            {
                pos = "out:" + pos;
            }
            string via = (Value == null) ? "<null>" : ("'" + Value + "'");
            if ((Type != ActionArgumentType.Unspecified) && (Type != ActionArgumentType.Value))
            {
                via = Type + ":" + via;
            }
            if (ValueType != null)
            {
                via = "(" + ValueType + ")" + via;
            }
            string linear = IsFixed ? "==" : "=";
            string retVal = IsMandatory ? "!" : String.Empty;
            return pos + linear + via + retVal;
        }
        
        public ActionArgument() {
        }
        
        public ActionArgument(ActionArgumentType type, string name, string name2, string value, ActionArgumentDirection direction, string dataProvider, bool isFixed, bool isMandatory, string valueType) {
            this._type = type;
            this._name = name;
            this._name2 = name2;
            this._value = value;
            this._direction = direction;
            this._dataProvider = dataProvider;
            this._isFixed = isFixed;
            this._isMandatory = isMandatory;
            this._valueType = valueType;
        }
        
        public ActionArgument(ActionArgument toClone) {
            this._type = Lib.Contracts.ObjectTools.Clone(toClone._type);
            this._name = Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._name2 = Lib.Contracts.ObjectTools.Clone(toClone._name2);
            this._value = Lib.Contracts.ObjectTools.Clone(toClone._value);
            this._direction = Lib.Contracts.ObjectTools.Clone(toClone._direction);
            this._dataProvider = Lib.Contracts.ObjectTools.Clone(toClone._dataProvider);
            this._isFixed = Lib.Contracts.ObjectTools.Clone(toClone._isFixed);
            this._isMandatory = Lib.Contracts.ObjectTools.Clone(toClone._isMandatory);
            this._valueType = Lib.Contracts.ObjectTools.Clone(toClone._valueType);
        }
        
        [DataMember]
        public ActionArgumentType Type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }
        
        [DataMember]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        [DataMember]
        public string Name2 {
            get {
                return this._name2;
            }
            set {
                this._name2 = value;
            }
        }
        
        [DataMember]
        public string Value {
            get {
                return this._value;
            }
            set {
                this._value = value;
            }
        }
        
        [DataMember]
        public ActionArgumentDirection Direction {
            get {
                return this._direction;
            }
            set {
                this._direction = value;
            }
        }
        
        [DataMember]
        public string DataProvider {
            get {
                return this._dataProvider;
            }
            set {
                this._dataProvider = value;
            }
        }
        
        [DataMember]
        public bool IsFixed {
            get {
                return this._isFixed;
            }
            set {
                this._isFixed = value;
            }
        }
        
        [DataMember]
        public bool IsMandatory {
            get {
                return this._isMandatory;
            }
            set {
                this._isMandatory = value;
            }
        }
        
        [DataMember]
        public string ValueType {
            get {
                return this._valueType;
            }
            set {
                this._valueType = value;
            }
        }
        
        public bool Equals(ActionArgument other) {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ActionArgument other) {
            return (Lib.Contracts.ObjectTools.Equals(this._type, other._type) && 
                    Lib.Contracts.ObjectTools.Equals(this._name, other._name) && 
                    Lib.Contracts.ObjectTools.Equals(this._name2, other._name2) && 
                    Lib.Contracts.ObjectTools.Equals(this._value, other._value) && 
                    Lib.Contracts.ObjectTools.Equals(this._direction, other._direction) && 
                    Lib.Contracts.ObjectTools.Equals(this._dataProvider, other._dataProvider) && 
                    Lib.Contracts.ObjectTools.Equals(this._isFixed, other._isFixed) && 
                    Lib.Contracts.ObjectTools.Equals(this._isMandatory, other._isMandatory) && 
                    Lib.Contracts.ObjectTools.Equals(this._valueType, other._valueType));
        }
        
        public override bool Equals(Object obj) {
            ActionArgument item = (obj as ActionArgument);
            return ((item != null) && IsEquals(item));
        }
        
        public override int GetHashCode() 
        {
            return (                   
                    Lib.Contracts.ObjectTools.GetHashCode(this._type) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._name) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._name2) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._value) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._direction) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._dataProvider) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._isFixed) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._isMandatory) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._valueType));
        }
        
        public void Apply(ActionArgument other) {
            this._type = other._type;
            this._name = other._name;
            this._name2 = other._name2;
            this._value = other._value;
            this._direction = other._direction;
            this._dataProvider = other._dataProvider;
            this._isFixed = other._isFixed;
            this._isMandatory = other._isMandatory;
            this._valueType = other._valueType;
        }
        
        public void ApplyNonNulls(ActionArgument other) {
            if ((!Object.Equals(other._type, null)))
            {
                this._type = other._type;
            }
            if ((!Object.Equals(other._name, null)))
            {
                this._name = other._name;
            }
            if ((!Object.Equals(other._name2, null)))
            {
                this._name2 = other._name2;
            }
            if ((!Object.Equals(other._value, null)))
            {
                this._value = other._value;
            }
            if ((!Object.Equals(other._direction, null)))
            {
                this._direction = other._direction;
            }
            if ((!Object.Equals(other._dataProvider, null)))
            {
                this._dataProvider = other._dataProvider;
            }
            this._isFixed = other._isFixed;
            this._isMandatory = other._isMandatory;
            if ((!Object.Equals(other._valueType, null)))
            {
                this._valueType = other._valueType;
            }
        }
        
        protected virtual object MakeClone() {
            return new ActionArgument(this);
        }
        
        public ActionArgument Clone() {
            return (ActionArgument) this.MakeClone();
        }
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    public class ActionTemplate: UnitBase, System.IEquatable<ActionTemplate> {
        private static readonly ISet<string> _actionTemplateTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
                "fireevent",
                "sendmessage",
                "sendevent",
                "javascript",
                "jscriptcall",
                "jscriptcalllocal",
                "custom",
                "command",
                "named"
        };

        private string _name;

        private string _fixedParameters;

        private string _helpId;

        private string _target;

        public string Type {
            get {
                string type = Target;
                if (String.IsNullOrEmpty(type))
                {
                    return type;
                }
                int pos = type.IndexOf(':');
                if (pos >= 0)
                {
                    type = type.Substring(0, pos);
                }
                return type;
            }
        }

        public bool IsNavigation() {
        	return !_actionTemplateTypes.Contains(Type ?? String.Empty);
        }

        public ActionTemplate() {
        }
        
        public ActionTemplate(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string fixedParameters, string helpId, string target) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._name = name;
            this._fixedParameters = fixedParameters;
            this._helpId = helpId;
            this._target = target;
        }
        
        public ActionTemplate(ActionTemplate toClone) : 
                base(toClone) {
            this._name = Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._fixedParameters = Lib.Contracts.ObjectTools.Clone(toClone._fixedParameters);
            this._helpId = Lib.Contracts.ObjectTools.Clone(toClone._helpId);
            this._target = Lib.Contracts.ObjectTools.Clone(toClone._target);
        }
        
        [DataMember]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        [DataMember]
        public string FixedParameters {
            get {
                return this._fixedParameters;
            }
            set {
                this._fixedParameters = value;
            }
        }
        
        [DataMember]
        public string HelpId {
            get {
                return this._helpId;
            }
            set {
                this._helpId = value;
            }
        }
        
        [DataMember]
        public string Target {
            get {
                return this._target;
            }
            set {
                this._target = value;
            }
        }
        
        public bool Equals(ActionTemplate other) {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ActionTemplate other) {
            return (base.IsEquals(other) && 
                    Lib.Contracts.ObjectTools.Equals(this._name, other._name) && 
                    Lib.Contracts.ObjectTools.Equals(this._fixedParameters, other._fixedParameters) && 
                    Lib.Contracts.ObjectTools.Equals(this._helpId, other._helpId) && 
                    Lib.Contracts.ObjectTools.Equals(this._target, other._target));
        }
        
        public override bool Equals(Object obj) {
            ActionTemplate item = (obj as ActionTemplate);
            return ((item != null) && IsEquals(item));
        }
        
        public override int GetHashCode() 
        {
            return (base.GetHashCode() +
                    Lib.Contracts.ObjectTools.GetHashCode(this._name) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._fixedParameters) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._helpId) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._target));
        }
        
        public void Apply(ActionTemplate other) {
            base.Apply(other);
            this._name = other._name;
            this._fixedParameters = other._fixedParameters;
            this._helpId = other._helpId;
            this._target = other._target;
        }
        
        public void ApplyNonNulls(ActionTemplate other) {
            base.ApplyNonNulls(other);
            if ((!Object.Equals(other._name, null)))
            {
                this._name = other._name;
            }
            if ((!Object.Equals(other._fixedParameters, null)))
            {
                this._fixedParameters = other._fixedParameters;
            }
            if ((!Object.Equals(other._helpId, null)))
            {
                this._helpId = other._helpId;
            }
            if ((!Object.Equals(other._target, null)))
            {
                this._target = other._target;
            }
        }
        
        protected override object MakeClone() {
            return new ActionTemplate(this);
        }
        
        public new ActionTemplate Clone() {
            return (ActionTemplate) this.MakeClone();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    public class Analysis: UnitBase, System.IEquatable<Analysis> {
        public static int AnalysisMigrationVersion = 1;

        private string _queryName;

        private UnitLookupScope _queryLookupScope;

        private int _maxBars;

        private int _flags;

        private AnalysisOptions _options;

        private AnalysisFieldTable[] _tables;

        private AnalysisDefaultValue[] _defaultValues;

        private AnalysisValue[] _values;

        private System.DateTime _creationTime;

        private System.DateTime _lastWriteTime;

        private string _userName;

        private string _description;

        [DataMember]
        public string Name {
            get {
                return UnitName;
            }
            set {
                UnitName = value;
            }
        }

        [System.Xml.Serialization.XmlArray("SharedWith")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Item", typeof(string))]
        public string[] SharedWith{
            get;
            set;
        }

        public bool IsReadOnly{
            get;
            set;
        }

        public string UsedInfoAreaIds{
            get;
            set;
        }

        public string UsedFieldIds{
            get;
            set;
        }

        public bool SharedToAll{
            get;
            set;
        }

        public bool IsPrivateAnalysisSharedViaQ5 {
            get;
            set;
        }

        public Analysis() {
        }
        
        public Analysis(Analysis toClone) : 
                base(toClone) {
            this._queryName = Lib.Contracts.ObjectTools.Clone(toClone._queryName);
            this._queryLookupScope = Lib.Contracts.ObjectTools.Clone(toClone._queryLookupScope);
            this._maxBars = Lib.Contracts.ObjectTools.Clone(toClone._maxBars);
            this._flags = Lib.Contracts.ObjectTools.Clone(toClone._flags);
            this._options = Lib.Contracts.ObjectTools.Clone(toClone._options);
            this._tables = Lib.Contracts.ObjectTools.Clone(toClone._tables, (x) => Lib.Contracts.ObjectTools.Clone(x));
            this._defaultValues = Lib.Contracts.ObjectTools.Clone(toClone._defaultValues, (x) => Lib.Contracts.ObjectTools.Clone(x));
            this._values = Lib.Contracts.ObjectTools.Clone(toClone._values, (x) => Lib.Contracts.ObjectTools.Clone(x));
            this._creationTime = Lib.Contracts.ObjectTools.Clone(toClone._creationTime);
            this._lastWriteTime = Lib.Contracts.ObjectTools.Clone(toClone._lastWriteTime);
            this._userName = Lib.Contracts.ObjectTools.Clone(toClone._userName);
            this._description = Lib.Contracts.ObjectTools.Clone(toClone._description);
            this.MigrationVersion = toClone.MigrationVersion;
        }
        
        [DataMember]
        public string QueryName {
            get {
                return this._queryName;
            }
            set {
                this._queryName = value;
            }
        }
        
        [DataMember]
        public UnitLookupScope QueryLookupScope {
            get {
                return this._queryLookupScope;
            }
            set {
                this._queryLookupScope = value;
            }
        }
        
        [DataMember]
        public int MaxBars {
            get {
                return this._maxBars;
            }
            set {
                this._maxBars = value;
            }
        }
        
        [DataMember]
        public int Flags {
            get {
                return this._flags;
            }
            set {
                this._flags = value;
            }
        }
        
        [DataMember]
        public AnalysisOptions Options {
            get {
                return this._options;
            }
            set {
                this._options = value;
            }
        }
        
        [DataMember]
        public AnalysisFieldTable[] Tables {
            get {
                return this._tables;
            }
            set {
                this._tables = value;
            }
        }
        
        [DataMember]
        public AnalysisDefaultValue[] DefaultValues {
            get {
                return this._defaultValues;
            }
            set {
                this._defaultValues = value;
            }
        }
        
        [DataMember]
        public AnalysisValue[] Values {
            get {
                return this._values;
            }
            set {
                this._values = value;
            }
        }
        
        [DataMember]
        public System.DateTime CreationTime {
            get {
                return this._creationTime;
            }
            set {
                this._creationTime = value;
            }
        }
        
        [DataMember]
        public System.DateTime LastWriteTime {
            get {
                return this._lastWriteTime;
            }
            set {
                this._lastWriteTime = value;
            }
        }
        
        [DataMember]
        public string UserName {
            get {
                return this._userName;
            }
            set {
                this._userName = value;
            }
        }
        
        [DataMember]
        public string Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }

        [DataMember]
        public int MigrationVersion {
            get;
            set;
        }

        public bool Equals(Analysis other) {
            return Equals((object) other);
        }
        
        protected bool IsEquals(Analysis other) {
            return (base.IsEquals(other) && 
                    Lib.Contracts.ObjectTools.Equals(this._queryName, other._queryName) && 
                    Lib.Contracts.ObjectTools.Equals(this._queryLookupScope, other._queryLookupScope) && 
                    Lib.Contracts.ObjectTools.Equals(this._maxBars, other._maxBars) && 
                    Lib.Contracts.ObjectTools.Equals(this._flags, other._flags) && 
                    Lib.Contracts.ObjectTools.Equals(this._options, other._options) && 
                    Lib.Contracts.ObjectTools.Equals(this._tables, other._tables, (x, y) => Lib.Contracts.ObjectTools.Equals(x, y)) && 
                    Lib.Contracts.ObjectTools.Equals(this._defaultValues, other._defaultValues, (x, y) => Lib.Contracts.ObjectTools.Equals(x, y)) && 
                    Lib.Contracts.ObjectTools.Equals(this._values, other._values, (x, y) => Lib.Contracts.ObjectTools.Equals(x, y)) && 
                    Lib.Contracts.ObjectTools.Equals(this._creationTime, other._creationTime) && 
                    Lib.Contracts.ObjectTools.Equals(this._lastWriteTime, other._lastWriteTime) && 
                    Lib.Contracts.ObjectTools.Equals(this._userName, other._userName) && 
                    Lib.Contracts.ObjectTools.Equals(this._description, other._description));
        }
        
        public override bool Equals(Object obj) {
            Analysis item = (obj as Analysis);
            return ((item != null) && IsEquals(item));
        }
        
        public override int GetHashCode() 
        {
            return (base.GetHashCode() +
                    Lib.Contracts.ObjectTools.GetHashCode(this._queryName) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._queryLookupScope) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._maxBars) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._flags) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._options) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._tables, (x) => Lib.Contracts.ObjectTools.GetHashCode(x)) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._defaultValues, (x) => Lib.Contracts.ObjectTools.GetHashCode(x)) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._values, (x) => Lib.Contracts.ObjectTools.GetHashCode(x)) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._creationTime) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._lastWriteTime) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._userName) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._description));
        }
        
        public void Apply(Analysis other) {
            base.Apply(other);
            this._queryName = other._queryName;
            this._queryLookupScope = other._queryLookupScope;
            this._maxBars = other._maxBars;
            this._flags = other._flags;
            this._options = other._options;
            this._tables = other._tables;
            this._defaultValues = other._defaultValues;
            this._values = other._values;
            this._creationTime = other._creationTime;
            this._lastWriteTime = other._lastWriteTime;
            this._userName = other._userName;
            this._description = other._description;
        }
        
        public void ApplyNonNulls(Analysis other) {
            base.ApplyNonNulls(other);
            if ((!Object.Equals(other._queryName, null)))
            {
                this._queryName = other._queryName;
            }
            if ((!Object.Equals(other._queryLookupScope, null)))
            {
                this._queryLookupScope = other._queryLookupScope;
            }
            this._maxBars = other._maxBars;
            this._flags = other._flags;
            if ((!Object.Equals(other._options, null)))
            {
                this._options = other._options;
            }
            if ((!Object.Equals(other._tables, null)))
            {
                this._tables = other._tables;
            }
            if ((!Object.Equals(other._defaultValues, null)))
            {
                this._defaultValues = other._defaultValues;
            }
            if ((!Object.Equals(other._values, null)))
            {
                this._values = other._values;
            }
            this._creationTime = other._creationTime;
            this._lastWriteTime = other._lastWriteTime;
            if ((!Object.Equals(other._userName, null)))
            {
                this._userName = other._userName;
            }
            if ((!Object.Equals(other._description, null)))
            {
                this._description = other._description;
            }
        }
        
        protected override object MakeClone() {
            return new Analysis(this);
        }
        
        public new Analysis Clone() {
            return (Analysis) this.MakeClone();
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    public class AnalysisChartType: UnitBase, System.IEquatable<AnalysisChartType> {
        private TextEntry _label;

        private int _flags;

        private string _renderer;

        private string _rendererOptions;

        private int _displayOrder;

        private string _options;

        [DataMember]
        public string Name {
            get {
                return UnitName;
            }
            set {
                UnitName = value;
            }
        }

        public AnalysisChartType() {
        }
        
        public AnalysisChartType(AnalysisChartType toClone) : 
                base(toClone) {
            this._label = Lib.Contracts.ObjectTools.Clone(toClone._label);
            this._flags = Lib.Contracts.ObjectTools.Clone(toClone._flags);
            this._renderer = Lib.Contracts.ObjectTools.Clone(toClone._renderer);
            this._rendererOptions = Lib.Contracts.ObjectTools.Clone(toClone._rendererOptions);
            this._displayOrder = Lib.Contracts.ObjectTools.Clone(toClone._displayOrder);
            this._options = Lib.Contracts.ObjectTools.Clone(toClone._options);
        }
        
        [DataMember]
        public TextEntry Label {
            get {
                return this._label;
            }
            set {
                this._label = value;
            }
        }
        
        [DataMember]
        public int Flags {
            get {
                return this._flags;
            }
            set {
                this._flags = value;
            }
        }
        
        [DataMember]
        public string Renderer {
            get {
                return this._renderer;
            }
            set {
                this._renderer = value;
            }
        }
        
        [DataMember]
        public string RendererOptions {
            get {
                return this._rendererOptions;
            }
            set {
                this._rendererOptions = value;
            }
        }
        
        [DataMember]
        public int DisplayOrder {
            get {
                return this._displayOrder;
            }
            set {
                this._displayOrder = value;
            }
        }
        
        [DataMember]
        public string Options {
            get {
                return this._options;
            }
            set {
                this._options = value;
            }
        }
        
        public bool Equals(AnalysisChartType other) {
            return Equals((object) other);
        }
        
        protected bool IsEquals(AnalysisChartType other) {
            return (base.IsEquals(other) && 
                    Lib.Contracts.ObjectTools.Equals(this._label, other._label) && 
                    Lib.Contracts.ObjectTools.Equals(this._flags, other._flags) && 
                    Lib.Contracts.ObjectTools.Equals(this._renderer, other._renderer) && 
                    Lib.Contracts.ObjectTools.Equals(this._rendererOptions, other._rendererOptions) && 
                    Lib.Contracts.ObjectTools.Equals(this._displayOrder, other._displayOrder) && 
                    Lib.Contracts.ObjectTools.Equals(this._options, other._options));
        }
        
        public override bool Equals(Object obj) {
            AnalysisChartType item = (obj as AnalysisChartType);
            return ((item != null) && IsEquals(item));
        }
        
        public override int GetHashCode() 
        {
            return (base.GetHashCode() +
                    Lib.Contracts.ObjectTools.GetHashCode(this._label) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._flags) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._renderer) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._rendererOptions) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._displayOrder) +
                    Lib.Contracts.ObjectTools.GetHashCode(this._options));
        }
        
        public void Apply(AnalysisChartType other) {
            base.Apply(other);
            this._label = other._label;
            this._flags = other._flags;
            this._renderer = other._renderer;
            this._rendererOptions = other._rendererOptions;
            this._displayOrder = other._displayOrder;
            this._options = other._options;
        }
        
        public void ApplyNonNulls(AnalysisChartType other) {
            base.ApplyNonNulls(other);
            if ((!Object.Equals(other._label, null)))
            {
                this._label = other._label;
            }
            this._flags = other._flags;
            if ((!Object.Equals(other._renderer, null)))
            {
                this._renderer = other._renderer;
            }
            if ((!Object.Equals(other._rendererOptions, null)))
            {
                this._rendererOptions = other._rendererOptions;
            }
            this._displayOrder = other._displayOrder;
            if ((!Object.Equals(other._options, null)))
            {
                this._options = other._options;
            }
        }
        
        protected override object MakeClone() {
            return new AnalysisChartType(this);
        }
        
        public new AnalysisChartType Clone() {
            return (AnalysisChartType) this.MakeClone();
        }
    }
    
    public class ConfigurationLegacyPolicy
    {
        public bool KeepLegacyPlaceholders {
            get;
            set;
        }
    }

    public class ConfigurationTicketContent
    {
        public string Url{
            get;
            set;
        }

        public string CookieName
        {
            get;
            set;
        }

        public string CookieValue
        {
            get;
            set;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    public class FieldList: System.IEquatable<FieldList>, ICloneable {
        private InfoAreaFieldList[] _infoAreas;

        public FieldList() {
        }
        
        public FieldList(InfoAreaFieldList[] infoAreas) {
            this._infoAreas = infoAreas;
        }
        
        public FieldList(FieldList toClone) {
            this._infoAreas = Lib.Contracts.ObjectTools.Clone(toClone._infoAreas, (x) => Lib.Contracts.ObjectTools.Clone(x));
        }
        
        [DataMember]
        public InfoAreaFieldList[] InfoAreas {
            get {
                return this._infoAreas;
            }
            set {
                this._infoAreas = value;
            }
        }
        
        public bool Equals(FieldList other) {
            return Equals((object) other);
        }
        
        protected bool IsEquals(FieldList other) {
            return Lib.Contracts.ObjectTools.Equals(this._infoAreas, other._infoAreas, (x, y) => Lib.Contracts.ObjectTools.Equals(x, y));
        }
        
        public override bool Equals(Object obj) {
            FieldList item = (obj as FieldList);
            return ((item != null) && IsEquals(item));
        }
        
        public override int GetHashCode() {
            return Lib.Contracts.ObjectTools.GetHashCode(this._infoAreas, (x) => Lib.Contracts.ObjectTools.GetHashCode(x));
        }
        
        public void Apply(FieldList other) {
            this._infoAreas = other._infoAreas;
        }
        
        public void ApplyNonNulls(FieldList other) {
            if ((!Object.Equals(other._infoAreas, null)))
            {
                this._infoAreas = other._infoAreas;
            }
        }
        
        protected virtual object MakeClone() {
            return new FieldList(this);
        }
        
        public FieldList Clone() {
            return (FieldList) this.MakeClone();
        }
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
}
