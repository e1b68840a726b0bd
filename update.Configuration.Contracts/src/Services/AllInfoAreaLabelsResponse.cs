namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AllInfoAreaLabelsResponse : System.IEquatable<AllInfoAreaLabelsResponse>, System.ICloneable
    {
        private InfoAreaLabel[] _infoAreaLabels;
        public AllInfoAreaLabelsResponse()
        {
        }
        public AllInfoAreaLabelsResponse(InfoAreaLabel[] infoAreaLabels)
        {
            _infoAreaLabels = infoAreaLabels;
        }
        public AllInfoAreaLabelsResponse(AllInfoAreaLabelsResponse toClone)
        {
            _infoAreaLabels = update.Lib.Contracts.ObjectTools.Clone<InfoAreaLabel>(toClone._infoAreaLabels, update.Lib.Contracts.ObjectTools.Clone<InfoAreaLabel>);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public InfoAreaLabel[] InfoAreaLabels
        {
            get { return _infoAreaLabels; }
            set { _infoAreaLabels = value; }
        }

        public bool Equals(AllInfoAreaLabelsResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(AllInfoAreaLabelsResponse other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<InfoAreaLabel>(_infoAreaLabels, other._infoAreaLabels, update.Lib.Contracts.ObjectTools.Equals<InfoAreaLabel>);
        }

        public override bool Equals(object obj)
        {
            var c = obj as AllInfoAreaLabelsResponse;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<InfoAreaLabel>(_infoAreaLabels, update.Lib.Contracts.ObjectTools.GetHashCode<InfoAreaLabel>); }

        public void Apply(AllInfoAreaLabelsResponse other)
        {
            _infoAreaLabels = other._infoAreaLabels;
        }
        public void ApplyNonNulls(AllInfoAreaLabelsResponse other)
        {
            if (!object.Equals(other._infoAreaLabels, null)) _infoAreaLabels = other._infoAreaLabels;
        }

        protected virtual object MakeClone()
        {
            return new AllInfoAreaLabelsResponse(this);
        }
        public AllInfoAreaLabelsResponse Clone()
        {
            return (AllInfoAreaLabelsResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
