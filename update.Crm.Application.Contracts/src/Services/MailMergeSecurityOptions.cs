/*
 * Security settings for a merged document: signature lines, encryption options and an information
 * rights management switch.
 */
namespace update.Crm.Contracts.Services {
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeSecurityOptions {
        
        /// <summary>
        /// Null rather than empty until assigned, so readers must check before iterating.
        /// </summary>
        private System.Collections.Generic.IList<MailMergeSignatureLine> signatureLinesField;
        
        private MailMergeEncryptionOptions encryptionField;
        
        private bool useInformationRightsManagementField;
        
        public MailMergeSecurityOptions() {
            // Rights management is on by default, unlike the other members, which start null;
            // callers must set it false to turn it off.
            this.useInformationRightsManagementField = true;
        }
        
        public System.Collections.Generic.IList<MailMergeSignatureLine> SignatureLines {
            get {
                return this.signatureLinesField;
            }
            set {
                this.signatureLinesField = value;
            }
        }
        
        /// <summary>
        /// Starts null; the encryption method itself lives in the referenced options object.
        /// </summary>
        public MailMergeEncryptionOptions Encryption {
            get {
                return this.encryptionField;
            }
            set {
                this.encryptionField = value;
            }
        }
        
        public bool UseInformationRightsManagement {
            get {
                return this.useInformationRightsManagementField;
            }
            set {
                this.useInformationRightsManagementField = value;
            }
        }
    }
}
