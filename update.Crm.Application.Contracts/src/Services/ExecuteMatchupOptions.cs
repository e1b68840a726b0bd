namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts.Records;
    using update.Crm.Contracts.Views;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class ExecuteMatchupOptions {
        
        private MatchupOperation operationField;
        
        private update.Crm.Contracts.Records.FieldIdAndValue[] fieldsField;
        
        private RecordUid existingUidField;
        
        public MatchupOperation Operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        public update.Crm.Contracts.Records.FieldIdAndValue[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
        
        public RecordUid ExistingUid {
            get {
                return this.existingUidField;
            }
            set {
                this.existingUidField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class ExecuteMatchupResult {
        
        private update.Crm.Contracts.BusinessObjects.IBusinessObject businessObjectField;
        
        public update.Crm.Contracts.BusinessObjects.IBusinessObject BusinessObject {
            get {
                return this.businessObjectField;
            }
            set {
                this.businessObjectField = value;
            }
        }
    }
}
