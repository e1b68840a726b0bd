namespace update.Crm.Contracts.TemplateManagement
{
    using System;

    /// <summary>
    /// Response object created by the CRM as an acknowledgement of the NewTemplate request.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.crmvendor.example/crmvendor.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class NewTemplateResponse : IEquatable<NewTemplateResponse>, ICloneable
    {
    
        private string _templateXml;

        public NewTemplateResponse()
        {
        }

        public NewTemplateResponse(string templateXml)
        {
            this._templateXml = templateXml;
        }
    
        public NewTemplateResponse(NewTemplateResponse toClone)
        {
            this._templateXml = update.Lib.Contracts.ObjectTools.Clone(toClone._templateXml);
        }
    
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TemplateXml
        {
            get
            {
                return this._templateXml;
            }
            set
            {
                this._templateXml = value;
            }
        }
    

        public bool Equals(NewTemplateResponse other)
        {
            return Equals((object) other);
        }

        protected bool IsEquals(NewTemplateResponse other)
        {
            return update.Lib.Contracts.ObjectTools.Equals(this._templateXml, other._templateXml);
        }

        public override bool Equals(object obj)
        {
            var h = obj as NewTemplateResponse;
            return h != null && this.IsEquals(h);
        }

        public override int GetHashCode()
        {
            return update.Lib.Contracts.ObjectTools.GetHashCode(this._templateXml);
        }

        public void Apply(NewTemplateResponse other)
        {
            this._templateXml = other._templateXml;
        }

        public void ApplyNonNulls(NewTemplateResponse other)
        {
            if (!Object.Equals(other._templateXml, null)) this._templateXml = other._templateXml;
        }

        protected virtual Object MakeClone()
        {
            return new NewTemplateResponse(this);
        }

        public NewTemplateResponse Clone()
        {
            return (NewTemplateResponse) MakeClone();
        }

        Object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
