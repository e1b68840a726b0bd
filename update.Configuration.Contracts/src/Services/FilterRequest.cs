namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class FilterRequest : System.IEquatable<FilterRequest>, System.ICloneable
    {
        private string _infoArea;
        private string _filterName;
        public FilterRequest()
        {
        }
        public FilterRequest(string infoArea, string filterName)
        {
            _infoArea = infoArea;
            _filterName = filterName;
        }
        public FilterRequest(FilterRequest toClone)
        {
            _infoArea = update.Lib.Contracts.ObjectTools.Clone(toClone._infoArea);
            _filterName = update.Lib.Contracts.ObjectTools.Clone(toClone._filterName);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InfoArea
        {
            get { return _infoArea; }
            set { _infoArea = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterName
        {
            get { return _filterName; }
            set { _filterName = value; }
        }

        public bool Equals(FilterRequest other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(FilterRequest other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<string>(_infoArea, other._infoArea)
                && update.Lib.Contracts.ObjectTools.Equals<string>(_filterName, other._filterName);
        }

        public override bool Equals(object obj)
        {
            var c = obj as FilterRequest;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<string>(_infoArea) + update.Lib.Contracts.ObjectTools.GetHashCode<string>(_filterName); }

        public void Apply(FilterRequest other)
        {
            _infoArea = other._infoArea;
            _filterName = other._filterName;
        }
        public void ApplyNonNulls(FilterRequest other)
        {
            if (!object.Equals(other._infoArea, null)) _infoArea = other._infoArea;
            if (!object.Equals(other._filterName, null)) _filterName = other._filterName;
        }

        protected virtual object MakeClone()
        {
            return new FilterRequest(this);
        }
        public FilterRequest Clone()
        {
            return (FilterRequest)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
