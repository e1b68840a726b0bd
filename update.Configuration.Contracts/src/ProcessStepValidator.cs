namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace = "http://schema.vendor.example/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessStepValidator : IEquatable<ProcessStepValidator>, ICloneable
    {
        private string _dataProvider;
        private string _expressionType;
        private string _expression;
        private TextEntry _errorText;

        /// <summary>
        /// Default constructor for ProcessStepValidator
        /// </summary>
        public ProcessStepValidator()
        {
        }

        /// <summary>
        /// All-fields constructor for ProcessStepValidator
        /// </summary>
        public ProcessStepValidator(string dataProvider, string expressionType, string expression, TextEntry errorText)
        {
            _dataProvider = dataProvider;
            _expressionType = expressionType;
            _expression = expression;
            _errorText = errorText;
        }

        /// <summary>
        /// Copy Constructor for ProcessStepValidator
        /// </summary>
        public ProcessStepValidator(ProcessStepValidator toClone)
        {
            _dataProvider = ObjectTools.Clone(toClone._dataProvider);
            _expressionType = ObjectTools.Clone(toClone._expressionType);
            _expression = ObjectTools.Clone(toClone._expression);
            _errorText = ObjectTools.Clone(toClone._errorText);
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
        public TextEntry ErrorText
        {
            get { return _errorText; }
            set { _errorText = value; }
        }

        public bool Equals(ProcessStepValidator other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(ProcessStepValidator other)
        {
            return
              ObjectTools.Equals(_dataProvider, other._dataProvider)
              && ObjectTools.Equals(_expressionType, other._expressionType)
              && ObjectTools.Equals(_expression, other._expression)
              && ObjectTools.Equals(_errorText, other._errorText)
            ;
        }

        public override bool Equals(object obj)
        {
            ProcessStepValidator other = obj as ProcessStepValidator;

            return (null != other && IsEquals(other));
        }

        public override int GetHashCode()
        {
            return
            (
              ObjectTools.GetHashCode(_dataProvider)
              + ObjectTools.GetHashCode(_expressionType)
              + ObjectTools.GetHashCode(_expression)
              + ObjectTools.GetHashCode(_errorText)
            );
        }

        public void Apply(ProcessStepValidator other)
        {
            _dataProvider = other._dataProvider;
            _expressionType = other._expressionType;
            _expression = other._expression;
            _errorText = other._errorText;
        }

        public void ApplyNonNulls(ProcessStepValidator other)
        {
            if( !Object.Equals(other._dataProvider, null) ) { _dataProvider = other._dataProvider; }
            if( !Object.Equals(other._expressionType, null) ) { _expressionType = other._expressionType; }
            if( !Object.Equals(other._expression, null) ) { _expression = other._expression; }
            if( !Object.Equals(other._errorText, null) ) { _errorText = other._errorText; }
        }

        /// <summary>
        /// CLONES A REFERENCE TO A NEW ProcessStepValidator
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ProcessStepValidator(this);
        }

        public ProcessStepValidator Clone()
        {
            return (ProcessStepValidator)this.MakeClone();
        }

        object ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
