/*
 * Common base for mail merge options and execute results, holding the configured document and
 * document group, a document name, info area id, mailing format name and record id. Two read-only
 * properties pass through values from the document when one is set.
 */
namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using update.Configuration.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeResultsBase {
        
        private update.Configuration.Contracts.Document documentField;
        
        private update.Configuration.Contracts.DocumentGroup documentGroupField;
        
        private string documentNameField;
        
        private string infoAreaIdField;
        
        private string mailingFormatNameField;
        
        /// <summary>
        /// The mailing format is given both by name and by record id; nothing here keeps the two in
        /// step.
        /// </summary>
        private RecordId mailingFormatRecordIdField;
        
        public update.Configuration.Contracts.Document Document {
            get {
                return this.documentField;
            }
            set {
                this.documentField = value;
            }
        }
        
        public update.Configuration.Contracts.DocumentGroup DocumentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
            }
        }
        
        public string DocumentName {
            get {
                return this.documentNameField;
            }
            set {
                this.documentNameField = value;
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
        
        public string MailingFormatName {
            get {
                return this.mailingFormatNameField;
            }
            set {
                this.mailingFormatNameField = value;
            }
        }
        
        public RecordId MailingFormatRecordId {
            get {
                return this.mailingFormatRecordIdField;
            }
            set {
                this.mailingFormatRecordIdField = value;
            }
        }
        
        public string FormatName {
            get {
                // Null when no document is assigned; otherwise reads the document's CRM format
                // name on each call, so replacing Document changes the result.
                if ((this.Document != null)) {
                    return this.Document.CrmFormatName;
                }
                return null;
            }
        }
        
        public int[] FieldIds {
            get {
                // Same null rule as FormatName; the array comes straight from the document's
                // FieldIds property.
                if ((this.Document != null)) {
                    return this.Document.FieldIds;
                }
                return null;
            }
        }
    }
}
