using System.Runtime.Serialization;

using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;

namespace update.Crm.WebServices
{
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class FieldAndValue : IEquatable<FieldAndValue>, ICloneable
    {
        int _fieldId;
        string _value;
    
        public FieldAndValue()
        {
        }     
        
        public FieldAndValue(
            int  fieldId, 
            string  value)
        {
            _fieldId = fieldId;
            _value = value;
        }
    
        public FieldAndValue(FieldAndValue toClone)
        {
            _fieldId = ObjectTools.Clone(toClone._fieldId);
            _value = ObjectTools.Clone(toClone._value);
        }
    
        [DataMember]
        public int FieldId
        {
            get { return _fieldId; }
            set { _fieldId = value; }
        }
        
        [DataMember]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        public bool Equals(FieldAndValue other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(FieldAndValue other)
        {
            return
                ObjectTools.Equals(_fieldId, other._fieldId) &&
                ObjectTools.Equals(_value, other._value);
        }
        
        public override bool Equals(object obj)
        {
            FieldAndValue other = obj as FieldAndValue;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_fieldId) +
                ObjectTools.GetHashCode(_value);
        }
        
        public void Apply(FieldAndValue other)
        {
            _fieldId = other._fieldId;
            _value = other._value;
        }
        
        public void ApplyNonNulls(FieldAndValue other)
        {
            _fieldId = other._fieldId;
            if (!object.Equals(other._value, null)) _value = other._value;
        }
        
        protected virtual object MakeClone()
        {
            return new FieldAndValue(this);
        }
        
        public FieldAndValue Clone()
        {
            return (FieldAndValue) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
