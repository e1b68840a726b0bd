namespace update.Configuration.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class FieldPanel : System.IEquatable<FieldPanel>, System.ICloneable
    {
        public FieldPanel()
        {
        }

        public FieldPanel(TextEntry label, string type, FieldInfo[] fields, int id, ProcessState state, int processId, string name, FieldPanelDisplayType displayAs, int order, bool collapsed, int parentId, FieldPanel[] children, FieldPanelAttribute[] attributes)
        {
            this._label = label;
            this._type = type;
            this._fields = fields;
            this._id = id;
            this._state = state;
            this._processId = processId;
            this._name = name;
            this._displayAs = displayAs;
            this._order = order;
            this._collapsed = collapsed;
            this._parentId = parentId;
            this._children = children;
            this._attributes = attributes;
        }

        public FieldPanel(FieldPanel toClone)
        {
            this._label = update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._label);
            this._type = update.Lib.Contracts.ObjectTools.Clone(toClone._type);
            this._fields = update.Lib.Contracts.ObjectTools.Clone<FieldInfo>(toClone._fields, update.Lib.Contracts.ObjectTools.Clone<FieldInfo>);
            this._id = update.Lib.Contracts.ObjectTools.Clone(toClone._id);
            this._state = update.Lib.Contracts.ObjectTools.Clone<ProcessState>(toClone._state);
            this._processId = update.Lib.Contracts.ObjectTools.Clone(toClone._processId);
            this._name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._displayAs = update.Lib.Contracts.ObjectTools.Clone<FieldPanelDisplayType>(toClone._displayAs);
            this._order = update.Lib.Contracts.ObjectTools.Clone(toClone._order);
            this._collapsed = update.Lib.Contracts.ObjectTools.Clone(toClone._collapsed);
            this._parentId = update.Lib.Contracts.ObjectTools.Clone(toClone._parentId);
            this._children = update.Lib.Contracts.ObjectTools.Clone<FieldPanel>(toClone._children, update.Lib.Contracts.ObjectTools.Clone<FieldPanel>);
            this._attributes = update.Lib.Contracts.ObjectTools.Clone<FieldPanelAttribute>(toClone._attributes, update.Lib.Contracts.ObjectTools.Clone<FieldPanelAttribute>);
        }

        private TextEntry _label;

        private string _type;

        private FieldInfo[] _fields;

        private int _id;

        private ProcessState _state;

        private int _processId;

        private string _name;

        private FieldPanelDisplayType _displayAs;

        private int _order;

        private bool _collapsed;

        private int _parentId;

        private FieldPanel[] _children;

        private FieldPanelAttribute[] _attributes;

        [System.Runtime.Serialization.DataMemberAttribute()]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldInfo[] Fields
        {
            get
            {
                return this._fields;
            }
            set
            {
                this._fields = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessId
        {
            get
            {
                return this._processId;
            }
            set
            {
                this._processId = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldPanelDisplayType DisplayAs
        {
            get
            {
                return this._displayAs;
            }
            set
            {
                this._displayAs = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Order
        {
            get
            {
                return this._order;
            }
            set
            {
                this._order = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Collapsed
        {
            get
            {
                return this._collapsed;
            }
            set
            {
                this._collapsed = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldPanel[] Children
        {
            get
            {
                return this._children;
            }
            set
            {
                this._children = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public FieldPanelAttribute[] Attributes
        {
            get
            {
                return this._attributes;
            }
            set
            {
                this._attributes = value;
            }
        }

        public bool Equals(FieldPanel other)
        {
            return this.Equals(((object)(other)));
        }

        protected bool IsEquals(FieldPanel other)
        {
            return ((((((((((((update.Lib.Contracts.ObjectTools.Equals(this._label, other._label) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._type, other._type)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._fields, other._fields, update.Lib.Contracts.ObjectTools.Equals<FieldInfo>)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._id, other._id)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._state, other._state)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._processId, other._processId)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._name, other._name)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._displayAs, other._displayAs)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._order, other._order)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._collapsed, other._collapsed)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._parentId, other._parentId)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._children, other._children, update.Lib.Contracts.ObjectTools.Equals<FieldPanel>)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._attributes, other._attributes, update.Lib.Contracts.ObjectTools.Equals<FieldPanelAttribute>));
        }

        public override bool Equals(object obj)
        {
            FieldPanel rhs = (obj as FieldPanel);
            if ((rhs == null))
            {
                return false;
            }

            return this.IsEquals(rhs);
        }

        public override int GetHashCode()
        {
            return ((((((((((((update.Lib.Contracts.ObjectTools.GetHashCode(this._label) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._type)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._fields, update.Lib.Contracts.ObjectTools.GetHashCode<FieldInfo>)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._id)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._state)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._processId)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._name)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._displayAs)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._order)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._collapsed)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._parentId)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._children, update.Lib.Contracts.ObjectTools.GetHashCode<FieldPanel>)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._attributes, update.Lib.Contracts.ObjectTools.GetHashCode<FieldPanelAttribute>));
        }

        public void Apply(FieldPanel other)
        {
            this._label = other._label;
            this._type = other._type;
            this._fields = other._fields;
            this._id = other._id;
            this._state = other._state;
            this._processId = other._processId;
            this._name = other._name;
            this._displayAs = other._displayAs;
            this._order = other._order;
            this._collapsed = other._collapsed;
            this._parentId = other._parentId;
            this._children = other._children;
            this._attributes = other._attributes;
        }

        public void ApplyNonNulls(FieldPanel other)
        {
            if ((object.Equals(((object)(other._label)), null) != true))
            {
                this._label = other._label;
            }
            if ((object.Equals(((object)(other._type)), null) != true))
            {
                this._type = other._type;
            }
            if ((object.Equals(((object)(other._fields)), null) != true))
            {
                this._fields = other._fields;
            }
            this._id = other._id;
            if ((object.Equals(((object)(other._state)), null) != true))
            {
                this._state = other._state;
            }
            this._processId = other._processId;
            if ((object.Equals(((object)(other._name)), null) != true))
            {
                this._name = other._name;
            }
            if ((object.Equals(((object)(other._displayAs)), null) != true))
            {
                this._displayAs = other._displayAs;
            }
            this._order = other._order;
            this._collapsed = other._collapsed;
            this._parentId = other._parentId;
            if ((object.Equals(((object)(other._children)), null) != true))
            {
                this._children = other._children;
            }
            if ((object.Equals(((object)(other._attributes)), null) != true))
            {
                this._attributes = other._attributes;
            }
        }

        protected virtual object MakeClone()
        {
            return new FieldPanel(this);
        }

        public FieldPanel Clone()
        {
            return ((FieldPanel)(this.MakeClone()));
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
