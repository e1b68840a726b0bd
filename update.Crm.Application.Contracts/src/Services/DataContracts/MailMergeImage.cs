/*
 * Serializable mail merge image: its name, raw bytes and content type string.
 */
using System;

namespace update.Crm.Contracts.Services.DataContracts
{
    [Serializable]
    public class MailMergeImage
    {
        #region Properties
        public string Name { get; set; }
        public byte[] Data { get; set; }
        public string ContentType { get; set; }
        #endregion
    }
}
