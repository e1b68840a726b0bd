namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.ProjectsParticipant.</summary>
	[FieldIds("OB", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ProjectsParticipantFieldIds
	{
		/// <summary>CoGrp</summary>
		public const int CoGrp=0;
		/// <summary>CoNo</summary>
		public const int CoNo=1;
		/// <summary>PeGrp</summary>
		public const int PeGrp=2;
		/// <summary>PeNo</summary>
		public const int PeNo=3;
		/// <summary>StatNo</summary>
		public const int StatNo=4;
		/// <summary>SeqNo</summary>
		public const int SeqNo=5;
		/// <summary>Participation</summary>
		public const int Participation=6;
		/// <summary>ProjectsStatNo</summary>
		public const int ProjectsStatNo=7;
		/// <summary>ProjectsSeqNo</summary>
		public const int ProjectsSeqNo=8;
		/// <summary>PCountry</summary>
		public const int PCountry=9;
		/// <summary>PZip</summary>
		public const int PZip=10;
		/// <summary>PZip4</summary>
		public const int PZip4=11;
		/// <summary>PCity</summary>
		public const int PCity=12;
		/// <summary>PDistrict</summary>
		public const int PDistrict=13;
		/// <summary>PStreet</summary>
		public const int PStreet=14;
		/// <summary>PIntC</summary>
		public const int PIntC=15;
		/// <summary>PAreaC</summary>
		public const int PAreaC=16;
		/// <summary>PTel</summary>
		public const int PTel=17;
		/// <summary>PFax</summary>
		public const int PFax=18;
		/// <summary>PEmail</summary>
		public const int PEmail=19;
		/// <summary>Partic2</summary>
		public const int Partic2=20;
		/// <summary>Partic3</summary>
		public const int Partic3=21;
		/// <summary>Partic4</summary>
		public const int Partic4=22;
		/// <summary>Partic5</summary>
		public const int Partic5=23;
		/// <summary>Partic6</summary>
		public const int Partic6=24;
		/// <summary>Partic7</summary>
		public const int Partic7=25;
		/// <summary>Partic8</summary>
		public const int Partic8=26;
		/// <summary>Partic9</summary>
		public const int Partic9=27;
		/// <summary>Partic10</summary>
		public const int Partic10=28;
		/// <summary>FreeK1</summary>
		public const int FreeK1=29;
		/// <summary>FreeK2</summary>
		public const int FreeK2=30;
		/// <summary>FreeK3</summary>
		public const int FreeK3=31;
		/// <summary>FreeC1</summary>
		public const int FreeC1=32;
		/// <summary>FreeC2</summary>
		public const int FreeC2=33;
		/// <summary>FreeC3</summary>
		public const int FreeC3=34;
		/// <summary>FreeN1</summary>
		public const int FreeN1=35;
		/// <summary>FreeN2</summary>
		public const int FreeN2=36;
		/// <summary>FreeN3</summary>
		public const int FreeN3=37;
		/// <summary>Text</summary>
		public const int Text=38;
		/// <summary>Company</summary>
		public const int Company=39;
		/// <summary>Synonym</summary>
		public const int Synonym=40;
		/// <summary>Country</summary>
		public const int Country=41;
		/// <summary>ZipCode</summary>
		public const int ZipCode=42;
		/// <summary>Postcode</summary>
		public const int Postcode=43;
		/// <summary>City</summary>
		public const int City=44;
		/// <summary>Street</summary>
		public const int Street=45;
		/// <summary>County</summary>
		public const int County=46;
		/// <summary>CountryCode</summary>
		public const int CountryCode=47;
		/// <summary>AreaCode</summary>
		public const int AreaCode=48;
		/// <summary>TelComp</summary>
		public const int TelComp=49;
		/// <summary>Area</summary>
		public const int Area=50;
		/// <summary>Territory</summary>
		public const int Territory=51;
		/// <summary>District</summary>
		public const int District=52;
		/// <summary>Rep1ID</summary>
		public const int Rep1ID=53;
		/// <summary>Rep2ID</summary>
		public const int Rep2ID=54;
		/// <summary>Sex</summary>
		public const int Sex=55;
		/// <summary>Qualification</summary>
		public const int Qualification=56;
		/// <summary>Title</summary>
		public const int Title=57;
		/// <summary>Lang</summary>
		public const int Lang=58;
		/// <summary>LastName</summary>
		public const int LastName=59;
		/// <summary>FirstName</summary>
		public const int FirstName=60;
		/// <summary>TelPers</summary>
		public const int TelPers=61;
		/// <summary>TelMobile</summary>
		public const int TelMobile=62;
		/// <summary>Fax</summary>
		public const int Fax=63;
		/// <summary>Email1</summary>
		public const int Email1=64;
		/// <summary>ProjType</summary>
		public const int ProjType=65;
		/// <summary>ConstrDivision</summary>
		public const int ConstrDivision=66;
		/// <summary>Project</summary>
		public const int Project=67;
		/// <summary>ProjCountry</summary>
		public const int ProjCountry=68;
		/// <summary>ProjZip</summary>
		public const int ProjZip=69;
		/// <summary>ProjZip4</summary>
		public const int ProjZip4=70;
		/// <summary>ProjCity</summary>
		public const int ProjCity=71;
		/// <summary>ProjStreet</summary>
		public const int ProjStreet=72;
		/// <summary>ProjState</summary>
		public const int ProjState=73;
		/// <summary>ProjCounty</summary>
		public const int ProjCounty=74;
		/// <summary>PLegalVenue</summary>
		public const int PLegalVenue=75;
		/// <summary>PPrecinct</summary>
		public const int PPrecinct=76;
		/// <summary>ProjRepID</summary>
		public const int ProjRepID=77;
		/// <summary>ProjRep2ID</summary>
		public const int ProjRep2ID=78;
		/// <summary>Rep3ID</summary>
		public const int Rep3ID=79;
		/// <summary>ProjectStatus</summary>
		public const int ProjectStatus=80;
		/// <summary>ABC</summary>
		public const int ABC=81;
		/// <summary>BuildPhase</summary>
		public const int BuildPhase=82;
		/// <summary>BuildStartMMYYYY</summary>
		public const int BuildStartMMYYYY=83;
		/// <summary>ConstStartfrom</summary>
		public const int ConstStartfrom=84;
		/// <summary>ConstStartto</summary>
		public const int ConstStartto=85;
		/// <summary>OrderValue</summary>
		public const int OrderValue=86;
		/// <summary>ConstrCostsfrom</summary>
		public const int ConstrCostsfrom=87;
		/// <summary>ConstrCoststo</summary>
		public const int ConstrCoststo=88;
		/// <summary>CompletDate</summary>
		public const int CompletDate=89;
		/// <summary>Closed</summary>
		public const int Closed=90;
		/// <summary>Reference</summary>
		public const int Reference=91;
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
		/// <summary>ConstrProject</summary>
		public const int ConstrProject=97;
		/// <summary>AddrProvNo</summary>
		public const int AddrProvNo=98;
		/// <summary>PState</summary>
		public const int PState=99;
		/// <summary>State</summary>
		public const int State=100;
		/// <summary>ProjState2</summary>
		public const int ProjState2=101;
		/// <summary>Currency</summary>
		public const int Currency=4005;
		/// <summary>FreeD1</summary>
		public const int FreeD1=103;
		/// <summary>FreeD2</summary>
		public const int FreeD2=104;
		/// <summary>FreeD3</summary>
		public const int FreeD3=105;
		/// <summary>FreeL1</summary>
		public const int FreeL1=106;
		/// <summary>FreeL2</summary>
		public const int FreeL2=107;
		/// <summary>FreeL3</summary>
		public const int FreeL3=108;
		/// <summary>FreeDec1</summary>
		public const int FreeDec1=109;
		/// <summary>FreeDec2</summary>
		public const int FreeDec2=110;
		/// <summary>FreeDec3</summary>
		public const int FreeDec3=111;
		/// <summary>FreeP1</summary>
		public const int FreeP1=112;
		/// <summary>FreeP2</summary>
		public const int FreeP2=113;
		/// <summary>FreeP3</summary>
		public const int FreeP3=114;
		/// <summary>Rep1GrpID</summary>
		public const int Rep1GrpID=115;
		/// <summary>Rep2GrpID</summary>
		public const int Rep2GrpID=116;
		/// <summary>ProjRepGrpID</summary>
		public const int ProjRepGrpID=117;
		/// <summary>ProjRep2GrpID</summary>
		public const int ProjRep2GrpID=118;
		/// <summary>Rep3GrpID</summary>
		public const int Rep3GrpID=119;
		/// <summary>Rep1</summary>
		public const int Rep1=120;
		/// <summary>Rep2</summary>
		public const int Rep2=121;
		/// <summary>ProjRep</summary>
		public const int ProjRep=122;
		/// <summary>ProjRep2</summary>
		public const int ProjRep2=123;
		/// <summary>Rep3</summary>
		public const int Rep3=124;
		/// <summary>Rep1Grp</summary>
		public const int Rep1Grp=125;
		/// <summary>Rep2Grp</summary>
		public const int Rep2Grp=126;
		/// <summary>ProjRepGrp</summary>
		public const int ProjRepGrp=127;
		/// <summary>ProjRep2Grp</summary>
		public const int ProjRep2Grp=128;
		/// <summary>Rep3Grp</summary>
		public const int Rep3Grp=129;
		/// <summary>Person</summary>
		public const int Person=130;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
