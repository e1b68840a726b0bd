namespace update.Crm.Contracts.TemplateManagement
{
    using System;
    
    /// <summary>
    /// Request object derived from FieldFilterRequest to compare a field value to a certain value.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class CompareFieldFilterRequest : FieldFilterRequest, IEquatable<CompareFieldFilterRequest>
    {
    
        private string _booleanOperator;

        private int _fieldId;
    
        private string _comparisonOperator;
    
        private string _value;
    
        public CompareFieldFilterRequest() : base()
        {
        }
    
        public CompareFieldFilterRequest(string infoAreaId, string booleanOperator, int fieldId, string comparisonOperator, string value) : 
                base(infoAreaId)
        {
            this._booleanOperator = booleanOperator;
            this._fieldId = fieldId;
            this._comparisonOperator = comparisonOperator;
            this._value = value;
        }
    
        public CompareFieldFilterRequest(CompareFieldFilterRequest toClone) : base(toClone)
        {
            this._booleanOperator = update.Lib.Contracts.ObjectTools.Clone(toClone._booleanOperator);
            this._fieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldId);
            this._comparisonOperator = update.Lib.Contracts.ObjectTools.Clone(toClone._comparisonOperator);
            this._value = update.Lib.Contracts.ObjectTools.Clone(toClone._value);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BooleanOperator
        {
            get
            {
                return this._booleanOperator;
            }
            set
            {
                this._booleanOperator = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FieldId
        {
            get
            {
                return this._fieldId;
            }
            set
            {
                this._fieldId = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ComparisonOperator
        {
            get
            {
                return this._comparisonOperator;
            }
            set
            {
                this._comparisonOperator = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    
        public bool Equals(CompareFieldFilterRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(CompareFieldFilterRequest other)
        {
            return base.IsEquals(other) && update.Lib.Contracts.ObjectTools.Equals(this._booleanOperator, other._booleanOperator) && update.Lib.Contracts.ObjectTools.Equals(this._fieldId, other._fieldId) && update.Lib.Contracts.ObjectTools.Equals(this._comparisonOperator, other._comparisonOperator) && update.Lib.Contracts.ObjectTools.Equals(this._value, other._value);
        }

        public override bool Equals(object obj)
        {
            var h = obj as CompareFieldFilterRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode(this._booleanOperator) + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldId) + update.Lib.Contracts.ObjectTools.GetHashCode(this._comparisonOperator) + update.Lib.Contracts.ObjectTools.GetHashCode(this._value);
        }

        public void Apply(CompareFieldFilterRequest other)
        {
            base.Apply(other);
            this._booleanOperator = other._booleanOperator;
            this._fieldId = other._fieldId;
            this._comparisonOperator = other._comparisonOperator;
            this._value = other._value;
        }

        public void ApplyNonNulls(CompareFieldFilterRequest other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._booleanOperator, null)) this._booleanOperator = other._booleanOperator;
                this._fieldId = other._fieldId;
            if (!Object.Equals(other._comparisonOperator, null)) this._comparisonOperator = other._comparisonOperator;
            if (!Object.Equals(other._value, null)) this._value = other._value;
        }

        protected override Object MakeClone()
        {
            return new CompareFieldFilterRequest(this);
        }

        public new CompareFieldFilterRequest Clone()
        {
            return (CompareFieldFilterRequest) MakeClone();
        }
    }
}
