namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LanguageStation.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("01")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LanguageStationFieldIds
	{
		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public const int StatNo = 0;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public const int SeqNo = 1;

		/// <summary>
		/// This is the field LangText
		/// </summary>
		public const int LangText = 2;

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
		/// This is the field NewTime
		/// </summary>
		public const int NewTime = 4015;

		/// <summary>
		/// This is the field UpdTime
		/// </summary>
		public const int UpdTime = 4016;
	}
}
