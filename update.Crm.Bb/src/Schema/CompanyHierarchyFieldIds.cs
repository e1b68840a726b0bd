using System.Diagnostics.CodeAnalysis;
using update.Crm.Schema;
using update.Lib.Contracts;
/*$GeneratedEmpty$*/
namespace update.Crm.Bb.Schema
{
	/// <summary>
	/// Infoarea "FB" (Company Hierarchy). </summary>
	[FieldIds("FB", Vertical = VerticalType.Bb)]
    [global::System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class CompanyHierarchyFieldIds
	{
        /*$GeneratedStart$*/
		/// <summary>
		/// "Related Cmp. Gr."
		/// </summary>
		public const int RelCoGr = 0;

		/// <summary>
		/// "Related Cmp. No."
		/// </summary>
		public const int RelCoNo = 1;

		/// <summary>
		/// "Code for the relationship"
		/// </summary>
		public const int Relation = 2;

		/// <summary>
		/// "P.Catg.Stat.No."
		/// </summary>
		public const int StatNo = 3;

		/// <summary>
		/// "Serial No"
		/// </summary>
		public const int SerNo = 4;

		/// <summary>
		/// "Revenue Consolidation"
		/// </summary>
		public const int RevenueConsolidation = 5;

		/// <summary>
		/// "Company"
		/// </summary>
		public const int Company = 6;

		/// <summary>
		/// "Count. Abbrev."
		/// </summary>
		public const int Country = 7;

		/// <summary>
		/// "Postl Code"
		/// </summary>
		public const int ZipPC = 8;

		/// <summary>
		/// "City"
		/// </summary>
		public const int City = 9;

		/// <summary>
		/// "Street"
		/// </summary>
		public const int Street = 10;

		/// <summary>
		/// "Auth. ID A"
		/// </summary>
		public const int Rep1 = 11;

		/// <summary>
		/// "Auth. ID B"
		/// </summary>
		public const int Rep2 = 12;

		/// <summary>
		/// "Branch Office"
		/// </summary>
		public const int BranchOffice = 13;

		/// <summary>
		/// "Ext.Syst."
		/// </summary>
		public const int CompExtSystem = 14;

		/// <summary>
		/// "Ext.Key"
		/// </summary>
		public const int CompExtKey = 15;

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
		/// "State"
		/// </summary>
		public const int State = 21;

		/// <summary>
		/// "RelCoGr."
		/// </summary>
		public const int CoGrp = 22;

		/// <summary>
		/// "RelCoNo."
		/// </summary>
		public const int CoNo = 23;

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
