using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("O2", Vertical = VerticalType.Bb)]
	public static class ProjSelection2FieldIds
	{
		public const int CurrentSelection = 0;
		public const int BaseSelection = 1;
		public const int Records = 2;
		public const int EntireDatabase = 3;
		public const int Selection = 4;
		public const int Replace = 5;
		public const int Extend = 6;
		public const int Countonly = 7;
		public const int CountStat = 8;
		public const int Companiesonly = 9;
		public const int IsNew = 10;
		public const int Current = 11;
	}
}
