namespace update.Crm.Bb.Schema
{
	using System.CodeDom.Compiler;
	using update.Crm.Schema;
	using update.Lib.Contracts;
	/// <summary>A strongly typed field identification class for Bb.schema.Relation.</summary>
	[FieldIds("PB", Vertical=VerticalType.Bb)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class RelationFieldIds
	{
		/// <summary>BranchOffice</summary>
		public const int BranchOffice=50;
		/// <summary>State</summary>
		public const int State=51;
		/// <summary>PState</summary>
		public const int PState=63;
	}
}
