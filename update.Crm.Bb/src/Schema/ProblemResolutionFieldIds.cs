using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("KM", Vertical = VerticalType.Bb)]
	public static class ProblemResolutionFieldIds
	{
		public const int ItemNo = 26;
		public const int ItemName = 27;
		public const int Department = 28;
		public const int ProdGrp = 29;
		public const int Product = 30;
		public const int ItemMaster = 89;
		public const int F99_UNUSED = 99;
	}
}
