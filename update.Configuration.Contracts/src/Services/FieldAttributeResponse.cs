using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FieldAttributeResponse : IEquatable<FieldAttributeResponse>, ICloneable {

        private FieldAttribute[] _fieldAttributes;

        public FieldAttributeResponse() { }

        public FieldAttributeResponse(FieldAttribute[] fieldAttributes)
        {
            this._fieldAttributes = fieldAttributes;
        }

        public FieldAttributeResponse(FieldAttributeResponse toClone)
        {
            this._fieldAttributes = ObjectTools.Clone<FieldAttribute>( toClone._fieldAttributes, delegate(FieldAttribute p) { return ObjectTools.Clone<FieldAttribute>( p ); });
        }

        [DataMember]
        public FieldAttribute[] FieldAttributes
        {
            get { return _fieldAttributes; }
            set { _fieldAttributes = value; }
        }

        #region clone and equals

        public bool Equals(FieldAttributeResponse other) { return Equals((object)other); }

        protected bool IsEquals(FieldAttributeResponse other)
        {
            return ObjectTools.Equals<FieldAttribute>( _fieldAttributes, other._fieldAttributes, delegate(FieldAttribute p, FieldAttribute q) { return ObjectTools.Equals<FieldAttribute>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            FieldAttributeResponse other = obj as FieldAttributeResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<FieldAttribute>( _fieldAttributes, delegate(FieldAttribute p) { return ObjectTools.GetHashCode<FieldAttribute>( p ); } );
            return hashcode;
        }

        public void Apply(FieldAttributeResponse other)
        {
            _fieldAttributes = other._fieldAttributes;
        }

        public void ApplyNonNulls(FieldAttributeResponse other)
        {
            if (!object.Equals(other._fieldAttributes, null)) _fieldAttributes = other._fieldAttributes;
        }

        protected virtual Object MakeClone()
        {
            return new FieldAttributeResponse(this);
        }

        public FieldAttributeResponse Clone()
        {
            return (FieldAttributeResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
