/*
 * Document-level settings for a mail merge: read-only and background flags, MIME type, keyword,
 * save-name template, security XML and document class. The constructor seeds DocumentClass and
 * DocSaveName; every other member starts at its type default, false or null.
 */
namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Records;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Data;
    using System.Xml.Serialization;
    
    public partial class MailMergeDocumentOptions {
        
        private bool readOnlyField;
        
        private bool backgroundField;
        
        private string mimeTypeField;
        
        private string keywordField;
        
        private string docSaveNameField;
        
        /// <summary>
        /// Security settings are kept as raw XML text; this class neither parses nor validates
        /// them.
        /// </summary>
        private string securityXmlField;
        
        private int documentClassField;
        
        public MailMergeDocumentOptions() {
            // Starts at -1 instead of 0; later assignments get no range check.
            this.documentClassField = -1;
            // Template with placeholders in braces; nothing here expands them, so the string is
            // stored as written, and a setter may replace it entirely, including with null.
            this.docSaveNameField = "letter_{tablecaption}_{rep}{extension}";
        }
        
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        public bool Background {
            get {
                return this.backgroundField;
            }
            set {
                this.backgroundField = value;
            }
        }
        
        public string MimeType {
            get {
                return this.mimeTypeField;
            }
            set {
                this.mimeTypeField = value;
            }
        }
        
        public string Keyword {
            get {
                return this.keywordField;
            }
            set {
                this.keywordField = value;
            }
        }
        
        public string DocSaveName {
            get {
                return this.docSaveNameField;
            }
            set {
                this.docSaveNameField = value;
            }
        }
        
        public string SecurityXml {
            get {
                return this.securityXmlField;
            }
            set {
                this.securityXmlField = value;
            }
        }
        
        public int DocumentClass {
            get {
                return this.documentClassField;
            }
            set {
                this.documentClassField = value;
            }
        }
    }
}
