namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class FieldGroupResponse : System.IEquatable<FieldGroupResponse>, System.ICloneable
    {
        private FieldGroup[] _fieldGroups;
        public FieldGroupResponse()
        {
        }
        public FieldGroupResponse(FieldGroup[] fieldGroups)
        {
            _fieldGroups = fieldGroups;
        }
        public FieldGroupResponse(FieldGroupResponse toClone)
        {
            _fieldGroups = update.Lib.Contracts.ObjectTools.Clone<FieldGroup>(toClone._fieldGroups, update.Lib.Contracts.ObjectTools.Clone<FieldGroup>);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldGroup[] FieldGroups
        {
            get { return _fieldGroups; }
            set { _fieldGroups = value; }
        }

        public bool Equals(FieldGroupResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(FieldGroupResponse other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<FieldGroup>(_fieldGroups, other._fieldGroups, update.Lib.Contracts.ObjectTools.Equals<FieldGroup>);
        }

        public override bool Equals(object obj)
        {
            var c = obj as FieldGroupResponse;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<FieldGroup>(_fieldGroups, update.Lib.Contracts.ObjectTools.GetHashCode<FieldGroup>); }

        public void Apply(FieldGroupResponse other)
        {
            _fieldGroups = other._fieldGroups;
        }
        public void ApplyNonNulls(FieldGroupResponse other)
        {
            if (!object.Equals(other._fieldGroups, null)) _fieldGroups = other._fieldGroups;
        }

        protected virtual object MakeClone()
        {
            return new FieldGroupResponse(this);
        }
        public FieldGroupResponse Clone()
        {
            return (FieldGroupResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
