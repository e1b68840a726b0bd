using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "AK" (Activity). </summary>
	[FieldIds("AK", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ActivityFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Activity type"
		/// </summary>
		public const int ActivType = 4;

		/// <summary>
		/// "Activity end"
		/// </summary>
		public const int ActivEnd = 8;

		/// <summary>
		/// "Appoint1"
		/// </summary>
		public const int Appoint1 = 34;

		/// <summary>
		/// "Appoint2"
		/// </summary>
		public const int Appoint2 = 35;

		/// <summary>
		/// "Mail Prt Run"
		/// </summary>
		public const int MailPrintRun = 36;

		/// <summary>
		/// "FreeB1"
		/// </summary>
		public const int FreeB1 = 112;

		/// <summary>
		/// "FreeB2"
		/// </summary>
		public const int FreeB2 = 113;

		/// <summary>
		/// "FreeB3"
		/// </summary>
		public const int FreeB3 = 114;

		/// <summary>
		/// "FreeB4"
		/// </summary>
		public const int FreeB4 = 115;

		/// <summary>
		/// "FreeB5"
		/// </summary>
		public const int FreeB5 = 116;

		/// <summary>
		/// "Res.type ID"
		/// </summary>
		public const int F131_UNUSED = 131;

        /*$GeneratedEnd$*/
    }
}
