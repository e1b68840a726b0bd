namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterExpressionNode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterLinkNode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterNegationNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterExpressionNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterLinkNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterNegationNode))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FilterExpressionNode))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FilterLinkNode))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(FilterNegationNode))]
    public class FilterNode : IEquatable<FilterNode>, ICloneable {
        
        public FilterNode() {
        }
        
        public FilterNode(FilterNode toClone) {
        }
        
        public bool Equals(FilterNode other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(FilterNode other) {
            return true;
        }
        
        public override bool Equals(object obj) {
            FilterNode downCast;
            
            if ((null != (downCast = obj as FilterNode)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            int hashCode = typeof(FilterNode).GetHashCode();
            
            return hashCode;
        }
        
        public void Apply(FilterNode other) {
        }
        
        public void ApplyNonNulls(FilterNode other) {
        }
        
        protected virtual object MakeClone() {
            return new FilterNode(this);
        }
        
        public FilterNode Clone() {
            return (FilterNode)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class FilterLinkNode : FilterNode, IEquatable<FilterLinkNode> {
        
        public override string ToString() {
            var token = this.LinkOperator ?? "??";
            
            if ((null == this.Children) || (0 == this.Children.Length))
                return string.Concat("(", token, ")");
            
            return string.Concat("(", string.Join((" ")+(token+" "), Array.ConvertAll(this.Children, (FilterNode c) => { return c.ToString(); })), ")");
        }
        
        public FilterLinkNode() {
        }
        
        public FilterLinkNode(string linkOperator, FilterNode[] children) {
            this.LinkOperator = linkOperator;
            this.Children = children;
        }
        
        public FilterLinkNode(FilterLinkNode toClone) 
                : base(toClone) {
            this.LinkOperator = update.Lib.Contracts.ObjectTools.Clone(toClone.LinkOperator);
            this.Children = update.Lib.Contracts.ObjectTools.Clone<FilterNode>(toClone.Children, new update.Lib.Contracts.CloneMethod<FilterNode>(update.Lib.Contracts.ObjectTools.Clone<FilterNode>));
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LinkOperator { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterNode[] Children { get; set; }

        public bool Equals(FilterLinkNode other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(FilterLinkNode other) {
            return base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals(LinkOperator, other.LinkOperator)
                && update.Lib.Contracts.ObjectTools.Equals<FilterNode>(Children, other.Children, new update.Lib.Contracts.EqualsPredicate<FilterNode>(update.Lib.Contracts.ObjectTools.Equals<FilterNode>));
        }
        
        public override bool Equals(object obj) {
            FilterLinkNode downCast;
            
            if ((null != (downCast = obj as FilterLinkNode)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = base.GetHashCode()
              + update.Lib.Contracts.ObjectTools.GetHashCode(LinkOperator)
              + update.Lib.Contracts.ObjectTools.GetHashCode<FilterNode>(Children, new update.Lib.Contracts.HashCoder<FilterNode>(update.Lib.Contracts.ObjectTools.GetHashCode<FilterNode>));
            
            return hashCode;
        }
        
        public void Apply(FilterLinkNode other) {
            base.Apply(other);
            this.LinkOperator = other.LinkOperator;
            this.Children = other.Children;
        }
        
        public void ApplyNonNulls(FilterLinkNode other) {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other.LinkOperator, null))
                this.LinkOperator = other.LinkOperator;
            if (!Object.Equals(other.Children, null))
                this.Children = other.Children;
        }
        
        protected override object MakeClone() {
            return new FilterLinkNode(this);
        }
        
        public FilterLinkNode Clone() {
            return (FilterLinkNode)(this.MakeClone());
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class FilterNegationNode : FilterNode, IEquatable<FilterNegationNode> {
        
        public override string ToString() {
            if (null == this.ChildFilter)
                return "NOT <null>";
            
            return string.Concat("NOT ", this.ChildFilter);
        }
        
        public FilterNegationNode() {
        }
        
        public FilterNegationNode(FilterNode childFilter) {
            this.ChildFilter = childFilter;
        }
        
        public FilterNegationNode(FilterNegationNode toClone) 
                : base(toClone) {
            this.ChildFilter = update.Lib.Contracts.ObjectTools.Clone<FilterNode>(toClone.ChildFilter);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterNode ChildFilter { get; set; }

        public bool Equals(FilterNegationNode other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(FilterNegationNode other) {
            return base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals<FilterNode>(ChildFilter, other.ChildFilter);
        }
        
        public override bool Equals(object obj) {
            FilterNegationNode downCast;
            
            if ((null != (downCast = obj as FilterNegationNode)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = base.GetHashCode()
              + update.Lib.Contracts.ObjectTools.GetHashCode<FilterNode>(ChildFilter);
            
            return hashCode;
        }
        
        public void Apply(FilterNegationNode other) {
            base.Apply(other);
            this.ChildFilter = other.ChildFilter;
        }
        
        public void ApplyNonNulls(FilterNegationNode other) {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other.ChildFilter, null))
                this.ChildFilter = other.ChildFilter;
        }
        
        protected override object MakeClone() {
            return new FilterNegationNode(this);
        }
        
        public FilterNegationNode Clone() {
            return (FilterNegationNode)(this.MakeClone());
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class FilterValue : IEquatable<FilterValue>, ICloneable {
        
        public override string ToString() {
            return this.Value ?? "<null>";
        }
        
        public FilterValue() {
            this.FieldId = -1;
        }
        
        public FilterValue(string value, int fieldId) {
            this.Value = value;
            this.FieldId = fieldId;
        }
        
        public FilterValue(FilterValue toClone) {
            this.Value = update.Lib.Contracts.ObjectTools.Clone(toClone.Value);
            this.FieldId = update.Lib.Contracts.ObjectTools.Clone(toClone.FieldId);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId { get; set; }

        public bool Equals(FilterValue other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(FilterValue other) {
            return update.Lib.Contracts.ObjectTools.Equals(Value, other.Value)
                && update.Lib.Contracts.ObjectTools.Equals(FieldId, other.FieldId);
        }
        
        public override bool Equals(object obj) {
            FilterValue downCast;
            
            if ((null != (downCast = obj as FilterValue)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = update.Lib.Contracts.ObjectTools.GetHashCode(Value)
              + update.Lib.Contracts.ObjectTools.GetHashCode(FieldId);
            
            return hashCode;
        }
        
        public void Apply(FilterValue other) {
            this.Value = other.Value;
            this.FieldId = other.FieldId;
        }
        
        public void ApplyNonNulls(FilterValue other) {
            if (!Object.Equals(other.Value, null))
                this.Value = other.Value;
            this.FieldId = other.FieldId;
        }
        
        protected virtual object MakeClone() {
            return new FilterValue(this);
        }
        
        public FilterValue Clone() {
            return (FilterValue)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
    
    public class LoginRequest {
        
        public string UserName { get; set; }
        
        public int RepGroupId { get; set; }
        
        public update.Lib.Contracts.LanguageUid CrmLanguage { get; set; }
        
        public ApplicationType ApplicationType { get; set; }
        
        public string UserAgent { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class ClientDataModel : UnitBase, IEquatable<ClientDataModel> {
        
        private ClientDataModelTable[] _tables;
        
        public ClientDataModel() {
        }
        
        public ClientDataModel(ClientDataModel toClone) 
                : base(toClone) {
            this._tables = update.Lib.Contracts.ObjectTools.Clone<ClientDataModelTable>(toClone._tables, new update.Lib.Contracts.CloneMethod<ClientDataModelTable>(update.Lib.Contracts.ObjectTools.Clone<ClientDataModelTable>));
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClientDataModelTable[] Tables {
            get {
                return this._tables;
            }
            set {
                this._tables = value;
            }
        }

        public bool Equals(ClientDataModel other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(ClientDataModel other) {
            return base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals<ClientDataModelTable>(_tables, other._tables, new update.Lib.Contracts.EqualsPredicate<ClientDataModelTable>(update.Lib.Contracts.ObjectTools.Equals<ClientDataModelTable>));
        }
        
        public override bool Equals(object obj) {
            ClientDataModel downCast;
            
            if ((null != (downCast = obj as ClientDataModel)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = base.GetHashCode()
              + update.Lib.Contracts.ObjectTools.GetHashCode<ClientDataModelTable>(_tables, new update.Lib.Contracts.HashCoder<ClientDataModelTable>(update.Lib.Contracts.ObjectTools.GetHashCode<ClientDataModelTable>));
            
            return hashCode;
        }
        
        public void Apply(ClientDataModel other) {
            base.Apply(other);
            this._tables = other._tables;
        }
        
        public void ApplyNonNulls(ClientDataModel other) {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._tables, null))
                this._tables = other._tables;
        }
        
        protected override object MakeClone() {
            return new ClientDataModel(this);
        }
        
        public ClientDataModel Clone() {
            return ((ClientDataModel)(this.MakeClone()));
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class ClientDataModelTable : IEquatable<ClientDataModelTable>, ICloneable {
        
        private ClientDataModelField[] _fields;
        
        private ClientDataModelLink[] _links;
        
        private string _infoAreaId;
        
        public ClientDataModelTable() {
        }
        
        public ClientDataModelTable(ClientDataModelField[] fields, ClientDataModelLink[] links, string infoAreaId) {
            this._fields = fields;
            this._links = links;
            this._infoAreaId = infoAreaId;
        }
        
        public ClientDataModelTable(ClientDataModelTable toClone) {
            this._fields = update.Lib.Contracts.ObjectTools.Clone<ClientDataModelField>(toClone._fields, new update.Lib.Contracts.CloneMethod<ClientDataModelField>(update.Lib.Contracts.ObjectTools.Clone<ClientDataModelField>));
            this._links = update.Lib.Contracts.ObjectTools.Clone<ClientDataModelLink>(toClone._links, new update.Lib.Contracts.CloneMethod<ClientDataModelLink>(update.Lib.Contracts.ObjectTools.Clone<ClientDataModelLink>));
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClientDataModelField[] Fields {
            get {
                return this._fields;
            }
            set {
                this._fields = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClientDataModelLink[] Links {
            get {
                return this._links;
            }
            set {
                this._links = value;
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

        public bool Equals(ClientDataModelTable other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(ClientDataModelTable other) {
            return update.Lib.Contracts.ObjectTools.Equals<ClientDataModelField>(_fields, other._fields, new update.Lib.Contracts.EqualsPredicate<ClientDataModelField>(update.Lib.Contracts.ObjectTools.Equals<ClientDataModelField>))
                && update.Lib.Contracts.ObjectTools.Equals<ClientDataModelLink>(_links, other._links, new update.Lib.Contracts.EqualsPredicate<ClientDataModelLink>(update.Lib.Contracts.ObjectTools.Equals<ClientDataModelLink>))
                && update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId);
        }
        
        public override bool Equals(object obj) {
            ClientDataModelTable downCast;
            
            if ((null != (downCast = obj as ClientDataModelTable)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = update.Lib.Contracts.ObjectTools.GetHashCode<ClientDataModelField>(_fields, new update.Lib.Contracts.HashCoder<ClientDataModelField>(update.Lib.Contracts.ObjectTools.GetHashCode<ClientDataModelField>))
              + update.Lib.Contracts.ObjectTools.GetHashCode<ClientDataModelLink>(_links, new update.Lib.Contracts.HashCoder<ClientDataModelLink>(update.Lib.Contracts.ObjectTools.GetHashCode<ClientDataModelLink>))
              + update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId);
            
            return hashCode;
        }
        
        public void Apply(ClientDataModelTable other) {
            this._fields = other._fields;
            this._links = other._links;
            this._infoAreaId = other._infoAreaId;
        }
        
        public void ApplyNonNulls(ClientDataModelTable other) {
            if (!Object.Equals(other._fields, null))
                this._fields = other._fields;
            if (!Object.Equals(other._links, null))
                this._links = other._links;
            if (!Object.Equals(other._infoAreaId, null))
                this._infoAreaId = other._infoAreaId;
        }
        
        protected virtual object MakeClone() {
            return new ClientDataModelTable(this);
        }
        
        public ClientDataModelTable Clone() {
            return (ClientDataModelTable)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class ClientDataModelField : IEquatable<ClientDataModelField>, ICloneable {
        
        private int _fieldId;
        
        public ClientDataModelField() {
        }
        
        public ClientDataModelField(int fieldId) {
            this._fieldId = fieldId;
        }
        
        public ClientDataModelField(ClientDataModelField toClone) {
            this._fieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldId);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId {
            get {
                return this._fieldId;
            }
            set {
                this._fieldId = value;
            }
        }

        public bool Equals(ClientDataModelField other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(ClientDataModelField other) {
            return update.Lib.Contracts.ObjectTools.Equals(_fieldId, other._fieldId);
        }
        
        public override bool Equals(object obj) {
            ClientDataModelField downCast;
            
            if ((null != (downCast = obj as ClientDataModelField)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = update.Lib.Contracts.ObjectTools.GetHashCode(_fieldId);
            
            return hashCode;
        }
        
        public void Apply(ClientDataModelField other) {
            this._fieldId = other._fieldId;
        }
        
        public void ApplyNonNulls(ClientDataModelField other) {
            this._fieldId = other._fieldId;
        }
        
        protected virtual object MakeClone() {
            return new ClientDataModelField(this);
        }
        
        public ClientDataModelField Clone() {
            return (ClientDataModelField)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class ClientDataModelLink : IEquatable<ClientDataModelLink>, ICloneable {
        
        private string _relatedInfoAreaId;
        
        private int _linkId;
        
        public ClientDataModelLink() {
        }
        
        public ClientDataModelLink(string relatedInfoAreaId, int linkId) {
            this._relatedInfoAreaId = relatedInfoAreaId;
            this._linkId = linkId;
        }
        
        public ClientDataModelLink(ClientDataModelLink toClone) {
            this._relatedInfoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._relatedInfoAreaId);
            this._linkId = update.Lib.Contracts.ObjectTools.Clone(toClone._linkId);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelatedInfoAreaId {
            get {
                return this._relatedInfoAreaId;
            }
            set {
                this._relatedInfoAreaId = value;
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

        public bool Equals(ClientDataModelLink other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(ClientDataModelLink other) {
            return update.Lib.Contracts.ObjectTools.Equals(_relatedInfoAreaId, other._relatedInfoAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_linkId, other._linkId);
        }
        
        public override bool Equals(object obj) {
            ClientDataModelLink downCast;
            
            if ((null != (downCast = obj as ClientDataModelLink)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = update.Lib.Contracts.ObjectTools.GetHashCode(_relatedInfoAreaId)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_linkId);
            
            return hashCode;
        }
        
        public void Apply(ClientDataModelLink other) {
            this._relatedInfoAreaId = other._relatedInfoAreaId;
            this._linkId = other._linkId;
        }
        
        public void ApplyNonNulls(ClientDataModelLink other) {
            if (!Object.Equals(other._relatedInfoAreaId, null))
                this._relatedInfoAreaId = other._relatedInfoAreaId;
            this._linkId = other._linkId;
        }
        
        protected virtual object MakeClone() {
            return new ClientDataModelLink(this);
        }
        
        public ClientDataModelLink Clone() {
            return (ClientDataModelLink)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }

    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class OfflineDataSet : UnitBase, IEquatable<OfflineDataSet> {
        
        private string _name;
        
        private string _infoAreaId;
        
        private TextEntry _label;
        
        private int _hidden;
        
        private OfflineDataSetFilter[] _filter;
        
        private OfflineDataSetLink[] _links;
        
        public OfflineDataSet() {
        }
        
        public OfflineDataSet(OfflineDataSet toClone) 
                : base(toClone) {
            this._name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            this._label = update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._label);
            this._hidden = update.Lib.Contracts.ObjectTools.Clone(toClone._hidden);
            this._filter = update.Lib.Contracts.ObjectTools.Clone<OfflineDataSetFilter>(toClone._filter, new update.Lib.Contracts.CloneMethod<OfflineDataSetFilter>(update.Lib.Contracts.ObjectTools.Clone<OfflineDataSetFilter>));
            this._links = update.Lib.Contracts.ObjectTools.Clone<OfflineDataSetLink>(toClone._links, new update.Lib.Contracts.CloneMethod<OfflineDataSetLink>(update.Lib.Contracts.ObjectTools.Clone<OfflineDataSetLink>));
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
        public string InfoAreaId {
            get {
                return this._infoAreaId;
            }
            set {
                this._infoAreaId = value;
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
        public int Hidden {
            get {
                return this._hidden;
            }
            set {
                this._hidden = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineDataSetFilter[] Filter {
            get {
                return this._filter;
            }
            set {
                this._filter = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public OfflineDataSetLink[] Links {
            get {
                return this._links;
            }
            set {
                this._links = value;
            }
        }

        public bool Equals(OfflineDataSet other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(OfflineDataSet other) {
            return base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals(_name, other._name)
                && update.Lib.Contracts.ObjectTools.Equals(_infoAreaId, other._infoAreaId)
                && update.Lib.Contracts.ObjectTools.Equals(_label, other._label)
                && update.Lib.Contracts.ObjectTools.Equals(_hidden, other._hidden)
                && update.Lib.Contracts.ObjectTools.Equals<OfflineDataSetFilter>(_filter, other._filter, new update.Lib.Contracts.EqualsPredicate<OfflineDataSetFilter>(update.Lib.Contracts.ObjectTools.Equals<OfflineDataSetFilter>))
                && update.Lib.Contracts.ObjectTools.Equals<OfflineDataSetLink>(_links, other._links, new update.Lib.Contracts.EqualsPredicate<OfflineDataSetLink>(update.Lib.Contracts.ObjectTools.Equals<OfflineDataSetLink>));
        }
        
        public override bool Equals(object obj) {
            OfflineDataSet downCast;
            
            if ((null != (downCast = obj as OfflineDataSet)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = base.GetHashCode()
              + update.Lib.Contracts.ObjectTools.GetHashCode(_name)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_label)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_hidden)
              + update.Lib.Contracts.ObjectTools.GetHashCode<OfflineDataSetFilter>(_filter, new update.Lib.Contracts.HashCoder<OfflineDataSetFilter>(update.Lib.Contracts.ObjectTools.GetHashCode<OfflineDataSetFilter>))
              + update.Lib.Contracts.ObjectTools.GetHashCode<OfflineDataSetLink>(_links, new update.Lib.Contracts.HashCoder<OfflineDataSetLink>(update.Lib.Contracts.ObjectTools.GetHashCode<OfflineDataSetLink>));
            
            return hashCode;
        }
        
        public void Apply(OfflineDataSet other) {
            base.Apply(other);
            this._name = other._name;
            this._infoAreaId = other._infoAreaId;
            this._label = other._label;
            this._hidden = other._hidden;
            this._filter = other._filter;
            this._links = other._links;
        }
        
        public void ApplyNonNulls(OfflineDataSet other) {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._name, null))
                this._name = other._name;
            if (!Object.Equals(other._infoAreaId, null))
                this._infoAreaId = other._infoAreaId;
            if (!Object.Equals(other._label, null))
                this._label = other._label;
            this._hidden = other._hidden;
            if (!Object.Equals(other._filter, null))
                this._filter = other._filter;
            if (!Object.Equals(other._links, null))
                this._links = other._links;
        }
        
        protected override object MakeClone() {
            return new OfflineDataSet(this);
        }
        
        public OfflineDataSet Clone() {
            return ((OfflineDataSet)(this.MakeClone()));
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class OfflineDataSetFilter : IEquatable<OfflineDataSetFilter>, ICloneable {
        
        private string _filterType;
        
        private string _filterName;
        
        public OfflineDataSetFilter() {
        }
        
        public OfflineDataSetFilter(string filterType, string filterName) {
            this._filterType = filterType;
            this._filterName = filterName;
        }
        
        public OfflineDataSetFilter(OfflineDataSetFilter toClone) {
            this._filterType = update.Lib.Contracts.ObjectTools.Clone(toClone._filterType);
            this._filterName = update.Lib.Contracts.ObjectTools.Clone(toClone._filterName);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterType {
            get {
                return this._filterType;
            }
            set {
                this._filterType = value;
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

        public bool Equals(OfflineDataSetFilter other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(OfflineDataSetFilter other) {
            return update.Lib.Contracts.ObjectTools.Equals(_filterType, other._filterType)
                && update.Lib.Contracts.ObjectTools.Equals(_filterName, other._filterName);
        }
        
        public override bool Equals(object obj) {
            OfflineDataSetFilter downCast;
            
            if ((null != (downCast = obj as OfflineDataSetFilter)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = update.Lib.Contracts.ObjectTools.GetHashCode(_filterType)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_filterName);
            
            return hashCode;
        }
        
        public void Apply(OfflineDataSetFilter other) {
            this._filterType = other._filterType;
            this._filterName = other._filterName;
        }
        
        public void ApplyNonNulls(OfflineDataSetFilter other) {
            if (!Object.Equals(other._filterType, null))
                this._filterType = other._filterType;
            if (!Object.Equals(other._filterName, null))
                this._filterName = other._filterName;
        }
        
        protected virtual object MakeClone() {
            return new OfflineDataSetFilter(this);
        }
        
        public OfflineDataSetFilter Clone() {
            return (OfflineDataSetFilter)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    public class OfflineDataSetLink : IEquatable<OfflineDataSetLink>, ICloneable {
        
        private string _dataSetName;
        
        private int _linkId;
        
        private string _filterName;
        
        public OfflineDataSetLink() {
        }
        
        public OfflineDataSetLink(string dataSetName, int linkId, string filterName) {
            this._dataSetName = dataSetName;
            this._linkId = linkId;
            this._filterName = filterName;
        }
        
        public OfflineDataSetLink(OfflineDataSetLink toClone) {
            this._dataSetName = update.Lib.Contracts.ObjectTools.Clone(toClone._dataSetName);
            this._linkId = update.Lib.Contracts.ObjectTools.Clone(toClone._linkId);
            this._filterName = update.Lib.Contracts.ObjectTools.Clone(toClone._filterName);
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DataSetName {
            get {
                return this._dataSetName;
            }
            set {
                this._dataSetName = value;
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
        public string FilterName {
            get {
                return this._filterName;
            }
            set {
                this._filterName = value;
            }
        }

        public bool Equals(OfflineDataSetLink other) {
            return Object.Equals(this, other);
        }
        
        protected bool IsEquals(OfflineDataSetLink other) {
            return update.Lib.Contracts.ObjectTools.Equals(_dataSetName, other._dataSetName)
                && update.Lib.Contracts.ObjectTools.Equals(_linkId, other._linkId)
                && update.Lib.Contracts.ObjectTools.Equals(_filterName, other._filterName);
        }
        
        public override bool Equals(object obj) {
            OfflineDataSetLink downCast;
            
            if ((null != (downCast = obj as OfflineDataSetLink)) && IsEquals(downCast))
                return true;
            
            return false;
        }
        
        public override int GetHashCode() {
            var hashCode = update.Lib.Contracts.ObjectTools.GetHashCode(_dataSetName)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_linkId)
              + update.Lib.Contracts.ObjectTools.GetHashCode(_filterName);
            
            return hashCode;
        }
        
        public void Apply(OfflineDataSetLink other) {
            this._dataSetName = other._dataSetName;
            this._linkId = other._linkId;
            this._filterName = other._filterName;
        }
        
        public void ApplyNonNulls(OfflineDataSetLink other) {
            if (!Object.Equals(other._dataSetName, null))
                this._dataSetName = other._dataSetName;
            this._linkId = other._linkId;
            if (!Object.Equals(other._filterName, null))
                this._filterName = other._filterName;
        }
        
        protected virtual object MakeClone() {
            return new OfflineDataSetLink(this);
        }
        
        public OfflineDataSetLink Clone() {
            return (OfflineDataSetLink)(this.MakeClone());
        }
        
        object ICloneable.Clone() {
            return MakeClone();
        }
    }
}
