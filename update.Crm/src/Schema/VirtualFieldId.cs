namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Virtual field ids for transactional meta data.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "This is a distinct collection of field ids, there is no null value!")]
    public enum VirtualFieldId
    {
        /// <summary> The id of field NewUserId </summary>
        NewUserId = 4200,

        /// <summary> The id of field NewModule </summary>
        NewModule = 4201,

        /// <summary> The id of field NewFlag </summary>
        NewFlag = 4202,

        /// <summary> The id of field UpdStatNo </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdStatNo = 4203,

        /// <summary> The id of field UpdUserId </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdUserId = 4204,

        /// <summary> The id of field UpdModule </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdModule = 4205,

        /// <summary> The id of field UpdFlag </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdFlag = 4206,

        /// <summary> The id of field ComStatNo </summary>
        ComStatNo = 4207,

        /// <summary> The id of field ComDate </summary>
        ComDate = 4208,

        /// <summary> The id of field ComTime </summary>
        ComTime = 4209,

        /// <summary> The id of field NewUserName </summary>
        NewUserName = 4210,

        /// <summary> The id of field UpdUserName </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdUserName = 4211,

        /// <summary> The id of field Updl </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Updl", Justification = "Value's name equals XML name of field.")]
        Updl = 4215,

        /// <summary> The id of field NewUpdDeleteDateTime </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        NewUpdDeleteDateTime = 4222,

        /// <summary> The id of field LastSynced </summary>
        LastSynced = 4223,

        /// <summary> The id of field UpdTimestampDate </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdTimestampDate = 4224,

        /// <summary> The id of field UpdTimestampTime </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Upd", Justification = "Value's name equals XML name of field.")]
        UpdTimestampTime = 4225,

        /// <summary> The id of field Fingerprint </summary>
        Fingerprint = 4226,

        /// <summary> The id of field RecCount </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rec", Justification = "Value's name equals XML name of field.")]
        RecCount = 4230,
    }
}
