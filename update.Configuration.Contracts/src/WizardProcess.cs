namespace update.Configuration.Contracts
{
using System.Runtime.Serialization;
    
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardProcess : UnitBase, System.IEquatable<WizardProcess>
    {
        
        private string _name;
        
        private string _startStepName;
        
        private TextEntry _headline;
        
        private int _initialEvent;
        
        private string _description;
        
        private string _helpId;
        
        private string _attributeListName;
        
        private AttributeList _attributeList;
        
        public WizardProcess()
        {
        }
        
        public WizardProcess(
                    UnitType unitType, 
                    string unitName, 
                    string unitSubName, 
                    string configurationName, 
                    int configurationId, 
                    int unitId, 
                    string name, 
                    string startStepName, 
                    TextEntry headline, 
                    int initialEvent, 
                    string description, 
                    string helpId, 
                    string attributeListName, 
                    AttributeList attributeList) : 
                base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._startStepName = startStepName;
            this._headline = headline;
            this._initialEvent = initialEvent;
            this._description = description;
            this._helpId = helpId;
            this._attributeListName = attributeListName;
            this._attributeList = attributeList;
        }

        public WizardProcess(WizardProcess toClone) : 
                base(toClone)
        {
            this._name = update.Lib.Contracts.ObjectTools.Clone(toClone._name);
            this._startStepName = update.Lib.Contracts.ObjectTools.Clone(toClone._startStepName);
            this._headline = update.Lib.Contracts.ObjectTools.Clone(toClone._headline);
            this._initialEvent = update.Lib.Contracts.ObjectTools.Clone(toClone._initialEvent);
            this._description = update.Lib.Contracts.ObjectTools.Clone(toClone._description);
            this._helpId = update.Lib.Contracts.ObjectTools.Clone(toClone._helpId);
            this._attributeListName = update.Lib.Contracts.ObjectTools.Clone(toClone._attributeListName);
            this._attributeList = update.Lib.Contracts.ObjectTools.Clone(toClone._attributeList);
        }
        
        [DataMember()]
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
        
        [DataMember()]
        public string StartStepName
        {
            get
            {
                return this._startStepName;
            }
            set
            {
                this._startStepName = value;
            }
        }
        
        [DataMember()]
        public TextEntry Headline
        {
            get
            {
                return this._headline;
            }
            set
            {
                this._headline = value;
            }
        }
        
        [DataMember()]
        public int InitialEvent
        {
            get
            {
                return this._initialEvent;
            }
            set
            {
                this._initialEvent = value;
            }
        }
        
        [DataMember()]
        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }
        
        [DataMember()]
        public string HelpId
        {
            get
            {
                return this._helpId;
            }
            set
            {
                this._helpId = value;
            }
        }
        
        [DataMember()]
        public string AttributeListName
        {
            get
            {
                return this._attributeListName;
            }
            set
            {
                this._attributeListName = value;
            }
        }
        
        [DataMember()]
        public AttributeList AttributeList
        {
            get
            {
                return this._attributeList;
            }
            set
            {
                this._attributeList = value;
            }
        }
        
        public bool Equals(WizardProcess other)
        {
            return ((object)(this)).Equals(other);
        }
        
        protected bool IsEquals(WizardProcess other)
        {
            return ((base.IsEquals(other) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._name, other._name)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._startStepName, other._startStepName) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._headline, other._headline) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._initialEvent, other._initialEvent) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._description, other._description) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._helpId, other._helpId) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._attributeListName, other._attributeListName)) 
                        && update.Lib.Contracts.ObjectTools.Equals(this._attributeList, other._attributeList);
        }
        
        public override bool Equals(object obj)
        {
            WizardProcess tmp = (obj as WizardProcess);
            return ((tmp != null) 
                        && this.IsEquals(tmp));
        }
        
        public override int GetHashCode()
        {
            return base.GetHashCode() 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._name) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._startStepName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._headline) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._initialEvent) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._description) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._helpId) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._attributeListName) 
                    + update.Lib.Contracts.ObjectTools.GetHashCode(this._attributeList);
        }
        
        public void Apply(WizardProcess other)
        {
            base.Apply(other);
            this._name = other._name;
            this._startStepName = other._startStepName;
            this._headline = other._headline;
            this._initialEvent = other._initialEvent;
            this._description = other._description;
            this._helpId = other._helpId;
            this._attributeListName = other._attributeListName;
            this._attributeList = other._attributeList;
        }
        
        public void ApplyNonNulls(WizardProcess other)
        {
            base.ApplyNonNulls(other);
            if (!object.Equals(other._name, null))
            {
                this._name = other._name;
            }
            if (!object.Equals(other._startStepName, null))
            {
                this._startStepName = other._startStepName;
            }
            if (!object.Equals(other._headline, null))
            {
                this._headline = other._headline;
            }
            this._initialEvent = other._initialEvent;
            if (!object.Equals(other._description, null))
            {
                this._description = other._description;
            }
            if (!object.Equals(other._helpId, null))
            {
                this._helpId = other._helpId;
            }
            if (!object.Equals(other._attributeListName, null))
            {
                this._attributeListName = other._attributeListName;
            }
            if (!object.Equals(other._attributeList, null))
            {
                this._attributeList = other._attributeList;
            }
        }
        
        protected override object MakeClone()
        {
            return new WizardProcess(this);
        }

        public WizardProcess Clone()
        {
            return ((WizardProcess)(this.MakeClone()));
        }
    }
}
