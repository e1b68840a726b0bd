using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
	public class TableCaption : update.Configuration.Contracts.UnitBase, System.IEquatable<TableCaption>
	{
        private update.Configuration.Contracts.Image _image;
        private update.Configuration.Contracts.TextEntry _prefixText;
        private update.Configuration.Contracts.TextEntry _formatText;
        private string _name;
        private string _infoAreaId;
        private string _description;
        private update.Configuration.Contracts.TableCaptionField[] _fields;
        private update.Configuration.Contracts.TableCaptionAlternates[] _alternates;
        public TableCaption()
        {
        }
        public TableCaption(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, update.Configuration.Contracts.Image image, update.Configuration.Contracts.TextEntry prefixText, update.Configuration.Contracts.TextEntry formatText, string name, string infoAreaId, string description, update.Configuration.Contracts.TableCaptionField[] fields, update.Configuration.Contracts.TableCaptionAlternates[] alternates) : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
           _image = image;
           _prefixText = prefixText;
           _formatText = formatText;
           _name = name;
           _infoAreaId = infoAreaId;
           _description = description;
           _fields = fields;
           _alternates = alternates;
        }
        public TableCaption(TableCaption toClone) : base(toClone)
        {
           _image = ObjectTools.Clone<update.Configuration.Contracts.Image>(toClone._image);
           _prefixText = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._prefixText);
           _formatText = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._formatText);
           _name = ObjectTools.Clone(toClone._name);
           _infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
           _description = ObjectTools.Clone(toClone._description);
           _fields = ObjectTools.Clone<update.Configuration.Contracts.TableCaptionField>(toClone._fields, ObjectTools.Clone<update.Configuration.Contracts.TableCaptionField>);
           _alternates = ObjectTools.Clone<update.Configuration.Contracts.TableCaptionAlternates>(toClone._alternates, ObjectTools.Clone<update.Configuration.Contracts.TableCaptionAlternates>);
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.Image Image
        {
            get
            {
				return _image;
            }
            set
            {
                _image = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.TextEntry PrefixText
        {
            get
            {
				return _prefixText;
            }
            set
            {
                _prefixText = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.TextEntry FormatText
        {
            get
            {
				return _formatText;
            }
            set
            {
                _formatText = value;
            }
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
		public string InfoAreaId
        {
            get
            {
				return _infoAreaId;
            }
            set
            {
                _infoAreaId = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public string Description
        {
            get
            {
				return _description;
            }
            set
            {
                _description = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.TableCaptionField[] Fields
        {
            get
            {
				return _fields;
            }
            set
            {
                _fields = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.TableCaptionAlternates[] Alternates
        {
            get
            {
				return _alternates;
            }
            set
            {
                _alternates = value;
            }
        }
        public bool Equals(TableCaption other)
        {
			return Equals((object)other);
        }
        protected bool IsEquals(TableCaption other)
        {
			return    base.IsEquals(other)
				   && ObjectTools.Equals<update.Configuration.Contracts.Image>(_image, other._image)
				   && ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_prefixText, other._prefixText)
				   && ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_formatText, other._formatText)
				   && ObjectTools.Equals<string>(_name, other._name)
				   && ObjectTools.Equals<string>(_infoAreaId, other._infoAreaId)
				   && ObjectTools.Equals<string>(_description, other._description)
				   && ObjectTools.Equals<update.Configuration.Contracts.TableCaptionField>(_fields, other._fields, ObjectTools.Equals<update.Configuration.Contracts.TableCaptionField>)
				   && ObjectTools.Equals<update.Configuration.Contracts.TableCaptionAlternates>(_alternates, other._alternates, ObjectTools.Equals<update.Configuration.Contracts.TableCaptionAlternates>);
        }
        public override bool Equals(object obj)
        {
			TableCaption casted = obj as TableCaption;
            return casted != null && IsEquals(casted);
        }
        public override int GetHashCode()
        {
			return    base.GetHashCode()
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.Image>(_image)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_prefixText)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_formatText)
				   + ObjectTools.GetHashCode<string>(_name)
				   + ObjectTools.GetHashCode<string>(_infoAreaId)
				   + ObjectTools.GetHashCode<string>(_description)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TableCaptionField>(_fields, ObjectTools.GetHashCode<update.Configuration.Contracts.TableCaptionField>)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TableCaptionAlternates>(_alternates, ObjectTools.GetHashCode<update.Configuration.Contracts.TableCaptionAlternates>);
        }

        public void Apply(TableCaption other)
        {
           base.Apply(other);
           _image = other._image;
           _prefixText = other._prefixText;
           _formatText = other._formatText;
           _name = other._name;
           _infoAreaId = other._infoAreaId;
           _description = other._description;
           _fields = other._fields;
           _alternates = other._alternates;
        }
        public void ApplyNonNulls(TableCaption other)
        {
           base.ApplyNonNulls(other);
           if(!object.Equals(other._image, null))
           _image = other._image;
           if(!object.Equals(other._prefixText, null))
           _prefixText = other._prefixText;
           if(!object.Equals(other._formatText, null))
           _formatText = other._formatText;
           if(!object.Equals(other._name, null))
           _name = other._name;
           if(!object.Equals(other._infoAreaId, null))
           _infoAreaId = other._infoAreaId;
           if(!object.Equals(other._description, null))
           _description = other._description;
           if(!object.Equals(other._fields, null))
           _fields = other._fields;
           if(!object.Equals(other._alternates, null))
           _alternates = other._alternates;
        }

        protected override object MakeClone()
        {
            return new TableCaption(this);
        }
		public new TableCaption Clone()
        {
            return (TableCaption)MakeClone();
        }
	}
}
