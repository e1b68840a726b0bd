namespace update.Crm.Contracts.TemplateManagement
{
    using System;

    /// <summary>
    /// This request object derived from FieldFilterRequest can be used to set a single filter to a string to use to compare with the fieldvalue of a field/infoarea.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class StringFieldFilterRequest : FieldFilterRequest, IEquatable<StringFieldFilterRequest>
    {
    
        private string _filter;
        public StringFieldFilterRequest() : base()
        {
        }
    
        public StringFieldFilterRequest(string infoAreaId, string filter) : 
                base(infoAreaId)
        {
            this._filter = filter;
        }
    
        public StringFieldFilterRequest(StringFieldFilterRequest toClone) : base(toClone)
        {
            this._filter = update.Lib.Contracts.ObjectTools.Clone(toClone._filter);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Filter
        {
            get
            {
                return this._filter;
            }
            set
            {
                this._filter = value;
            }
        }
    

        public bool Equals(StringFieldFilterRequest other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(StringFieldFilterRequest other)
        {
            return base.IsEquals(other) && update.Lib.Contracts.ObjectTools.Equals(this._filter, other._filter);
        }

        public override bool Equals(object obj)
        {
            var h = obj as StringFieldFilterRequest;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() + update.Lib.Contracts.ObjectTools.GetHashCode(this._filter);
        }

        public void Apply(StringFieldFilterRequest other)
        {
            base.Apply(other);
            this._filter = other._filter;
        }

        public void ApplyNonNulls(StringFieldFilterRequest other)
        {
            base.ApplyNonNulls(other);
            if (!Object.Equals(other._filter, null)) this._filter = other._filter;
        }

        protected override Object MakeClone()
        {
            return new StringFieldFilterRequest(this);
        }

        public new StringFieldFilterRequest Clone()
        {
            return (StringFieldFilterRequest) MakeClone();
        }
    }
}
