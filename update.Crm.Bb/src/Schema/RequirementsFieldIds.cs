namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.Requirements.</summary>
	[FieldIds("BF", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class RequirementsFieldIds
	{
		/// <summary>ProdGrp</summary>
		public const int ProdGrp=0;
		/// <summary>Product</summary>
		public static int Product;
		/// <summary>Date</summary>
		public static int Date;
		/// <summary>StatNo</summary>
		public static int StatNo;
		/// <summary>SeqNo</summary>
		public static int SeqNo;
		/// <summary>VisitFrq</summary>
		public static int VisitFrq;
		/// <summary>VisitUnit</summary>
		public static int VisitUnit;
		/// <summary>Text</summary>
		public static int Text;
		/// <summary>FreeK1</summary>
		public static int FreeK1;
		/// <summary>FreeK2</summary>
		public static int FreeK2;
		/// <summary>FreeK3</summary>
		public static int FreeK3;
		/// <summary>FreeC1</summary>
		public static int FreeC1;
		/// <summary>FreeC2</summary>
		public static int FreeC2;
		/// <summary>FreeC3</summary>
		public static int FreeC3;
		/// <summary>FreeN1</summary>
		public static int FreeN1;
		/// <summary>FreeN2</summary>
		public static int FreeN2;
		/// <summary>FreeN3</summary>
		public static int FreeN3;
		/// <summary>FreeD1</summary>
		public static int FreeD1;
		/// <summary>FreeD2</summary>
		public static int FreeD2;
		/// <summary>FreeD3</summary>
		public static int FreeD3;
		/// <summary>FreeL1</summary>
		public static int FreeL1;
		/// <summary>FreeL2</summary>
		public static int FreeL2;
		/// <summary>FreeL3</summary>
		public static int FreeL3;
		/// <summary>Person</summary>
		public static int Person;
		/// <summary>New</summary>
		public const int New=4010;
		/// <summary>Upd</summary>
		public const int Upd=4011;
		/// <summary>DelCd</summary>
		public const int DelCd=4013;
		/// <summary>Astnr</summary>
		public const int Astnr=4012;
		/// <summary>CmCd</summary>
		public const int CmCd=4014;
		/// <summary>Department</summary>
		public const int Department=29;
		/// <summary>FreeDec1</summary>
		public static int FreeDec1;
		/// <summary>FreeDec2</summary>
		public static int FreeDec2;
		/// <summary>FreeDec3</summary>
		public static int FreeDec3;
		/// <summary>FreeP1</summary>
		public static int FreeP1;
		/// <summary>FreeP2</summary>
		public static int FreeP2;
		/// <summary>FreeP3</summary>
		public static int FreeP3;
		/// <summary>CoGrp</summary>
		public static int CoGrp;
		/// <summary>CoNo</summary>
		public static int CoNo;
		/// <summary>PeGrp</summary>
		public static int PeGrp;
		/// <summary>PeNo</summary>
		public static int PeNo;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
