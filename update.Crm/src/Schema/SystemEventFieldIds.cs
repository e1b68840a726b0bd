namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the SystemEvent table.</content>
    /// <summary>
    /// Provides constants for field ids of the SystemEvent table.
    /// </summary>
    [FieldIdsAttribute("03")]
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class SystemEventFieldIds
    {
        /// <summary> The id of field No1 </summary>
        public const int No1 = 0;

        /// <summary> The id of field No2 </summary>
        public const int No2 = 1;

        /// <summary> The id of field Date </summary>
        public const int Date = 2;

        /// <summary> The id of field Time </summary>
        public const int Time = 3;

        /// <summary> The id of field User </summary>
        public const int User = 4;

        /// <summary> The id of field No </summary>
        public const int No = 5;

        /// <summary> The id of field File </summary>
        public const int File = 6;

        /// <summary> The id of field ErrorNo </summary>
        public const int ErrorNo = 7;

        /// <summary> The id of field Checked </summary>
        public const int Checked = 8;

        /// <summary> The id of field Text </summary>
        public const int Text = 9;
        /// <summary> The id of field New </summary>
        public const int New = 4010;

        /// <summary> The id of field Upd </summary>
        public const int Upd = 4011;

        /// <summary> The id of field DelCd </summary>
        public const int DelCd = 4013;

        /// <summary> The id of field Astnr </summary>
        public const int Astnr = 4012;

        /// <summary> The id of field CmCd </summary>
        public const int CmCd = 4014;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
