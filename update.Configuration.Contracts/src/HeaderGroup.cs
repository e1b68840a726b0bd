using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class HeaderGroup : UnitBase, IEquatable<HeaderGroup>
    {
        private string _infoAreaId;
        private string _headerGroupName;
        private string _description;
        private Header[] _header;

        public HeaderGroup() { }
        public HeaderGroup(HeaderGroup toClone) :
            base(toClone)
        {
            this._infoAreaId = ObjectTools.Clone<string>(toClone._infoAreaId);
            this._headerGroupName = ObjectTools.Clone<string>(toClone._headerGroupName);
            this._description = ObjectTools.Clone<string>(toClone._description);
            this._header = ObjectTools.Clone<Header>(toClone._header, ObjectTools.Clone<Header>);
        }
        public HeaderGroup(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string infoAreaId, string headerGroupName, string description, Header[] header)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._infoAreaId = infoAreaId;
            this._headerGroupName = headerGroupName;
            this._description = description;
            this._header = header;
        }


        [DataMember]
        public string InfoAreaId { get { return this._infoAreaId; } set { this._infoAreaId = value; } }

        [DataMember]
        public string HeaderGroupName { get { return this._headerGroupName; } set { this._headerGroupName = value; } }

        [DataMember]
        public string Description { get { return this._description; } set { this._description = value; } }

        [DataMember]
        public Header[] Header { get { return this._header; } set { this._header = value; } }


        #region IEquatable<HeaderGroup> Members

        public bool Equals(HeaderGroup other) { return this.Equals((object)other); }

        // protected to allow for deriviation 
        protected bool IsEquals(HeaderGroup other)
        {
            return base.IsEquals(other) &&
                ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId) &&
                ObjectTools.Equals<string>(this._headerGroupName, other._headerGroupName) &&
                ObjectTools.Equals<string>(this._description, other._description) &&
                ObjectTools.Equals<Header>(this._header, other._header, ObjectTools.Equals<Header>);
        }

        public override bool Equals(object obj)
        {
            var other = obj as HeaderGroup;
            return other != null && IsEquals(other);
        }

        #endregion IEquatable<HeaderGroup> Members

        #region Hashing

        public override int GetHashCode()
        {
            // long formula to create a hash based on the public values of this class
            // this returns the sum of the hash values of all the public fields of the class
            // that means that each class method that deals with hashes will recursively call all parent
            // classes to gather their hashes to construct a complete hash
            return base.GetHashCode() +
                ObjectTools.GetHashCode<string>(this._infoAreaId) +
                ObjectTools.GetHashCode<string>(this._headerGroupName) +
                ObjectTools.GetHashCode<string>(this._description) +
                ObjectTools.GetHashCode<Header>(this._header, ObjectTools.GetHashCode<Header>);
        }
        #endregion Hashing

        #region Applying

        public void Apply(HeaderGroup other)
        {
            base.Apply(other);
            this._infoAreaId = other._infoAreaId;
            this._headerGroupName = other._headerGroupName;
            this._description = other._description;
            this._header = other._header;
        }
        /* valid for reference types only */
        public void ApplyNonNulls(HeaderGroup other)
        {
            base.ApplyNonNulls(other);
            // null values are skipped
            // for all property values in this object and the object to apply, that are set, they are copied into this object
            // properties with null values are skipped
            if (!Object.Equals(other._infoAreaId, null))
            {
                this._infoAreaId = other._infoAreaId;
            }
            if (!Object.Equals(other._headerGroupName, null))
            {
                this._headerGroupName = other._headerGroupName;
            }
            if (!Object.Equals(other._description, null))
            {
                this._description = other._description;
            }
            if (!Object.Equals(other._header, null))
            {
                this._header = other._header;
            }
        }

        #endregion Applying

        #region Cloning

        protected override object MakeClone()
        {
            return new HeaderGroup(this);
        }

        public new HeaderGroup Clone()
        {
            return (HeaderGroup)this.MakeClone();
        }
        #endregion Cloning
    }
}
