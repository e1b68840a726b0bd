namespace update.Configuration.Contracts {
    using System.Runtime.Serialization;
    using System;
    using System.Linq;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class FilterExpressionNode : FilterNode, System.IEquatable<FilterExpressionNode> {

	public override string ToString() {
	    var valuesText =
		FilterValues == null
		? "null"
		: string.Join(",", FilterValues.Select(fv => fv.ToString()));
	    var operatorText = ComparisonOperator ?? " ? ";
	    if(!String.IsNullOrEmpty(FunctionName)) {
		var id =
		    FieldId < 0
		    ? String.Empty
		    : "F" + FieldId.ToString(System.Globalization.CultureInfo.InvariantCulture);
		return FunctionName + "(" + id + ")" + operatorText + valuesText;
	    } else {
		return "F" + FieldId + operatorText + valuesText;
	    }
	}
        
        public FilterExpressionNode() {
        }
        
        public FilterExpressionNode(int fieldId, string comparisonOperator, FilterValue[] filterValues, string functionName) {
            this.FieldId = fieldId;
            this.ComparisonOperator = comparisonOperator;
            this.FilterValues = filterValues;
            this.FunctionName = functionName;
        }
        
        /// <summary>
        /// Copy constructor for FilterExpressionNode
        /// </summary>
        public FilterExpressionNode(FilterExpressionNode toClone) :
            base(toClone) {
            FieldId = update.Lib.Contracts.ObjectTools.Clone(toClone.FieldId);
            ComparisonOperator = update.Lib.Contracts.ObjectTools.Clone(toClone.ComparisonOperator);
            FilterValues = update.Lib.Contracts.ObjectTools.Clone(toClone.FilterValues, update.Lib.Contracts.ObjectTools.Clone);
            FunctionName = update.Lib.Contracts.ObjectTools.Clone(toClone.FunctionName);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ComparisonOperator { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterValue[] FilterValues { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FunctionName { get; set; }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        public bool Equals(FilterExpressionNode other) {
            return this.Equals((Object) other);
        }

        /// <summary>
        /// Test if this instance is equal to the given instance.
        /// </summary>
        /// <remarks>
        /// The difference between this and Equals(object) is that other's type is known to be an FilterExpressionNode
        /// </remarks>
        protected bool IsEquals(FilterExpressionNode other) {
            return
                base.IsEquals(other)
                && update.Lib.Contracts.ObjectTools.Equals(FieldId, other.FieldId)
                && update.Lib.Contracts.ObjectTools.Equals(ComparisonOperator, other.ComparisonOperator)
                && update.Lib.Contracts.ObjectTools.Equals(FilterValues, other.FilterValues, update.Lib.Contracts.ObjectTools.Equals)
                && update.Lib.Contracts.ObjectTools.Equals(FunctionName, other.FunctionName);
        }

        public override bool Equals(object obj) {
            FilterExpressionNode c = obj as FilterExpressionNode;
            return (c != null) && IsEquals(c);
        }

        public override int GetHashCode() {
            return 
                base.GetHashCode()
                + update.Lib.Contracts.ObjectTools.GetHashCode(FieldId)
                + update.Lib.Contracts.ObjectTools.GetHashCode(ComparisonOperator)
                + update.Lib.Contracts.ObjectTools.GetHashCode(FilterValues, update.Lib.Contracts.ObjectTools.GetHashCode)
                + update.Lib.Contracts.ObjectTools.GetHashCode(FunctionName);
        }

        /// <summary>
        /// Takes all simple type fields from other, regardless if they are null.
        /// </summary>
        public void Apply(FilterExpressionNode other) {
            base.Apply(other);
            this.FieldId = other.FieldId;
            this.ComparisonOperator = other.ComparisonOperator;
            this.FilterValues = other.FilterValues;
            this.FunctionName = other.FunctionName;
        }

        /// <summary>
        /// Takes all simple type fields from other, but only if they are not null.
        /// </summary>
        public void ApplyNonNulls(FilterExpressionNode other) {
            base.ApplyNonNulls(other);
            this.FieldId = other.FieldId;
            if(!object.Equals(other.ComparisonOperator, null)) {
                this.ComparisonOperator = other.ComparisonOperator;
            }
            if(!object.Equals(other.FilterValues, null)) {
                this.FilterValues = other.FilterValues;
            }
            if(!object.Equals(other.FunctionName, null)) {
                this.FunctionName = other.FunctionName;
            }
        }

        /// <summary> Usually only called from instances of derived classes, to implement Clone() </summary>
        protected override object MakeClone() {
            return new FilterExpressionNode(this);
        }

        /// <summary>
        /// Return a copy of this object.
        /// </summary>
        public FilterExpressionNode Clone() {
            return (FilterExpressionNode)MakeClone();
        }
    }
}
