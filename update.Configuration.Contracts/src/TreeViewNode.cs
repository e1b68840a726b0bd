namespace update.Configuration.Contracts
{
using System.Runtime.Serialization;
    
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TreeViewNode : System.IEquatable<TreeViewNode>, System.ICloneable
    {
        
        private int _id;
        
        private string _infoAreaId;
        
        private string _menuName;
        
        private int _parentId;
        
        private int _maxRows;
        
        private string _rootMenuName;
        
        private int _flags;
        
        private string _tableCaptionName;
        
        private string _sortInfo;
        
        private string _relationName;
        
        private TextEntry _label;
        
        private string _fieldGroupName;
        
        private string _filterName;
        
        private int _linkId;
        
        private string _expandName;
        
        private string _searchAndListName;
        
        private string _recordWidget;
        
        private string _infoAreaWidget;
        
        private string _recordFormName;
        
        private string _infoAreaFormName;
        
        private ProcessState _state;
        
        private string _filterNameInfoArea;
        
        public const int FlagReadOnly = 1;

        public const int FlagCompanyRelated = 2;

        public const int FlagExpand = 4;

        public const int FlagExpandRecords = 8;

        public const int FlagDisplayCount = 16;

        public const int FlagCheckRecords = 32;

        public const int FlagHide = 64;

        public const int FlagNoRecords = 128;

        public const int FlagHideRecord = 256;

        public const int FlagDisableTweaks = 512;

        public const int FlagHideWithoutChildren = 1024;
        
        public TreeViewNode()
        {
        }
        
        public TreeViewNode(
                    int id, 
                    string infoAreaId, 
                    string menuName, 
                    int parentId, 
                    int maxRows, 
                    string rootMenuName, 
                    int flags, 
                    string tableCaptionName, 
                    string sortInfo, 
                    string relationName, 
                    TextEntry label, 
                    string fieldGroupName, 
                    string filterName, 
                    int linkId, 
                    string expandName, 
                    string searchAndListName, 
                    string recordWidget, 
                    string infoAreaWidget, 
                    string recordFormName, 
                    string infoAreaFormName, 
                    ProcessState state, 
                    string filterNameInfoArea)
        {
            this._id = id;
            this._infoAreaId = infoAreaId;
            this._menuName = menuName;
            this._parentId = parentId;
            this._maxRows = maxRows;
            this._rootMenuName = rootMenuName;
            this._flags = flags;
            this._tableCaptionName = tableCaptionName;
            this._sortInfo = sortInfo;
            this._relationName = relationName;
            this._label = label;
            this._fieldGroupName = fieldGroupName;
            this._filterName = filterName;
            this._linkId = linkId;
            this._expandName = expandName;
            this._searchAndListName = searchAndListName;
            this._recordWidget = recordWidget;
            this._infoAreaWidget = infoAreaWidget;
            this._recordFormName = recordFormName;
            this._infoAreaFormName = infoAreaFormName;
            this._state = state;
            this._filterNameInfoArea = filterNameInfoArea;
        }

        public TreeViewNode(TreeViewNode toClone)
        {
            this._id = update.Lib.Contracts.ObjectTools.Clone(toClone._id);
            this._infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
            this._menuName = update.Lib.Contracts.ObjectTools.Clone(toClone._menuName);
            this._parentId = update.Lib.Contracts.ObjectTools.Clone(toClone._parentId);
            this._maxRows = update.Lib.Contracts.ObjectTools.Clone(toClone._maxRows);
            this._rootMenuName = update.Lib.Contracts.ObjectTools.Clone(toClone._rootMenuName);
            this._flags = update.Lib.Contracts.ObjectTools.Clone(toClone._flags);
            this._tableCaptionName = update.Lib.Contracts.ObjectTools.Clone(toClone._tableCaptionName);
            this._sortInfo = update.Lib.Contracts.ObjectTools.Clone(toClone._sortInfo);
            this._relationName = update.Lib.Contracts.ObjectTools.Clone(toClone._relationName);
            this._label = update.Lib.Contracts.ObjectTools.Clone(toClone._label);
            this._fieldGroupName = update.Lib.Contracts.ObjectTools.Clone(toClone._fieldGroupName);
            this._filterName = update.Lib.Contracts.ObjectTools.Clone(toClone._filterName);
            this._linkId = update.Lib.Contracts.ObjectTools.Clone(toClone._linkId);
            this._expandName = update.Lib.Contracts.ObjectTools.Clone(toClone._expandName);
            this._searchAndListName = update.Lib.Contracts.ObjectTools.Clone(toClone._searchAndListName);
            this._recordWidget = update.Lib.Contracts.ObjectTools.Clone(toClone._recordWidget);
            this._infoAreaWidget = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaWidget);
            this._recordFormName = update.Lib.Contracts.ObjectTools.Clone(toClone._recordFormName);
            this._infoAreaFormName = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaFormName);
            this._state = update.Lib.Contracts.ObjectTools.Clone(toClone._state);
            this._filterNameInfoArea = update.Lib.Contracts.ObjectTools.Clone(toClone._filterNameInfoArea);
        }
        
        [DataMember()]
        public int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }
        
        [DataMember()]
        public string InfoAreaId
        {
            get
            {
                return this._infoAreaId;
            }
            set
            {
                this._infoAreaId = value;
            }
        }
        
        [DataMember()]
        public string MenuName
        {
            get
            {
                return this._menuName;
            }
            set
            {
                this._menuName = value;
            }
        }
        
        [DataMember()]
        public int ParentId
        {
            get
            {
                return this._parentId;
            }
            set
            {
                this._parentId = value;
            }
        }
        
        [DataMember()]
        public int MaxRows
        {
            get
            {
                return this._maxRows;
            }
            set
            {
                this._maxRows = value;
            }
        }
        
        [DataMember()]
        public string RootMenuName
        {
            get
            {
                return this._rootMenuName;
            }
            set
            {
                this._rootMenuName = value;
            }
        }
        
        [DataMember()]
        public int Flags
        {
            get
            {
                return this._flags;
            }
            set
            {
                this._flags = value;
            }
        }
        
        [DataMember()]
        public string TableCaptionName
        {
            get
            {
                return this._tableCaptionName;
            }
            set
            {
                this._tableCaptionName = value;
            }
        }
        
        [DataMember()]
        public string SortInfo
        {
            get
            {
                return this._sortInfo;
            }
            set
            {
                this._sortInfo = value;
            }
        }
        
        [DataMember()]
        public string RelationName
        {
            get
            {
                return this._relationName;
            }
            set
            {
                this._relationName = value;
            }
        }
        
        [DataMember()]
        public TextEntry Label
        {
            get
            {
                return this._label;
            }
            set
            {
                this._label = value;
            }
        }
        
        [DataMember()]
        public string FieldGroupName
        {
            get
            {
                return this._fieldGroupName;
            }
            set
            {
                this._fieldGroupName = value;
            }
        }
        
        [DataMember()]
        public string FilterName
        {
            get
            {
                return this._filterName;
            }
            set
            {
                this._filterName = value;
            }
        }
        
        [DataMember()]
        public int LinkId
        {
            get
            {
                return this._linkId;
            }
            set
            {
                this._linkId = value;
            }
        }
        
        [DataMember()]
        public string ExpandName
        {
            get
            {
                return this._expandName;
            }
            set
            {
                this._expandName = value;
            }
        }
        
        [DataMember()]
        public string SearchAndListName
        {
            get
            {
                return this._searchAndListName;
            }
            set
            {
                this._searchAndListName = value;
            }
        }
        
        [DataMember()]
        public string RecordWidget
        {
            get
            {
                return this._recordWidget;
            }
            set
            {
                this._recordWidget = value;
            }
        }
        
        [DataMember()]
        public string InfoAreaWidget
        {
            get
            {
                return this._infoAreaWidget;
            }
            set
            {
                this._infoAreaWidget = value;
            }
        }
        
        [DataMember()]
        public string RecordFormName
        {
            get
            {
                return this._recordFormName;
            }
            set
            {
                this._recordFormName = value;
            }
        }
        
        [DataMember()]
        public string InfoAreaFormName
        {
            get
            {
                return this._infoAreaFormName;
            }
            set
            {
                this._infoAreaFormName = value;
            }
        }
        
        [DataMember()]
        public ProcessState State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }
        
        [DataMember()]
        public string FilterNameInfoArea
        {
            get
            {
                return this._filterNameInfoArea;
            }
            set
            {
                this._filterNameInfoArea = value;
            }
        }
        
        public bool Equals(TreeViewNode other)
        {
            return ((object)(this)).Equals(other);
        }
        
        protected bool IsEquals(TreeViewNode other)
        {
            return update.Lib.Contracts.ObjectTools.Equals(this._id, other._id)
                    && update.Lib.Contracts.ObjectTools.Equals(this._infoAreaId, other._infoAreaId)
                    && update.Lib.Contracts.ObjectTools.Equals(this._menuName, other._menuName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._parentId, other._parentId)
                    && update.Lib.Contracts.ObjectTools.Equals(this._maxRows, other._maxRows)
                    && update.Lib.Contracts.ObjectTools.Equals(this._rootMenuName, other._rootMenuName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._flags, other._flags)
                    && update.Lib.Contracts.ObjectTools.Equals(this._tableCaptionName, other._tableCaptionName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._sortInfo, other._sortInfo)
                    && update.Lib.Contracts.ObjectTools.Equals(this._relationName, other._relationName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._label, other._label)
                    && update.Lib.Contracts.ObjectTools.Equals(this._fieldGroupName, other._fieldGroupName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._filterName, other._filterName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._linkId, other._linkId)
                    && update.Lib.Contracts.ObjectTools.Equals(this._expandName, other._expandName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._searchAndListName, other._searchAndListName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._recordWidget, other._recordWidget)
                    && update.Lib.Contracts.ObjectTools.Equals(this._infoAreaWidget, other._infoAreaWidget)
                    && update.Lib.Contracts.ObjectTools.Equals(this._recordFormName, other._recordFormName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._infoAreaFormName, other._infoAreaFormName)
                    && update.Lib.Contracts.ObjectTools.Equals(this._state, other._state)
                    && update.Lib.Contracts.ObjectTools.Equals(this._filterNameInfoArea, other._filterNameInfoArea);
        }
        
        public override bool Equals(object obj)
        {
            TreeViewNode tmp = (obj as TreeViewNode);
            return ((tmp != null) 
                        && this.IsEquals(tmp));
        }
        
        public override int GetHashCode()
        {
            return update.Lib.Contracts.ObjectTools.GetHashCode(this._id) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaId) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._menuName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._parentId) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._maxRows) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._rootMenuName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._flags) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._tableCaptionName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._sortInfo) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._relationName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._label) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._fieldGroupName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._filterName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._linkId) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._expandName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._searchAndListName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._recordWidget) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaWidget) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._recordFormName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._infoAreaFormName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._state) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._filterNameInfoArea);
        }
        
        public void Apply(TreeViewNode other)
        {
            this._id = other._id;
            this._infoAreaId = other._infoAreaId;
            this._menuName = other._menuName;
            this._parentId = other._parentId;
            this._maxRows = other._maxRows;
            this._rootMenuName = other._rootMenuName;
            this._flags = other._flags;
            this._tableCaptionName = other._tableCaptionName;
            this._sortInfo = other._sortInfo;
            this._relationName = other._relationName;
            this._label = other._label;
            this._fieldGroupName = other._fieldGroupName;
            this._filterName = other._filterName;
            this._linkId = other._linkId;
            this._expandName = other._expandName;
            this._searchAndListName = other._searchAndListName;
            this._recordWidget = other._recordWidget;
            this._infoAreaWidget = other._infoAreaWidget;
            this._recordFormName = other._recordFormName;
            this._infoAreaFormName = other._infoAreaFormName;
            this._state = other._state;
            this._filterNameInfoArea = other._filterNameInfoArea;
        }
        
        public void ApplyNonNulls(TreeViewNode other)
        {
            this._id = other._id;
            if (!object.Equals(other._infoAreaId, null))
            {
                this._infoAreaId = other._infoAreaId;
            }
            if (!object.Equals(other._menuName, null))
            {
                this._menuName = other._menuName;
            }
            this._parentId = other._parentId;
            this._maxRows = other._maxRows;
            if (!object.Equals(other._rootMenuName, null))
            {
                this._rootMenuName = other._rootMenuName;
            }
            this._flags = other._flags;
            if (!object.Equals(other._tableCaptionName, null))
            {
                this._tableCaptionName = other._tableCaptionName;
            }
            if (!object.Equals(other._sortInfo, null))
            {
                this._sortInfo = other._sortInfo;
            }
            if (!object.Equals(other._relationName, null))
            {
                this._relationName = other._relationName;
            }
            if (!object.Equals(other._label, null))
            {
                this._label = other._label;
            }
            if (!object.Equals(other._fieldGroupName, null))
            {
                this._fieldGroupName = other._fieldGroupName;
            }
            if (!object.Equals(other._filterName, null))
            {
                this._filterName = other._filterName;
            }
            this._linkId = other._linkId;
            if (!object.Equals(other._expandName, null))
            {
                this._expandName = other._expandName;
            }
            if (!object.Equals(other._searchAndListName, null))
            {
                this._searchAndListName = other._searchAndListName;
            }
            if (!object.Equals(other._recordWidget, null))
            {
                this._recordWidget = other._recordWidget;
            }
            if (!object.Equals(other._infoAreaWidget, null))
            {
                this._infoAreaWidget = other._infoAreaWidget;
            }
            if (!object.Equals(other._recordFormName, null))
            {
                this._recordFormName = other._recordFormName;
            }
            if (!object.Equals(other._infoAreaFormName, null))
            {
                this._infoAreaFormName = other._infoAreaFormName;
            }
            if (!object.Equals(other._state, null))
            {
                this._state = other._state;
            }
            if (!object.Equals(other._filterNameInfoArea, null))
            {
                this._filterNameInfoArea = other._filterNameInfoArea;
            }
        }
        
        protected virtual object MakeClone()
        {
            return new TreeViewNode(this);
        }

        public TreeViewNode Clone()
        {
            return ((TreeViewNode)(this.MakeClone()));
        }
        
        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
