using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
	public class TableCaptionField : System.IEquatable<TableCaptionField>, System.ICloneable
	{
        private int _index;
        private int _fieldId;
        private string _infoAreaId;
        private int _linkId;
        public TableCaptionField()
        {
        }
        public TableCaptionField(int index, int fieldId, string infoAreaId, int linkId)
        {
           _index = index;
           _fieldId = fieldId;
           _infoAreaId = infoAreaId;
           _linkId = linkId;
        }
        public TableCaptionField(TableCaptionField toClone)
        {
           _index = ObjectTools.Clone(toClone._index);
           _fieldId = ObjectTools.Clone(toClone._fieldId);
           _infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
           _linkId = ObjectTools.Clone(toClone._linkId);
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
		public int Index
        {
            get
            {
				return _index;
            }
            set
            {
                _index = value;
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
        public bool Equals(TableCaptionField other)
        {
			return Equals((object)other);
        }
        protected bool IsEquals(TableCaptionField other)
        {
			return    ObjectTools.Equals<int>(_index, other._index)
				   && ObjectTools.Equals<int>(_fieldId, other._fieldId)
				   && ObjectTools.Equals<string>(_infoAreaId, other._infoAreaId)
				   && ObjectTools.Equals<int>(_linkId, other._linkId);
        }
        public override bool Equals(object obj)
        {
			TableCaptionField casted = obj as TableCaptionField;
            return casted != null && IsEquals(casted);
        }
        public override int GetHashCode()
        {
			return    ObjectTools.GetHashCode<int>(_index)
				   + ObjectTools.GetHashCode<int>(_fieldId)
				   + ObjectTools.GetHashCode<string>(_infoAreaId)
				   + ObjectTools.GetHashCode<int>(_linkId);
        }

        public void Apply(TableCaptionField other)
        {
           _index = other._index;
           _fieldId = other._fieldId;
           _infoAreaId = other._infoAreaId;
           _linkId = other._linkId;
        }
        public void ApplyNonNulls(TableCaptionField other)
        {
           _index = other._index;
           _fieldId = other._fieldId;
           if(!object.Equals(other._infoAreaId, null))
           _infoAreaId = other._infoAreaId;
           _linkId = other._linkId;
        }

        protected virtual object MakeClone()
        {
            return new TableCaptionField(this);
        }
		public TableCaptionField Clone()
        {
            return (TableCaptionField)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return (object)MakeClone();
        }
	}
}
