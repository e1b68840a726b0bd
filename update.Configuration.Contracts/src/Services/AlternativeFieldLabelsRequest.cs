namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AlternativeFieldLabelsRequest : System.IEquatable<AlternativeFieldLabelsRequest>, System.ICloneable
    {
        public AlternativeFieldLabelsRequest()
        {
        }
        public AlternativeFieldLabelsRequest(AlternativeFieldLabelsRequest toClone)
        {
        }

        public bool Equals(AlternativeFieldLabelsRequest other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(AlternativeFieldLabelsRequest other)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is AlternativeFieldLabelsRequest;
        }

        public override int GetHashCode() { return typeof(AlternativeFieldLabelsRequest).GetHashCode(); }

        public void Apply(AlternativeFieldLabelsRequest other)
        {
        }
        public void ApplyNonNulls(AlternativeFieldLabelsRequest other)
        {
        }

        protected virtual object MakeClone()
        {
            return new AlternativeFieldLabelsRequest(this);
        }
        public AlternativeFieldLabelsRequest Clone()
        {
            return (AlternativeFieldLabelsRequest)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
