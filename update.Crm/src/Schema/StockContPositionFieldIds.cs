namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the StockContPosition table.</content>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("B8",Vertical=update.Lib.Contracts.VerticalType.CRM)]
    [FieldIdsAttribute("BP",Vertical=update.Lib.Contracts.VerticalType.SCM)]
    [FieldIdsAttribute("B8",Vertical=update.Lib.Contracts.VerticalType.DDS)]
    public static class StockContPositionFieldIds
    {
                /// <summary> Field Id 0 of Key Record 'Stock Control'. </summary>
                public const int StockControlStatNo = 0;
        
                /// <summary> Field Id 1 of Key Record 'Stock Control'. </summary>
                public const int StockControlSeqNo = 1;
        
        public static int StatNo;
        
        public static int SeqNo;
        
        public static int ItemNo;
        
        public static int ItemName;
        
        public static int PackUnit;
        
        public static int Quantity;
        
        public static int OrderQty;
        
        public static int Text;
        
        public static int EnteredinInventory;
        
        public static int InventoryPositionNumber;
        
        public static int InventoryNumber;
        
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
