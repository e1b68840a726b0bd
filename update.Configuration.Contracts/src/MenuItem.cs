#pragma warning disable 1591

namespace update.Configuration.Contracts {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;
    
    [GeneratedCodeAttribute("vendor.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
    public class MenuItem : UnitBase, System.IEquatable<MenuItem> {
        
        private TextEntry _label;
        
        private string _name;
        
        private Image _image;
        
        private TextEntry _headline;
        
        private MenuItem[] _children;
        
        private int _visible;
        
        private Action _action;
        
        private string _infoAreaId;
        
        private string _externalKey;
        
        private bool _extendsParent;
        
        private int _parentInherited;
        
        private bool _isApplicationMenu;
        
        private string _attributeListName;
        
        private AttributeList _attributeList;
        
        private Image _alternateImage;
        
        private string[] _childNames;
        
        private string _quickLinkContext;
        
        private string _defaultActionMenuName;
        
        private ProcessState _state;
        
        private string _description;
        public MenuItem() {
        }
        
        public MenuItem(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, TextEntry label, string name, Image image, TextEntry headline, MenuItem[] children, int visible, Action action, string infoAreaId, string externalKey, bool extendsParent, int parentInherited, bool isApplicationMenu, string attributeListName, AttributeList attributeList, Image alternateImage, string[] childNames, string quickLinkContext, string defaultActionMenuName, ProcessState state, string description) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId) {
            this._label = label;
            this._name = name;
            this._image = image;
            this._headline = headline;
            this._children = children;
            this._visible = visible;
            this._action = action;
            this._infoAreaId = infoAreaId;
            this._externalKey = externalKey;
            this._extendsParent = extendsParent;
            this._parentInherited = parentInherited;
            this._isApplicationMenu = isApplicationMenu;
            this._attributeListName = attributeListName;
            this._attributeList = attributeList;
            this._alternateImage = alternateImage;
            this._childNames = childNames;
            this._quickLinkContext = quickLinkContext;
            this._defaultActionMenuName = defaultActionMenuName;
            this._state = state;
            this._description = description;
        }
        
        public MenuItem(MenuItem toClone) : base(toClone) {
            this._label = ObjectTools.Clone(toClone._label);
            this._name = ObjectTools.Clone(toClone._name);
            this._image = ObjectTools.Clone(toClone._image);
            this._headline = ObjectTools.Clone(toClone._headline);
            this._children = ObjectTools.Clone<MenuItem>(toClone._children, ObjectTools.Clone<MenuItem>);
            this._visible = ObjectTools.Clone(toClone._visible);
            this._action = ObjectTools.Clone(toClone._action);
            this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
            this._externalKey = ObjectTools.Clone(toClone._externalKey);
            this._extendsParent = ObjectTools.Clone(toClone._extendsParent);
            this._parentInherited = ObjectTools.Clone(toClone._parentInherited);
            this._isApplicationMenu = ObjectTools.Clone(toClone._isApplicationMenu);
            this._attributeListName = ObjectTools.Clone(toClone._attributeListName);
            this._attributeList = ObjectTools.Clone(toClone._attributeList);
            this._alternateImage = ObjectTools.Clone(toClone._alternateImage);
            this._childNames = ObjectTools.Clone<System.String>(toClone._childNames, ObjectTools.Clone);
            this._quickLinkContext = ObjectTools.Clone(toClone._quickLinkContext);
            this._defaultActionMenuName = ObjectTools.Clone(toClone._defaultActionMenuName);
            this._state = ObjectTools.Clone(toClone._state);
            this._description = ObjectTools.Clone(toClone._description);
        }
    
        
        [DataMember]
        public TextEntry Label {
            get {
                return this._label;
            }
            set {
                this._label = value;
            }
        }

        [DataMember]
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }

        [DataMember]
        public Image Image {
            get {
                return this._image;
            }
            set {
                this._image = value;
            }
        }

        [DataMember]
        public TextEntry Headline {
            get {
                return this._headline;
            }
            set {
                this._headline = value;
            }
        }

        [DataMember]
        public MenuItem[] Children {
            get {
                return this._children;
            }
            set {
                this._children = value;
            }
        }

        [DataMember]
        public int Visible {
            get {
                return this._visible;
            }
            set {
                this._visible = value;
            }
        }

        [DataMember]
        public Action Action {
            get {
                return this._action;
            }
            set {
                this._action = value;
            }
        }

        [DataMember]
        public string InfoAreaId {
            get {
                return this._infoAreaId;
            }
            set {
                this._infoAreaId = value;
            }
        }

        [DataMember]
        public string ExternalKey {
            get {
                return this._externalKey;
            }
            set {
                this._externalKey = value;
            }
        }

        [DataMember]
        public bool ExtendsParent {
            get {
                return this._extendsParent;
            }
            set {
                this._extendsParent = value;
            }
        }

        [DataMember]
        public int ParentInherited {
            get {
                return this._parentInherited;
            }
            set {
                this._parentInherited = value;
            }
        }

        [DataMember]
        public bool IsApplicationMenu {
            get {
                return this._isApplicationMenu;
            }
            set {
                this._isApplicationMenu = value;
            }
        }

        [DataMember]
        public string AttributeListName {
            get {
                return this._attributeListName;
            }
            set {
                this._attributeListName = value;
            }
        }

        [DataMember]
        public AttributeList AttributeList {
            get {
                return this._attributeList;
            }
            set {
                this._attributeList = value;
            }
        }

        [DataMember]
        public Image AlternateImage {
            get {
                return this._alternateImage;
            }
            set {
                this._alternateImage = value;
            }
        }

        [DataMember]
        public string[] ChildNames {
            get {
                return this._childNames;
            }
            set {
                this._childNames = value;
            }
        }

        [DataMember]
        public string QuickLinkContext {
            get {
                return this._quickLinkContext;
            }
            set {
                this._quickLinkContext = value;
            }
        }

        [DataMember]
        public string DefaultActionMenuName {
            get {
                return this._defaultActionMenuName;
            }
            set {
                this._defaultActionMenuName = value;
            }
        }

        [DataMember]
        public ProcessState State {
            get {
                return this._state;
            }
            set {
                this._state = value;
            }
        }

        [DataMember]
        public string Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }
        
        public bool Equals(MenuItem other) {
            return Equals((object)other);
        }

        protected bool IsEquals(MenuItem other) {
            return base.IsEquals(other)
                && ObjectTools.Equals(this._label, other._label)
                && ObjectTools.Equals(this._name, other._name)
                && ObjectTools.Equals(this._image, other._image)
                && ObjectTools.Equals(this._headline, other._headline)
                && ObjectTools.Equals(this._children, other._children, ObjectTools.Equals<MenuItem>)
                && ObjectTools.Equals(this._visible, other._visible)
                && ObjectTools.Equals(this._action, other._action)
                && ObjectTools.Equals(this._infoAreaId, other._infoAreaId)
                && ObjectTools.Equals(this._externalKey, other._externalKey)
                && ObjectTools.Equals(this._extendsParent, other._extendsParent)
                && ObjectTools.Equals(this._parentInherited, other._parentInherited)
                && ObjectTools.Equals(this._isApplicationMenu, other._isApplicationMenu)
                && ObjectTools.Equals(this._attributeListName, other._attributeListName)
                && ObjectTools.Equals(this._attributeList, other._attributeList)
                && ObjectTools.Equals(this._alternateImage, other._alternateImage)
                && ObjectTools.Equals(this._childNames, other._childNames, ObjectTools.Equals<string>)
                && ObjectTools.Equals(this._quickLinkContext, other._quickLinkContext)
                && ObjectTools.Equals(this._defaultActionMenuName, other._defaultActionMenuName)
                && ObjectTools.Equals(this._state, other._state)
                && ObjectTools.Equals(this._description, other._description)
                ;
        }

        public override bool Equals(object obj) {
            MenuItem that = obj as MenuItem;
            return that != null && IsEquals(that);
        }

        public override int GetHashCode() {
            return base.GetHashCode()
				+ ObjectTools.GetHashCode(this._label)
				+ ObjectTools.GetHashCode(this._name)
				+ ObjectTools.GetHashCode(this._image)
				+ ObjectTools.GetHashCode(this._headline)
				+ ObjectTools.GetHashCode(this._children, ObjectTools.GetHashCode<MenuItem>)
				+ ObjectTools.GetHashCode(this._visible)
				+ ObjectTools.GetHashCode(this._action)
				+ ObjectTools.GetHashCode(this._infoAreaId)
				+ ObjectTools.GetHashCode(this._externalKey)
				+ ObjectTools.GetHashCode(this._extendsParent)
				+ ObjectTools.GetHashCode(this._parentInherited)
				+ ObjectTools.GetHashCode(this._isApplicationMenu)
				+ ObjectTools.GetHashCode(this._attributeListName)
				+ ObjectTools.GetHashCode(this._attributeList)
				+ ObjectTools.GetHashCode(this._alternateImage)
				+ ObjectTools.GetHashCode(this._childNames, ObjectTools.GetHashCode<string>)
				+ ObjectTools.GetHashCode(this._quickLinkContext)
				+ ObjectTools.GetHashCode(this._defaultActionMenuName)
				+ ObjectTools.GetHashCode(this._state)
				+ ObjectTools.GetHashCode(this._description)
				;
        }

        public void Apply(MenuItem other) {
			base.Apply(other);
            this._label = other._label;
            this._name = other._name;
            this._image = other._image;
            this._headline = other._headline;
            this._children = other._children;
            this._visible = other._visible;
            this._action = other._action;
            this._infoAreaId = other._infoAreaId;
            this._externalKey = other._externalKey;
            this._extendsParent = other._extendsParent;
            this._parentInherited = other._parentInherited;
            this._isApplicationMenu = other._isApplicationMenu;
            this._attributeListName = other._attributeListName;
            this._attributeList = other._attributeList;
            this._alternateImage = other._alternateImage;
            this._childNames = other._childNames;
            this._quickLinkContext = other._quickLinkContext;
            this._defaultActionMenuName = other._defaultActionMenuName;
            this._state = other._state;
            this._description = other._description;
        }

        public void ApplyNonNulls(MenuItem other) {
			base.ApplyNonNulls(other);
            if (!Equals(other._label, null)) {
                this._label = other._label;
            }
            if (!Equals(other._name, null)) {
                this._name = other._name;
            }
            if (!Equals(other._image, null)) {
                this._image = other._image;
            }
            if (!Equals(other._headline, null)) {
                this._headline = other._headline;
            }
            if (!Equals(other._children, null)) {
                this._children = other._children;
            }
            this._visible = other._visible;
            if (!Equals(other._action, null)) {
                this._action = other._action;
            }
            if (!Equals(other._infoAreaId, null)) {
                this._infoAreaId = other._infoAreaId;
            }
            if (!Equals(other._externalKey, null)) {
                this._externalKey = other._externalKey;
            }
            this._extendsParent = other._extendsParent;
            this._parentInherited = other._parentInherited;
            this._isApplicationMenu = other._isApplicationMenu;
            if (!Equals(other._attributeListName, null)) {
                this._attributeListName = other._attributeListName;
            }
            if (!Equals(other._attributeList, null)) {
                this._attributeList = other._attributeList;
            }
            if (!Equals(other._alternateImage, null)) {
                this._alternateImage = other._alternateImage;
            }
            if (!Equals(other._childNames, null)) {
                this._childNames = other._childNames;
            }
            if (!Equals(other._quickLinkContext, null)) {
                this._quickLinkContext = other._quickLinkContext;
            }
            if (!Equals(other._defaultActionMenuName, null)) {
                this._defaultActionMenuName = other._defaultActionMenuName;
            }
            if (!Equals(other._state, null)) {
                this._state = other._state;
            }
            if (!Equals(other._description, null)) {
                this._description = other._description;
            }
        }

        protected override object MakeClone() {
            return new MenuItem(this);
        }

        new public MenuItem Clone() {
            return (MenuItem) MakeClone();
        }
    }
}

#pragma warning restore 1591
