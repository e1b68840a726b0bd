using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "BZ" (Sales Responsibility). </summary>
	[FieldIds("BZ", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class AllocationFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Country"
		/// </summary>
		public const int Country = 0;

		/// <summary>
		/// "From post.c."
		/// </summary>
		public const int FromPC = 1;

		/// <summary>
		/// "To postl.code"
		/// </summary>
		public static int ToPC;

		/// <summary>
		/// "Prod. group"
		/// </summary>
		public const int ProdGrp = 3;

		/// <summary>
		/// "Department"
		/// </summary>
		public const int Department = 4;

		/// <summary>
		/// "Territory"
		/// </summary>
		public const int Territory = 5;

		/// <summary>
		/// "District"
		/// </summary>
		public const int District = 6;

		/// <summary>
		/// "Auth. ID A"
		/// </summary>
		public static int Rep1ID;

		/// <summary>
		/// "Auth. ID B"
		/// </summary>
		public static int Rep2ID;

		/// <summary>
		/// "New"
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// "Upd"
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// "DelCd"
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// "Astnr"
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// "CmCd"
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// "Area"
		/// </summary>
		public const int Area = 14;

		/// <summary>
		/// "State"
		/// </summary>
		public const int State = 15;

		/// <summary>
		/// "Auth. ID C"
		/// </summary>
		public static int Rep3ID;

		/// <summary>
		/// "Auth. ID D"
		/// </summary>
		public static int Rep4ID;

		/// <summary>
		/// "Auth. ID E"
		/// </summary>
		public static int Rep5ID;

		/// <summary>
		/// "Auth. ID F"
		/// </summary>
		public static int Rep6ID;

		/// <summary>
		/// "Auth. ID G"
		/// </summary>
		public static int Rep7ID;

		/// <summary>
		/// "Auth. ID H"
		/// </summary>
		public static int Rep8ID;

		/// <summary>
		/// "Auth. ID I"
		/// </summary>
		public static int Rep9ID;

		/// <summary>
		/// "Auth. ID J"
		/// </summary>
		public static int Rep10ID;

		/// <summary>
		/// "Auth. ID Tel.Mkt"
		/// </summary>
		public const int TMRepID = 24;

		/// <summary>
		/// "Tenant ID"
		/// </summary>
		public const int TenantNo = 4003;

		/// <summary>
		/// "Auth. ID A (G)"
		/// </summary>
		public static int Rep1GrpID;

		/// <summary>
		/// "Auth. ID B (G)"
		/// </summary>
		public static int Rep2GrpID;

		/// <summary>
		/// "Auth. ID C (G)"
		/// </summary>
		public static int Rep3GrpID;

		/// <summary>
		/// "Auth. ID D (G)"
		/// </summary>
		public static int Rep4GrpID;

		/// <summary>
		/// "Auth. ID E (G)"
		/// </summary>
		public static int Rep5GrpID;

		/// <summary>
		/// "Auth. ID F (G)"
		/// </summary>
		public static int Rep6GrpID;

		/// <summary>
		/// "Auth. ID G (G)"
		/// </summary>
		public static int Rep7GrpID;

		/// <summary>
		/// "Auth. ID H (G)"
		/// </summary>
		public static int Rep8GrpID;

		/// <summary>
		/// "Auth. ID I (G)"
		/// </summary>
		public static int Rep9GrpID;

		/// <summary>
		/// "Auth. ID J (G)"
		/// </summary>
		public static int Rep10GrpID;

		/// <summary>
		/// "Auth. ID Tel.Mkt.(G)"
		/// </summary>
		public const int TMRepGrpID = 36;

		/// <summary>
		/// "Auth. ID A (R)"
		/// </summary>
		public static int Rep1;

		/// <summary>
		/// "Auth. ID B (R)"
		/// </summary>
		public static int Rep2;

		/// <summary>
		/// "Auth. ID C (R)"
		/// </summary>
		public static int Rep3;

		/// <summary>
		/// "Auth. ID D (R)"
		/// </summary>
		public static int Rep4;

		/// <summary>
		/// "Auth. ID E (R)"
		/// </summary>
		public static int Rep5;

		/// <summary>
		/// "Auth. ID F (R)"
		/// </summary>
		public static int Rep6;

		/// <summary>
		/// "Auth. ID G (R)"
		/// </summary>
		public static int Rep7;

		/// <summary>
		/// "Auth. ID H (R)"
		/// </summary>
		public static int Rep8;

		/// <summary>
		/// "Auth. ID I (R)"
		/// </summary>
		public static int Rep9;

		/// <summary>
		/// "Auth. ID J (R)"
		/// </summary>
		public static int Rep10;

		/// <summary>
		/// "Auth. ID Tel.Mkt (R)"
		/// </summary>
		public const int TMRep = 47;

		/// <summary>
		/// "Auth. ID A (grp.R)"
		/// </summary>
		public static int Rep1Grp;

		/// <summary>
		/// "Auth. ID B (grp.R)"
		/// </summary>
		public static int Rep2Grp;

		/// <summary>
		/// "Auth. ID C (grp.R)"
		/// </summary>
		public static int Rep3Grp;

		/// <summary>
		/// "Auth. ID D (grp.R)"
		/// </summary>
		public static int Rep4Grp;

		/// <summary>
		/// "Auth. ID E (grp.R)"
		/// </summary>
		public static int Rep5Grp;

		/// <summary>
		/// "Auth. ID F (grp.R)"
		/// </summary>
		public static int Rep6Grp;

		/// <summary>
		/// "Auth. ID G (grp.R)"
		/// </summary>
		public static int Rep7Grp;

		/// <summary>
		/// "Auth. ID H (grp.R)"
		/// </summary>
		public static int Rep8Grp;

		/// <summary>
		/// "Auth. ID I (grp.R)"
		/// </summary>
		public static int Rep9Grp;

		/// <summary>
		/// "Auth. ID J (grp.R)"
		/// </summary>
		public static int Rep10Grp;

		/// <summary>
		/// "Auth. ID Tel.Mkt (grp.R)"
		/// </summary>
		public const int TMRepGrp = 58;

		/// <summary>
		/// "New"
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// "Upd"
		/// </summary>
		public const int UpdTime = 4016;
        /*$GeneratedEnd$*/
    }
}
