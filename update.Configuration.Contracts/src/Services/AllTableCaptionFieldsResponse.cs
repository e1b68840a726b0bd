using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllTableCaptionFieldsResponse : IEquatable<AllTableCaptionFieldsResponse>, ICloneable {

        private FieldList _fieldList;

        public AllTableCaptionFieldsResponse() { }

        public AllTableCaptionFieldsResponse(FieldList fieldList)
        {
            this._fieldList = fieldList;
        }

        public AllTableCaptionFieldsResponse(AllTableCaptionFieldsResponse toClone)
        {
            this._fieldList = ObjectTools.Clone<FieldList>( toClone._fieldList );
        }

        [DataMember]
        public FieldList FieldList
        {
            get { return _fieldList; }
            set { _fieldList = value; }
        }

        #region clone and equals

        public bool Equals(AllTableCaptionFieldsResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllTableCaptionFieldsResponse other)
        {
            return ObjectTools.Equals<FieldList>( _fieldList, other._fieldList );
        }

        public override bool Equals(object obj)
        {
            AllTableCaptionFieldsResponse other = obj as AllTableCaptionFieldsResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<FieldList>( _fieldList );
            return hashcode;
        }

        public void Apply(AllTableCaptionFieldsResponse other)
        {
            _fieldList = other._fieldList;
        }

        public void ApplyNonNulls(AllTableCaptionFieldsResponse other)
        {
            if (!object.Equals(other._fieldList, null)) _fieldList = other._fieldList;
        }

        protected virtual Object MakeClone()
        {
            return new AllTableCaptionFieldsResponse(this);
        }

        public AllTableCaptionFieldsResponse Clone()
        {
            return (AllTableCaptionFieldsResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
