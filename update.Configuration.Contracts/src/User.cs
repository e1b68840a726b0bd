namespace update.Configuration.Contracts
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class User : System.IEquatable<User>, System.ICloneable
    {
        public User()
        {
        }

        public User(int id, int configurationId, NewOnChangeType newOnChange, string name, int hasDynamicParent, int userGroup, int dynamicParentConfigurationId, int processId)
        {
            this._id = id;
            this._configurationId = configurationId;
            this._newOnChange = newOnChange;
            this._name = name;
            this._hasDynamicParent = hasDynamicParent;
            this._userGroup = userGroup;
            this._dynamicParentConfigurationId = dynamicParentConfigurationId;
            this._processId = processId;
        }

        public User(User toClone)
        {
            this._id = update.Lib.Contracts.ObjectTools.Clone(toClone._id);
            this._configurationId = update.Lib.Contracts.ObjectTools.Clone(toClone._configurationId);
            this._newOnChange = update.Lib.Contracts.ObjectTools.Clone<NewOnChangeType>(toClone._newOnChange);
            this._name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._hasDynamicParent = update.Lib.Contracts.ObjectTools.Clone(toClone._hasDynamicParent);
            this._userGroup = update.Lib.Contracts.ObjectTools.Clone(toClone._userGroup);
            this._dynamicParentConfigurationId = update.Lib.Contracts.ObjectTools.Clone(toClone._dynamicParentConfigurationId);
            this._processId = update.Lib.Contracts.ObjectTools.Clone(toClone._processId);
        }

        private int _id;

        private int _configurationId;

        private NewOnChangeType _newOnChange;

        private string _name;

        private int _hasDynamicParent;

        private int _userGroup;

        private int _dynamicParentConfigurationId;

        private int _processId;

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
        public int ConfigurationId
        {
            get
            {
                return this._configurationId;
            }
            set
            {
                this._configurationId = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public NewOnChangeType NewOnChange
        {
            get
            {
                return this._newOnChange;
            }
            set
            {
                this._newOnChange = value;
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
        public int HasDynamicParent
        {
            get
            {
                return this._hasDynamicParent;
            }
            set
            {
                this._hasDynamicParent = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserGroup
        {
            get
            {
                return this._userGroup;
            }
            set
            {
                this._userGroup = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DynamicParentConfigurationId
        {
            get
            {
                return this._dynamicParentConfigurationId;
            }
            set
            {
                this._dynamicParentConfigurationId = value;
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

        public bool Equals(User other)
        {
            return this.Equals(((object)(other)));
        }

        protected bool IsEquals(User other)
        {
            return (((((((update.Lib.Contracts.ObjectTools.Equals(this._id, other._id) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._configurationId, other._configurationId)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._newOnChange, other._newOnChange)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._name, other._name)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._hasDynamicParent, other._hasDynamicParent)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._userGroup, other._userGroup)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._dynamicParentConfigurationId, other._dynamicParentConfigurationId)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._processId, other._processId));
        }

        public override bool Equals(object obj)
        {
            User rhs = (obj as User);
            if ((rhs == null))
            {
                return false;
            }

            return this.IsEquals(rhs);
        }

        public override int GetHashCode()
        {
            return (((((((update.Lib.Contracts.ObjectTools.GetHashCode(this._id) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._configurationId)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._newOnChange)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._name)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._hasDynamicParent)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._userGroup)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._dynamicParentConfigurationId)) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._processId));
        }

        public void Apply(User other)
        {
            this._id = other._id;
            this._configurationId = other._configurationId;
            this._newOnChange = other._newOnChange;
            this._name = other._name;
            this._hasDynamicParent = other._hasDynamicParent;
            this._userGroup = other._userGroup;
            this._dynamicParentConfigurationId = other._dynamicParentConfigurationId;
            this._processId = other._processId;
        }

        public void ApplyNonNulls(User other)
        {
            this._id = other._id;
            this._configurationId = other._configurationId;
            if ((object.Equals(((object)(other._newOnChange)), null) != true))
            {
                this._newOnChange = other._newOnChange;
            }
            if ((object.Equals(((object)(other._name)), null) != true))
            {
                this._name = other._name;
            }
            this._hasDynamicParent = other._hasDynamicParent;
            this._userGroup = other._userGroup;
            this._dynamicParentConfigurationId = other._dynamicParentConfigurationId;
            this._processId = other._processId;
        }

        protected virtual object MakeClone()
        {
            return new User(this);
        }

        public User Clone()
        {
            return ((User)(this.MakeClone()));
        }

        object global::System.ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
