/*
 * Identifies one record that took part in a mail merge by its uid and the table caption text shown
 * for it; both are plain settable values with no defaults.
 */
namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts.Records;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeResultRecord {
        
        private RecordUid uidField;
        
        private string tableCaptionField;
        
        public RecordUid Uid {
            get {
                return this.uidField;
            }
            set {
                this.uidField = value;
            }
        }
        
        public string TableCaption {
            get {
                return this.tableCaptionField;
            }
            set {
                this.tableCaptionField = value;
            }
        }
    }
}
