using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [Serializable]
    [DataContract]
    public enum BackupType
    {
        /// <summary>
        /// All
        /// </summary>
        [Description("Full Backup")]
        [EnumMember(Value = "Full")]
        Full = 0,

        /// <summary>
        /// Win directory
        /// </summary>
        [Description("Win Modules")]
        [EnumMember(Value = "Win")]
        Win = 1,

        /// <summary>
        /// Web directory
        /// </summary>
        [Description("CRM Web Site")]
        [EnumMember(Value = "WebSite")]
        WebSite = 2,

        /// <summary>
        /// Designer directory
        /// </summary>
        [Description("Designer Site")]
        [EnumMember(Value = "DesignerSite")]
        DesignerSite = 3,

        /// <summary>
        /// Backup CRM DB
        /// </summary>
        [Description("CRM Database")]
        [EnumMember(Value = "CrmDatabase")]
        CrmDatabase = 4,

        /// <summary>
        /// Backup Designer DB
        /// </summary>
        [Description("Designer Database")]
        [EnumMember(Value = "DesignerDatabase")]
        DesignerDatabase = 5
    }
}
