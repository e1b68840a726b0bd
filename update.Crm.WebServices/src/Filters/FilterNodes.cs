#pragma warning disable 1591

namespace update.Crm.WebServices.Filters {
    
    /// <summary>
    /// A single comparison, "LValue Operator RValue". It is a leaf of the filter tree.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class FilterLeafNode : FilterNode, global::System.IEquatable<FilterLeafNode> {
        
        /// <summary>
        /// Declared as the base FilterValue. The runtime subclass is carried on the wire through
        /// the known types listed on FilterValue.
        /// </summary>
        private FilterValue _lValue;
        private update.Crm.Contracts.Filters.ComparisonOperator _operator;
        private FilterValue _rValue;
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public FilterLeafNode() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public FilterLeafNode(FilterValue lValue, update.Crm.Contracts.Filters.ComparisonOperator @operator, FilterValue rValue) {
            // The given operand instances are stored without copying, so the caller and this node
            // share them.
            this._lValue = lValue;
            this._operator = @operator;
            this._rValue = rValue;
        }
        
        /// <summary>
        /// Es werden die gültigen Daten von <see cref="FilterLeafNode"/> aus einer anderen Instanz übernommen.
        /// </summary>
        public FilterLeafNode(FilterLeafNode toClone) : 
                base(toClone) {
            // The operands are cloned through the base type. The virtual MakeClone keeps each
            // operand's actual subclass.
            this._lValue = update.Lib.Contracts.ObjectTools.@Clone<FilterValue>(toClone._lValue);
            this._operator = update.Lib.Contracts.ObjectTools.@Clone<update.Crm.Contracts.Filters.ComparisonOperator>(toClone._operator);
            this._rValue = update.Lib.Contracts.ObjectTools.@Clone<FilterValue>(toClone._rValue);
        }
        
        /// <summary>
        /// LValue
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public FilterValue LValue {
            get {
                return this._lValue;
            }
            set {
                this._lValue = value;
            }
        }
        
        /// <summary>
        /// Operator
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public update.Crm.Contracts.Filters.ComparisonOperator Operator {
            get {
                return this._operator;
            }
            set {
                this._operator = value;
            }
        }
        
        /// <summary>
        /// RValue
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public FilterValue RValue {
            get {
                return this._rValue;
            }
            set {
                this._rValue = value;
            }
        }
        
        /// <summary>
        /// Vergleich für <see cref="FilterLeafNode"/> Instanzen.
        /// </summary>
        public bool Equals(FilterLeafNode other) {
            // Routed through Equals(object), so the typed and untyped checks agree.
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(FilterLeafNode other) {
            // A node is equal only if both operands and the operator match. Operand order counts,
            // so "a op b" differs from "b op a".
            return (base.IsEquals(other) && (update.Lib.Contracts.ObjectTools.@Equals<FilterValue>(this._lValue, other._lValue) && (update.Lib.Contracts.ObjectTools.@Equals<update.Crm.Contracts.Filters.ComparisonOperator>(this._operator, other._operator) && update.Lib.Contracts.ObjectTools.@Equals<FilterValue>(this._rValue, other._rValue))));
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="FilterLeafNode"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // Any other node type, or null, compares unequal.
            FilterLeafNode temp = (obj as FilterLeafNode);
            return ((temp != null) && this.IsEquals(temp));
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // The hash sums the operand and operator hashes, so swapping the operands gives the
            // same hash. That is allowed, because the nodes still compare unequal.
            return (base.GetHashCode() + (update.Lib.Contracts.ObjectTools.@GetHashCode<FilterValue>(this._lValue) + (update.Lib.Contracts.ObjectTools.@GetHashCode<update.Crm.Contracts.Filters.ComparisonOperator>(this._operator) + update.Lib.Contracts.ObjectTools.@GetHashCode<FilterValue>(this._rValue))));
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(FilterLeafNode other)
        {
            base.Apply(other);
            // The operand instances are shared with other, not cloned.
            this._lValue = other._lValue;
            this._operator = other._operator;
            this._rValue = other._rValue;
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(FilterLeafNode other)
        {
            base.ApplyNonNulls(other);
            // Only members that are null in other are skipped. The rest overwrite this node's
            // members.
            if (!object.Equals(other._lValue, null))
            {
                this._lValue = other._lValue;
            }
            if (!object.Equals(other._operator, null))
            {
                this._operator = other._operator;
            }
            if (!object.Equals(other._rValue, null))
            {
                this._rValue = other._rValue;
            }
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected override object MakeClone() {
            // Keeps the node type when cloning through a FilterNode reference.
            return new FilterLeafNode(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public new FilterLeafNode Clone() {
            return ((FilterLeafNode)(MakeClone()));
        }
    }
    
    /// <summary>
    /// Children are declared as FilterNode[], so the serializer needs these known types to rebuild
    /// leaf and operator nodes. A new node type must be added here.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterLeafNode))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(FilterOperatorNode))]
    [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(FilterLeafNode))]
    [global::System.ServiceModel.ServiceKnownTypeAttribute(typeof(FilterOperatorNode))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class FilterNode : global::System.IEquatable<FilterNode>, global::System.ICloneable {
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public FilterNode() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public FilterNode(FilterNode toClone) {
        }
        
        /// <summary>
        /// Vergleich für <see cref="FilterNode"/> Instanzen.
        /// </summary>
        public bool Equals(FilterNode other) {
            // Goes through the virtual Equals(object) override.
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(FilterNode other) {
            // The base has no data, so it contributes nothing to a subclass comparison.
            return true;
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="FilterNode"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // True for any FilterNode instance. Subclasses narrow this with their own override.
            return (obj is FilterNode);
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // A constant shared by all nodes. Subclasses add it to their own hashes.
            return typeof(FilterNode).GetHashCode();
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(FilterNode other)
        {
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(FilterNode other)
        {
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected virtual object MakeClone() {
            // Overridden by each node type so the whole tree can be cloned without knowing the
            // concrete types.
            return new FilterNode(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public FilterNode Clone() {
            // The cast holds as long as each override returns its own type.
            return ((FilterNode)(MakeClone()));
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        object global::System.ICloneable.Clone() {
            // ICloneable entry point that shares the virtual MakeClone path.
            return MakeClone();
        }
    }
    
    /// <summary>
    /// An inner node that joins its child nodes with one boolean operator. Children can be leaves
    /// or further operator nodes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/suite.eight/data")]
    public class FilterOperatorNode : FilterNode, global::System.IEquatable<FilterOperatorNode> {
        
        private update.Crm.Contracts.Filters.BooleanOperator _operator;
        /// <summary>
        /// Can be null. Null arrays are passed through ObjectTools for equality, hashing and
        /// cloning without a null check here.
        /// </summary>
        private FilterNode[] _children;
        
        /// <summary>
        /// Es wird ein Standard-Konstruktor unterstützt.
        /// </summary>
        public FilterOperatorNode() {
        }
        
        /// <summary>
        /// Es wird ein parametrierter Contructor unterstützt.
        /// </summary>
        public FilterOperatorNode(update.Crm.Contracts.Filters.BooleanOperator @operator, FilterNode[] children) {
            // The array is stored as given. Changes the caller makes to it show up in this node.
            this._operator = @operator;
            this._children = children;
        }
        
        /// <summary>
        /// Es werden die gültigen Daten von <see cref="FilterOperatorNode"/> aus einer anderen Instanz übernommen.
        /// </summary>
        public FilterOperatorNode(FilterOperatorNode toClone) : 
                base(toClone) {
            this._operator = update.Lib.Contracts.ObjectTools.@Clone<update.Crm.Contracts.Filters.BooleanOperator>(toClone._operator);
            // Clones the array and each child through the virtual MakeClone, so the whole subtree
            // is copied.
            this._children = update.Lib.Contracts.ObjectTools.@Clone<FilterNode>(toClone._children, update.Lib.Contracts.ObjectTools.@Clone<FilterNode>);
        }
        
        /// <summary>
        /// Operator
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public update.Crm.Contracts.Filters.BooleanOperator Operator {
            get {
                return this._operator;
            }
            set {
                this._operator = value;
            }
        }
        
        /// <summary>
        /// Children
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public FilterNode[] Children {
            get {
                return this._children;
            }
            set {
                this._children = value;
            }
        }
        
        /// <summary>
        /// Vergleich für <see cref="FilterOperatorNode"/> Instanzen.
        /// </summary>
        public bool Equals(FilterOperatorNode other) {
            // Goes through Equals(object), so the typed and untyped checks agree.
            return Equals((object)other);
        }
        
        /// <summary>
        /// Vergleicht Instanzen auf Gleichheit. Der Zugriff auf dieses Member ist aus Geschwisterklassen 
        /// möglich. Um die Gleichheit zu prüfen, benutzen Sie das eigentliche Equals(...) Member.
        /// </summary>
        protected bool IsEquals(FilterOperatorNode other) {
            // Compares the operator and then the children one by one through FilterNode equality.
            // Nested nodes are compared recursively down the tree.
            return (base.IsEquals(other) && (update.Lib.Contracts.ObjectTools.@Equals<update.Crm.Contracts.Filters.BooleanOperator>(this._operator, other._operator) && update.Lib.Contracts.ObjectTools.@Equals<FilterNode>(this._children, other._children, update.Lib.Contracts.ObjectTools.@Equals<FilterNode>)));
        }
        
        /// <summary>
        /// Vergleichbedingung für <typeparam name="FilterOperatorNode"/> Instanzen.
        /// </summary>
        /// <param name="obj">Vergleichspartner.</param>
        public override bool Equals(object obj) {
            // Only FilterOperatorNode instances can be equal.
            FilterOperatorNode temp = (obj as FilterOperatorNode);
            return ((temp != null) && this.IsEquals(temp));
        }
        
        /// <summary>
        /// Berechnet den Hash Code für die Kompatibilitätsbereichkeit zu Wörterbüchern
        /// </summary>
        public override int GetHashCode() {
            // The hash combines the operator with the child hashes, which ObjectTools builds
            // recursively from the FilterNode hashes.
            return (base.GetHashCode() + (update.Lib.Contracts.ObjectTools.@GetHashCode<update.Crm.Contracts.Filters.BooleanOperator>(this._operator) + update.Lib.Contracts.ObjectTools.@GetHashCode<FilterNode>(this._children, update.Lib.Contracts.ObjectTools.@GetHashCode<FilterNode>)));
        }

        /// <summary>
        /// Überträgt alle Member des anderen Objektes
        /// </summary>
        public void Apply(FilterOperatorNode other)
        {
            base.Apply(other);
            this._operator = other._operator;
            // The same array instance is shared with other. Changing it later affects both nodes.
            this._children = other._children;
        }
        
        /// <summary>
        /// Überträgt alle nicht null Member des anderen Objektes
        /// </summary>
        public void ApplyNonNulls(FilterOperatorNode other)
        {
            base.ApplyNonNulls(other);
            if (!object.Equals(other._operator, null))
            {
                this._operator = other._operator;
            }
            // A null Children in other keeps the current children. An empty array does replace
            // them.
            if (!object.Equals(other._children, null))
            {
                this._children = other._children;
            }
        }

        /// <summary>
        /// Diese Methode klont die aktuelle Instanz.
        /// </summary>
        protected override object MakeClone() {
            // Keeps the node type when cloning a subtree through a FilterNode reference.
            return new FilterOperatorNode(this);
        }
        
        /// <summary>
        /// Mit dieser Methode können Instanzen geklont werden.
        /// </summary>
        public new FilterOperatorNode Clone() {
            return ((FilterOperatorNode)(MakeClone()));
        }
    }
}

#pragma warning restore 1591
