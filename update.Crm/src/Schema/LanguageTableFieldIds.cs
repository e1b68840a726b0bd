namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LanguageTable.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("00")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LanguageTableFieldIds
	{
		/// <summary>
		/// This is the field LanguageNo
		/// </summary>
		public const int LanguageNo = 0;

		/// <summary>
		/// This is the field LangText
		/// </summary>
		public const int LangText = 1;

		/// <summary>
		/// This is the field LangCat
		/// </summary>
		public const int LangCat = 2;

		/// <summary>
		/// This is the field Langmm
		/// </summary>
		public const int Langmm = 3;

		/// <summary>
		/// This is the field CatalogueLang
		/// </summary>
		public const int CatalogueLang = 4;

		/// <summary>
		/// This is the field CatalogueBaseLang
		/// </summary>
		public const int CatalogueBaseLang = 5;

		/// <summary>
		/// This is the field Codepage
		/// </summary>
		public const int Codepage = 6;

		/// <summary>
		/// This is the field Font
		/// </summary>
		public const int Font = 7;

		/// <summary>
		/// This is the field New
		/// </summary>
		public const int New = 4010;

		/// <summary>
		/// This is the field Upd
		/// </summary>
		public const int Upd = 4011;

		/// <summary>
		/// This is the field DelCd
		/// </summary>
		public const int DelCd = 4013;

		/// <summary>
		/// This is the field Astnr
		/// </summary>
		public const int Astnr = 4012;

		/// <summary>
		/// This is the field CmCd
		/// </summary>
		public const int CmCd = 4014;

		/// <summary>
		/// This is the field ParentLanguageNo
		/// </summary>
		public const int ParentLanguageNo = 13;

		/// <summary>
		/// This is the field ParentLanguageText
		/// </summary>
		public const int ParentLanguageText = 14;

		/// <summary>
		/// This is the field NewTime
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// This is the field UpdTime
		/// </summary>
		public const int UpdTime = 4016;
	}
}
