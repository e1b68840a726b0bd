namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	using update.Lib.Contracts;

	///<summary>
	/// This class holds the field ids for the info area ItemMasterText.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("AT", Vertical = VerticalType.Wst)]
	[FieldIdsAttribute("AT", Vertical = VerticalType.Contract)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ItemMasterTextFieldIds
	{
		/// <summary>
		/// This is the field Lang
		/// </summary>
		public static int Lang;

		/// <summary>
		/// This is the field Document
		/// </summary>
		public static int Document;

		/// <summary>
		/// This is the field Description
		/// </summary>
		public static int Description;

		/// <summary>
		/// This is the field IntDescrip
		/// </summary>
		public static int IntDescrip;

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
		/// This is the field StatNo
		/// </summary>
		public static int StatNo;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public static int SeqNo;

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
