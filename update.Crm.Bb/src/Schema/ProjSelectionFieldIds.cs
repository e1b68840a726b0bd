using System.CodeDom.Compiler;
using update.Crm.Schema;
using update.Lib.Contracts;

namespace update.Crm.Bb.Schema
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIds("OS", Vertical = VerticalType.Bb)]
	public static class ProjSelectionFieldIds
	{
		public const int Marked = 0;
		public const int Manual = 1;
		public const int StatNo = 2;
		public const int ProjNo = 3;
	}
}
