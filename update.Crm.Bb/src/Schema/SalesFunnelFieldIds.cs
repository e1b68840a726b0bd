namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.SalesFunnel.</summary>
	[FieldIds("AY", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class SalesFunnelFieldIds
	{
		/// <summary>Name</summary>
		public const int Name=0;
		/// <summary>Date</summary>
		public const int Date=1;
	}
}
