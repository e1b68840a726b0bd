/*
 * Holds the encryption method for a mail merge as a free-form string with no default and no
 * validation, so it is null until assigned.
 */
namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeEncryptionOptions {
        
        private string methodField;
        
        public string Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
    }
}
