namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AlternativeFieldLabelsResponse : System.IEquatable<AlternativeFieldLabelsResponse>, System.ICloneable
    {
        private FieldLabel[] _fieldLabels;
        public AlternativeFieldLabelsResponse()
        {
        }
        public AlternativeFieldLabelsResponse(FieldLabel[] fieldLabels)
        {
            _fieldLabels = fieldLabels;
        }
        public AlternativeFieldLabelsResponse(AlternativeFieldLabelsResponse toClone)
        {
            _fieldLabels = update.Lib.Contracts.ObjectTools.Clone<FieldLabel>(toClone._fieldLabels, update.Lib.Contracts.ObjectTools.Clone<FieldLabel>);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldLabel[] FieldLabels
        {
            get { return _fieldLabels; }
            set { _fieldLabels = value; }
        }

        public bool Equals(AlternativeFieldLabelsResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(AlternativeFieldLabelsResponse other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<FieldLabel>(_fieldLabels, other._fieldLabels, update.Lib.Contracts.ObjectTools.Equals<FieldLabel>);
        }

        public override bool Equals(object obj)
        {
            var c = obj as AlternativeFieldLabelsResponse;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<FieldLabel>(_fieldLabels, update.Lib.Contracts.ObjectTools.GetHashCode<FieldLabel>); }

        public void Apply(AlternativeFieldLabelsResponse other)
        {
            _fieldLabels = other._fieldLabels;
        }
        public void ApplyNonNulls(AlternativeFieldLabelsResponse other)
        {
            if (!object.Equals(other._fieldLabels, null)) _fieldLabels = other._fieldLabels;
        }

        protected virtual object MakeClone()
        {
            return new AlternativeFieldLabelsResponse(this);
        }
        public AlternativeFieldLabelsResponse Clone()
        {
            return (AlternativeFieldLabelsResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
