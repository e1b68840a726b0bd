/*
 * Selectable encryption algorithms. EnumMember without a Value keeps the contract names equal to
 * the member names, such as "TripleDES", while Description gives display text such as "Triple
 * DES".
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [Serializable]
    [DataContract]
    public enum CryptographicAlgorithm
    {
        [EnumMember]
        [Description("Rijndael")]
        Rijndael = 0,

        [EnumMember]
        [Description("AES")] 
        AES = 1,

        [EnumMember]
        [Description("DES")]
        DES = 2,

        [EnumMember]
        [Description("Triple DES")]
        TripleDES = 3
    }
}
