/*
 * Data contract pairing an ErrorUid with a message; the data contract serializer writes only the
 * two members marked DataMember.
 */
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [DataContract(Namespace = "http://schema.vendor.example/crm/services")]
    public class CrmFault
    {
        #region Public properties
        [DataMember]
        public ErrorUid ErrorUid { get; set; }

        [DataMember]
        public string Message { get; set; }
        #endregion
    }
}
