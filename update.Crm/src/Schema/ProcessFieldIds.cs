namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("R4")]
	public static class ProcessFieldIds
	{

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 0;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 1;

        ///<summary>"ParentPath", "Parent Path", ""</summary>
        public const int ParentPath = 2;

        ///<summary>"HierarchyNo", "Hierarchy No.", ""</summary>
        public const int HierarchyNo = 3;

        ///<summary>"Name", "Name", ""</summary>
        public const int Name = 4;

        ///<summary>"Id", "Process Id", ""</summary>
        public const int Id = 5;

        ///<summary>"WebId", "Web Id", ""</summary>
        public const int WebId = 6;

        ///<summary>"AvailableFromVersion", "Available from Version", ""</summary>
        public const int AvailableFromVersion = 7;

        ///<summary>"Win", "Win", ""</summary>
        public const int Win = 8;

        ///<summary>"Web", "Web", ""</summary>
        public const int Web = 9;

        ///<summary>"TemporaryLocked", "Temporary Locked", ""</summary>
        public const int TemporaryLocked = 10;

        ///<summary>"Locked", "Locked", ""</summary>
        public const int Locked = 11;

        ///<summary>"Flag5", "Flag5", ""</summary>
        public const int Flag5 = 12;

        ///<summary>"Flag6", "Flag6", ""</summary>
        public const int Flag6 = 13;

        ///<summary>"Flag7", "Flag7", ""</summary>
        public const int Flag7 = 14;

        ///<summary>"Flag8", "Flag8", ""</summary>
        public const int Flag8 = 15;

        ///<summary>"Flag9", "Flag9", ""</summary>
        public const int Flag9 = 16;

        ///<summary>"Flag10", "Flag10", ""</summary>
        public const int Flag10 = 17;

        ///<summary>"BaseTable", "Base Table", ""</summary>
        public const int BaseTable = 18;

        ///<summary>"ParticipatingTables", "Participating Tables", ""</summary>
        public const int ParticipatingTables = 19;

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

        ///<summary>"FmtType", "FmtType", ""</summary>
        public const int FmtType = 25;

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
