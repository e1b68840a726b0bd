namespace update.Crm.Contracts.TemplateManagement
{
    using System;

    /// <summary>
    /// Request object derived from FieldFilterRequest to limit the field content to be returned based on the parent items field values.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class HierarchicalFieldFilterRequest : FieldFilterRequest, IEquatable<HierarchicalFieldFilterRequest>
    {
    
        private FieldFilterRequest _fieldFilterRequest;
    
        private FieldFilterRequest _parentFieldFilterRequest;
    
        public HierarchicalFieldFilterRequest() : base()
        {
        }
    
        public HierarchicalFieldFilterRequest(string infoAreaId, FieldFilterRequest fieldFilterRequest, FieldFilterRequest parentFieldFilterRequest) : 
                base(infoAreaId)
        {
            this._fieldFilterRequest = fieldFilterRequest;
            this._parentFieldFilterRequest = parentFieldFilterRequest;
        }
    
        public HierarchicalFieldFilterRequest(HierarchicalFieldFilterRequest toClone) : base(toClone)
        {
            this._fieldFilterRequest = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldFilterRequest);
            this._parentFieldFilterRequest = update.Lib.Contracts.ObjectTools.Clone(toClone._parentFieldFilterRequest);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldFilterRequest FieldFilterRequest
        {
            get
            {
                return this._fieldFilterRequest;
            }
            set
            {
                this._fieldFilterRequest = value;
            }
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldFilterRequest ParentFieldFilterRequest
        {
            get
            {
                return this._parentFieldFilterRequest;
            }
            set
            {
                this._parentFieldFilterRequest = value;
            }
        }
    

        public bool Equals(HierarchicalFieldFilterRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(HierarchicalFieldFilterRequest other)
        {
            return base.IsEquals(other) && update.Lib.Contracts.ObjectTools.Equals(this._fieldFilterRequest, other._fieldFilterRequest) && update.Lib.Contracts.ObjectTools.Equals(this._parentFieldFilterRequest, other._parentFieldFilterRequest);
        }

        public override bool Equals(object obj)
        {
            var h = obj as HierarchicalFieldFilterRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldFilterRequest) + update.Lib.Contracts.ObjectTools.GetHashCode(this._parentFieldFilterRequest);
        }

        public void Apply(HierarchicalFieldFilterRequest other)
        {
            base.Apply(other);
            this._fieldFilterRequest = other._fieldFilterRequest;
            this._parentFieldFilterRequest = other._parentFieldFilterRequest;
        }

        public void ApplyNonNulls(HierarchicalFieldFilterRequest other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._fieldFilterRequest, null)) this._fieldFilterRequest = other._fieldFilterRequest;
            if (!Object.Equals(other._parentFieldFilterRequest, null)) this._parentFieldFilterRequest = other._parentFieldFilterRequest;
        }

        protected override Object MakeClone()
        {
            return new HierarchicalFieldFilterRequest(this);
        }

        public new HierarchicalFieldFilterRequest Clone()
        {
            return (HierarchicalFieldFilterRequest) MakeClone();
        }
    }
}
