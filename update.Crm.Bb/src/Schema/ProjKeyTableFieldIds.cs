using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("LT", Vertical = VerticalType.Bb)]
	public static class ProjKeyTableFieldIds
	{
		public const int Group = 0;
		public const int No = 1;
		public const int ProjKey = 2;
		public const int SelectField = 3;
		public const int New = 4010;
		public const int Upd = 4011;
		public const int DelCd = 4013;
		public const int Astnr = 4012;
		public const int CmCd = 4014;
		public const int NewTime = 4015;
		public const int UpdTime = 4016;
	}
}
