namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace = "http://schema.vendor.example/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessStep : UnitBase, IEquatable<ProcessStep>
    {
        private string _name;
        private string _description;
        private ProcessStepFlags _flags;
        private Action _action;
        private TextEntry _helpText;
        private ProcessState _state;
        private ProcessStepValidator[] _validators;
        private ProcessStepDispatcher[] _dispatchers;
        private ProcessDataProvider[] _dataProviders;

        /// <summary>
        /// Default constructor for ProcessStep
        /// </summary>
        public ProcessStep()
        {
        }

        /// <summary>
        /// Copy Constructor for ProcessStep
        /// </summary>
        public ProcessStep(ProcessStep toClone) : base(toClone)
        {
            _name = ObjectTools.Clone(toClone._name);
            _description = ObjectTools.Clone(toClone._description);
            _flags = ObjectTools.Clone(toClone._flags);
            _action = ObjectTools.Clone(toClone._action);
            _helpText = ObjectTools.Clone(toClone._helpText);
            _state = ObjectTools.Clone(toClone._state);
            _validators = ObjectTools.Clone(toClone._validators, ObjectTools.Clone<ProcessStepValidator>);
            _dispatchers = ObjectTools.Clone(toClone._dispatchers, ObjectTools.Clone<ProcessStepDispatcher>);
            _dataProviders = ObjectTools.Clone(toClone._dataProviders, ObjectTools.Clone<ProcessDataProvider>);
        }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [DataMember]
        public ProcessStepFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        [DataMember]
        public Action Action
        {
            get { return _action; }
            set { _action = value; }
        }

        [DataMember]
        public TextEntry HelpText
        {
            get { return _helpText; }
            set { _helpText = value; }
        }

        [DataMember]
        public ProcessState State
        {
            get { return _state; }
            set { _state = value; }
        }

        [DataMember]
        public ProcessStepValidator[] Validators
        {
            get { return _validators; }
            set { _validators = value; }
        }

        [DataMember]
        public ProcessStepDispatcher[] Dispatchers
        {
            get { return _dispatchers; }
            set { _dispatchers = value; }
        }

        [DataMember]
        public ProcessDataProvider[] DataProviders
        {
            get { return _dataProviders; }
            set { _dataProviders = value; }
        }

        public bool Equals(ProcessStep other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(ProcessStep other)
        {
            return
            (
              base.IsEquals(other)
              && ObjectTools.Equals(_name, other._name)
              && ObjectTools.Equals(_description, other._description)
              && ObjectTools.Equals(_flags, other._flags)
              && ObjectTools.Equals(_action, other._action)
              && ObjectTools.Equals(_helpText, other._helpText)
              && ObjectTools.Equals(_state, other._state)
              && ObjectTools.Equals(_validators, other._validators, ObjectTools.Equals<ProcessStepValidator>)
              && ObjectTools.Equals(_dispatchers, other._dispatchers, ObjectTools.Equals<ProcessStepDispatcher>)
              && ObjectTools.Equals(_dataProviders, other._dataProviders, ObjectTools.Equals<ProcessDataProvider>)
            );
        }

        public override bool Equals(object obj)
        {
            ProcessStep other = obj as ProcessStep;

            return (null != other && IsEquals(other));
        }

        public override int GetHashCode()
        {
            return
            (
              base.GetHashCode()
              + ObjectTools.GetHashCode(_name)
              + ObjectTools.GetHashCode(_description)
              + ObjectTools.GetHashCode(_flags)
              + ObjectTools.GetHashCode(_action)
              + ObjectTools.GetHashCode(_helpText)
              + ObjectTools.GetHashCode(_state)
              + ObjectTools.GetHashCode(_validators, ObjectTools.GetHashCode<ProcessStepValidator>)
              + ObjectTools.GetHashCode(_dispatchers, ObjectTools.GetHashCode<ProcessStepDispatcher>)
              + ObjectTools.GetHashCode(_dataProviders, ObjectTools.GetHashCode<ProcessDataProvider>)
            );
        }

        public new void Apply(ProcessStep other)
        {
            base.Apply(other);
            _name = other._name;
            _description = other._description;
            _flags = other._flags;
            _action = other._action;
            _helpText = other._helpText;
            _state = other._state;
            _validators = other._validators;
            _dispatchers = other._dispatchers;
            _dataProviders = other._dataProviders;
        }

        public new void ApplyNonNulls(ProcessStep other)
        {
            base.ApplyNonNulls(other);
            if( !Object.Equals(other._name, null) ) { _name = other._name; }
            if( !Object.Equals(other._description, null) ) { _description = other._description; }
            if( !Object.Equals(other._flags, null) ) { _flags = other._flags; }
            if( !Object.Equals(other._action, null) ) { _action = other._action; }
            if( !Object.Equals(other._helpText, null) ) { _helpText = other._helpText; }
            if( !Object.Equals(other._state, null) ) { _state = other._state; }
            if( !Object.Equals(other._validators, null) ) { _validators = other._validators; }
            if( !Object.Equals(other._dispatchers, null) ) { _dispatchers = other._dispatchers; }
            if( !Object.Equals(other._dataProviders, null) ) { _dataProviders = other._dataProviders; }
        }

        /// <summary>
        /// CLONES A REFERENCE TO A NEW ProcessStep
        /// </summary>
        protected override object MakeClone()
        {
            return new ProcessStep(this);
        }

        public new ProcessStep Clone()
        {
            return (ProcessStep)this.MakeClone();
        }
    }
}
