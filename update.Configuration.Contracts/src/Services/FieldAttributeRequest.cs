using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FieldAttributeRequest : IEquatable<FieldAttributeRequest>, ICloneable {

        private FieldInfo _fieldInfo;

        private Int32 _editMode;

        public FieldAttributeRequest() { }

        public FieldAttributeRequest(FieldInfo fieldInfo, Int32 editMode)
        {
            this._fieldInfo = fieldInfo;
            this._editMode = editMode;
        }

        public FieldAttributeRequest(FieldAttributeRequest toClone)
        {
            this._fieldInfo = ObjectTools.Clone<FieldInfo>( toClone._fieldInfo );
            this._editMode = ObjectTools.Clone( toClone._editMode );
        }

        [DataMember]
        public FieldInfo FieldInfo
        {
            get { return _fieldInfo; }
            set { _fieldInfo = value; }
        }

        [DataMember]
        public Int32 EditMode
        {
            get { return _editMode; }
            set { _editMode = value; }
        }

        #region clone and equals

        public bool Equals(FieldAttributeRequest other) { return Equals((object)other); }

        protected bool IsEquals(FieldAttributeRequest other)
        {
            return ObjectTools.Equals<FieldInfo>( _fieldInfo, other._fieldInfo ) && 
                   ObjectTools.Equals<Int32>( _editMode, other._editMode );
        }

        public override bool Equals(object obj)
        {
            FieldAttributeRequest other = obj as FieldAttributeRequest;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<FieldInfo>( _fieldInfo ) + 
                        ObjectTools.GetHashCode<Int32>( _editMode );
            return hashcode;
        }

        public void Apply(FieldAttributeRequest other)
        {
            _fieldInfo = other._fieldInfo;
            _editMode = other._editMode;
        }

        public void ApplyNonNulls(FieldAttributeRequest other)
        {
            if (!object.Equals(other._fieldInfo, null)) _fieldInfo = other._fieldInfo;
            _editMode = other._editMode;
        }

        protected virtual Object MakeClone()
        {
            return new FieldAttributeRequest(this);
        }

        public FieldAttributeRequest Clone()
        {
            return (FieldAttributeRequest)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
