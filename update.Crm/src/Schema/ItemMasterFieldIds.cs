namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area ItemMaster.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("AR")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ItemMasterFieldIds
	{
		/// <summary>
		/// This is the field ItemNo
		/// </summary>
		public static int ItemNo;

		/// <summary>
		/// This is the field ItemName
		/// </summary>
		public static int ItemName;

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
		/// This is the field PackUnit
		/// </summary>
		public static int PackUnit;

		/// <summary>
		/// This is the field Image
		/// </summary>
		public static int Image;

		/// <summary>
		/// This is the field LoopPostCounter1
		/// </summary>
		public static int LoopPostCounter1;

		/// <summary>
		/// This is the field LoopPostCounter2
		/// </summary>
		public static int LoopPostCounter2;

		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public static int StatNo;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public static int SeqNo;

		/// <summary>
		/// This is the field GlobalTextsStatNo
		/// </summary>
		public static int GlobalTextsStatNo;

		/// <summary>
		/// This is the field GlobalTextsSeqNo
		/// </summary>
		public static int GlobalTextsSeqNo;

		/// <summary>
		/// This is the field Name
		/// </summary>
		public static int Name;

		/// <summary>
		/// This is the field ItemStructure
		/// </summary>
		public static int ItemStructure;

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
