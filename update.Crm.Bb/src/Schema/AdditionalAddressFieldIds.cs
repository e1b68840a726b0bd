using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "ZA" (Business Partner - Add. Address). </summary>
	[FieldIds("ZA", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class AdditionalAddressFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "State"
		/// </summary>
		public const int State = 68;

		/// <summary>
		/// "Project Cat."
		/// </summary>
		public const int ProjectsStatNo = 69;

		/// <summary>
		/// "Project Cat. Seq. No."
		/// </summary>
		public const int ProjectsSeqNo = 70;

		/// <summary>
		/// "Project"
		/// </summary>
		public const int Project = 73;
        /*$GeneratedEnd$*/
    }
}
