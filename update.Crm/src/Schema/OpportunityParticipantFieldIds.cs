namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("Y2")]
	public static class OpportunityParticipantFieldIds
	{

        ///<summary>"CoGrp", "CoGrp", ""</summary> 
        public const int CoGrp = 0;

        ///<summary>"CoNo", "CoNo", ""</summary>
        public const int CoNo = 1;

        ///<summary>"PeGrp", "PeGrp", ""</summary> 
        public const int PeGrp = 2;

        ///<summary>"PeNo", "PeNo", ""</summary>
        public const int PeNo = 3;

        ///<summary>"OpportunityStatNo", "OpportunityStatNo", ""</summary>
        public const int OpportunityStatNo = 4;

        ///<summary>"OpportunitySeqNo", "OpportunitySeqNo", ""</summary>
        public const int OpportunitySeqNo = 5;

        ///<summary>"Participation", "Participation", ""</summary>
        public const int Participation = 6;

        ///<summary>"Position", "Position", ""</summary>
        public const int Position = 7;

        ///<summary>"Influence", "Influence", ""</summary>
        public const int Influence = 8;

        ///<summary>"Evaluation", "Evaluation", ""</summary>
        public const int Evaluation = 9;

        ///<summary>"Opportunity", "Opportunity", ""</summary>
        public const int Opportunity = 10;

        ///<summary>"Company", "Company", ""</summary>
        public const int Company = 11;

        ///<summary>"Country", "Country", ""</summary>
        public const int Country = 12;

        ///<summary>"Zip Code", "Zip Code", ""</summary>
        public const int ZipCode = 13;

        ///<summary>"Postcode", "Postcode", ""</summary>
        public const int Postcode = 14;

        ///<summary>"City", "City", ""</summary>
        public const int City = 15;

        ///<summary>"Country Code", "Country Code", ""</summary>
        public const int CountryCode = 16;

        ///<summary>"Area Code", "Area Code", ""</summary>
        public const int AreaCode = 17;

        ///<summary>"Tel. (Office)", "Tel. (Business)", ""</summary>
        public const int TelComp = 18;

        ///<summary>"Fax", "Fax", ""</summary>
        public const int FaxComp = 19;

        ///<summary>"Sex", "Sex", ""</summary>
        public const int Sex = 20;

        ///<summary>"Title", "Title", ""</summary>
        public const int Title = 21;

        ///<summary>"Last Name", "Last Name", ""</summary>
        public const int LastName = 22;

        ///<summary>"First Name", "First Name", ""</summary>
        public const int FirstName = 23;

        ///<summary>"Tel.(Private)", "Tel. Private", ""</summary>
        public const int TelPers = 24;

        ///<summary>"Fax(Private)", "Fax Private", ""</summary>
        public const int FaxPers = 25;

        ///<summary>"Influence2", "Influence2", ""</summary>
        public const int Influence2 = 26;

        ///<summary>"Position2", "Position2", ""</summary>
        public const int Position2 = 27;

        ///<summary>"Lang", "Lang", ""</summary>
        public const int Lang = 28;

        ///<summary>"Text", "Text", ""</summary>
        public const int Text = 29;

        ///<summary>"FreeK1", "FreeK1", ""</summary>
        public const int FreeK1 = 30;

        ///<summary>"FreeK2", "FreeK2", ""</summary>
        public const int FreeK2 = 31;

        ///<summary>"FreeK3", "FreeK3", ""</summary>
        public const int FreeK3 = 32;

        ///<summary>"FreeC1", "FreeC1", ""</summary>
        public const int FreeC1 = 33;

        ///<summary>"FreeC2", "FreeC2", ""</summary>
        public const int FreeC2 = 34;

        ///<summary>"FreeC3", "FreeC3", ""</summary>
        public const int FreeC3 = 35;

        ///<summary>"FreeN1", "FreeN1", ""</summary>
        public const int FreeN1 = 36;

        ///<summary>"FreeN2", "FreeN2", ""</summary>
        public const int FreeN2 = 37;

        ///<summary>"FreeN3", "FreeN3", ""</summary>
        public const int FreeN3 = 38;

        ///<summary>"FreeD1", "FreeD1", ""</summary>
        public const int FreeD1 = 39;

        ///<summary>"FreeD2", "FreeD2", ""</summary>
        public const int FreeD2 = 40;

        ///<summary>"FreeD3", "FreeD3", ""</summary>
        public const int FreeD3 = 41;

        ///<summary>"FreeL1", "FreeL1", ""</summary>
        public const int FreeL1 = 42;

        ///<summary>"FreeL2", "FreeL2", ""</summary>
        public const int FreeL2 = 43;

        ///<summary>"FreeL3", "FreeL3", ""</summary>
        public const int FreeL3 = 44;

        ///<summary>"FreeDec1", "FreeDec1", ""</summary>
        public const int FreeDec1 = 45;

        ///<summary>"FreeDec2", "FreeDec2", ""</summary>
        public const int FreeDec2 = 46;

        ///<summary>"FreeDec3", "FreeDec3", ""</summary>
        public const int FreeDec3 = 47;

        ///<summary>"FreeP1", "FreeP1", ""</summary>
        public const int FreeP1 = 48;

        ///<summary>"FreeP2", "FreeP2", ""</summary>
        public const int FreeP2 = 49;

        ///<summary>"FreeP3", "FreeP3", ""</summary>
        public const int FreeP3 = 50;

        ///<summary>"RepID", "RepID", ""</summary>
        public const int RepID = 51;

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

        ///<summary>"OPForm", "OPForm", ""</summary>
        public const int OPForm = 57;

        ///<summary>"OPType", "OPType", ""</summary>
        public const int OPType = 58;

        ///<summary>"Level", "Level", ""</summary>
        public const int Level = 59;

        ///<summary>"Status", "Status", ""</summary>
        public const int Status = 60;

        ///<summary>"OPcompany", "OPcompany", ""</summary>
        public const int OPcompany = 61;

        ///<summary>"OPcountry", "OPcountry", ""</summary>
        public const int OPcountry = 62;

        ///<summary>"OPZip", "OPZip", ""</summary>
        public const int OPZip = 63;

        ///<summary>"OPCity", "OPCity", ""</summary>
        public const int OPCity = 64;

        ///<summary>"RepGrpID", "RepGrpID", ""</summary>
        public const int RepGrpID = 65;

        ///<summary>"Representative", "Representative", ""</summary>
        public const int Rep = 66;

        ///<summary>"RepGrp", "RepGrp", ""</summary>
        public const int RepGrp = 67;

        ///<summary>"RefOpportunity", "RefOpportunity", ""</summary>
        public const int RefOpportunity = 68;

        ///<summary>"RefCompany", "RefCompany", ""</summary>
        public const int RefCompany = 69;

        ///<summary>"Person", "Person", ""</summary>
        public const int Person = 70;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
