using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace update.Configuration.Contracts
{
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace = "http://schema.vendor.example/eight/data")]
    public class HeaderInfoArea : IEquatable<HeaderInfoArea>, ICloneable
    {
        private string _infoAreaId;
        private TextEntry _text;
        private string _filterName;
        private HeaderInfoAreaFlags _flags;
        private string _fieldGroupName;
        private string _headerGroupName;
        private string _tabCssName;
        private int _linkId;
        private string _subListParams;
        private string _contextMenu;
        private string _searchAndListName;
        private string _formName;
        private ProcessState _state;

        public HeaderInfoArea() { }
        public HeaderInfoArea(HeaderInfoArea toClone)
        {
            this._infoAreaId = ObjectTools.Clone<string>(toClone._infoAreaId);
            this._text = ObjectTools.Clone<TextEntry>(toClone._text);
            this._filterName = ObjectTools.Clone<string>(toClone._filterName);
            this._flags = ObjectTools.Clone<HeaderInfoAreaFlags>(toClone._flags);
            this._fieldGroupName = ObjectTools.Clone<string>(toClone._fieldGroupName);
            this._headerGroupName = ObjectTools.Clone<string>(toClone._headerGroupName);
            this._tabCssName = ObjectTools.Clone<string>(toClone._tabCssName);
            this._linkId = ObjectTools.Clone<int>(toClone._linkId);
            this._subListParams = ObjectTools.Clone<string>(toClone._subListParams);
            this._contextMenu = ObjectTools.Clone<string>(toClone._contextMenu);
            this._searchAndListName = ObjectTools.Clone<string>(toClone._searchAndListName);
            this._formName = ObjectTools.Clone<string>(toClone._formName);
            this._state = ObjectTools.Clone<ProcessState>(toClone._state);
        }
        public HeaderInfoArea(string infoAreaId, TextEntry text, string filterName, HeaderInfoAreaFlags flags, string fieldGroupName, string headerGroupName, string tabCssName, int linkId, string subListParams, string contextMenu, string searchAndListName, string formName, ProcessState state)
        {
            this._infoAreaId = infoAreaId;
            this._text = text;
            this._filterName = filterName;
            this._flags = flags;
            this._fieldGroupName = fieldGroupName;
            this._headerGroupName = headerGroupName;
            this._tabCssName = tabCssName;
            this._linkId = linkId;
            this._subListParams = subListParams;
            this._contextMenu = contextMenu;
            this._searchAndListName = searchAndListName;
            this._formName = formName;
            this._state = state;
        }


        [DataMember]
        public string InfoAreaId { get { return this._infoAreaId; } set { this._infoAreaId = value; } }

        [DataMember]
        public TextEntry Text { get { return this._text; } set { this._text = value; } }

        [DataMember]
        public string FilterName { get { return this._filterName; } set { this._filterName = value; } }

        [DataMember]
        public HeaderInfoAreaFlags Flags { get { return this._flags; } set { this._flags = value; } }

        [DataMember]
        public string FieldGroupName { get { return this._fieldGroupName; } set { this._fieldGroupName = value; } }

        [DataMember]
        public string HeaderGroupName { get { return this._headerGroupName; } set { this._headerGroupName = value; } }

        [DataMember]
        public string TabCssName { get { return this._tabCssName; } set { this._tabCssName = value; } }

        [DataMember]
        public int LinkId { get { return this._linkId; } set { this._linkId = value; } }

        [DataMember]
        public string SubListParams { get { return this._subListParams; } set { this._subListParams = value; } }

        [DataMember]
        public string ContextMenu { get { return this._contextMenu; } set { this._contextMenu = value; } }

        [DataMember]
        public string SearchAndListName { get { return this._searchAndListName; } set { this._searchAndListName = value; } }

        [DataMember]
        public string FormName { get { return this._formName; } set { this._formName = value; } }

        [DataMember]
        public ProcessState State { get { return this._state; } set { this._state = value; } }


        #region IEquatable<HeaderInfoArea> Members

        public bool Equals(HeaderInfoArea other) { return this.Equals((object)other); }

        // protected to allow for deriviation 
        protected bool IsEquals(HeaderInfoArea other)
        {
            return
                ObjectTools.Equals<string>(this._infoAreaId, other._infoAreaId) &&
                ObjectTools.Equals<TextEntry>(this._text, other._text) &&
                ObjectTools.Equals<string>(this._filterName, other._filterName) &&
                ObjectTools.Equals<HeaderInfoAreaFlags>(this._flags, other._flags) &&
                ObjectTools.Equals<string>(this._fieldGroupName, other._fieldGroupName) &&
                ObjectTools.Equals<string>(this._headerGroupName, other._headerGroupName) &&
                ObjectTools.Equals<string>(this._tabCssName, other._tabCssName) &&
                ObjectTools.Equals<int>(this._linkId, other._linkId) &&
                ObjectTools.Equals<string>(this._subListParams, other._subListParams) &&
                ObjectTools.Equals<string>(this._contextMenu, other._contextMenu) &&
                ObjectTools.Equals<string>(this._searchAndListName, other._searchAndListName) &&
                ObjectTools.Equals<string>(this._formName, other._formName) &&
                ObjectTools.Equals<ProcessState>(this._state, other._state);
        }

        public override bool Equals(object obj)
        {
            var other = obj as HeaderInfoArea;
            return other != null && IsEquals(other);
        }

        #endregion IEquatable<HeaderInfoArea> Members

        #region Hashing

        public override int GetHashCode()
        {
            // long formula to create a hash based on the public values of this class
            // this returns the sum of the hash values of all the public fields of the class
            // that means that each class method that deals with hashes will recursively call all parent
            // classes to gather their hashes to construct a complete hash
            return
                ObjectTools.GetHashCode<string>(this._infoAreaId) +
                ObjectTools.GetHashCode<TextEntry>(this._text) +
                ObjectTools.GetHashCode<string>(this._filterName) +
                ObjectTools.GetHashCode<HeaderInfoAreaFlags>(this._flags) +
                ObjectTools.GetHashCode<string>(this._fieldGroupName) +
                ObjectTools.GetHashCode<string>(this._headerGroupName) +
                ObjectTools.GetHashCode<string>(this._tabCssName) +
                ObjectTools.GetHashCode<int>(this._linkId) +
                ObjectTools.GetHashCode<string>(this._subListParams) +
                ObjectTools.GetHashCode<string>(this._contextMenu) +
                ObjectTools.GetHashCode<string>(this._searchAndListName) +
                ObjectTools.GetHashCode<string>(this._formName) +
                ObjectTools.GetHashCode<ProcessState>(this._state);
        }
        #endregion Hashing

        #region Applying

        public void Apply(HeaderInfoArea other)
        {
            this._infoAreaId = other._infoAreaId;
            this._text = other._text;
            this._filterName = other._filterName;
            this._flags = other._flags;
            this._fieldGroupName = other._fieldGroupName;
            this._headerGroupName = other._headerGroupName;
            this._tabCssName = other._tabCssName;
            this._linkId = other._linkId;
            this._subListParams = other._subListParams;
            this._contextMenu = other._contextMenu;
            this._searchAndListName = other._searchAndListName;
            this._formName = other._formName;
            this._state = other._state;
        }
        /* valid for reference types only */
        public void ApplyNonNulls(HeaderInfoArea other)
        {
            // null values are skipped
            // for all property values in this object and the object to apply, that are set, they are copied into this object
            // properties with null values are skipped
            if (!Object.Equals(other._infoAreaId, null))
            {
                this._infoAreaId = other._infoAreaId;
            }
            if (!Object.Equals(other._text, null))
            {
                this._text = other._text;
            }
            if (!Object.Equals(other._filterName, null))
            {
                this._filterName = other._filterName;
            }
            if (!Object.Equals(other._flags, null))
            {
                this._flags = other._flags;
            }
            if (!Object.Equals(other._fieldGroupName, null))
            {
                this._fieldGroupName = other._fieldGroupName;
            }
            if (!Object.Equals(other._headerGroupName, null))
            {
                this._headerGroupName = other._headerGroupName;
            }
            if (!Object.Equals(other._tabCssName, null))
            {
                this._tabCssName = other._tabCssName;
            }
            this._linkId = other._linkId;
            if (!Object.Equals(other._subListParams, null))
            {
                this._subListParams = other._subListParams;
            }
            if (!Object.Equals(other._contextMenu, null))
            {
                this._contextMenu = other._contextMenu;
            }
            if (!Object.Equals(other._searchAndListName, null))
            {
                this._searchAndListName = other._searchAndListName;
            }
            if (!Object.Equals(other._formName, null))
            {
                this._formName = other._formName;
            }
            if (!Object.Equals(other._state, null))
            {
                this._state = other._state;
            }
        }

        #endregion Applying

        #region Cloning

        protected virtual object MakeClone()
        {
            return new HeaderInfoArea(this);
        }

        public HeaderInfoArea Clone()
        {
            return (HeaderInfoArea)this.MakeClone();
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
