using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
	[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
	public class TableCaptionAlternates : System.IEquatable<TableCaptionAlternates>, System.ICloneable
	{
        private update.Configuration.Contracts.TextEntry _formatText;
        private int[] _emptyFieldNrs;
        public TableCaptionAlternates()
        {
        }
        public TableCaptionAlternates(update.Configuration.Contracts.TextEntry formatText, int[] emptyFieldNrs)
        {
           _formatText = formatText;
           _emptyFieldNrs = emptyFieldNrs;
        }
        public TableCaptionAlternates(TableCaptionAlternates toClone)
        {
           _formatText = ObjectTools.Clone<update.Configuration.Contracts.TextEntry>(toClone._formatText);
           _emptyFieldNrs = ObjectTools.Clone<int>(toClone._emptyFieldNrs, ObjectTools.Clone);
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
		public int[] EmptyFieldNrs
        {
            get
            {
				return _emptyFieldNrs;
            }
            set
            {
                _emptyFieldNrs = value;
            }
        }
        public bool Equals(TableCaptionAlternates other)
        {
			return Equals((object)other);
        }
        protected bool IsEquals(TableCaptionAlternates other)
        {
			return    ObjectTools.Equals<update.Configuration.Contracts.TextEntry>(_formatText, other._formatText)
				   && ObjectTools.Equals<int>(_emptyFieldNrs, other._emptyFieldNrs, ObjectTools.Equals<int>);
        }
        public override bool Equals(object obj)
        {
			TableCaptionAlternates casted = obj as TableCaptionAlternates;
            return casted != null && IsEquals(casted);
        }
        public override int GetHashCode()
        {
			return    ObjectTools.GetHashCode<update.Configuration.Contracts.TextEntry>(_formatText)
				   + ObjectTools.GetHashCode<int>(_emptyFieldNrs, ObjectTools.GetHashCode<int>);
        }

        public void Apply(TableCaptionAlternates other)
        {
           _formatText = other._formatText;
           _emptyFieldNrs = other._emptyFieldNrs;
        }
        public void ApplyNonNulls(TableCaptionAlternates other)
        {
           if(!object.Equals(other._formatText, null))
           _formatText = other._formatText;
           _emptyFieldNrs = other._emptyFieldNrs;
        }

        protected virtual object MakeClone()
        {
            return new TableCaptionAlternates(this);
        }
		public TableCaptionAlternates Clone()
        {
            return (TableCaptionAlternates)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return (object)MakeClone();
        }
	}
}
