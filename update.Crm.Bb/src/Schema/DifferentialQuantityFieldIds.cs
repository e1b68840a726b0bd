using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for DifferentialQuantity Area
    /// </summary>
    [FieldIds("SM", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class DifferentialQuantityFieldIds {

        public const int ProdGrp = 0;
        public const int Product = 1;
        public const int ItemNo = 2;
        public const int SM1stBulkQty = 3;
        public const int SM2ndBulkQty = 4;
        public const int SM3rdBulkQty = 5;
        public const int SM4thBulkQty = 6;
        public const int SM5thBulkQty = 7;
        public const int SM6thBulkQty = 8;
        public const int SM7thBulkQty = 9;
        public const int SM8thBulkQty = 10;
        public const int SM9thBulkQty = 11;
        public const int SM10thBulkQty = 12;
        public const int New = 4010;
        public const int Upd = 4011;
        public const int DelCd = 4013;
        public const int Astnr = 4012;
        public const int CmCd = 4014;
        public const int FreeN1 = 18;
        public const int NewTime = 4015;
        public const int UpdTime = 4016;
    }
}
