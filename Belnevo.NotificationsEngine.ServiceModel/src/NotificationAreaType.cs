/*
 * Defines where a notification is delivered. It is a flags enum, so several areas can be combined
 * in one value.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The members are distinct powers of two, so OR-ing them loses nothing: Dashboard | Email = 5,
    /// which serializes as the member names, "Dashboard Email".
    /// </summary>
    [Serializable]
    [DataContract(
        Namespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.DataContractsNamespace,
        Name = "NotificationAreaType")]
    [Flags]
    public enum NotificationAreaType
    {
        [EnumMember(Value = "Dashboard")]
        Dashboard = 1,

        [EnumMember(Value = "Popup")]
        Popup = 2,

        [EnumMember(Value = "Email")]
        Email = 4,

        [EnumMember(Value = "RecordOnly")]
        RecordOnly = 8
    }
}
