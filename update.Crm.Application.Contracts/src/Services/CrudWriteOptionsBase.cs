namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudWriteOptionsBase {
        
        private bool enableValidationField;
        
        private bool enableCalculationsField;
        
        private update.Crm.Contracts.CatalogValueEncoding catalogValueEncodingField;
        
        private bool createNewCatalogValuesField;
        
        private LinkRecordUid[] linksField;

		public CrudWriteOptionsBase() {
			this.enableValidationField = true;
			this.enableCalculationsField = true;
			this.catalogValueEncodingField = update.Crm.Contracts.CatalogValueEncoding.Wildcard;
		}
        
        public bool EnableValidation {
            get {
                return this.enableValidationField;
            }
            set {
                this.enableValidationField = value;
            }
        }
        
        public bool EnableCalculations {
            get {
                return this.enableCalculationsField;
            }
            set {
                this.enableCalculationsField = value;
            }
        }
        
        public update.Crm.Contracts.CatalogValueEncoding CatalogValueEncoding {
            get {
                return this.catalogValueEncodingField;
            }
            set {
                this.catalogValueEncodingField = value;
            }
        }
        
        public bool CreateNewCatalogValues {
            get {
                return this.createNewCatalogValuesField;
            }
            set {
                this.createNewCatalogValuesField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudUpdateOptions : CrudWriteOptionsBase {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudCreateOptions : CrudWriteOptionsBase {        
        private bool useDefaultValuesField;
        
        private string defaultValuesNameField;
        
        public bool UseDefaultValues {
            get {
                return this.useDefaultValuesField;
            }
            set {
                this.useDefaultValuesField = value;
            }
        }
        
        public string DefaultValuesName {
            get {
                return this.defaultValuesNameField;
            }
            set {
                this.defaultValuesNameField = value;
            }
        }
    }
}
