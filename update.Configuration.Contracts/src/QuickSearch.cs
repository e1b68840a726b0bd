using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class QuickSearch : UnitBase, IEquatable<QuickSearch>
    {
        private QuickSearchEntry[] _entries;

        public QuickSearch() { }
        public QuickSearch(QuickSearch toClone) :
            base(toClone)
        {
            this._entries = ObjectTools.Clone<QuickSearchEntry>(toClone._entries, ObjectTools.Clone<QuickSearchEntry>);
        }
        public QuickSearch(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, QuickSearchEntry[] entries)
            : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._entries = entries;
        }


        [DataMember]
        public QuickSearchEntry[] Entries { get { return this._entries; } set { this._entries = value; } }


        #region IEquatable<QuickSearch> Members

        public bool Equals(QuickSearch other) { return this.Equals((object)other); }

        // protected to allow for deriviation 
        protected bool IsEquals(QuickSearch other)
        {
            return base.IsEquals(other) &&
                ObjectTools.Equals<QuickSearchEntry>(this._entries, other._entries, ObjectTools.Equals<QuickSearchEntry>);
        }

        public override bool Equals(object obj)
        {
            var other = obj as QuickSearch;
            return other != null && IsEquals(other);
        }

        #endregion IEquatable<QuickSearch> Members

        #region Hashing

        public override int GetHashCode()
        {
            // long formula to create a hash based on the public values of this class
            // this returns the sum of the hash values of all the public fields of the class
            // that means that each class method that deals with hashes will recursively call all parent
            // classes to gather their hashes to construct a complete hash
            return base.GetHashCode() +
                ObjectTools.GetHashCode<QuickSearchEntry>(this._entries, ObjectTools.GetHashCode<QuickSearchEntry>);
        }
        #endregion Hashing

        #region Applying

        public void Apply(QuickSearch other)
        {
            base.Apply(other);
            this._entries = other._entries;
        }
        /* valid for reference types only */
        public void ApplyNonNulls(QuickSearch other)
        {
            base.ApplyNonNulls(other);
            // null values are skipped
            // for all property values in this object and the object to apply, that are set, they are copied into this object
            // properties with null values are skipped
            if (!Object.Equals(other._entries, null))
            {
                this._entries = other._entries;
            }
        }

        #endregion Applying

        #region Cloning

        protected override object MakeClone()
        {
            return new QuickSearch(this);
        }

        public new QuickSearch Clone()
        {
            return (QuickSearch)this.MakeClone();
        }
        #endregion Cloning
    }
}
