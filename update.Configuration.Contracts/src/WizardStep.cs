namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace="http://schema.update.com/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class WizardStep : UnitBase, IEquatable<WizardStep>
    {
        private string _name;

        private string _subStepName;

        private TextEntry _displayText;

        private int _inputArgumentCount;

        private int _outputArgumentCount;

        private string _description;

        private WizardEvent[] _events;

        private WizardArgument[] _arguments;

        private WizardCondition[] _conditions;

        private Action _action;

        private WizardParameter[] _subStepArgs;

        public WizardStep()
        {
        }

        public WizardStep(UnitType unitType, string unitName, string unitSubName, string configurationName, int configurationId, int unitId, string name, string subStepName, TextEntry displayText, int inputArgumentCount, int outputArgumentCount, string description, WizardEvent[] events, WizardArgument[] arguments, WizardCondition[] conditions, Action action, WizardParameter[] subStepArgs) : base(unitType, unitName, unitSubName, configurationName, configurationId, unitId)
        {
            this._name = name;
            this._subStepName = subStepName;
            this._displayText = displayText;
            this._inputArgumentCount = inputArgumentCount;
            this._outputArgumentCount = outputArgumentCount;
            this._description = description;
            this._events = events;
            this._arguments = arguments;
            this._conditions = conditions;
            this._action = action;
            this._subStepArgs = subStepArgs;
        }

        public WizardStep(WizardStep toClone) : base(toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
            this._subStepName = ObjectTools.Clone(toClone._subStepName);
            this._displayText = ObjectTools.Clone<TextEntry>(toClone._displayText);
            this._inputArgumentCount = ObjectTools.Clone(toClone._inputArgumentCount);
            this._outputArgumentCount = ObjectTools.Clone(toClone._outputArgumentCount);
            this._description = ObjectTools.Clone(toClone._description);
            this._events = ObjectTools.Clone<WizardEvent>(toClone._events, new update.Lib.Contracts.CloneMethod<WizardEvent>(ObjectTools.Clone<WizardEvent>));
            this._arguments = ObjectTools.Clone<WizardArgument>(toClone._arguments, new update.Lib.Contracts.CloneMethod<WizardArgument>(ObjectTools.Clone<WizardArgument>));
            this._conditions = ObjectTools.Clone<WizardCondition>(toClone._conditions, new update.Lib.Contracts.CloneMethod<WizardCondition>(ObjectTools.Clone<WizardCondition>));
            this._action = ObjectTools.Clone<Action>(toClone._action);
            this._subStepArgs = ObjectTools.Clone<WizardParameter>(toClone._subStepArgs, new update.Lib.Contracts.CloneMethod<WizardParameter>(ObjectTools.Clone<WizardParameter>));
        }

        public override bool Equals(object obj)
        {
            WizardStep step = obj as WizardStep;
            return ((step != null) && this.IsEquals(step));
        }

        public bool Equals(WizardStep other)
        {
            return this.Equals((object) other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode()
                + ObjectTools.GetHashCode<string>(this._name)
                + ObjectTools.GetHashCode<string>(this._subStepName)
                + ObjectTools.GetHashCode<TextEntry>(this._displayText)
                + ObjectTools.GetHashCode<int>(this._inputArgumentCount)
                + ObjectTools.GetHashCode<int>(this._outputArgumentCount)
                + ObjectTools.GetHashCode<string>(this._description)
                + ObjectTools.GetHashCode<WizardEvent>(this._events, new update.Lib.Contracts.HashCoder<WizardEvent>(ObjectTools.GetHashCode<WizardEvent>))
                + ObjectTools.GetHashCode<WizardArgument>(this._arguments, new update.Lib.Contracts.HashCoder<WizardArgument>(ObjectTools.GetHashCode<WizardArgument>))
                + ObjectTools.GetHashCode<WizardCondition>(this._conditions, new update.Lib.Contracts.HashCoder<WizardCondition>(ObjectTools.GetHashCode<WizardCondition>))
                + ObjectTools.GetHashCode<Action>(this._action)
                + ObjectTools.GetHashCode<WizardParameter>(this._subStepArgs, new update.Lib.Contracts.HashCoder<WizardParameter>(ObjectTools.GetHashCode<WizardParameter>));
        }

        protected bool IsEquals(WizardStep other)
        {
            return base.IsEquals(other)
                && ObjectTools.Equals<string>(this._name, other._name)
                && ObjectTools.Equals<string>(this._subStepName, other._subStepName)
                && ObjectTools.Equals<TextEntry>(this._displayText, other._displayText)
                && ObjectTools.Equals<int>(this._inputArgumentCount, other._inputArgumentCount)
                && ObjectTools.Equals<int>(this._outputArgumentCount, other._outputArgumentCount)
                && ObjectTools.Equals<string>(this._description, other._description)
                && ObjectTools.Equals<WizardEvent>(this._events, other._events, new update.Lib.Contracts.EqualsPredicate<WizardEvent>(ObjectTools.Equals<WizardEvent>))
                && ObjectTools.Equals<WizardArgument>(this._arguments, other._arguments, new update.Lib.Contracts.EqualsPredicate<WizardArgument>(ObjectTools.Equals<WizardArgument>))
                && ObjectTools.Equals<WizardCondition>(this._conditions, other._conditions, new update.Lib.Contracts.EqualsPredicate<WizardCondition>(ObjectTools.Equals<WizardCondition>))
                && ObjectTools.Equals<Action>(this._action, other._action)
                && ObjectTools.Equals<WizardParameter>(this._subStepArgs, other._subStepArgs, new update.Lib.Contracts.EqualsPredicate<WizardParameter>(ObjectTools.Equals<WizardParameter>));
        }

        public void Apply(WizardStep other)
        {
            base.Apply(other);
            this._name = other._name;
            this._subStepName = other._subStepName;
            this._displayText = other._displayText;
            this._inputArgumentCount = other._inputArgumentCount;
            this._outputArgumentCount = other._outputArgumentCount;
            this._description = other._description;
            this._events = other._events;
            this._arguments = other._arguments;
            this._conditions = other._conditions;
            this._action = other._action;
            this._subStepArgs = other._subStepArgs;
        }

        public void ApplyNonNulls(WizardStep other)
        {
            base.ApplyNonNulls(other);
            if (!object.Equals(other._name, null))
            {
                this._name = other._name;
            }
            if (!object.Equals(other._subStepName, null))
            {
                this._subStepName = other._subStepName;
            }
            if (!object.Equals(other._displayText, null))
            {
                this._displayText = other._displayText;
            }
            this._inputArgumentCount = other._inputArgumentCount;
            this._outputArgumentCount = other._outputArgumentCount;
            if (!object.Equals(other._description, null))
            {
                this._description = other._description;
            }
            if (!object.Equals(other._events, null))
            {
                this._events = other._events;
            }
            if (!object.Equals(other._arguments, null))
            {
                this._arguments = other._arguments;
            }
            if (!object.Equals(other._conditions, null))
            {
                this._conditions = other._conditions;
            }
            if (!object.Equals(other._action, null))
            {
                this._action = other._action;
            }
            if (!object.Equals(other._subStepArgs, null))
            {
                this._subStepArgs = other._subStepArgs;
            }
        }

        protected override object MakeClone()
        {
            return new WizardStep(this);
        }

        public WizardStep Clone()
        {
            return (WizardStep) this.MakeClone();
        }

        [DataMember]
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

        [DataMember]
        public string SubStepName
        {
            get
            {
                return this._subStepName;
            }
            set
            {
                this._subStepName = value;
            }
        }

        [DataMember]
        public TextEntry DisplayText
        {
            get
            {
                return this._displayText;
            }
            set
            {
                this._displayText = value;
            }
        }

        [DataMember]
        public int InputArgumentCount
        {
            get
            {
                return this._inputArgumentCount;
            }
            set
            {
                this._inputArgumentCount = value;
            }
        }

        [DataMember]
        public int OutputArgumentCount
        {
            get
            {
                return this._outputArgumentCount;
            }
            set
            {
                this._outputArgumentCount = value;
            }
        }

        [DataMember]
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

        [DataMember]
        public WizardEvent[] Events
        {
            get
            {
                return this._events;
            }
            set
            {
                this._events = value;
            }
        }

        [DataMember]
        public WizardArgument[] Arguments
        {
            get
            {
                return this._arguments;
            }
            set
            {
                this._arguments = value;
            }
        }

        [DataMember]
        public WizardCondition[] Conditions
        {
            get
            {
                return this._conditions;
            }
            set
            {
                this._conditions = value;
            }
        }

        [DataMember]
        public Action Action
        {
            get
            {
                return this._action;
            }
            set
            {
                this._action = value;
            }
        }

        [DataMember]
        public WizardParameter[] SubStepArgs
        {
            get
            {
                return this._subStepArgs;
            }
            set
            {
                this._subStepArgs = value;
            }
        }
    }
}
