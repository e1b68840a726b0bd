namespace update.Crm.Contracts.TemplateManagement
{
    using System;
    
    /// <summary>
    /// Request object derived from FieldFilterRequest to compare a field value to a certain list of values.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class ComplexCompareFieldFilterRequest : FieldFilterRequest, IEquatable<ComplexCompareFieldFilterRequest>
    {
    
        private int _fieldId;
    
        private CompareFieldFilterRequest[] _compareFieldFilterRequests;
    
        public ComplexCompareFieldFilterRequest() : base()
        {
        }
    
        public ComplexCompareFieldFilterRequest(string infoAreaId, int fieldId, CompareFieldFilterRequest[] compareFieldFilterRequests) : 
                base(infoAreaId)
        {
            this._fieldId = fieldId;
            this._compareFieldFilterRequests = compareFieldFilterRequests;
        }
    
        public ComplexCompareFieldFilterRequest(ComplexCompareFieldFilterRequest toClone) : base(toClone)
        {
            this._fieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldId);
            this._compareFieldFilterRequests = update.Lib.Contracts.ObjectTools.Clone(toClone._compareFieldFilterRequests, update.Lib.Contracts.ObjectTools.Clone);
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
        public CompareFieldFilterRequest[] CompareFieldFilterRequests
        {
            get
            {
                return this._compareFieldFilterRequests;
            }
            set
            {
                this._compareFieldFilterRequests = value;
            }
        }
    
        public bool Equals(ComplexCompareFieldFilterRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(ComplexCompareFieldFilterRequest other)
        {
            return base.IsEquals(other) && update.Lib.Contracts.ObjectTools.Equals(this._fieldId, other._fieldId) && update.Lib.Contracts.ObjectTools.Equals(this._compareFieldFilterRequests, other._compareFieldFilterRequests, update.Lib.Contracts.ObjectTools.Equals);
        }

        public override bool Equals(object obj)
        {
            var h = obj as ComplexCompareFieldFilterRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldId) + update.Lib.Contracts.ObjectTools.GetHashCode(this._compareFieldFilterRequests, update.Lib.Contracts.ObjectTools.GetHashCode);
        }

        public void Apply(ComplexCompareFieldFilterRequest other)
        {
            base.Apply(other);
            this._fieldId = other._fieldId;
            this._compareFieldFilterRequests = other._compareFieldFilterRequests;
        }

        public void ApplyNonNulls(ComplexCompareFieldFilterRequest other)
        {
            base.ApplyNonNulls(other);
                this._fieldId = other._fieldId;
            if (!Object.Equals(other._compareFieldFilterRequests, null)) this._compareFieldFilterRequests = other._compareFieldFilterRequests;
        }

        protected override Object MakeClone()
        {
            return new ComplexCompareFieldFilterRequest(this);
        }

        public new ComplexCompareFieldFilterRequest Clone()
        {
            return (ComplexCompareFieldFilterRequest) MakeClone();
        }
    }
}
