/*
 * Defines the XML shapes of the queue messages about contact updates, bounces, clicks, deleted
 * messages and generated segments, as XmlSerializer reads and writes them. Every type and root
 * element sits in one shared XML namespace, so a document whose elements use another namespace
 * does not bind to these classes. Scalar data travels as XML attributes, while the per-item data
 * sits in one detail array on each message. Every message carries a SiteID, and all but
 * MessageDeletedMessage also carry a MailingListID.
 */
using System;
using System.Xml.Serialization;

// The other JMS message classes of the Sync Middleware message format, beside the ones in DeliveryStatusMessage.cs.
namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Schema
{
    /// <summary>
    /// Enum values are read and written by member name, so the XML text has to match these
    /// upper-case names exactly.
    /// </summary>
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public enum ContactStatusType { ACTIVE, BOUNCED, TRASHED, UNSUBSCRIBED }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public enum BounceType { HARD, SOFT }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public enum LinkType { TEXT, IMAGE }

    /// <summary>
    /// One demographic field as an ID and a raw string value; this is the type
    /// ILyrisContactUpdateHandler.SetCrmFieldByLyrisDemographicValue receives to set one CRM field.
    /// </summary>
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class DemographicValueType
    {
        [XmlAttribute] public string ID { get; set; }
        [XmlAttribute] public string Value { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class RecipientDataType
    {
        [XmlAttribute] public string Email { get; set; }
        /// <summary>
        /// DateTime attributes use the xs:dateTime text form that XmlSerializer writes and expects.
        /// </summary>
        [XmlAttribute] public DateTime TimeStamp { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class OpenEventType
    {
        [XmlAttribute] public string Email { get; set; }
        [XmlAttribute] public DateTime TimeStamp { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    public class MessageDeletedDetailType
    {
        [XmlAttribute] public string MessageID { get; set; }
        [XmlAttribute] public DateTime TimeStamp { get; set; }
    }

    /// <summary>
    /// IsNullable = false keeps the serializer from writing the root as an xsi:nil element.
    /// </summary>
    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class ContactDataUpdateMessage
    {
        /// <summary>
        /// A named XmlElement maps the array to repeated ContactUpdateDetail elements directly
        /// under the root, with no wrapper element around them.
        /// </summary>
        [XmlElement("ContactUpdateDetail")] public ContactsUpdateDetailType[] ContactUpdateDetail { get; set; }
        [XmlAttribute] public string SiteID { get; set; }
        [XmlAttribute] public string MailingListID { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class BounceDetailsMessage
    {
        /// <summary>
        /// The click and bounce messages also name the sent message by MessageID at root level.
        /// </summary>
        [XmlElement("BounceDetail")] public BounceDetailType[] BounceDetail { get; set; }
        [XmlAttribute] public string MessageID { get; set; }
        [XmlAttribute] public string SiteID { get; set; }
        [XmlAttribute] public string MailingListID { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class ClickedDetailsMessage
    {
        [XmlElement("ClickedDetail")] public ClickedDetailType[] ClickedDetail { get; set; }
        [XmlAttribute] public string MessageID { get; set; }
        [XmlAttribute] public string SiteID { get; set; }
        [XmlAttribute] public string MailingListID { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class MessageDeletedMessage
    {
        /// <summary>
        /// Has no mailing list; each detail names a deleted message and the time it was deleted.
        /// </summary>
        [XmlElement("MessageDeletedDetail")] public MessageDeletedDetailType[] MessageDeletedDetail { get; set; }
        [XmlAttribute] public string SiteID { get; set; }
    }

    [XmlType(Namespace = "http://www.example.org/JMSMessageFormat")]
    [XmlRoot(Namespace = "http://www.example.org/JMSMessageFormat", IsNullable = false)]
    public class SegmentGeneratedMessage
    {
        [XmlElement("SegmentGeneratedDetail")] public SegmentGeneratedDetailType[] SegmentGeneratedDetail { get; set; }
        [XmlAttribute] public string SiteID { get; set; }
        [XmlAttribute] public string MailingListID { get; set; }
    }
}
