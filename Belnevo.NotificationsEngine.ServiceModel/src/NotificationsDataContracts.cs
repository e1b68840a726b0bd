/*
 * Defines the data contracts that WCF serializes inside the notification service's messages: a
 * change notification holding a list of per-field changes, an outgoing e-mail record, and a field
 * definition. Each class sets its wire name and namespace in its DataContract attribute, so
 * renaming a C# class leaves the XML unchanged. No DataMember sets a Name, so every member travels
 * under its property name, and renaming a property changes the wire format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Belnevo.NotificationsEngine.ServiceModel
{
    [DataContract(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.datacontracts", Name = "ChangeNotificationDto")]
    [System.Serializable]
    public class ChangeNotificationDto
    {
        /// <summary>
        /// Starts ChangedFields as an empty list so code that builds a notification can add to it
        /// at once. DataContractSerializer does not run this constructor when it reads a message,
        /// so a received instance whose ChangedFields element is absent keeps null.
        /// </summary>
        public ChangeNotificationDto()
        {
            ChangedFields = new List<FieldChangeDto>();
        }

        [DataMember]
        public long NotificationId { get; set; }

        [DataMember]
        public DateTime DateOfChange { get; set; }

        [DataMember]
        public long AuthorId { get; set; }

        [DataMember]
        public string AuthorUsername { get; set; }

        [DataMember]
        public string AuthorFullName { get; set; }

        [DataMember]
        public WatchlistSubscriptionDto NotificationSubscription { get; set; }

        [DataMember]
        public List<FieldChangeDto> ChangedFields { get; set; }

        [DataMember]
        public bool IsRead { get; set; }
    }

    [DataContract(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.datacontracts", Name = "EmailMessageDto")]
    [System.Serializable]
    public class EmailMessageDto
    {
        [DataMember]
        public long EmailMessageId { get; set; }

        [DataMember]
        public string From { get; set; }

        [DataMember]
        public string EmailTo { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public bool IsHtml { get; set; }

        [DataMember]
        public string EmailOpenTrackingUrl { get; set; }

        /// <summary>
        /// A string key for the e-mail. ConfirmEmailMessageAsSuccessfullyReadRequest identifies an
        /// e-mail by this kind of value instead of by EmailMessageId.
        /// </summary>
        [DataMember]
        public string EmailMessageHash { get; set; }
    }

    [DataContract(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.datacontracts", Name = "FieldChangeDto")]
    [System.Serializable]
    public class FieldChangeDto
    {
        [DataMember]
        public long FieldChangeId { get; set; }

        [DataMember]
        public long FieldDefinitionId { get; set; }

        [DataMember]
        public string FieldDefinitionName { get; set; }

        /// <summary>
        /// The type travels as free text, not an enum, so the contract itself enforces no set of
        /// allowed values.
        /// </summary>
        [DataMember]
        public string FieldDefinitionType { get; set; }

        /// <summary>
        /// Both values are strings whatever FieldDefinitionType says, so a number or a date arrives
        /// in its text form.
        /// </summary>
        [DataMember]
        public string UpdatedValue { get; set; }

        [DataMember]
        public string OldValue { get; set; }
    }

    [DataContract(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.datacontracts", Name = "FieldDefinitionDto")]
    [System.Serializable]
    public class FieldDefinitionDto
    {
        [DataMember]
        public long FieldDefinitionId { get; set; }

        [DataMember]
        public string FieldDefinitionName { get; set; }

        [DataMember]
        public string FieldDefinitionType { get; set; }
    }

}
