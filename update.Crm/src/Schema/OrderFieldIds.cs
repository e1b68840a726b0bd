namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("AU")]
	public static class OrderFieldIds
	{

        ///<summary>"StatNo", "StatNo", ""</summary>
        public static int StatNo;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public static int SeqNo;

        ///<summary>"CustOrderNo", "Customer Order Number", ""</summary>
        public static int CustOrderNo;

        ///<summary>"RepID", "Falls dieser Auftrag einem Vertriebsrepresentativ zugeordnet ist, hier den Vertriebsrepresentativ REP.ID angeben.", ""</summary>
        public static int RepID;

        ///<summary>"Currency", "4005", ""</summary>
        public const int Currency = 4005;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public static int FreeK1;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public static int FreeK2;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public static int FreeK3;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public static int FreeC1;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public static int FreeC2;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public static int FreeC3;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public static int FreeN1;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public static int FreeN2;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public static int FreeN3;

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public static int FreeD1;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public static int FreeD2;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public static int FreeD3;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public static int FreeL1;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public static int FreeL2;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public static int FreeL3;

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

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public static int FreeDec1;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public static int FreeDec2;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public static int FreeDec3;

        ///<summary>"FreeK4", "FreeK4", ""</summary>
        public static int FreeK4;

        ///<summary>"FreeK5", "FreeK5", ""</summary>
        public static int FreeK5;

        ///<summary>"FreeC4", "FreeC4", ""</summary>
        public static int FreeC4;

        ///<summary>"FreeC5", "FreeC5", ""</summary>
        public static int FreeC5;

        ///<summary>"FreeDec4", "FreeDec4", ""</summary>
        public static int FreeDec4;

        ///<summary>"FreeDec5", "FreeDec5", ""</summary>
        public static int FreeDec5;

        ///<summary>"CoGrp", "CoGrp", ""</summary>
        public static int CoGrp;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public static int CoNo;

        ///<summary>"RepGrpID", "RepGrpID", ""</summary>
        public static int RepGrpID;

        ///<summary>"Rep", "Rep", ""</summary>
        public static int Rep;

        ///<summary>"RepGrp", "RepGrp", ""</summary>
        public static int RepGrp;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
