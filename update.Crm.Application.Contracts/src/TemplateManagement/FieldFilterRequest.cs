namespace update.Crm.Contracts.TemplateManagement
{
    using System;

    /// <summary>
    /// Request object to limit the field content to be returned.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CombinedFieldFilterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CompareFieldFilterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ComplexCompareFieldFilterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(HierarchicalFieldFilterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(StringFieldFilterRequest))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CombinedFieldFilterRequest))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CompareFieldFilterRequest))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ComplexCompareFieldFilterRequest))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(HierarchicalFieldFilterRequest))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(StringFieldFilterRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public partial class FieldFilterRequest : IEquatable<FieldFilterRequest>, ICloneable
    {
    
        private string _infoAreaId;
    
        public FieldFilterRequest()
        {
        }

        public FieldFilterRequest(string infoAreaId)
        {
            this._infoAreaId = infoAreaId;
        }
    
        public FieldFilterRequest(FieldFilterRequest toClone)
        {
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InfoAreaId
        {
            get
            {
                return this._infoAreaId;
            }
            set
            {
                this._infoAreaId = value;
            }
        }
    

        public bool Equals(FieldFilterRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(FieldFilterRequest other)
        {
            return update.Lib.Contracts.ObjectTools.Equals(this._infoAreaId, other._infoAreaId);
        }

        public override bool Equals(object obj)
        {
            var h = obj as FieldFilterRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaId);
        }

        public void Apply(FieldFilterRequest other)
        {
            this._infoAreaId = other._infoAreaId;
        }

        public void ApplyNonNulls(FieldFilterRequest other)
        {
            if (!Object.Equals(other._infoAreaId, null)) this._infoAreaId = other._infoAreaId;
        }

        protected virtual Object MakeClone()
        {
            return new FieldFilterRequest(this);
        }

        public FieldFilterRequest Clone()
        {
            return (FieldFilterRequest) MakeClone();
        }

        Object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
