namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the Stock table.</content>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("B6",Vertical=update.Lib.Contracts.VerticalType.CRM)]
    [FieldIdsAttribute("BS",Vertical=update.Lib.Contracts.VerticalType.SCM)]
    [FieldIdsAttribute("B6",Vertical=update.Lib.Contracts.VerticalType.DDS)]
    public static class StockFieldIds
    {
        public static int RepID;
        
        public static int Stock;
        
        public static int ItemNo;
        
        public static int ItemName;
        
        public static int PackUnit;
        
        public static int QtyUnit;

        [FieldId("QtyStock-Taking1")]
        public static int QtyStockTaking1;

        [FieldId("QtyStock-Taking2")]
        public static int QtyStockTaking2;
        
        public static int QtyCount1;
        
        public static int QtyCount2;
        
        public static int QuantityofCountedBasicUnits;
        
        public static int Countedon;
        
        public static int NoRestrics;
        
        public static int Negstockallowed;
        
        [FieldId("LastStock-TakingDate")]
        public static int LastStockTakingDate;
        
        public static int InventoryPositionNumber;
        
        public static int RepGrpID;
        
        public static int Rep;
        
        public static int RepGrp;
        
        public static int ItemMaster;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
