namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace = "http://schema.vendor.example/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessStepDispatcher : IEquatable<ProcessStepDispatcher>, ICloneable
    {
        private string _dataProvider;
        private string _expressionType;
        private string _expression;
        private string _stepName;
        private Action _action;
        private TextEntry _text;

        /// <summary>
        /// Default constructor for ProcessStepDispatcher
        /// </summary>
        public ProcessStepDispatcher()
        {
        }

        /// <summary>
        /// All-fields constructor for ProcessStepDispatcher
        /// </summary>
        public ProcessStepDispatcher(string dataProvider, string expressionType, string expression, string stepName, Action action, TextEntry text)
        {
            _dataProvider = dataProvider;
            _expressionType = expressionType;
            _expression = expression;
            _stepName = stepName;
            _action = action;
            _text = text;
        }

        /// <summary>
        /// Copy Constructor for ProcessStepDispatcher
        /// </summary>
        public ProcessStepDispatcher(ProcessStepDispatcher toClone)
        {
            _dataProvider = ObjectTools.Clone(toClone._dataProvider);
            _expressionType = ObjectTools.Clone(toClone._expressionType);
            _expression = ObjectTools.Clone(toClone._expression);
            _stepName = ObjectTools.Clone(toClone._stepName);
            _action = ObjectTools.Clone(toClone._action);
            _text = ObjectTools.Clone(toClone._text);
        }

        [DataMember]
        public string DataProvider
        {
            get { return _dataProvider; }
            set { _dataProvider = value; }
        }

        [DataMember]
        public string ExpressionType
        {
            get { return _expressionType; }
            set { _expressionType = value; }
        }

        [DataMember]
        public string Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        [DataMember]
        public string StepName
        {
            get { return _stepName; }
            set { _stepName = value; }
        }

        [DataMember]
        public Action Action
        {
            get { return _action; }
            set { _action = value; }
        }

        [DataMember]
        public TextEntry Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public bool Equals(ProcessStepDispatcher other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(ProcessStepDispatcher other)
        {
            return
              ObjectTools.Equals(_dataProvider, other._dataProvider)
              && ObjectTools.Equals(_expressionType, other._expressionType)
              && ObjectTools.Equals(_expression, other._expression)
              && ObjectTools.Equals(_stepName, other._stepName)
              && ObjectTools.Equals(_action, other._action)
              && ObjectTools.Equals(_text, other._text)
            ;
        }

        public override bool Equals(object obj)
        {
            ProcessStepDispatcher other = obj as ProcessStepDispatcher;

            return (null != other && IsEquals(other));
        }

        public override int GetHashCode()
        {
            return
            (
              ObjectTools.GetHashCode(_dataProvider)
              + ObjectTools.GetHashCode(_expressionType)
              + ObjectTools.GetHashCode(_expression)
              + ObjectTools.GetHashCode(_stepName)
              + ObjectTools.GetHashCode(_action)
              + ObjectTools.GetHashCode(_text)
            );
        }

        public void Apply(ProcessStepDispatcher other)
        {
            _dataProvider = other._dataProvider;
            _expressionType = other._expressionType;
            _expression = other._expression;
            _stepName = other._stepName;
            _action = other._action;
            _text = other._text;
        }

        public void ApplyNonNulls(ProcessStepDispatcher other)
        {
            if( !Object.Equals(other._dataProvider, null) ) { _dataProvider = other._dataProvider; }
            if( !Object.Equals(other._expressionType, null) ) { _expressionType = other._expressionType; }
            if( !Object.Equals(other._expression, null) ) { _expression = other._expression; }
            if( !Object.Equals(other._stepName, null) ) { _stepName = other._stepName; }
            if( !Object.Equals(other._action, null) ) { _action = other._action; }
            if( !Object.Equals(other._text, null) ) { _text = other._text; }
        }

        /// <summary>
        /// CLONES A REFERENCE TO A NEW ProcessStepDispatcher
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ProcessStepDispatcher(this);
        }

        public ProcessStepDispatcher Clone()
        {
            return (ProcessStepDispatcher)this.MakeClone();
        }

        object ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
