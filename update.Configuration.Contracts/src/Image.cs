using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
	public class Image : update.Configuration.Contracts.UnitBase, System.IEquatable<Image>
	{
        private string _name;
        private string _filename;
        private update.Configuration.Contracts.TextEntry _label;
        public Image()
        {
        }
        public Image(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string filename, update.Configuration.Contracts.TextEntry label) : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
           _name = name;
           _filename = filename;
           _label = label;
        }
        public Image(Image toClone) : base(toClone)
        {
           _name = ObjectTools.Clone(toClone._name);
           _filename = ObjectTools.Clone(toClone._filename);
           _label = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._label);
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
		public string Filename
        {
            get
            {
				return _filename;
            }
            set
            {
                _filename = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.TextEntry Label
        {
            get
            {
				return _label;
            }
            set
            {
                _label = value;
            }
        }
        public bool Equals(Image other)
        {
			return Equals((object)other);
        }
        protected bool IsEquals(Image other)
        {
			return    base.IsEquals(other)
				   && ObjectTools.Equals<string>(_name, other._name)
				   && ObjectTools.Equals<string>(_filename, other._filename)
				   && ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_label, other._label);
        }
        public override bool Equals(object obj)
        {
			Image casted = obj as Image;
            return casted != null && IsEquals(casted);
        }
        public override int GetHashCode()
        {
			return    base.GetHashCode()
				   + ObjectTools.GetHashCode<string>(_name)
				   + ObjectTools.GetHashCode<string>(_filename)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_label);
        }

        public void Apply(Image other)
        {
           base.Apply(other);
           _name = other._name;
           _filename = other._filename;
           _label = other._label;
        }
        public void ApplyNonNulls(Image other)
        {
           base.ApplyNonNulls(other);
           if(!object.Equals(other._name, null))
           _name = other._name;
           if(!object.Equals(other._filename, null))
           _filename = other._filename;
           if(!object.Equals(other._label, null))
           _label = other._label;
        }

        protected override object MakeClone()
        {
            return new Image(this);
        }
		public new Image Clone()
        {
            return (Image)MakeClone();
        }
    }
}
