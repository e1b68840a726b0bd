namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts.Views;
    using update.Crm.Contracts;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class FindMatchesOptions {
        
        private string providerNameField;
        
        private string fieldGroupNameField;
        
        private string infoAreaIdField;
        
        private int skipRowsField;
        
        private int maxRowsField;
        
        private LinkRecordUid[] linksField;
        
        private update.Crm.Contracts.Views.FieldFilter[] filtersField;
        
        public FindMatchesOptions() {
            this.maxRowsField = 5;
        }
        
        public string ProviderName {
            get {
                return this.providerNameField;
            }
            set {
                this.providerNameField = value;
            }
        }
        
        public string FieldGroupName {
            get {
                return this.fieldGroupNameField;
            }
            set {
                this.fieldGroupNameField = value;
            }
        }
        
        public string InfoAreaId {
            get {
                return this.infoAreaIdField;
            }
            set {
                this.infoAreaIdField = value;
            }
        }
        
        public int SkipRows {
            get {
                return this.skipRowsField;
            }
            set {
                this.skipRowsField = value;
            }
        }
        
        public int MaxRows {
            get {
                return this.maxRowsField;
            }
            set {
                this.maxRowsField = value;
            }
        }
        
        public LinkRecordUid[] Links {
            get {
                return this.linksField;
            }
            set {
                this.linksField = value;
            }
        }
        
        public update.Crm.Contracts.Views.FieldFilter[] Filters {
            get {
                return this.filtersField;
            }
            set {
                this.filtersField = value;
            }
        }
    }
}
