using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
	public class FieldInfo : System.IEquatable<FieldInfo>, System.ICloneable
	{
        private string _alias;
        private int _fieldId;
        private string _infoAreaId;
        private FieldAttribute[] _attributes;
        private int _panelId;
        private int _width;
        private string _function;
        private update.Configuration.Contracts.TextEntry _label;
        private int _flags;
        private int _linkId;
        private update.Configuration.Contracts.TextEntry _toolTip;
        private string _token;
        public FieldInfo()
        {
        }
        public FieldInfo(string alias, int fieldId, string infoAreaId, FieldAttribute[] attributes, int panelId, int width, string function, update.Configuration.Contracts.TextEntry label, int flags, int linkId, update.Configuration.Contracts.TextEntry toolTip, string token)
        {
           _alias = alias;
           _fieldId = fieldId;
           _infoAreaId = infoAreaId;
           _attributes = attributes;
           _panelId = panelId;
           _width = width;
           _function = function;
           _label = label;
           _flags = flags;
           _linkId = linkId;
           _toolTip = toolTip;
           _token = token;
        }
        public FieldInfo(FieldInfo toClone)
        {
           _alias = ObjectTools.Clone(toClone._alias);
           _fieldId = ObjectTools.Clone(toClone._fieldId);
           _infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
           _attributes = ObjectTools.Clone<update.Configuration.Contracts.FieldAttribute>(toClone._attributes, ObjectTools.Clone<update.Configuration.Contracts.FieldAttribute>);
           _panelId = ObjectTools.Clone(toClone._panelId);
           _width = ObjectTools.Clone(toClone._width);
           _function = ObjectTools.Clone(toClone._function);
           _label = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._label);
           _flags = ObjectTools.Clone(toClone._flags);
           _linkId = ObjectTools.Clone(toClone._linkId);
           _toolTip = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._toolTip);
           _token = ObjectTools.Clone(toClone._token);
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public string Alias
        {
            get
            {
				return _alias;
            }
            set
            {
                _alias = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public int FieldId
        {
            get
            {
				return _fieldId;
            }
            set
            {
                _fieldId = value;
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
		public update.Configuration.Contracts.FieldAttribute[] Attributes
        {
            get
            {
				return _attributes;
            }
            set
            {
                _attributes = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public int PanelId
        {
            get
            {
				return _panelId;
            }
            set
            {
                _panelId = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public int Width
        {
            get
            {
				return _width;
            }
            set
            {
                _width = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public string Function
        {
            get
            {
				return _function;
            }
            set
            {
                _function = value;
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
        [System.Runtime.Serialization.DataMemberAttribute()]
		public int Flags
        {
            get
            {
				return _flags;
            }
            set
            {
                _flags = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public int LinkId
        {
            get
            {
				return _linkId;
            }
            set
            {
                _linkId = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public update.Configuration.Contracts.TextEntry ToolTip
        {
            get
            {
				return _toolTip;
            }
            set
            {
                _toolTip = value;
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public string Token
        {
            get
            {
				return _token;
            }
            set
            {
                _token = value;
            }
        }
        public bool Equals(FieldInfo other)
        {
			return Equals((object)other);
        }
        protected bool IsEquals(FieldInfo other)
        {
			return    ObjectTools.Equals<string>(_alias, other._alias)
				   && ObjectTools.Equals<int>(_fieldId, other._fieldId)
				   && ObjectTools.Equals<string>(_infoAreaId, other._infoAreaId)
				   && ObjectTools.Equals<update.Configuration.Contracts.FieldAttribute>(_attributes, other._attributes, ObjectTools.Equals<update.Configuration.Contracts.FieldAttribute>)
				   && ObjectTools.Equals<int>(_panelId, other._panelId)
				   && ObjectTools.Equals<int>(_width, other._width)
				   && ObjectTools.Equals<string>(_function, other._function)
				   && ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_label, other._label)
				   && ObjectTools.Equals<int>(_flags, other._flags)
				   && ObjectTools.Equals<int>(_linkId, other._linkId)
				   && ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_toolTip, other._toolTip)
				   && ObjectTools.Equals<string>(_token, other._token);
        }
        public override bool Equals(object obj)
        {
			FieldInfo casted = obj as FieldInfo;
            return casted != null && IsEquals(casted);
        }
        public override int GetHashCode()
        {
			return    ObjectTools.GetHashCode<string>(_alias)
				   + ObjectTools.GetHashCode<int>(_fieldId)
				   + ObjectTools.GetHashCode<string>(_infoAreaId)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.FieldAttribute>(_attributes, ObjectTools.GetHashCode<update.Configuration.Contracts.FieldAttribute>)
				   + ObjectTools.GetHashCode<int>(_panelId)
				   + ObjectTools.GetHashCode<int>(_width)
				   + ObjectTools.GetHashCode<string>(_function)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_label)
				   + ObjectTools.GetHashCode<int>(_flags)
				   + ObjectTools.GetHashCode<int>(_linkId)
				   + ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_toolTip)
				   + ObjectTools.GetHashCode<string>(_token);
        }

        public void Apply(FieldInfo other)
        {
           _alias = other._alias;
           _fieldId = other._fieldId;
           _infoAreaId = other._infoAreaId;
           _attributes = other._attributes;
           _panelId = other._panelId;
           _width = other._width;
           _function = other._function;
           _label = other._label;
           _flags = other._flags;
           _linkId = other._linkId;
           _toolTip = other._toolTip;
           _token = other._token;
        }
        public void ApplyNonNulls(FieldInfo other)
        {
           if(!object.Equals(other._alias, null))
           _alias = other._alias;
           _fieldId = other._fieldId;
           if(!object.Equals(other._infoAreaId, null))
           _infoAreaId = other._infoAreaId;
           if(!object.Equals(other._attributes, null))
           _attributes = other._attributes;
           _panelId = other._panelId;
           _width = other._width;
           if(!object.Equals(other._function, null))
           _function = other._function;
           if(!object.Equals(other._label, null))
           _label = other._label;
           _flags = other._flags;
           _linkId = other._linkId;
           if(!object.Equals(other._toolTip, null))
           _toolTip = other._toolTip;
           if(!object.Equals(other._token, null))
           _token = other._token;
        }

        protected virtual object MakeClone()
        {
            return new FieldInfo(this);
        }
		public FieldInfo Clone()
        {
            return (FieldInfo)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return (object)MakeClone();
        }

        public int Nr { get; set; }
    }
}
