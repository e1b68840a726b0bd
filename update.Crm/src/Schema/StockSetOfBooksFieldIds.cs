namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the StockSetOfBooks table.</content>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("BB",Vertical=update.Lib.Contracts.VerticalType.CRM)]
    [FieldIdsAttribute("BB",Vertical=update.Lib.Contracts.VerticalType.SCM)]
    public static class StockSetOfBooksFieldIds
    {
        /// <summary> Field Id 0. </summary>
        public const int Stock = 0;
        
        /// <summary> Field Id 1. </summary>
        public const int SetofBooks = 1;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int TenantNo = 4003;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
