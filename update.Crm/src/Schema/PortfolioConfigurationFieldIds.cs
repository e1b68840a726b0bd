namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("F4")]
	public static class PortfolioConfigurationFieldIds
	{

        ///<summary>"StatNo", "StatNo", ""</summary>
        public const int StatNo = 0;

        ///<summary>"SeqNo", "SeqNo", ""</summary>
        public const int SeqNo = 1;

        ///<summary>"Text", "Text", ""</summary>
        public const int Text = 2;

        ///<summary>"NumberOfColumns", "NumberOfColumns", ""</summary>
        public const int NumberOfColumns = 3;

        ///<summary>"NumberOfRows", "NumberOfRows", ""</summary>
        public const int NumberOfRows = 4;

        ///<summary>"PercentageColumns", "PercentageColumns", ""</summary>
        public const int PercentageColumns = 5;

        ///<summary>"PercentageRows", "PercentageRows", ""</summary>
        public const int PercentageRows = 6;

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

        ///<summary>"NewTime", "4015", ""</summary>
        public const int NewTime = 4015;

        ///<summary>"UpdTime", "4016", ""</summary>
        public const int UpdTime = 4016;
    }
}
