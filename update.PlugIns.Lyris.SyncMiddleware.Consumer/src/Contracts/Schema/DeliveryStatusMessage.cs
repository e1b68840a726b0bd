using System.Xml.Serialization;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class DeliveryStatusMessage {
        
        private SentStatusType sentStatusField;
        
        private string messageIDField;
        
        private string siteIDField;
        
        private string mailingListIDField;
        
        /// <remarks/>
        public SentStatusType SentStatus {
            get {
                return this.sentStatusField;
            }
            set {
                this.sentStatusField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string SiteID {
            get {
                return this.siteIDField;
            }
            set {
                this.siteIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string MailingListID {
            get {
                return this.mailingListIDField;
            }
            set {
                this.mailingListIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class SentStatusType {
        
        private bool sentStatusField;
        
        private bool sentStatusFieldSpecified;
        
        private System.DateTime deliveryDateTimeField;
        
        private bool deliveryDateTimeFieldSpecified;
        
        /// <remarks/>
        [XmlAttribute()]
        public bool SentStatus {
            get {
                return this.sentStatusField;
            }
            set {
                this.sentStatusField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool SentStatusSpecified {
            get {
                return this.sentStatusFieldSpecified;
            }
            set {
                this.sentStatusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public System.DateTime DeliveryDateTime {
            get {
                return this.deliveryDateTimeField;
            }
            set {
                this.deliveryDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool DeliveryDateTimeSpecified {
            get {
                return this.deliveryDateTimeFieldSpecified;
            }
            set {
                this.deliveryDateTimeFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class SegmentGeneratedDetailType {

        private string[] emailField;

        private string segmentIDField;

        private System.DateTime timeStampField;

        /// <remarks/>
        [XmlElement("Email")]
        public string[] Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string SegmentID {
            get {
                return this.segmentIDField;
            }
            set {
                this.segmentIDField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public System.DateTime TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class ContactStatusDetailType {
        
        private System.DateTime timeStampField;
        
        private string emailField;
        
        private ContactStatusType statusField;
        
        /// <remarks/>
        [XmlAttribute()]
        public System.DateTime TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public ContactStatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class ContactsUpdateDetailType {

        private DemographicValueType[] demographicsField;

        private System.DateTime timeStampField;

        private string emailField;

        private string emailIDField;

        private ContactStatusType statusField;

        private bool statusFieldSpecified;

        private bool proofMemberField;

        private bool proofMemberFieldSpecified;

        private bool doubleOptinField;

        private bool doubleOptinFieldSpecified;

        /// <remarks/>
        [XmlArrayItem("Demographic", IsNullable = false)]
        public DemographicValueType[] Demographics {
            get {
                return this.demographicsField;
            }
            set {
                this.demographicsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public System.DateTime TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string EmailID {
            get {
                return this.emailIDField;
            }
            set {
                this.emailIDField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public ContactStatusType Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool StatusSpecified {
            get {
                return this.statusFieldSpecified;
            }
            set {
                this.statusFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool ProofMember {
            get {
                return this.proofMemberField;
            }
            set {
                this.proofMemberField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool ProofMemberSpecified {
            get {
                return this.proofMemberFieldSpecified;
            }
            set {
                this.proofMemberFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public bool DoubleOptin {
            get {
                return this.doubleOptinField;
            }
            set {
                this.doubleOptinField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool DoubleOptinSpecified {
            get {
                return this.doubleOptinFieldSpecified;
            }
            set {
                this.doubleOptinFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class BounceDetailType {
        
        private System.DateTime timeStampField;
        
        private string emailField;
        
        private BounceType typeField;
        
        private bool typeFieldSpecified;
        
        private string actionTakenField;
        
        /// <remarks/>
        [XmlAttribute()]
        public System.DateTime TimeStamp {
            get {
                return this.timeStampField;
            }
            set {
                this.timeStampField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public BounceType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string ActionTaken {
            get {
                return this.actionTakenField;
            }
            set {
                this.actionTakenField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class ClickedDetailType {
        
        private string emailField;
        
        private string linkField;
        
        private LinkType typeField;
        
        private bool typeFieldSpecified;
        
        private string labelField;
        
        /// <remarks/>
        [XmlAttribute()]
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public LinkType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class RecipientsDataMessage {
        
        private RecipientDataType[] recipientField;
        
        private string messageIDField;
        
        private string siteIDField;
        
        private string mailingListIDField;
        
        /// <remarks/>
        [XmlElement("Recipient")]
        public RecipientDataType[] Recipient {
            get {
                return this.recipientField;
            }
            set {
                this.recipientField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string SiteID {
            get {
                return this.siteIDField;
            }
            set {
                this.siteIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string MailingListID {
            get {
                return this.mailingListIDField;
            }
            set {
                this.mailingListIDField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class EmailOpenMessage {
        
        private OpenEventType[] openEventField;
        
        private string messageIDField;
        
        private string siteIDField;
        
        private string mailingListIDField;
        
        /// <remarks/>
        [XmlElement("OpenEvent")]
        public OpenEventType[] OpenEvent {
            get {
                return this.openEventField;
            }
            set {
                this.openEventField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string MessageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string SiteID {
            get {
                return this.siteIDField;
            }
            set {
                this.siteIDField = value;
            }
        }
        
        /// <remarks/>
        [XmlAttribute()]
        public string MailingListID {
            get {
                return this.mailingListIDField;
            }
            set {
                this.mailingListIDField = value;
            }
        }
    }
}
