using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Configuration;
using System.ComponentModel;
using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Configuration.Contracts;


namespace update.Configuration.Contracts {
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class Process: UnitBase, IEquatable<Process> {
        
        private string _name ;
        
        private string _description ;
        
        private ProcessFlags _flags ;
        
        private string _stepName ;
        
        private TextEntry _helpText ;

        private ProcessState _state;

        private string _header;

        private ProcessPhase[] _phases;
        
        private ProcessDataProvider[] _dataProviders;
        
        private ProcessStorageEntry[] _storageEntries;
        
        private ProcessMetric[] _metrics;

    	public Process() {}

    	/// <summary>
    	/// Copy Constructor, deep copy the details of <paramref name="toClone"/> to this
    	/// </summary>
    	/// <param name="toClone">existing object to clone, must not be null</param>
    	public Process(Process toClone): base(toClone) {
            _name = ObjectTools.Clone( toClone._name );
            _description = ObjectTools.Clone( toClone._description );
            _flags = ObjectTools.Clone( toClone._flags );
            _stepName = ObjectTools.Clone( toClone._stepName );
            _helpText = ObjectTools.Clone( toClone._helpText );
            _state = ObjectTools.Clone( toClone._state );
            _header = ObjectTools.Clone( toClone._header );
            _phases = ObjectTools.Clone( toClone._phases, ObjectTools.Clone );
            _dataProviders = ObjectTools.Clone( toClone._dataProviders, ObjectTools.Clone );
            _storageEntries = ObjectTools.Clone( toClone._storageEntries, ObjectTools.Clone );
            _metrics = ObjectTools.Clone( toClone._metrics, ObjectTools.Clone );
        }

        [DataMemberAttribute()]
        public string Name {
          get {
            return _name;
          }
          set {
            _name = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string Description {
          get {
            return _description;
          }
          set {
            _description = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessFlags Flags {
          get {
            return _flags;
          }
          set {
            _flags = (ProcessFlags)value;
          }
        }
        
        [DataMemberAttribute()]
        public string StepName {
          get {
            return _stepName;
          }
          set {
            _stepName = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public TextEntry HelpText {
          get {
            return _helpText;
          }
          set {
            _helpText = (TextEntry)value;
          }
        }

        [DataMemberAttribute()]
        public ProcessState State {
          get {
            return _state;
          }
          set {
            _state = (ProcessState)value;
          }
        }

        [DataMemberAttribute()]
        public string Header {
          get {
            return _header;
          }
          set {
            _header = value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessPhase[] Phases {
          get {
            return _phases;
          }
          set {
            _phases = value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessDataProvider[] DataProviders {
          get {
            return _dataProviders;
          }
          set {
            _dataProviders = value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessStorageEntry[] StorageEntries {
          get {
            return _storageEntries;
          }
          set {
            _storageEntries = value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessMetric[] Metrics {
          get {
            return _metrics;
          }
          set {
            _metrics = value;
          }
        }

        public bool Equals( Process other ) { return Object.Equals(this,other); }

        protected bool IsEquals( Process other ) {
          return
            base.IsEquals(other) &&
            ObjectTools.Equals( _name, other._name ) &&
            ObjectTools.Equals( _description, other._description ) &&
            ObjectTools.Equals( _flags, other._flags ) &&
            ObjectTools.Equals( _stepName, other._stepName ) &&
            ObjectTools.Equals( _helpText, other._helpText ) &&
            ObjectTools.Equals( _state, other._state ) &&
            ObjectTools.Equals( _header, other._header ) &&
            ObjectTools.Equals( _phases, other._phases, ObjectTools.Equals ) &&
            ObjectTools.Equals( _dataProviders, other._dataProviders, ObjectTools.Equals ) &&
            ObjectTools.Equals( _storageEntries, other._storageEntries, ObjectTools.Equals ) &&
            ObjectTools.Equals( _metrics, other._metrics, ObjectTools.Equals ) &&
          true;
        }

        public override bool Equals( object obj ) {
          var c = obj as Process;
          return null == c ? false : IsEquals( c );
        }

        public override int GetHashCode() {
          return
            base.GetHashCode() +
            ObjectTools.GetHashCode( _name ) +
            ObjectTools.GetHashCode( _description ) +
            ObjectTools.GetHashCode( _flags ) +
            ObjectTools.GetHashCode( _stepName ) +
            ObjectTools.GetHashCode( _helpText ) +
            ObjectTools.GetHashCode( _state ) +
            ObjectTools.GetHashCode( _header ) +
            ObjectTools.GetHashCode( _phases, ObjectTools.GetHashCode ) +
            ObjectTools.GetHashCode( _dataProviders, ObjectTools.GetHashCode ) +
            ObjectTools.GetHashCode( _storageEntries, ObjectTools.GetHashCode ) +
            ObjectTools.GetHashCode( _metrics, ObjectTools.GetHashCode ) +
            0;
        }

        public void Apply( Process other ) {
          base.Apply(other);
          _name = other._name;
          _description = other._description;
          _flags = other._flags;
          _stepName = other._stepName;
          _helpText = other._helpText;
          _state = other._state;
          _header = other._header;
          _phases = other._phases;
          _dataProviders = other._dataProviders;
          _storageEntries = other._storageEntries;
          _metrics = other._metrics;
        }

        public void ApplyNonNulls( Process other ) {
          base.ApplyNonNulls(other);
          if(!Object.Equals(other._name,null)) _name = other._name;
          if(!Object.Equals(other._description,null)) _description = other._description;
          if(!Object.Equals(other._flags,null)) _flags = other._flags;
          if(!Object.Equals(other._stepName,null)) _stepName = other._stepName;
          if(!Object.Equals(other._helpText,null)) _helpText = other._helpText;
          if(!Object.Equals(other._state,null)) _state = other._state;
          if(!Object.Equals(other._header,null)) _header = other._header;
          if(!Object.Equals(other._phases,null)) _phases = other._phases;
          if(!Object.Equals(other._dataProviders,null)) _dataProviders = other._dataProviders;
          if(!Object.Equals(other._storageEntries,null)) _storageEntries = other._storageEntries;
          if(!Object.Equals(other._metrics,null)) _metrics = other._metrics;
        }

        protected override object MakeClone() {
          return new Process(this);
        }

        public new Process Clone() { return (Process)MakeClone(); }

      }
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class ProcessPhase: IEquatable<ProcessPhase>, ICloneable {
        
        private int _processId = -1;
        
        private string _name ;
        
        private string _description ;
        
        private int _nr ;
        
        private ProcessPhaseFlags _flags ;
        
        private TextEntry _text ;
        
        private string _stepName ;
        
        private string _view ;
        
        private TextEntry _helpText ;
        
        private ProcessCondition[] _activateConditions ;
        
        private ProcessCondition[] _canActivateConditions ;
        
        private ProcessMetric[] _metrics ;

        public ProcessPhase() {}

        public ProcessPhase(int processId, string name, string description, int nr, ProcessPhaseFlags flags, TextEntry text, string stepName, string view, TextEntry helpText, ProcessCondition[] activateConditions, ProcessCondition[] canActivateConditions, ProcessMetric[] metrics ) {
          _processId = processId;
          _name = name;
          _description = description;
          _nr = nr;
          _flags = flags;
          _text = text;
          _stepName = stepName;
          _view = view;
          _helpText = helpText;
          _activateConditions = activateConditions;
          _canActivateConditions = canActivateConditions;
          _metrics = metrics;
        }

        /// <summary>
        /// Copy Constructor, deep copy the details of <paramref name="toClone"/> to this
        /// </summary>
        /// <param name="toClone">existing object to clone, must not be null</param>
        public ProcessPhase( ProcessPhase toClone ) {
            _processId = ObjectTools.Clone( toClone._processId );
            _name = ObjectTools.Clone( toClone._name );
            _description = ObjectTools.Clone( toClone._description );
            _nr = ObjectTools.Clone( toClone._nr );
            _flags = ObjectTools.Clone( toClone._flags );
            _text = ObjectTools.Clone( toClone._text );
            _stepName = ObjectTools.Clone( toClone._stepName );
            _view = ObjectTools.Clone( toClone._view );
            _helpText = ObjectTools.Clone( toClone._helpText );
            _activateConditions = ObjectTools.Clone( toClone._activateConditions, ObjectTools.Clone );
            _canActivateConditions = ObjectTools.Clone( toClone._canActivateConditions, ObjectTools.Clone );
            _metrics = ObjectTools.Clone( toClone._metrics, ObjectTools.Clone );
          }

        [DataMemberAttribute()]
        public int ProcessId {
          get {
            return _processId;
          }
          set {
            _processId = (int)value;
          }
        }
        
        [DataMemberAttribute()]
        public string Name {
          get {
            return _name;
          }
          set {
            _name = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string Description {
          get {
            return _description;
          }
          set {
            _description = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public int Nr {
          get {
            return _nr;
          }
          set {
            _nr = (int)value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessPhaseFlags Flags {
          get {
            return _flags;
          }
          set {
            _flags = (ProcessPhaseFlags)value;
          }
        }
        
        [DataMemberAttribute()]
        public TextEntry Text {
          get {
            return _text;
          }
          set {
            _text = (TextEntry)value;
          }
        }
        
        [DataMemberAttribute()]
        public string StepName {
          get {
            return _stepName;
          }
          set {
            _stepName = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string View {
          get {
            return _view;
          }
          set {
            _view = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public TextEntry HelpText {
          get {
            return _helpText;
          }
          set {
            _helpText = (TextEntry)value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessCondition[] ActivateConditions {
          get {
            return _activateConditions;
          }
          set {
            _activateConditions = (ProcessCondition[])value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessCondition[] CanActivateConditions {
          get {
            return _canActivateConditions;
          }
          set {
            _canActivateConditions = (ProcessCondition[])value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessMetric[] Metrics {
          get {
            return _metrics;
          }
          set {
            _metrics = (ProcessMetric[])value;
          }
        }

        public bool Equals( ProcessPhase other ) { return Object.Equals(this,other); }

        protected bool IsEquals( ProcessPhase other ) {
          return
            ObjectTools.Equals( _processId, other._processId ) &&
            ObjectTools.Equals( _name, other._name ) &&
            ObjectTools.Equals( _description, other._description ) &&
            ObjectTools.Equals( _nr, other._nr ) &&
            ObjectTools.Equals( _flags, other._flags ) &&
            ObjectTools.Equals( _text, other._text ) &&
            ObjectTools.Equals( _stepName, other._stepName ) &&
            ObjectTools.Equals( _view, other._view ) &&
            ObjectTools.Equals( _helpText, other._helpText ) &&
            ObjectTools.Equals( _activateConditions, other._activateConditions, ObjectTools.Equals ) &&
            ObjectTools.Equals( _canActivateConditions, other._canActivateConditions, ObjectTools.Equals ) &&
            ObjectTools.Equals( _metrics, other._metrics, ObjectTools.Equals ) &&
            true;
          }

        public override bool Equals( object obj ) {
          var c = obj as ProcessPhase;
          return null == c ? false : IsEquals( c );
        }

        public override int GetHashCode() {
          return
            ObjectTools.GetHashCode( _processId ) +
            ObjectTools.GetHashCode( _name ) +
            ObjectTools.GetHashCode( _description ) +
            ObjectTools.GetHashCode( _nr ) +
            ObjectTools.GetHashCode( _flags ) +
            ObjectTools.GetHashCode( _text ) +
            ObjectTools.GetHashCode( _stepName ) +
            ObjectTools.GetHashCode( _view ) +
            ObjectTools.GetHashCode( _helpText ) +
            ObjectTools.GetHashCode( _activateConditions, ObjectTools.GetHashCode ) +
            ObjectTools.GetHashCode( _canActivateConditions, ObjectTools.GetHashCode ) +
            ObjectTools.GetHashCode( _metrics, ObjectTools.GetHashCode ) +
            0;
        }

        public void Apply( ProcessPhase other ) {
            _processId = other._processId;
            _name = other._name;
            _description = other._description;
            _nr = other._nr;
            _flags = other._flags;
            _text = other._text;
            _stepName = other._stepName;
            _view = other._view;
            _helpText = other._helpText;
            _activateConditions = other._activateConditions;
            _canActivateConditions = other._canActivateConditions;
            _metrics = other._metrics;
          }

        public void ApplyNonNulls( ProcessPhase other ) {
            _processId = other._processId;
            if(!Object.Equals(other._name,null)) _name = other._name;
            if(!Object.Equals(other._description,null)) _description = other._description;
            _nr = other._nr;
            if(!Object.Equals(other._flags,null)) _flags = other._flags;
            if(!Object.Equals(other._text,null)) _text = other._text;
            if(!Object.Equals(other._stepName,null)) _stepName = other._stepName;
            if(!Object.Equals(other._view,null)) _view = other._view;
            if(!Object.Equals(other._helpText,null)) _helpText = other._helpText;
            if(!Object.Equals(other._activateConditions,null)) _activateConditions = other._activateConditions;
            if(!Object.Equals(other._canActivateConditions,null)) _canActivateConditions = other._canActivateConditions;
            if(!Object.Equals(other._metrics,null)) _metrics = other._metrics;
          }

        protected virtual object MakeClone() {
          return new ProcessPhase(this);
        }

        public ProcessPhase Clone() { return (ProcessPhase)MakeClone(); }
        object ICloneable.Clone() { return MakeClone(); }
      }
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class ProcessDataProvider: IEquatable<ProcessDataProvider>, ICloneable {
        
        private string _name ;
        
        private Action _action ;

        public ProcessDataProvider() {}

        public ProcessDataProvider( string name, Action action ) {
          _name = name;
          _action = action;
        }

        /// <summary>
        /// Copy Constructor, deep copy the details of <paramref name="toClone"/> to this
        /// </summary>
        /// <param name="toClone">existing object to clone, must not be null</param>
        public ProcessDataProvider( ProcessDataProvider toClone ) {
            _name = ObjectTools.Clone( toClone._name );
            _action = ObjectTools.Clone( toClone._action );
          }

        [DataMemberAttribute()]
        public string Name {
          get {
            return _name;
          }
          set {
            _name = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public Action Action {
          get {
            return _action;
          }
          set {
            _action = (Action)value;
          }
        }

        public bool Equals( ProcessDataProvider other ) { return Object.Equals(this,other); }

        protected bool IsEquals( ProcessDataProvider other ) {
          return
            ObjectTools.Equals( _name, other._name ) &&
            ObjectTools.Equals( _action, other._action ) &&
            true;
          }

        public override bool Equals( object obj ) {
          var c = obj as ProcessDataProvider;
          return null == c ? false : IsEquals( c );
        }

        public override int GetHashCode() {
          return
            ObjectTools.GetHashCode( _name ) +
            ObjectTools.GetHashCode( _action ) +
            0;
        }

        public void Apply( ProcessDataProvider other ) {
            _name = other._name;
            _action = other._action;
          }

        public void ApplyNonNulls( ProcessDataProvider other ) {
            if(!Object.Equals(other._name,null)) _name = other._name;
            if(!Object.Equals(other._action,null)) _action = other._action;
          }

        protected virtual object MakeClone() {
          return new ProcessDataProvider(this);
        }

        public ProcessDataProvider Clone() { return (ProcessDataProvider)MakeClone(); }
        object ICloneable.Clone() { return MakeClone(); }
      }
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class ProcessStorageEntry: IEquatable<ProcessStorageEntry>, ICloneable {
        
        private string _name ;
        
        private string _dataProvider ;
        
        private string _expressionType ;
        
        private string _expression ;

        public ProcessStorageEntry() {}

        public ProcessStorageEntry( string name, string dataProvider, string expressionType, string expression ) {
          _name = name;
          _dataProvider = dataProvider;
          _expressionType = expressionType;
          _expression = expression;
        }

        /// <summary>
        /// Copy Constructor, deep copy the details of <paramref name="toClone"/> to this
        /// </summary>
        /// <param name="toClone">existing object to clone, must not be null</param>
        public ProcessStorageEntry( ProcessStorageEntry toClone ) {
            _name = ObjectTools.Clone( toClone._name );
            _dataProvider = ObjectTools.Clone( toClone._dataProvider );
            _expressionType = ObjectTools.Clone( toClone._expressionType );
            _expression = ObjectTools.Clone( toClone._expression );
          }

        [DataMemberAttribute()]
        public string Name {
          get {
            return _name;
          }
          set {
            _name = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string DataProvider {
          get {
            return _dataProvider;
          }
          set {
            _dataProvider = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string ExpressionType {
          get {
            return _expressionType;
          }
          set {
            _expressionType = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string Expression {
          get {
            return _expression;
          }
          set {
            _expression = (string)value;
          }
        }

        public bool Equals( ProcessStorageEntry other ) { return Object.Equals(this,other); }

        protected bool IsEquals( ProcessStorageEntry other ) {
          return
            ObjectTools.Equals( _name, other._name ) &&
            ObjectTools.Equals( _dataProvider, other._dataProvider ) &&
            ObjectTools.Equals( _expressionType, other._expressionType ) &&
            ObjectTools.Equals( _expression, other._expression ) &&
            true;
          }

        public override bool Equals( object obj ) {
          var c = obj as ProcessStorageEntry;
          return null == c ? false : IsEquals( c );
        }

        public override int GetHashCode() {
          return
            ObjectTools.GetHashCode( _name ) +
            ObjectTools.GetHashCode( _dataProvider ) +
            ObjectTools.GetHashCode( _expressionType ) +
            ObjectTools.GetHashCode( _expression ) +
            0;
        }

        public void Apply( ProcessStorageEntry other ) {
            _name = other._name;
            _dataProvider = other._dataProvider;
            _expressionType = other._expressionType;
            _expression = other._expression;
          }

        public void ApplyNonNulls( ProcessStorageEntry other ) {
            if(!Object.Equals(other._name,null)) _name = other._name;
            if(!Object.Equals(other._dataProvider,null)) _dataProvider = other._dataProvider;
            if(!Object.Equals(other._expressionType,null)) _expressionType = other._expressionType;
            if(!Object.Equals(other._expression,null)) _expression = other._expression;
          }

        protected virtual object MakeClone() {
          return new ProcessStorageEntry(this);
        }

        public ProcessStorageEntry Clone() { return (ProcessStorageEntry)MakeClone(); }
        object ICloneable.Clone() { return MakeClone(); }
      }
    [GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    [DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
    public class ProcessCondition: IEquatable<ProcessCondition>, ICloneable {
        
        private string _dataProvider ;
        
        private string _expressionType ;
        
        private string _expression ;
        
        private ProcessCondition[] _children ;

        public ProcessCondition() {}

        public ProcessCondition( string dataProvider, string expressionType, string expression, ProcessCondition[] children ) {
          _dataProvider = dataProvider;
          _expressionType = expressionType;
          _expression = expression;
          _children = children;
        }

        /// <summary>
        /// Copy Constructor, deep copy the details of <paramref name="toClone"/> to this
        /// </summary>
        /// <param name="toClone">existing object to clone, must not be null</param>
        public ProcessCondition( ProcessCondition toClone ) {
            _dataProvider = ObjectTools.Clone( toClone._dataProvider );
            _expressionType = ObjectTools.Clone( toClone._expressionType );
            _expression = ObjectTools.Clone( toClone._expression );
            _children = ObjectTools.Clone( toClone._children, ObjectTools.Clone );
          }

        [DataMemberAttribute()]
        public string DataProvider {
          get {
            return _dataProvider;
          }
          set {
            _dataProvider = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string ExpressionType {
          get {
            return _expressionType;
          }
          set {
            _expressionType = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public string Expression {
          get {
            return _expression;
          }
          set {
            _expression = (string)value;
          }
        }
        
        [DataMemberAttribute()]
        public ProcessCondition[] Children {
          get {
            return _children;
          }
          set {
            _children = (ProcessCondition[])value;
          }
        }

        public bool Equals( ProcessCondition other ) { return Object.Equals(this,other); }

        protected bool IsEquals( ProcessCondition other ) {
          return
            ObjectTools.Equals( _dataProvider, other._dataProvider ) &&
            ObjectTools.Equals( _expressionType, other._expressionType ) &&
            ObjectTools.Equals( _expression, other._expression ) &&
            ObjectTools.Equals( _children, other._children, ObjectTools.Equals ) &&
            true;
          }

        public override bool Equals( object obj ) {
          var c = obj as ProcessCondition;
          return null == c ? false : IsEquals( c );
        }

        public override int GetHashCode() {
          return
            ObjectTools.GetHashCode( _dataProvider ) +
            ObjectTools.GetHashCode( _expressionType ) +
            ObjectTools.GetHashCode( _expression ) +
            ObjectTools.GetHashCode( _children, ObjectTools.GetHashCode ) +
            0;
        }

        public void Apply( ProcessCondition other ) {
            _dataProvider = other._dataProvider;
            _expressionType = other._expressionType;
            _expression = other._expression;
            _children = other._children;
          }

        public void ApplyNonNulls( ProcessCondition other ) {
            if(!Object.Equals(other._dataProvider,null)) _dataProvider = other._dataProvider;
            if(!Object.Equals(other._expressionType,null)) _expressionType = other._expressionType;
            if(!Object.Equals(other._expression,null)) _expression = other._expression;
            if(!Object.Equals(other._children,null)) _children = other._children;
          }

        protected virtual object MakeClone() {
          return new ProcessCondition(this);
        }

        public ProcessCondition Clone() { return (ProcessCondition)MakeClone(); }
        object ICloneable.Clone() { return MakeClone(); }
      }
}
