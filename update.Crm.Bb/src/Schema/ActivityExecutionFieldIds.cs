using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "AD" (Activity Execution). </summary>
	[FieldIds("AD", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ActivityExecutionFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Prod.group"
		/// </summary>
		public const int ProdGrp = 46;

		/// <summary>
		/// "Department"
		/// </summary>
		public const int Department = 47;

		/// <summary>
		/// "UPC $"
		/// </summary>
		public const int UnitCost = 55;
        /*$GeneratedEnd$*/
    }
}
