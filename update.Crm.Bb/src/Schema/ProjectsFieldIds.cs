namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.Projects.</summary>
	[FieldIds("OJ", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ProjectsFieldIds
	{
		/// <summary>StatNo</summary>
		public const int StatNo=0;
		/// <summary>SeqNo</summary>
		public const int SeqNo=1;
		/// <summary>SourceID</summary>
		public const int SourceID=2;
		/// <summary>ProjType</summary>
		public const int ProjType=3;
		/// <summary>ConstrDivision</summary>
		public const int ConstrDivision=4;
		/// <summary>Project</summary>
		public const int Project=5;
		/// <summary>Country</summary>
		public const int Country=6;
		/// <summary>ZipCode</summary>
		public const int ZipCode=7;
		/// <summary>City</summary>
		public const int City=8;
		/// <summary>Borough</summary>
		public const int Borough=9;
		/// <summary>Street</summary>
		public const int Street=10;
		/// <summary>County</summary>
		public const int County=11;
		/// <summary>Area</summary>
		public const int Area=12;
		/// <summary>Territory</summary>
		public const int Territory=13;
		/// <summary>District</summary>
		public const int District=14;
		/// <summary>Rep1ID</summary>
		public const int Rep1ID=15;
		/// <summary>Rep2ID</summary>
		public const int Rep2ID=16;
		/// <summary>Rep3ID</summary>
		public const int Rep3ID=17;
		/// <summary>DecisMaker</summary>
		public const int DecisMaker=18;
		/// <summary>ProjectStatus</summary>
		public const int ProjectStatus=19;
		/// <summary>ActivityTracking</summary>
		public const int ActivityTracking=20;
		/// <summary>ABC</summary>
		public const int ABC=21;
		/// <summary>BuildPhase</summary>
		public const int BuildPhase=22;
		/// <summary>BuildStartMMYYYY</summary>
		public const int BuildStartMMYYYY=23;
		/// <summary>ConstStartfrom</summary>
		public const int ConstStartfrom=24;
		/// <summary>ConstStartto</summary>
		public const int ConstStartto=25;
		/// <summary>OrderValue</summary>
		public const int OrderValue=26;
		/// <summary>ConstrCostsfrom</summary>
		public const int ConstrCostsfrom=27;
		/// <summary>ConstrCoststo</summary>
		public const int ConstrCoststo=28;
		/// <summary>FirstInfo</summary>
		public const int FirstInfo=29;
		/// <summary>FinalInfo</summary>
		public const int FinalInfo=30;
		/// <summary>Report</summary>
		public const int Report=31;
		/// <summary>Published</summary>
		public const int Published=32;
		/// <summary>FirstContact</summary>
		public const int FirstContact=33;
		/// <summary>CompletDate</summary>
		public const int CompletDate=34;
		/// <summary>Duration</summary>
		public const int Duration=35;
		/// <summary>Closed</summary>
		public const int Closed=36;
		/// <summary>Lostto</summary>
		public const int Lostto=37;
		/// <summary>Reference</summary>
		public const int Reference=38;
		/// <summary>ContactQty</summary>
		public const int ContactQty=39;
		/// <summary>ReAppTries</summary>
		public const int ReAppTries=40;
		/// <summary>AllocCode</summary>
		public const int AllocCode=41;
		/// <summary>CompletProb</summary>
		public const int CompletProb=42;
		/// <summary>Income</summary>
		public const int Income=43;
		/// <summary>Document1</summary>
		public const int Document1=44;
		/// <summary>Document2</summary>
		public const int Document2=45;
		/// <summary>ConstrProject</summary>
		public const int ConstrProject=46;
		/// <summary>AddrProvNo</summary>
		public const int AddrProvNo=47;
		/// <summary>FreeK1</summary>
		public const int FreeK1=48;
		/// <summary>FreeK2</summary>
		public const int FreeK2=49;
		/// <summary>FreeK3</summary>
		public const int FreeK3=50;
		/// <summary>FreeC1</summary>
		public const int FreeC1=51;
		/// <summary>FreeC2</summary>
		public const int FreeC2=52;
		/// <summary>FreeC3</summary>
		public const int FreeC3=53;
		/// <summary>FreeN1</summary>
		public const int FreeN1=54;
		/// <summary>FreeN2</summary>
		public const int FreeN2=55;
		/// <summary>FreeN3</summary>
		public const int FreeN3=56;
		/// <summary>FreeD1</summary>
		public const int FreeD1=57;
		/// <summary>FreeD2</summary>
		public const int FreeD2=58;
		/// <summary>FreeD3</summary>
		public const int FreeD3=59;
		/// <summary>FreeDec1</summary>
		public const int FreeDec1=60;
		/// <summary>FreeDec2</summary>
		public const int FreeDec2=61;
		/// <summary>FreeDec3</summary>
		public const int FreeDec3=62;
		/// <summary>FreeDec4</summary>
		public const int FreeDec4=63;
		/// <summary>FreeDec5</summary>
		public const int FreeDec5=64;
		/// <summary>FreeDec6</summary>
		public const int FreeDec6=65;
		/// <summary>FreeDec7</summary>
		public const int FreeDec7=66;
		/// <summary>FreeDec8</summary>
		public const int FreeDec8=67;
		/// <summary>FreeDec9</summary>
		public const int FreeDec9=68;
		/// <summary>FreeDec10</summary>
		public const int FreeDec10=69;
		/// <summary>FreeDec11</summary>
		public const int FreeDec11=70;
		/// <summary>FreeDec12</summary>
		public const int FreeDec12=71;
		/// <summary>Postcode</summary>
		public const int Postcode=72;
		/// <summary>Text</summary>
		public const int Text=73;
		/// <summary>ExtSystem</summary>
		public const int ExtSystem=74;
		/// <summary>ExtKey</summary>
		public const int ExtKey=75;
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
		/// <summary>ProbabilityP</summary>
		public const int ProbabilityP=81;
		/// <summary>WtdProjVal</summary>
		public const int WtdProjVal=82;
		/// <summary>Currency</summary>
		public const int Currency=4005;
		/// <summary>State</summary>
		public const int State=84;
		/// <summary>Rep4ID</summary>
		public const int Rep4ID=85;
		/// <summary>FreeC4</summary>
		public const int FreeC4=86;
		/// <summary>FreeL1</summary>
		public const int FreeL1=87;
		/// <summary>FreeL2</summary>
		public const int FreeL2=88;
		/// <summary>FreeL3</summary>
		public const int FreeL3=89;
		/// <summary>FreeP1</summary>
		public const int FreeP1=90;
		/// <summary>FreeP2</summary>
		public const int FreeP2=91;
		/// <summary>FreeP3</summary>
		public const int FreeP3=92;
		/// <summary>ParentStatNo</summary>
		public const int ParentStatNo=93;
		/// <summary>ParentProjNo</summary>
		public const int ParentProjNo=94;
		/// <summary>HierarchyLevel</summary>
		public const int HierarchyLevel=95;
		/// <summary>TenantNo</summary>
		public const int TenantNo=4003;
		/// <summary>FreeC5</summary>
		public const int FreeC5=97;
		/// <summary>FreeC6</summary>
		public const int FreeC6=98;
		/// <summary>FreeC7</summary>
		public const int FreeC7=99;
		/// <summary>FreeC8</summary>
		public const int FreeC8=100;
		/// <summary>FreeC9</summary>
		public const int FreeC9=101;
		/// <summary>FreeC10</summary>
		public const int FreeC10=102;
		/// <summary>FreeD4</summary>
		public const int FreeD4=103;
		/// <summary>FreeD5</summary>
		public const int FreeD5=104;
		/// <summary>FreeD6</summary>
		public const int FreeD6=105;
		/// <summary>FreeD7</summary>
		public const int FreeD7=106;
		/// <summary>FreeD8</summary>
		public const int FreeD8=107;
		/// <summary>FreeD9</summary>
		public const int FreeD9=108;
		/// <summary>FreeD10</summary>
		public const int FreeD10=109;
		/// <summary>FreeDec13</summary>
		public const int FreeDec13=110;
		/// <summary>FreeDec14</summary>
		public const int FreeDec14=111;
		/// <summary>FreeDec15</summary>
		public const int FreeDec15=112;
		/// <summary>FreeDec16</summary>
		public const int FreeDec16=113;
		/// <summary>FreeDec17</summary>
		public const int FreeDec17=114;
		/// <summary>FreeDec18</summary>
		public const int FreeDec18=115;
		/// <summary>FreeDec19</summary>
		public const int FreeDec19=116;
		/// <summary>FreeDec20</summary>
		public const int FreeDec20=117;
		/// <summary>SourceGrpID</summary>
		public const int SourceGrpID=118;
		/// <summary>Rep1GrpID</summary>
		public const int Rep1GrpID=119;
		/// <summary>Rep2GrpID</summary>
		public const int Rep2GrpID=120;
		/// <summary>Rep3GrpID</summary>
		public const int Rep3GrpID=121;
		/// <summary>Rep4GrpID</summary>
		public const int Rep4GrpID=122;
		/// <summary>Source</summary>
		public const int Source=123;
		/// <summary>Rep1</summary>
		public const int Rep1=124;
		/// <summary>Rep2</summary>
		public const int Rep2=125;
		/// <summary>Rep3</summary>
		public const int Rep3=126;
		/// <summary>Rep4</summary>
		public const int Rep4=127;
		/// <summary>SourceGrp</summary>
		public const int SourceGrp=128;
		/// <summary>Rep1Grp</summary>
		public const int Rep1Grp=129;
		/// <summary>Rep2Grp</summary>
		public const int Rep2Grp=130;
		/// <summary>Rep3Grp</summary>
		public const int Rep3Grp=131;
		/// <summary>Rep4Grp</summary>
		public const int Rep4Grp=132;
		/// <summary>CountryCode</summary>
		public const int CountryCode=133;
		/// <summary>AreaCode</summary>
		public const int AreaCode=134;
		/// <summary>Tel</summary>
		public const int Tel=135;
		/// <summary>Fax</summary>
		public const int Fax=136;
		/// <summary>FreeK4</summary>
		public const int FreeK4=137;
		/// <summary>FreeK5</summary>
		public const int FreeK5=138;
		/// <summary>FreeK6</summary>
		public const int FreeK6=139;
		/// <summary>FreeK7</summary>
		public const int FreeK7=140;
		/// <summary>FreeK8</summary>
		public const int FreeK8=141;
		/// <summary>FreeK9</summary>
		public const int FreeK9=142;
		/// <summary>FreeK10</summary>
		public const int FreeK10=143;
		/// <summary>FreeK11</summary>
		public const int FreeK11=144;
		/// <summary>FreeK12</summary>
		public const int FreeK12=145;
		/// <summary>FreeK13</summary>
		public const int FreeK13=146;
		/// <summary>FreeK14</summary>
		public const int FreeK14=147;
		/// <summary>FreeK15</summary>
		public const int FreeK15=148;
		/// <summary>FreeK16</summary>
		public const int FreeK16=149;
		/// <summary>FreeK17</summary>
		public const int FreeK17=150;
		/// <summary>FreeK18</summary>
		public const int FreeK18=151;
		/// <summary>FreeK19</summary>
		public const int FreeK19=152;
		/// <summary>FreeK20</summary>
		public const int FreeK20=153;
		/// <summary>FreeC11</summary>
		public const int FreeC11=154;
		/// <summary>FreeC12</summary>
		public const int FreeC12=155;
		/// <summary>FreeC13</summary>
		public const int FreeC13=156;
		/// <summary>FreeC14</summary>
		public const int FreeC14=157;
		/// <summary>FreeC15</summary>
		public const int FreeC15=158;
		/// <summary>FreeC16</summary>
		public const int FreeC16=159;
		/// <summary>FreeC17</summary>
		public const int FreeC17=160;
		/// <summary>FreeC18</summary>
		public const int FreeC18=161;
		/// <summary>FreeC19</summary>
		public const int FreeC19=162;
		/// <summary>FreeC20</summary>
		public const int FreeC20=163;
		/// <summary>FreeN4</summary>
		public const int FreeN4=164;
		/// <summary>FreeN5</summary>
		public const int FreeN5=165;
		/// <summary>FreeN6</summary>
		public const int FreeN6=166;
		/// <summary>FreeN7</summary>
		public const int FreeN7=167;
		/// <summary>FreeN8</summary>
		public const int FreeN8=168;
		/// <summary>FreeN9</summary>
		public const int FreeN9=169;
		/// <summary>FreeN10</summary>
		public const int FreeN10=170;
		/// <summary>FreeL4</summary>
		public const int FreeL4=171;
		/// <summary>FreeL5</summary>
		public const int FreeL5=172;
		/// <summary>Latitude</summary>
		public const int Latitude=173;
		/// <summary>Longitude</summary>
		public const int Longitude=174;
		/// <summary>GeoCoordPrecision</summary>
		public const int GeoCoordPrecision=175;
		/// <summary>GeoCoordLastUpdated</summary>
		public const int GeoCoordLastUpdated=176;
		/// <summary>Image</summary>
		public const int Image=177;
		/// <summary>MergeStatNo</summary>
		public const int MergeStatNo=178;
		/// <summary>MergeSeqNo</summary>
		public const int MergeSeqNo=179;
		/// <summary>NewTime</summary>
		public const int NewTime=4015;
		/// <summary>UpdTime</summary>
		public const int UpdTime=4016;
	}
}
