namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area Message.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.36.
	///</remarks>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[FieldIdsAttribute("MD")]
	public static class MessageFieldIds
	{
		/// <summary>
		/// This is the field RepGrpID
		/// </summary>
		public const int RepGrpID = 0;

		/// <summary>
		/// This is the field MessageStatNo
		/// </summary>
		public const int MessageStatNo = 1;

		/// <summary>
		/// This is the field MessageNo
		/// </summary>
		public const int MessageNo = 2;

		/// <summary>
		/// This is the field MessageType
		/// </summary>
		public const int MessageType = 3;

		/// <summary>
		/// This is the field OfRepID
		/// </summary>
		public const int OfRepID = 4;

		/// <summary>
		/// This is the field OfRepGrpID
		/// </summary>
		public const int OfRepGrpID = 5;

		/// <summary>
		/// This is the field CreationDate
		/// </summary>
		public const int CreationDate = 6;

		/// <summary>
		/// This is the field CreationTime
		/// </summary>
		public const int CreationTime = 7;

		/// <summary>
		/// This is the field Message
		/// </summary>
		public const int Message = 8;

		/// <summary>
		/// This is the field Text
		/// </summary>
		public const int Text = 9;

		/// <summary>
		/// This is the field Archive
		/// </summary>
		public const int Archive = 10;

		/// <summary>
		/// This is the field LinkType
		/// </summary>
		public const int LinkType = 4006;

		/// <summary>
		/// This is the field LinkStatNo
		/// </summary>
		public const int LinkStatNo = 4007;

		/// <summary>
		/// This is the field LinkSeqNo
		/// </summary>
		public const int LinkSeqNo = 4008;

		/// <summary>
		/// This is the field LinkPosNo
		/// </summary>
		public const int LinkPosNo = 14;

		/// <summary>
		/// This is the field PreMessageStatNo
		/// </summary>
		public const int PreMessageStatNo = 15;

		/// <summary>
		/// This is the field PreMessageNo
		/// </summary>
		public const int PreMessageNo = 16;

		/// <summary>
		/// This is the field TenantNo
		/// </summary>
		public const int TenantNo = 4003;

		/// <summary>
		/// This is the field RepGrp
		/// </summary>
		public const int RepGrp = 18;

		/// <summary>
		/// This is the field OfRep
		/// </summary>
		public const int OfRep = 19;

		/// <summary>
		/// This is the field OfRepGrp
		/// </summary>
		public const int OfRepGrp = 20;

		/// <summary>
		/// This is the field Link
		/// </summary>
		public const int Link = 21;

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
