/*
 * Data contract for the encryption settings passed to IOnDemandService.Create, built from the
 * agent's EncryptionConfiguration by an explicit cast.
 */
using System;
using System.Runtime.Serialization;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    [Serializable]
    [DataContract]
    public class EncryptionModel
    {
        [DataMember]
        public CryptographicAlgorithm CryptographicAlgorithm
        {
            get;
            set;
        }

        [DataMember]
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Null in gives null out, so callers must handle a null EncryptionModel. Otherwise the
        /// algorithm and the password are copied across as they are.
        /// </summary>
        public static explicit operator EncryptionModel(EncryptionConfiguration source)
        {
            if (source == null)
            {
                return null;
            }

            return new EncryptionModel
            {
                CryptographicAlgorithm = source.CryptographicAlgorithm,
                Password = source.Password
            };
        }
    }
}
