using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts
{
    [DataContract(Namespace = "http://schema.crmvendor.example/crmvendor.eight/data")]
    [GeneratedCodeAttribute("crmvendor.xsd.codegenerator.wcf", "8.0")]
    public class UnitList : IEquatable<UnitList>, ICloneable
    {
        public UnitList()
        {
        }

        public UnitList(UnitType unitType, UnitLookupScope scope, UnitListItem[] items, string info)
        {
            this._unitType = unitType;
            this._scope = scope;
            this._items = items;
            this._info = info;
        }

        public UnitList(UnitList toClone)
        {
            this._unitType = ObjectTools.Clone<UnitType>(toClone._unitType);
            this._scope = ObjectTools.Clone<UnitLookupScope>(toClone._scope);
            this._items = ObjectTools.Clone<UnitListItem>(toClone._items,
                new CloneMethod<UnitListItem>(ObjectTools.Clone<UnitListItem>));
            this._info = ObjectTools.Clone(toClone._info);
        }

        [DataMember]
        public UnitType UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }
        private UnitType _unitType;

        [DataMember]
        public UnitLookupScope Scope
        {
            get { return _scope; }
            set { _scope = value; }
        }
        private UnitLookupScope _scope;

        [DataMember]
        public UnitListItem[] Items
        {
            get { return _items; }
            set { _items = value; }
        }
        private UnitListItem[] _items;

        [DataMember]
        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }
        private string _info;

        public bool Equals(UnitList other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(UnitList other)
        {
            return ObjectTools.Equals(_unitType, other._unitType)
                && ObjectTools.Equals(_scope, other._scope)
                && ObjectTools.Equals(_items, other._items, ObjectTools.Equals)
                && ObjectTools.Equals(_info, other._info);
        }

        public override bool Equals(object obj)
        {
            UnitList other = obj as UnitList;

            if (other == null)
                return false;

            return IsEquals(other);
        }

        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_unitType)
                + ObjectTools.GetHashCode(_scope)
                + ObjectTools.GetHashCode(_items, ObjectTools.GetHashCode)
                + ObjectTools.GetHashCode(_info);
        }

        public void Apply(UnitList other)
        {
            this._unitType = other._unitType;
            this._scope = other._scope;
            this._items = other._items;
            this._info = other._info;
        }

        public void ApplyNonNulls(UnitList other)
        {
            if (!Object.Equals(other._unitType, null))
                this._unitType = other._unitType;
            if (!Object.Equals(other._scope, null))
                this._scope = other._scope;
            if (!Object.Equals(other._items, null))
                this._items = other._items;
            if (!Object.Equals(other._info, null))
                this._info = other._info;
        }

        protected virtual object MakeClone()
        {
            return new UnitList(this);
        }

        public UnitList Clone()
        {
            return (UnitList)MakeClone();
        }

        object ICloneable.Clone()
        {
            return MakeClone();
        }

    }
}
