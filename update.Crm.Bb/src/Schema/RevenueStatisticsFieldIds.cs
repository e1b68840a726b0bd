namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.RevenueStatistics.</summary>
	[FieldIds("ST", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class RevenueStatisticsFieldIds
	{
		/// <summary>Year</summary>
		public const int Year=0;
		/// <summary>Month</summary>
		public const int Month=1;
		/// <summary>Department</summary>
		public const int Department=2;
		/// <summary>ProductGroup</summary>
		public const int ProductGroup=3;
		/// <summary>Product</summary>
		public const int Product=4;
		/// <summary>Article</summary>
		public const int Article=5;
		/// <summary>Unit</summary>
		public const int Unit=6;
		/// <summary>ItemNo</summary>
		public const int ItemNo=7;
		/// <summary>ObservationPeriod</summary>
		public const int ObservationPeriod=8;
		/// <summary>RepID</summary>
		public const int RepID=9;
		/// <summary>Area</summary>
		public const int Area=10;
		/// <summary>ST0RevCol</summary>
		public const int ST0RevCol=11;
		/// <summary>ST1RevCol</summary>
		public const int ST1RevCol=12;
		/// <summary>ST2RevCol</summary>
		public const int ST2RevCol=13;
		/// <summary>ST3RevCol</summary>
		public const int ST3RevCol=14;
		/// <summary>ST4RevCol</summary>
		public const int ST4RevCol=15;
		/// <summary>ST5RevCol</summary>
		public const int ST5RevCol=16;
		/// <summary>ST6RevCol</summary>
		public const int ST6RevCol=17;
		/// <summary>ST7RevCol</summary>
		public const int ST7RevCol=18;
		/// <summary>ST8RevCol</summary>
		public const int ST8RevCol=19;
		/// <summary>ST1RevRow</summary>
		public const int ST1RevRow=20;
		/// <summary>ST2RevRow</summary>
		public const int ST2RevRow=21;
		/// <summary>ST3RevRow</summary>
		public const int ST3RevRow=22;
		/// <summary>ST4RevRow</summary>
		public const int ST4RevRow=23;
		/// <summary>ST5RevRow</summary>
		public const int ST5RevRow=24;
		/// <summary>ST6RevRow</summary>
		public const int ST6RevRow=25;
		/// <summary>ST7RevRow</summary>
		public const int ST7RevRow=26;
		/// <summary>ST8RevRow</summary>
		public const int ST8RevRow=27;
		/// <summary>ST9RevRow</summary>
		public const int ST9RevRow=28;
		/// <summary>ST10RevRow</summary>
		public const int ST10RevRow=29;
		/// <summary>ST11RevRow</summary>
		public const int ST11RevRow=30;
		/// <summary>ST12RevRow</summary>
		public const int ST12RevRow=31;
		/// <summary>Total</summary>
		public const int Total=32;
		/// <summary>Plan</summary>
		public const int Plan=33;
		/// <summary>TargPerfComp</summary>
		public const int TargPerfComp=34;
		/// <summary>ST1RevDate</summary>
		public const int ST1RevDate=35;
		/// <summary>ST2RevDate</summary>
		public const int ST2RevDate=36;
		/// <summary>ST3RevDate</summary>
		public const int ST3RevDate=37;
		/// <summary>ST4RevDate</summary>
		public const int ST4RevDate=38;
		/// <summary>ST5RevDate</summary>
		public const int ST5RevDate=39;
		/// <summary>ST6RevDate</summary>
		public const int ST6RevDate=40;
		/// <summary>ST7RevDate</summary>
		public const int ST7RevDate=41;
		/// <summary>ST8RevDate</summary>
		public const int ST8RevDate=42;
		/// <summary>ST9RevDate</summary>
		public const int ST9RevDate=43;
		/// <summary>ST10RevDate</summary>
		public const int ST10RevDate=44;
		/// <summary>ST11RevDate</summary>
		public const int ST11RevDate=45;
		/// <summary>ST12RevDate</summary>
		public const int ST12RevDate=46;
		/// <summary>PresRevDate</summary>
		public const int PresRevDate=47;
		/// <summary>ST1CurrRev</summary>
		public const int ST1CurrRev=48;
		/// <summary>ST2CurrRev</summary>
		public const int ST2CurrRev=49;
		/// <summary>ST3CurrRev</summary>
		public const int ST3CurrRev=50;
		/// <summary>ST4CurrRev</summary>
		public const int ST4CurrRev=51;
		/// <summary>ST5CurrRev</summary>
		public const int ST5CurrRev=52;
		/// <summary>ST6CurrRev</summary>
		public const int ST6CurrRev=53;
		/// <summary>ST7CurrRev</summary>
		public const int ST7CurrRev=54;
		/// <summary>ST8CurrRev</summary>
		public const int ST8CurrRev=55;
		/// <summary>ST9CurrRev</summary>
		public const int ST9CurrRev=56;
		/// <summary>ST10CurrRev</summary>
		public const int ST10CurrRev=57;
		/// <summary>ST11CurrRev</summary>
		public const int ST11CurrRev=58;
		/// <summary>ST12CurrRev</summary>
		public const int ST12CurrRev=59;
		/// <summary>TotalCurrRev</summary>
		public const int TotalCurrRev=60;
		/// <summary>ST1RevPY</summary>
		public const int ST1RevPY=61;
		/// <summary>ST2RevPY</summary>
		public const int ST2RevPY=62;
		/// <summary>ST3RevPY</summary>
		public const int ST3RevPY=63;
		/// <summary>ST4RevPY</summary>
		public const int ST4RevPY=64;
		/// <summary>ST5RevPY</summary>
		public const int ST5RevPY=65;
		/// <summary>ST6RevPY</summary>
		public const int ST6RevPY=66;
		/// <summary>ST7RevPY</summary>
		public const int ST7RevPY=67;
		/// <summary>ST8RevPY</summary>
		public const int ST8RevPY=68;
		/// <summary>ST9RevPY</summary>
		public const int ST9RevPY=69;
		/// <summary>ST10RevPY</summary>
		public const int ST10RevPY=70;
		/// <summary>ST11RevPY</summary>
		public const int ST11RevPY=71;
		/// <summary>ST12RevPY</summary>
		public const int ST12RevPY=72;
		/// <summary>TotalRevPY</summary>
		public const int TotalRevPY=73;
		/// <summary>ST1RevDevP</summary>
		public const int ST1RevDevP=74;
		/// <summary>ST2RevDevP</summary>
		public const int ST2RevDevP=75;
		/// <summary>ST3RevDevP</summary>
		public const int ST3RevDevP=76;
		/// <summary>ST4RevDevP</summary>
		public const int ST4RevDevP=77;
		/// <summary>ST5RevDevP</summary>
		public const int ST5RevDevP=78;
		/// <summary>ST6RevDevP</summary>
		public const int ST6RevDevP=79;
		/// <summary>ST7RevDevP</summary>
		public const int ST7RevDevP=80;
		/// <summary>ST8RevDevP</summary>
		public const int ST8RevDevP=81;
		/// <summary>ST9RevDevP</summary>
		public const int ST9RevDevP=82;
		/// <summary>ST10RevDevP</summary>
		public const int ST10RevDevP=83;
		/// <summary>ST11RevDevP</summary>
		public const int ST11RevDevP=84;
		/// <summary>ST12RevDevP</summary>
		public const int ST12RevDevP=85;
		/// <summary>TotalRevDevP</summary>
		public const int TotalRevDevP=86;
		/// <summary>ST1RevDevAbs</summary>
		public const int ST1RevDevAbs=87;
		/// <summary>ST2RevDevAbs</summary>
		public const int ST2RevDevAbs=88;
		/// <summary>ST3RevDevAbs</summary>
		public const int ST3RevDevAbs=89;
		/// <summary>ST4RevDevAbs</summary>
		public const int ST4RevDevAbs=90;
		/// <summary>ST5RevDevAbs</summary>
		public const int ST5RevDevAbs=91;
		/// <summary>ST6RevDevAbs</summary>
		public const int ST6RevDevAbs=92;
		/// <summary>ST7RevDevAbs</summary>
		public const int ST7RevDevAbs=93;
		/// <summary>ST8RevDevAbs</summary>
		public const int ST8RevDevAbs=94;
		/// <summary>ST9RevDevAbs</summary>
		public const int ST9RevDevAbs=95;
		/// <summary>ST10RevDevAbs</summary>
		public const int ST10RevDevAbs=96;
		/// <summary>ST11RevDevAbs</summary>
		public const int ST11RevDevAbs=97;
		/// <summary>ST12RevDevAbs</summary>
		public const int ST12RevDevAbs=98;
		/// <summary>TotalRevDevAbs</summary>
		public const int TotalRevDevAbs=99;
		/// <summary>ST1CurrRevCum</summary>
		public const int ST1CurrRevCum=100;
		/// <summary>ST2CurrRevCum</summary>
		public const int ST2CurrRevCum=101;
		/// <summary>ST3CurrRevCum</summary>
		public const int ST3CurrRevCum=102;
		/// <summary>ST4CurrRevCum</summary>
		public const int ST4CurrRevCum=103;
		/// <summary>ST5CurrRevCum</summary>
		public const int ST5CurrRevCum=104;
		/// <summary>ST6CurrRevCum</summary>
		public const int ST6CurrRevCum=105;
		/// <summary>ST7CurrRevCum</summary>
		public const int ST7CurrRevCum=106;
		/// <summary>ST8CurrRevCum</summary>
		public const int ST8CurrRevCum=107;
		/// <summary>ST9CurrRevCum</summary>
		public const int ST9CurrRevCum=108;
		/// <summary>ST10CurrRevCum</summary>
		public const int ST10CurrRevCum=109;
		/// <summary>ST11CurrRevCum</summary>
		public const int ST11CurrRevCum=110;
		/// <summary>ST12CurrRevCum</summary>
		public const int ST12CurrRevCum=111;
		/// <summary>ST1RevPYCum</summary>
		public const int ST1RevPYCum=112;
		/// <summary>ST2RevPYCum</summary>
		public const int ST2RevPYCum=113;
		/// <summary>ST3RevPYCum</summary>
		public const int ST3RevPYCum=114;
		/// <summary>ST4RevPYCum</summary>
		public const int ST4RevPYCum=115;
		/// <summary>ST5RevPYCum</summary>
		public const int ST5RevPYCum=116;
		/// <summary>ST6RevPYCum</summary>
		public const int ST6RevPYCum=117;
		/// <summary>ST7RevPYCum</summary>
		public const int ST7RevPYCum=118;
		/// <summary>ST8RevPYCum</summary>
		public const int ST8RevPYCum=119;
		/// <summary>ST9RevPYCum</summary>
		public const int ST9RevPYCum=120;
		/// <summary>ST10RevPYCum</summary>
		public const int ST10RevPYCum=121;
		/// <summary>ST11RevPYCum</summary>
		public const int ST11RevPYCum=122;
		/// <summary>ST12RevPYCum</summary>
		public const int ST12RevPYCum=123;
		/// <summary>ST1RevDevCumP</summary>
		public const int ST1RevDevCumP=124;
		/// <summary>ST2RevDevCumP</summary>
		public const int ST2RevDevCumP=125;
		/// <summary>ST3RevDevCumP</summary>
		public const int ST3RevDevCumP=126;
		/// <summary>ST4RevDevCumP</summary>
		public const int ST4RevDevCumP=127;
		/// <summary>ST5RevDevCumP</summary>
		public const int ST5RevDevCumP=128;
		/// <summary>ST6RevDevCumP</summary>
		public const int ST6RevDevCumP=129;
		/// <summary>ST7RevDevCumP</summary>
		public const int ST7RevDevCumP=130;
		/// <summary>ST8RevDevCumP</summary>
		public const int ST8RevDevCumP=131;
		/// <summary>ST9RevDevCumP</summary>
		public const int ST9RevDevCumP=132;
		/// <summary>ST10RevDevCumP</summary>
		public const int ST10RevDevCumP=133;
		/// <summary>ST11RevDevCumP</summary>
		public const int ST11RevDevCumP=134;
		/// <summary>ST12RevDevCumP</summary>
		public const int ST12RevDevCumP=135;
		/// <summary>ST1RevDevCumAbs</summary>
		public const int ST1RevDevCumAbs=136;
		/// <summary>ST2RevDevCumAbs</summary>
		public const int ST2RevDevCumAbs=137;
		/// <summary>ST3RevDevCumAbs</summary>
		public const int ST3RevDevCumAbs=138;
		/// <summary>ST4RevDevCumAbs</summary>
		public const int ST4RevDevCumAbs=139;
		/// <summary>ST5RevDevCumAbs</summary>
		public const int ST5RevDevCumAbs=140;
		/// <summary>ST6RevDevCumAbs</summary>
		public const int ST6RevDevCumAbs=141;
		/// <summary>ST7RevDevCumAbs</summary>
		public const int ST7RevDevCumAbs=142;
		/// <summary>ST8RevDevCumAbs</summary>
		public const int ST8RevDevCumAbs=143;
		/// <summary>ST9RevDevCumAbs</summary>
		public const int ST9RevDevCumAbs=144;
		/// <summary>ST10RevDevCumAbs</summary>
		public const int ST10RevDevCumAbs=145;
		/// <summary>ST11RevDevCumAbs</summary>
		public const int ST11RevDevCumAbs=146;
		/// <summary>ST12RevDevCumAbs</summary>
		public const int ST12RevDevCumAbs=147;
		/// <summary>RevPlanDate</summary>
		public const int RevPlanDate=148;
		/// <summary>RevPlanCurr</summary>
		public const int RevPlanCurr=149;
		/// <summary>RevPlanPrevPY</summary>
		public const int RevPlanPrevPY=150;
		/// <summary>RevTargPerfCurrP</summary>
		public const int RevTargPerfCurrP=151;
		/// <summary>RevTargPerfAbs</summary>
		public const int RevTargPerfAbs=152;
		/// <summary>RevTargPerfPYP</summary>
		public const int RevTargPerfPYP=153;
		/// <summary>RevTargPerfAbs2</summary>
		public const int RevTargPerfAbs2=154;
		/// <summary>FreeN1</summary>
		public const int FreeN1=155;
		/// <summary>FreeN2</summary>
		public const int FreeN2=156;
		/// <summary>FreeN3</summary>
		public const int FreeN3=157;
		/// <summary>FreeN4</summary>
		public const int FreeN4=158;
		/// <summary>FreeN5</summary>
		public const int FreeN5=159;
		/// <summary>FreeK1</summary>
		public const int FreeK1=160;
		/// <summary>FreeK2</summary>
		public const int FreeK2=161;
		/// <summary>FreeK3</summary>
		public const int FreeK3=162;
		/// <summary>FreeC1</summary>
		public const int FreeC1=163;
		/// <summary>FreeC2</summary>
		public const int FreeC2=164;
		/// <summary>FreeC3</summary>
		public const int FreeC3=165;
		/// <summary>FreeD1</summary>
		public const int FreeD1=166;
		/// <summary>FreeD2</summary>
		public const int FreeD2=167;
		/// <summary>FreeD3</summary>
		public const int FreeD3=168;
		/// <summary>FreeL1</summary>
		public const int FreeL1=169;
		/// <summary>FreeL2</summary>
		public const int FreeL2=170;
		/// <summary>FreeL3</summary>
		public const int FreeL3=171;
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
		/// <summary>Currency</summary>
		public const int Currency=4005;
		/// <summary>CoGrp</summary>
		public static int CoGrp;
		/// <summary>CoNo</summary>
		public static int CoNo;
		/// <summary>SalesOrg</summary>
		public const int SalesOrg=180;
		/// <summary>SalesChannel</summary>
		public const int SalesChannel=181;
		/// <summary>Branch</summary>
		public const int Branch=182;
		/// <summary>MatchupStatus</summary>
		public const int MatchupStatus=183;
		/// <summary>MatchupDate</summary>
		public const int MatchupDate=184;
		/// <summary>MatchupTime</summary>
		public const int MatchupTime=185;
		/// <summary>MatchupMode</summary>
		public const int MatchupMode=186;
		/// <summary>RepGrpID</summary>
		public static int RepGrpID;
		/// <summary>Rep</summary>
		public static int Rep;
		/// <summary>RepGrp</summary>
		public static int RepGrp;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
