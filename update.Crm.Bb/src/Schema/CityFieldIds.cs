using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "OR" (City). </summary>
	[FieldIds("OR", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CityFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Auth. ID A"
		/// </summary>
		public const int Rep1ID = 10;

		/// <summary>
		/// "Auth. ID B"
		/// </summary>
		public static int Rep2ID;

		/// <summary>
		/// "Territory"
		/// </summary>
		public const int Territory = 12;

		/// <summary>
		/// "District"
		/// </summary>
		public const int District = 13;

		/// <summary>
		/// "State"
		/// </summary>
		public const int State = 19;

		/// <summary>
		/// "Auth.id(R) A"
		/// </summary>
		public const int Rep1GrpID = 21;

		/// <summary>
		/// "Auth.id(R) B"
		/// </summary>
		public static int Rep2GrpID;

		/// <summary>
		/// "Auth. ID A (R)"
		/// </summary>
		public const int Rep1 = 23;

		/// <summary>
		/// "Auth. ID B (R)"
		/// </summary>
		public static int Rep2;

		/// <summary>
		/// "Auth. ID A (grp.R)"
		/// </summary>
		public const int Rep1Grp = 25;

		/// <summary>
		/// "Auth. ID B (grp.R)"
		/// </summary>
		public static int Rep2Grp;
        /*$GeneratedEnd$*/
    }
}
