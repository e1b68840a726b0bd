namespace update.Crm.Contracts.Services {
    using System;
    using System.Collections;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudValidateEventArgs : System.EventArgs {
        
        private IBusinessObject businessObjectField;
        
        private bool isValidField;
        
        private CrudWriteOptionsBase optionsField;
        
        private System.Collections.IList validationResultsField;
        
        public update.Crm.Contracts.BusinessObjects.IBusinessObject BusinessObject {
            get {
                return this.businessObjectField;
            }
            set {
                this.businessObjectField = value;
            }
        }
        
        public bool IsValid {
            get {
                return this.isValidField;
            }
            set {
                this.isValidField = value;
            }
        }
        
        public CrudWriteOptionsBase Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public System.Collections.IList ValidationResults {
            get {
                return this.validationResultsField;
            }
            set {
                this.validationResultsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudEventArgs<TResult, TOptions> : System.EventArgs where TResult : ICrudResult {
        
        private TResult resultField;
        
        private TOptions optionsField;
        
        public TResult Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public TOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
    }
}
