using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class FieldControlAttribute : IEquatable<FieldControlAttribute>, ICloneable
    {
        public FieldControlAttribute()
        {
        }

        public FieldControlAttribute(string key, string value)
        {
            this._key = key;
            this._value = value;
        }

        public FieldControlAttribute(FieldControlAttribute toClone)
        {
            this._key = ObjectTools.Clone(toClone._key);
            this._value = ObjectTools.Clone(toClone._value);
        }

        [DataMember]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        private string _key;

        [DataMember]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _value;

        public bool Equals(FieldControlAttribute other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(FieldControlAttribute other)
        {
            return ObjectTools.Equals(_key, other._key)
                && ObjectTools.Equals(_value, other._value);
        }

        public override bool Equals(object obj)
        {
            FieldControlAttribute other = obj as FieldControlAttribute;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_key)
                + ObjectTools.GetHashCode(_value);
        }

        public void Apply(FieldControlAttribute other)
        {
            this._key = other._key;
            this._value = other._value;
        }

        public void ApplyNonNulls(FieldControlAttribute other)
        {
            if (!Object.Equals(other._key, null))
                this._key = other._key;
            if (!Object.Equals(other._value, null))
                this._value = other._value;
        }

        protected virtual object MakeClone()
        {
            return new FieldControlAttribute(this);
        }

        public FieldControlAttribute Clone()
        {
            return (FieldControlAttribute)MakeClone();
        }

        object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
