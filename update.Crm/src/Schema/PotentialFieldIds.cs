namespace update.Crm.Schema
{
	using update.Lib.Contracts;
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("PO", Vertical=VerticalType.VerticalFull)]
	[FieldIdsAttribute("PO", Vertical=VerticalType.VerticalRRB)]
	public static class PotentialFieldIds
	{

        ///<summary>"Year", "Year", ""</summary>
        public static int Year;

        ///<summary>"OwnPotential", "OwnPotential", ""</summary>
        public static int OwnPotential;

        ///<summary>"Competition", "Competition", ""</summary>
        public static int Competition;

        ///<summary>"Revenue", "Revenue", ""</summary>
        public static int Revenue;

        ///<summary>"Discnt", "Discnt", ""</summary>
        public static int Discnt;

        ///<summary>"Margin", "Margin", ""</summary>
        public static int Margin;

        ///<summary>"MarginP", "MarginP", ""</summary>
        public static int MarginP;

        ///<summary>"PotentialSales", "Potential Sales", ""</summary>
        [FieldIdAttribute("PO", "Potential-Sales")]
        public static int PotentialSales;

        ///<summary>"SalesDiscount", "Sales Discount", ""</summary>
        [FieldIdAttribute("PO", "Sales-Discount")]
        public static int SalesDiscount;

        ///<summary>"Costs", "Costs", ""</summary>
        public static int Costs;

        ///<summary>"Competitor", "Competitor", ""</summary>
        public static int Competitor;

        ///<summary>"Competitor2", "Competitor2", ""</summary>
        public static int Competitor2;

        ///<summary>"Competitor3", "Competitor3", ""</summary>
        public static int Competitor3;

        ///<summary>"Objection", "Objection", ""</summary>
        public static int Objection;

        ///<summary>"Objection2", "Objection2", ""</summary>
        public static int Objection2;

        ///<summary>"Objection3", "Objection3", ""</summary>
        public static int Objection3;

        ///<summary>"New", "4010", ""</summary>
        public const int New = 4010;

        ///<summary>"Upd", "4011", ""</summary>
        public const int Upd = 4011;

        ///<summary>"DelCd", "4013", ""</summary>
        public const int DelCd = 4013;

        ///<summary>"Astnr", "4012", ""</summary>
        public const int Astnr = 4012;

        ///<summary>"CmCd", "4014", ""</summary>
        public const int CmCd = 4014;

        ///<summary>"CoGrp", "CoGrp", ""</summary>
        public static int CoGrp;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public static int CoNo;

        ///<summary>"Currency", "4005", ""</summary>
        public const int Currency = 4005;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
