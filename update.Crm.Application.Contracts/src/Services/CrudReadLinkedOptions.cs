namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudReadLinkedOptions {
        
        private string aliasField;
        
        private string infoAreaIdField;
        
        private RecordId recordIdField;
        
        private string linkNameField;
        
        private string[] fieldsField;
        
        private CrudReadLinkedOptions[] linkedField;
        
        public string Alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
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
        
        public RecordId RecordId {
            get {
                return this.recordIdField;
            }
            set {
                this.recordIdField = value;
            }
        }
        
        public string LinkName {
            get {
                return this.linkNameField;
            }
            set {
                this.linkNameField = value;
            }
        }
        
        public string[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }

        public CrudReadLinkedOptions[] Linked {
            get {
                return this.linkedField;
            }
            set {
                this.linkedField = value;
            }
        }
    }
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public partial class CrudReadFieldsOptions : CrudReadOptionsBase {
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public partial class CrudReadOptionsBase {
		public CrudReadOptionsBase() {
			this.CatalogValueEncodingField = update.Crm.Contracts.CatalogValueEncoding.Wildcard;
		}
        
        private string LinkNameField;
        
        private LinkRecordUid LinkField;
        
        private update.Crm.Contracts.CatalogValueEncoding CatalogValueEncodingField;
        
        private bool ReadDeletedRecordsField;
        
        public string LinkName {
            get {
                return this.LinkNameField;
            }
            set {
                this.LinkNameField = value;
            }
        }
        
        public LinkRecordUid Link {
            get {
                return this.LinkField;
            }
            set {
                this.LinkField = value;
            }
        }
        
        public update.Crm.Contracts.CatalogValueEncoding CatalogValueEncoding {
            get {
                return this.CatalogValueEncodingField;
            }
            set {
                this.CatalogValueEncodingField = value;
            }
        }
        
        public bool ReadDeletedRecords {
            get {
                return this.ReadDeletedRecordsField;
            }
            set {
                this.ReadDeletedRecordsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class CrudReadOptions : CrudReadOptionsBase {
        
        private CrudReadLinkedOptions[] linkedField;

        public CrudReadLinkedOptions[] Linked {
            get {
                return this.linkedField;
            }
            set {
                this.linkedField = value;
            }
        }
    }
}
