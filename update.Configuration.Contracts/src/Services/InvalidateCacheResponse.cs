namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class InvalidateCacheResponse : System.IEquatable<InvalidateCacheResponse>, System.ICloneable
    {
        public InvalidateCacheResponse()
        {
        }
        public InvalidateCacheResponse(InvalidateCacheResponse toClone)
        {
        }

        public bool Equals(InvalidateCacheResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(InvalidateCacheResponse other)
        {
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is InvalidateCacheResponse;
        }

        public override int GetHashCode() { return typeof(InvalidateCacheResponse).GetHashCode(); }

        public void Apply(InvalidateCacheResponse other)
        {
        }
        public void ApplyNonNulls(InvalidateCacheResponse other)
        {
        }

        protected virtual object MakeClone()
        {
            return new InvalidateCacheResponse(this);
        }
        public InvalidateCacheResponse Clone()
        {
            return (InvalidateCacheResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
