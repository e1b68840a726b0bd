namespace update.Crm.Schema
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;

    /// <content>Field Ids of the StockControl table.</content>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIdsAttribute("B7",Vertical=update.Lib.Contracts.VerticalType.CRM)]
    [FieldIdsAttribute("BV",Vertical=update.Lib.Contracts.VerticalType.SCM)]
    [FieldIdsAttribute("B7",Vertical=update.Lib.Contracts.VerticalType.DDS)]
    public static class StockControlFieldIds
    {
        /// <summary> Field Id 0. </summary>
        public const int StatNo = 0;
        
        /// <summary> Field Id 1. </summary>
        public const int SeqNo = 1;
        
        /// <summary> Field Id 2. </summary>
        public const int RepID = 2;
        
        /// <summary> Field Id 3. </summary>
        public const int Stock = 3;
        
        public static int StVType;
        
        public static int QtyFactor;
        
        public static int Date;
        
        public static int ForOwnProp;
        
        public static int Text;
        
        public static int DeliveryNoteNo;
        
        public static int InventoryType;
        
        public static int NoItems;

        [FieldId("NumberofInventory-EffectiveItems")]
        public static int NumberofInventoryEffectiveItems;
        
        public static int TransferToStock;
        
        public static int RepGrpID;
        
        public static int TransferToEmployeeID;
        
        public static int TransferToEmployeeGrpID;
        
        public static int Rep;
        
        public static int RepGrp;
        
        public static int TransferToEmployee;
        
        public static int TransferToEmployeeGrp;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
