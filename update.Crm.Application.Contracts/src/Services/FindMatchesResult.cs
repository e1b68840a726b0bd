namespace update.Crm.Contracts.Services {
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using update.Crm.Contracts.Views;
    using update.Crm.Contracts;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class FindMatchesResult {
        
        private update.Crm.Contracts.Views.ListView listField;
        
        public update.Crm.Contracts.Views.ListView List {
            get {
                return this.listField;
            }
            set {
                this.listField = value;
            }
        }
    }
}
