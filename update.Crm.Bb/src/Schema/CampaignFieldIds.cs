using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "CM" (Campaign). </summary>
	[FieldIds("CM", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CampaignFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "FreeB1"
		/// </summary>
		public const int FreeB1 = 87;

		/// <summary>
		/// "FreeB2"
		/// </summary>
		public const int FreeB2 = 88;

		/// <summary>
		/// "FreeB3"
		/// </summary>
		public const int FreeB3 = 89;

		/// <summary>
		/// "FreeB4"
		/// </summary>
		public const int FreeB4 = 90;

		/// <summary>
		/// "FreeB5"
		/// </summary>
		public const int FreeB5 = 91;
        /*$GeneratedEnd$*/
    }
}
