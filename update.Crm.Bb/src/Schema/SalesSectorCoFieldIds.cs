namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.SalesSectorCo.</summary>
	[FieldIds("VF", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesSectorCoFieldIds
	{
		/// <summary>CoGrp</summary>
		public const int CoGrp=0;
		/// <summary>CoNo</summary>
		public const int CoNo=1;
		/// <summary>SalesOrg</summary>
		public const int SalesOrg=2;
		/// <summary>SalesChannel</summary>
		public const int SalesChannel=3;
		/// <summary>Branch</summary>
		public const int Branch=4;
		/// <summary>StatNo</summary>
		public const int StatNo=5;
		/// <summary>SeqNo</summary>
		public const int SeqNo=6;
		/// <summary>Area</summary>
		public const int Area=7;
		/// <summary>PaymCond</summary>
		public const int PaymCond=8;
		/// <summary>DelivCond1</summary>
		public const int DelivCond1=9;
		/// <summary>DelivCond2</summary>
		public const int DelivCond2=10;
		/// <summary>CorpPriceList</summary>
		public const int CorpPriceList=11;
		/// <summary>PartialDeliv</summary>
		public const int PartialDeliv=12;
		/// <summary>DispatchCondition</summary>
		public const int DispatchCondition=13;
		/// <summary>Currency</summary>
		public const int Currency=4005;
		/// <summary>SalesRepID</summary>
		public const int SalesRepID=15;
		/// <summary>SalesSectorCoName</summary>
		public const int SalesSectorCoName=16;
		/// <summary>Document1</summary>
		public const int Document1=17;
		/// <summary>Document2</summary>
		public const int Document2=18;
		/// <summary>MatchupStatus</summary>
		public const int MatchupStatus=19;
		/// <summary>MatchupDate</summary>
		public const int MatchupDate=20;
		/// <summary>MatchupTime</summary>
		public const int MatchupTime=21;
		/// <summary>MatchupMode</summary>
		public const int MatchupMode=22;
		/// <summary>Text</summary>
		public const int Text=23;
		/// <summary>FreeK1</summary>
		public const int FreeK1=24;
		/// <summary>FreeK2</summary>
		public const int FreeK2=25;
		/// <summary>FreeK3</summary>
		public const int FreeK3=26;
		/// <summary>FreeK4</summary>
		public const int FreeK4=27;
		/// <summary>FreeK5</summary>
		public const int FreeK5=28;
		/// <summary>FreeC1</summary>
		public const int FreeC1=29;
		/// <summary>FreeC2</summary>
		public const int FreeC2=30;
		/// <summary>FreeC3</summary>
		public const int FreeC3=31;
		/// <summary>FreeC4</summary>
		public const int FreeC4=32;
		/// <summary>FreeC5</summary>
		public const int FreeC5=33;
		/// <summary>FreeN1</summary>
		public const int FreeN1=34;
		/// <summary>FreeN2</summary>
		public const int FreeN2=35;
		/// <summary>FreeN3</summary>
		public const int FreeN3=36;
		/// <summary>FreeN4</summary>
		public const int FreeN4=37;
		/// <summary>FreeN5</summary>
		public const int FreeN5=38;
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
		/// <summary>SalesRepGrpID</summary>
		public const int SalesRepGrpID=44;
		/// <summary>SalesRep</summary>
		public const int SalesRep=45;
		/// <summary>SalesRepGrp</summary>
		public const int SalesRepGrp=46;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
