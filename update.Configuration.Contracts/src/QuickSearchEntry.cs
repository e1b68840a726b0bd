using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class QuickSearchEntry : IEquatable<QuickSearchEntry>, ICloneable
    {
        private string _infoAreaId;
        private int _fieldId;
        private int _flags;
        private TextEntry _label;
        private string _menuName;
        private Action _action;

        public QuickSearchEntry() { }
        public QuickSearchEntry(QuickSearchEntry toClone)
        {
            this._infoAreaId = ObjectTools.Clone<string>(toClone._infoAreaId);
            this._fieldId = ObjectTools.Clone<int>(toClone._fieldId);
            this._flags = ObjectTools.Clone<int>(toClone._flags);
            this._label = ObjectTools.Clone<TextEntry>(toClone._label);
            this._menuName = ObjectTools.Clone<string>(toClone._menuName);
            this._action = ObjectTools.Clone<Action>(toClone._action);
        }
        public QuickSearchEntry(string infoAreaId, int fieldId, int flags, TextEntry label, string menuName, Action action)
        {
            this._infoAreaId = infoAreaId;
            this._fieldId = fieldId;
            this._flags = flags;
            this._label = label;
            this._menuName = menuName;
            this._action = action;
        }


        [DataMember]
        public string InfoAreaId { get { return this._infoAreaId; } set { this._infoAreaId = value; } }

        [DataMember]
        public int FieldId { get { return this._fieldId; } set { this._fieldId = value; } }

        [DataMember]
        public int Flags { get { return this._flags; } set { this._flags = value; } }

        [DataMember]
        public TextEntry Label { get { return this._label; } set { this._label = value; } }

        [DataMember]
        public string MenuName { get { return this._menuName; } set { this._menuName = value; } }

        [DataMember]
        public Action Action { get { return this._action; } set { this._action = value; } }


        #region IEquatable<QuickSearchEntry> Members

        public bool Equals(QuickSearchEntry other) { return this.Equals((object)other); }

        // protected to allow for deriviation 
        protected bool IsEquals(QuickSearchEntry other)
        {
            return
                ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId) &&
                ObjectTools.Equals<int>(this._fieldId, other._fieldId) &&
                ObjectTools.Equals<int>(this._flags, other._flags) &&
                ObjectTools.Equals<TextEntry>(this._label, other._label) &&
                ObjectTools.Equals<string>(this._menuName, other._menuName) &&
                ObjectTools.Equals<Action>(this._action, other._action);
        }

        public override bool Equals(object obj)
        {
            var other = obj as QuickSearchEntry;
            return other != null && IsEquals(other);
        }

        #endregion IEquatable<QuickSearchEntry> Members

        #region Hashing

        public override int GetHashCode()
        {
            // long formula to create a hash based on the public values of this class
            // this returns the sum of the hash values of all the public fields of the class
            // that means that each class method that deals with hashes will recursively call all parent
            // classes to gather their hashes to construct a complete hash
            return
                ObjectTools.GetHashCode<string>(this._infoAreaId) +
                ObjectTools.GetHashCode<int>(this._fieldId) +
                ObjectTools.GetHashCode<int>(this._flags) +
                ObjectTools.GetHashCode<TextEntry>(this._label) +
                ObjectTools.GetHashCode<string>(this._menuName) +
                ObjectTools.GetHashCode<Action>(this._action);
        }
        #endregion Hashing

        #region Applying

        public void Apply(QuickSearchEntry other)
        {
            this._infoAreaId = other._infoAreaId;
            this._fieldId = other._fieldId;
            this._flags = other._flags;
            this._label = other._label;
            this._menuName = other._menuName;
            this._action = other._action;
        }
        /* valid for reference types only */
        public void ApplyNonNulls(QuickSearchEntry other)
        {
            // null values are skipped
            // for all property values in this object and the object to apply, that are set, they are copied into this object
            // properties with null values are skipped
            if (!Object.Equals(other._infoAreaId, null))
            {
                this._infoAreaId = other._infoAreaId;
            }
            this._fieldId = other._fieldId;
            this._flags = other._flags;
            if (!Object.Equals(other._label, null))
            {
                this._label = other._label;
            }
            if (!Object.Equals(other._menuName, null))
            {
                this._menuName = other._menuName;
            }
            if (!Object.Equals(other._action, null))
            {
                this._action = other._action;
            }
        }

        #endregion Applying

        #region Cloning

        protected virtual object MakeClone()
        {
            return new QuickSearchEntry(this);
        }

        public QuickSearchEntry Clone()
        {
            return (QuickSearchEntry)this.MakeClone();
        }
        #endregion Cloning

        #region ICloneable Members

        object ICloneable.Clone()
        {
            return this.MakeClone();
        }
        #endregion ICloneable Members
    }
}
