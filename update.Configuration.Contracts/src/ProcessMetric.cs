namespace update.Configuration.Contracts
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using update.Lib.Contracts;

    [DataContract(Namespace = "http://schema.vendor.example/update.eight/data")]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessMetric : IEquatable<ProcessMetric>, ICloneable
    {
        private string _dataProvider;
        private string _expressionType;
        private string _expression;
        private string _view;
        private TextEntry _helpText;

        /// <summary>
        /// Default constructor for ProcessMetric
        /// </summary>
        public ProcessMetric()
        {
        }

        /// <summary>
        /// All-fields constructor for ProcessMetric
        /// </summary>
        public ProcessMetric(string dataProvider, string expressionType, string expression, string view, TextEntry helpText)
        {
            _dataProvider = dataProvider;
            _expressionType = expressionType;
            _expression = expression;
            _view = view;
            _helpText = helpText;
        }

        /// <summary>
        /// Copy Constructor for ProcessMetric
        /// </summary>
        public ProcessMetric(ProcessMetric toClone)
        {
            _dataProvider = ObjectTools.Clone(toClone._dataProvider);
            _expressionType = ObjectTools.Clone(toClone._expressionType);
            _expression = ObjectTools.Clone(toClone._expression);
            _view = ObjectTools.Clone(toClone._view);
            _helpText = ObjectTools.Clone(toClone._helpText);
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
        public string View
        {
            get { return _view; }
            set { _view = value; }
        }

        [DataMember]
        public TextEntry HelpText
        {
            get { return _helpText; }
            set { _helpText = value; }
        }

        public bool Equals(ProcessMetric other)
        {
            return this.Equals((object)other);
        }

        protected bool IsEquals(ProcessMetric other)
        {
            return
              ObjectTools.Equals(_dataProvider, other._dataProvider)
              && ObjectTools.Equals(_expressionType, other._expressionType)
              && ObjectTools.Equals(_expression, other._expression)
              && ObjectTools.Equals(_view, other._view)
              && ObjectTools.Equals(_helpText, other._helpText)
            ;
        }

        public override bool Equals(object obj)
        {
            ProcessMetric other = obj as ProcessMetric;

            return (null != other && IsEquals(other));
        }

        public override int GetHashCode()
        {
            return
            (
              ObjectTools.GetHashCode(_dataProvider)
              + ObjectTools.GetHashCode(_expressionType)
              + ObjectTools.GetHashCode(_expression)
              + ObjectTools.GetHashCode(_view)
              + ObjectTools.GetHashCode(_helpText)
            );
        }

        public void Apply(ProcessMetric other)
        {
            _dataProvider = other._dataProvider;
            _expressionType = other._expressionType;
            _expression = other._expression;
            _view = other._view;
            _helpText = other._helpText;
        }

        public void ApplyNonNulls(ProcessMetric other)
        {
            if( !Object.Equals(other._dataProvider, null) ) { _dataProvider = other._dataProvider; }
            if( !Object.Equals(other._expressionType, null) ) { _expressionType = other._expressionType; }
            if( !Object.Equals(other._expression, null) ) { _expression = other._expression; }
            if( !Object.Equals(other._view, null) ) { _view = other._view; }
            if( !Object.Equals(other._helpText, null) ) { _helpText = other._helpText; }
        }

        /// <summary>
        /// CLONES A REFERENCE TO A NEW ProcessMetric
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ProcessMetric(this);
        }

        public ProcessMetric Clone()
        {
            return (ProcessMetric)this.MakeClone();
        }

        object ICloneable.Clone()
        {
            return this.MakeClone();
        }
    }
}
