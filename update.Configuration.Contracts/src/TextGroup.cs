using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
	public class TextGroup : update.Configuration.Contracts.UnitBase, System.IEquatable<TextGroup>
	{
        private string _name;
        private update.Configuration.Contracts.TextEntry[] _texts;
        public TextGroup()
        {
        }
        public TextGroup(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, update.Configuration.Contracts.TextEntry[] texts) : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
           _name = name;
           _texts = texts;
        }
        public TextGroup(TextGroup toClone) : base(toClone)
        {
           _name = ObjectTools.Clone(toClone._name);
           _texts = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._texts, ObjectTools.Clone<update.Configuration.Contracts.TextEntry>);
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public string Name
        {
            get
            {
				return _name;
            }
            set
            {
                _name = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public update.Configuration.Contracts.TextEntry[] Texts
        {
            get
            {
				return _texts;
            }
            set
            {
                _texts = value;
            }
        }
        public bool Equals(TextGroup other)
        {
			return Equals((object)other);
        }
        protected bool IsEquals(TextGroup other)
        {
			return    base.IsEquals(other)
				   && ObjectTools.Equals<string>(_name, other._name)
				   && ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_texts, other._texts, ObjectTools.Equals<update.Configuration.Contracts.TextEntry>);
        }
        public override bool Equals(object obj)
        {
			TextGroup casted = obj as TextGroup;
            return casted != null && IsEquals(casted);
        }
        public override int GetHashCode()
        {
			return    base.GetHashCode()
				   + ObjectTools.GetHashCode<string>(_name)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_texts, ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>);
        }

        public void Apply(TextGroup other)
        {
           base.Apply(other);
           _name = other._name;
           _texts = other._texts;
        }
        public void ApplyNonNulls(TextGroup other)
        {
           base.ApplyNonNulls(other);
           if(!object.Equals(other._name, null))
           _name = other._name;
           if(!object.Equals(other._texts, null))
           _texts = other._texts;
        }

        protected override object MakeClone()
        {
            return new TextGroup(this);
        }
		public new TextGroup Clone()
        {
            return (TextGroup)MakeClone();
        }
    }
}
