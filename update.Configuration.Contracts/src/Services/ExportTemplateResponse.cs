namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExportPackageResponse))]
    [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ExportPackageResponse))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ExportTemplateResponse : System.IEquatable<ExportTemplateResponse>, System.ICloneable
    {
        private string _xml;
        private update.Lib.Contracts.Protocol _protocol;
        public ExportTemplateResponse()
        {
        }
        public ExportTemplateResponse(string xml, update.Lib.Contracts.Protocol protocol)
        {
            _xml = xml;
            _protocol = protocol;
        }
        public ExportTemplateResponse(ExportTemplateResponse toClone)
        {
            _xml = update.Lib.Contracts.ObjectTools.Clone(toClone._xml);
            _protocol = update.Lib.Contracts.ObjectTools.Clone<update.Lib.Contracts.Protocol>(toClone._protocol);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Xml
        {
            get { return _xml; }
            set { _xml = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public update.Lib.Contracts.Protocol Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public bool Equals(ExportTemplateResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(ExportTemplateResponse other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<string>(_xml, other._xml)
                && update.Lib.Contracts.ObjectTools.Equals<update.Lib.Contracts.Protocol>(_protocol, other._protocol);
        }

        public override bool Equals(object obj)
        {
            var c = obj as ExportTemplateResponse;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<string>(_xml) + update.Lib.Contracts.ObjectTools.GetHashCode<update.Lib.Contracts.Protocol>(_protocol); }

        public void Apply(ExportTemplateResponse other)
        {
            _xml = other._xml;
            _protocol = other._protocol;
        }
        public void ApplyNonNulls(ExportTemplateResponse other)
        {
            if (!object.Equals(other._xml, null)) _xml = other._xml;
            if (!object.Equals(other._protocol, null)) _protocol = other._protocol;
        }

        protected virtual object MakeClone()
        {
            return new ExportTemplateResponse(this);
        }
        public ExportTemplateResponse Clone()
        {
            return (ExportTemplateResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
