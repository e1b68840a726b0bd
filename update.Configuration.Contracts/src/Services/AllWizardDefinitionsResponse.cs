namespace update.Configuration.Contracts.Services
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://schema.crm-vendor.example/crm.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AllWizardDefinitionsResponse : System.IEquatable<AllWizardDefinitionsResponse>, System.ICloneable
    {
        private WizardProcess[] _allWizardProcesses;
        private WizardStep[] _allWizardSteps;
        private ProcessAsk[] _allWizardAskDefinitions;
        public AllWizardDefinitionsResponse()
        {
        }
        public AllWizardDefinitionsResponse(WizardProcess[] allWizardProcesses, WizardStep[] allWizardSteps, ProcessAsk[] allWizardAskDefinitions)
        {
            _allWizardProcesses = allWizardProcesses;
            _allWizardSteps = allWizardSteps;
            _allWizardAskDefinitions = allWizardAskDefinitions;
        }
        public AllWizardDefinitionsResponse(AllWizardDefinitionsResponse toClone)
        {
            _allWizardProcesses = update.Lib.Contracts.ObjectTools.Clone<WizardProcess>(toClone._allWizardProcesses, update.Lib.Contracts.ObjectTools.Clone<WizardProcess>);
            _allWizardSteps = update.Lib.Contracts.ObjectTools.Clone<WizardStep>(toClone._allWizardSteps, update.Lib.Contracts.ObjectTools.Clone<WizardStep>);
            _allWizardAskDefinitions = update.Lib.Contracts.ObjectTools.Clone<ProcessAsk>(toClone._allWizardAskDefinitions, update.Lib.Contracts.ObjectTools.Clone<ProcessAsk>);
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public WizardProcess[] AllWizardProcesses
        {
            get { return _allWizardProcesses; }
            set { _allWizardProcesses = value; }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public WizardStep[] AllWizardSteps
        {
            get { return _allWizardSteps; }
            set { _allWizardSteps = value; }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessAsk[] AllWizardAskDefinitions
        {
            get { return _allWizardAskDefinitions; }
            set { _allWizardAskDefinitions = value; }
        }

        public bool Equals(AllWizardDefinitionsResponse other)
        {
            return Equals((object)other);
        }

        protected bool IsEquals(AllWizardDefinitionsResponse other)
        {
            return
                update.Lib.Contracts.ObjectTools.Equals<WizardProcess>(_allWizardProcesses, other._allWizardProcesses, update.Lib.Contracts.ObjectTools.Equals<WizardProcess>)
                && update.Lib.Contracts.ObjectTools.Equals<WizardStep>(_allWizardSteps, other._allWizardSteps, update.Lib.Contracts.ObjectTools.Equals<WizardStep>)
                && update.Lib.Contracts.ObjectTools.Equals<ProcessAsk>(_allWizardAskDefinitions, other._allWizardAskDefinitions, update.Lib.Contracts.ObjectTools.Equals<ProcessAsk>);
        }

        public override bool Equals(object obj)
        {
            var c = obj as AllWizardDefinitionsResponse;
            return c != null && IsEquals(c);
        }

        public override int GetHashCode() { return update.Lib.Contracts.ObjectTools.GetHashCode<WizardProcess>(_allWizardProcesses, update.Lib.Contracts.ObjectTools.GetHashCode<WizardProcess>) + update.Lib.Contracts.ObjectTools.GetHashCode<WizardStep>(_allWizardSteps, update.Lib.Contracts.ObjectTools.GetHashCode<WizardStep>) + update.Lib.Contracts.ObjectTools.GetHashCode<ProcessAsk>(_allWizardAskDefinitions, update.Lib.Contracts.ObjectTools.GetHashCode<ProcessAsk>); }

        public void Apply(AllWizardDefinitionsResponse other)
        {
            _allWizardProcesses = other._allWizardProcesses;
            _allWizardSteps = other._allWizardSteps;
            _allWizardAskDefinitions = other._allWizardAskDefinitions;
        }
        public void ApplyNonNulls(AllWizardDefinitionsResponse other)
        {
            if (!object.Equals(other._allWizardProcesses, null)) _allWizardProcesses = other._allWizardProcesses;
            if (!object.Equals(other._allWizardSteps, null)) _allWizardSteps = other._allWizardSteps;
            if (!object.Equals(other._allWizardAskDefinitions, null)) _allWizardAskDefinitions = other._allWizardAskDefinitions;
        }

        protected virtual object MakeClone()
        {
            return new AllWizardDefinitionsResponse(this);
        }
        public AllWizardDefinitionsResponse Clone()
        {
            return (AllWizardDefinitionsResponse)MakeClone();
        }
        object System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
