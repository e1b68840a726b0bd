namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AllInfoAreaLabelsRequest : System.IEquatable<AllInfoAreaLabelsRequest>, System.ICloneable
    {
        public AllInfoAreaLabelsRequest()
        {
        }
        public AllInfoAreaLabelsRequest(AllInfoAreaLabelsRequest toClone)
        {
        }

        public bool Equals(AllInfoAreaLabelsRequest other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(AllInfoAreaLabelsRequest other)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is AllInfoAreaLabelsRequest;
        }

        public override int GetHashCode() { return typeof(AllInfoAreaLabelsRequest).GetHashCode(); }

        public void Apply(AllInfoAreaLabelsRequest other)
        {
        }
        public void ApplyNonNulls(AllInfoAreaLabelsRequest other)
        {
        }

        protected virtual object MakeClone()
        {
            return new AllInfoAreaLabelsRequest(this);
        }
        public AllInfoAreaLabelsRequest Clone()
        {
            return (AllInfoAreaLabelsRequest)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
