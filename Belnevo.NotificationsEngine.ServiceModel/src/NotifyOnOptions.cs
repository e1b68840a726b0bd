/*
 * Chooses whether a watchlist subscription reacts to any change of the item or only to changes of
 * listed fields.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.Runtime.Serialization;


    [Serializable]
    [DataContract(
        Namespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.DataContractsNamespace,
        Name = "NotifyOnOptions")]
    public enum NotifyOnOptions
    {
        /// <summary>
        /// The underlying values are implicit: EveryChange = 0 and ChangeOnSpecificField = 1, so an
        /// unset field reads as EveryChange.
        /// </summary>
        [EnumMember(Value = "EveryChange")]
        EveryChange,

        [EnumMember(Value = "ChangeOnSpecificField")]
        ChangeOnSpecificField,
    }
}
