/*
 * Carries the DocumentInfo produced when a mail merge completes; it stays null until assigned.
 */
namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeCompleteResults {
        
        private DocumentInfo documentInfoField;
        
        public DocumentInfo DocumentInfo {
            get {
                return this.documentInfoField;
            }
            set {
                this.documentInfoField = value;
            }
        }
    }
}
