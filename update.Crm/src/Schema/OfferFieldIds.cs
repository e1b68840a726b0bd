namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	using update.Lib.Contracts;

	///<summary>
	/// This class holds the field ids for the info area Offer.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.36.
	///</remarks>
	[FieldIdsAttribute("PR")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class OfferFieldIds
	{
		/// <summary>
		/// This is the field PeGrp
		/// </summary>
		public static int PeGrp;

		/// <summary>
		/// This is the field PeNo
		/// </summary>
		public static int PeNo;

		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public static int StatNo;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public static int SeqNo;

		/// <summary>
		/// This is the field Date
		/// </summary>
		public static int Date;

		/// <summary>
		/// This is the field Status
		/// </summary>
		public static int Status;

		/// <summary>
		/// This is the field RepID
		/// </summary>
		public static int RepID;

		/// <summary>
		/// This is the field Currency
		/// </summary>
		public const int Currency = 4005;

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
		/// This is the field OpportunityStatNo
		/// </summary>
		public static int OpportunityStatNo;

		/// <summary>
		/// This is the field OpportunitySeqNo
		/// </summary>
		public static int OpportunitySeqNo;

		/// <summary>
		/// This is the field CoGrp
		/// </summary>
		public static int CoGrp;

		/// <summary>
		/// This is the field CoNo
		/// </summary>
		public static int CoNo;

		/// <summary>
		/// This is the field RepGrpID
		/// </summary>
		public static int RepGrpID;

		/// <summary>
		/// This is the field Rep
		/// </summary>
		public static int Rep;

		/// <summary>
		/// This is the field RepGrp
		/// </summary>
		public static int RepGrp;

		/// <summary>
		/// This is the field Opportunity
		/// </summary>
		public static int Opportunity;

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
