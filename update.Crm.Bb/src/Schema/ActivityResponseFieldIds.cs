using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "AN" (Activity Response). </summary>
	[FieldIds("AN", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ActivityResponseFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "PntsAct"
		/// </summary>
		public const int PointsAct = 16;
        /*$GeneratedEnd$*/
    }
}
