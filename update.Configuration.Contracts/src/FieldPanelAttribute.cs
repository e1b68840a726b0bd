namespace update.Configuration.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class FieldPanelAttribute : System.IEquatable<FieldPanelAttribute>, System.ICloneable
    {
        public FieldPanelAttribute()
        {
        }

        public FieldPanelAttribute(EditModes editMode, string key, string value, string valueType)
        {
            this._editMode = editMode;
            this._key = key;
            this._value = value;
            this._valueType = valueType;
        }

        public FieldPanelAttribute(FieldPanelAttribute toClone)
        {
            this._editMode = update.Lib.Contracts.ObjectTools.Clone<EditModes>(toClone._editMode);
            this._key = update.Lib.Contracts.ObjectTools.Clone(toClone._key);
            this._value = update.Lib.Contracts.ObjectTools.Clone(toClone._value);
            this._valueType = update.Lib.Contracts.ObjectTools.Clone(toClone._valueType);
        }

        private EditModes _editMode;

        private string _key;

        private string _value;

        private string _valueType;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EditModes EditMode
        {
            get
            {
                return this._editMode;
            }
            set
            {
                this._editMode = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ValueType
        {
            get
            {
                return this._valueType;
            }
            set
            {
                this._valueType = value;
            }
        }

        public bool Equals(FieldPanelAttribute other)
        {
            return this.Equals(((object)(other)));
        }

        protected bool IsEquals(FieldPanelAttribute other)
        {
            return (((update.Lib.Contracts.ObjectTools.Equals(this._editMode, other._editMode) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._key, other._key)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._value, other._value)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._valueType, other._valueType));
        }

        public override bool Equals(object obj)
        {
            FieldPanelAttribute rhs = (obj as FieldPanelAttribute);
            if ((rhs == null))
            {
                return false;
            }

            return this.IsEquals(rhs);
        }

        public override int GetHashCode()
        {
            return (((update.Lib.Contracts.ObjectTools.GetHashCode(this._editMode) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._key)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._value)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._valueType));
        }

        public void Apply(FieldPanelAttribute other)
        {
            this._editMode = other._editMode;
            this._key = other._key;
            this._value = other._value;
            this._valueType = other._valueType;
        }

        public void ApplyNonNulls(FieldPanelAttribute other)
        {
            if ((object.Equals(((object)(other._editMode)), null) != true))
            {
                this._editMode = other._editMode;
            }
            if ((object.Equals(((object)(other._key)), null) != true))
            {
                this._key = other._key;
            }
            if ((object.Equals(((object)(other._value)), null) != true))
            {
                this._value = other._value;
            }
            if ((object.Equals(((object)(other._valueType)), null) != true))
            {
                this._valueType = other._valueType;
            }
        }

        protected virtual object MakeClone()
        {
            return new FieldPanelAttribute(this);
        }

        public FieldPanelAttribute Clone()
        {
            return ((FieldPanelAttribute)(this.MakeClone()));
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
