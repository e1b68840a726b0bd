/*
 * Outcome of running a mail merge, extending the shared results base with the merged record list,
 * merge data as text and as XML, template file and document names, the document options used and
 * an upload file name. Every field starts null, and nothing here fills or cross-checks them.
 */
namespace update.Crm.Contracts.Services {
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using update.Crm.Contracts.Records;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeExecuteResults : MailMergeResultsBase {
        
        /// <summary>
        /// Each entry pairs a record uid with its table caption; the list is neither created nor
        /// copied here, so the setter stores the caller's instance.
        /// </summary>
        private System.Collections.Generic.IList<MailMergeResultRecord> recordsField;
        
        /// <summary>
        /// Text and XML forms of the merge data are independent fields; either, both or neither may
        /// be set, as nothing here enforces a choice.
        /// </summary>
        private string mergeDataTextField;

        private string mergeDataXmlField;
        
        private string templateFileNameField;
        
        private string templateDocumentNameField;
        
        private MailMergeDocumentOptions optionsField;
        
        private string uploadFileNameField;
        
        public System.Collections.Generic.IList<MailMergeResultRecord> Records {
            get {
                return this.recordsField;
            }
            set {
                this.recordsField = value;
            }
        }
        
        public string MergeDataText {
            get {
                return this.mergeDataTextField;
            }
            set {
                this.mergeDataTextField = value;
            }
        }
        
        public string MergeDataXml {
            get {
                return this.mergeDataXmlField;
            }
            set {
                this.mergeDataXmlField = value;
            }
        }
        
        public string TemplateFileName {
            get {
                return this.templateFileNameField;
            }
            set {
                this.templateFileNameField = value;
            }
        }
        
        public string TemplateDocumentName {
            get {
                return this.templateDocumentNameField;
            }
            set {
                this.templateDocumentNameField = value;
            }
        }
        
        /// <summary>
        /// Stored by reference, so later changes to the options object show through this property.
        /// </summary>
        public MailMergeDocumentOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public string UploadFileName {
            get {
                return this.uploadFileNameField;
            }
            set {
                this.uploadFileNameField = value;
            }
        }
    }
}
