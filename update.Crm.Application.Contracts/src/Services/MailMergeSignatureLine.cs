/*
 * Describes signature lines for a merged document: each line has a name and a collection of
 * properties, and each property gets its value either directly or from a field or table caption
 * reached through a named relation. ToString on a property shows which of these sources is in use.
 */
namespace update.Crm.Contracts.Services {
    using System.Collections.ObjectModel;
    using System.CodeDom.Compiler;
    using System.Globalization;
    using update.Crm.Contracts;
    using System.Xml.Serialization;
    
    public partial class MailMergeSignatureLine {
        
        private string nameField;
        
        /// <summary>
        /// The collection starts null; assign one before adding properties.
        /// </summary>
        private System.Collections.ObjectModel.Collection<MailMergeSignatureLineProperty> propertiesField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public System.Collections.ObjectModel.Collection<MailMergeSignatureLineProperty> Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    public partial class MailMergeSignatureLineProperty {
        
        private string nameField;
        
        private string relationNameField;
        
        private string tableCaptionNameField;
        
        private string valueField;
        
        /// <summary>
        /// The field id is kept as a string, so nothing here parses it as a number.
        /// </summary>
        private string fieldIdField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string RelationName {
            get {
                return this.relationNameField;
            }
            set {
                this.relationNameField = value;
            }
        }
        
        public string TableCaptionName {
            get {
                return this.tableCaptionNameField;
            }
            set {
                this.tableCaptionNameField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string FieldId {
            get {
                return this.fieldIdField;
            }
            set {
                this.fieldIdField = value;
            }
        }
        
        /// <summary>
        /// Sources are checked in a fixed order: a non-null Value wins, then a non-empty FieldId,
        /// then a non-empty TableCaptionName, and with none set only the name is returned. An empty
        /// Value still counts as set, giving the name followed by value ''.
        /// </summary>
        public override string ToString() {
            if ((this.Value != null)) {
                return string.Format(CultureInfo.CurrentCulture, "{0} (value \'{1}\')", this.Name, this.Value);
            }
            // When both FieldId and TableCaptionName are set, only FieldId appears; RelationName
            // is printed as it stands, even when null.
            if ((!string.IsNullOrEmpty(this.FieldId))) {
                return string.Format(CultureInfo.CurrentCulture, "{0} (via relation \'{1}\' using field \'{2}\')", this.Name, this.RelationName, this.FieldId);
            }
            if ((!string.IsNullOrEmpty(this.TableCaptionName))) {
                return string.Format(CultureInfo.CurrentCulture, "{0} (via relation \'{1}\' using table caption \'{2}\')", this.Name, this.RelationName, this.TableCaptionName);
            }
            return this.Name;
        }
    }
}
