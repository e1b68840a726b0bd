namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class FilterResponse : System.IEquatable<FilterResponse>, System.ICloneable
    {
        private Filter _filter;
        public FilterResponse()
        {
        }
        public FilterResponse(Filter filter)
        {
            _filter = filter;
        }
        public FilterResponse(FilterResponse toClone)
        {
            _filter = update.Lib.Contracts.ObjectTools.Clone<Filter>(toClone._filter);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Filter Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        public bool Equals(FilterResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(FilterResponse other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<Filter>(_filter, other._filter);
        }

        public override bool Equals(object obj)
        {
            var c = obj as FilterResponse;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<Filter>(_filter); }

        public void Apply(FilterResponse other)
        {
            _filter = other._filter;
        }
        public void ApplyNonNulls(FilterResponse other)
        {
            if (!object.Equals(other._filter, null)) _filter = other._filter;
        }

        protected virtual object MakeClone()
        {
            return new FilterResponse(this);
        }
        public FilterResponse Clone()
        {
            return (FilterResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
