namespace update.Crm.Contracts.TemplateManagement
{
    using System;
    
    /// <summary>
    /// Request object derived from FieldFilterRequest to a combined filter consisting of sub fieldfilter request an a boolean operator.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class CombinedFieldFilterRequest : FieldFilterRequest, IEquatable<CombinedFieldFilterRequest>
    {
    
        private FieldFilterRequest[] _fieldFilterRequests;

        private string _booleanOperator;
    
        public CombinedFieldFilterRequest() : base()
        {
        }
    
        public CombinedFieldFilterRequest(string infoAreaId, FieldFilterRequest[] fieldFilterRequests, string booleanOperator) : 
                base(infoAreaId)
        {
            this._fieldFilterRequests = fieldFilterRequests;
            this._booleanOperator = booleanOperator;
        }
    
        public CombinedFieldFilterRequest(CombinedFieldFilterRequest toClone) : base(toClone)
        {
            this._fieldFilterRequests = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldFilterRequests, update.Lib.Contracts.ObjectTools.Clone);
            this._booleanOperator = update.Lib.Contracts.ObjectTools.Clone(toClone._booleanOperator);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldFilterRequest[] FieldFilterRequests
        {
            get
            {
                return this._fieldFilterRequests;
            }
            set
            {
                this._fieldFilterRequests = value;
            }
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
    
        public bool Equals(CombinedFieldFilterRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(CombinedFieldFilterRequest other)
        {
            return base.IsEquals(other) && update.Lib.Contracts.ObjectTools.Equals(this._fieldFilterRequests, other._fieldFilterRequests, update.Lib.Contracts.ObjectTools.Equals) && update.Lib.Contracts.ObjectTools.Equals(this._booleanOperator, other._booleanOperator);
        }

        public override bool Equals(object obj)
        {
            var h = obj as CombinedFieldFilterRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldFilterRequests, update.Lib.Contracts.ObjectTools.GetHashCode) + update.Lib.Contracts.ObjectTools.GetHashCode(this._booleanOperator);
        }

        public void Apply(CombinedFieldFilterRequest other)
        {
            base.Apply(other);
            this._fieldFilterRequests = other._fieldFilterRequests;
            this._booleanOperator = other._booleanOperator;
        }

        public void ApplyNonNulls(CombinedFieldFilterRequest other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._fieldFilterRequests, null)) this._fieldFilterRequests = other._fieldFilterRequests;
            if (!Object.Equals(other._booleanOperator, null)) this._booleanOperator = other._booleanOperator;
        }

        protected override Object MakeClone()
        {
            return new CombinedFieldFilterRequest(this);
        }

        public new CombinedFieldFilterRequest Clone()
        {
            return (CombinedFieldFilterRequest) MakeClone();
        }
    }
}
