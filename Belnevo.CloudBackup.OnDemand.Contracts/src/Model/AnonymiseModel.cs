/*
 * Data contract carrying three string arrays, any of which may be null, that travel in
 * CreateModel.Anonymise. They are not copied when a CreateModel is cast to TestEnvironment.
 */
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    [DataContract]
    public class AnonymiseModel
    {
        [DataMember]
        public string[] InfoAreaIds
        {
            get;
            set;
        }

        [DataMember]
        public string[] AnonymiseTables
        {
            get;
            set;
        }

        [DataMember]
        public string[] AnonymiseTableFields
        {
            get;
            set;
        }
    }
}
