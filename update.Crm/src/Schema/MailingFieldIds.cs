namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	using update.Lib.Contracts;

	///<summary>
	/// This class holds the field ids for the info area Mailing.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.36.
	///</remarks>
	[FieldIdsAttribute("BR")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class MailingFieldIds
	{
		/// <summary>
		/// This is the field Date
		/// </summary>
		public static int Date;

		/// <summary>
		/// This is the field Activity
		/// </summary>
		public static int Activity;

		/// <summary>
		/// This is the field Level
		/// </summary>
		public static int Level;

		/// <summary>
		/// This is the field Result
		/// </summary>
		public static int Result;

		/// <summary>
		/// This is the field ActR1
		/// </summary>
		public static int ActR1;

		/// <summary>
		/// This is the field ActR2
		/// </summary>
		public static int ActR2;

		/// <summary>
		/// This is the field ActR3
		/// </summary>
		public static int ActR3;

		/// <summary>
		/// This is the field ActR4
		/// </summary>
		public static int ActR4;

		/// <summary>
		/// This is the field ActR5
		/// </summary>
		public static int ActR5;

		/// <summary>
		/// This is the field Status
		/// </summary>
		public static int Status;

		/// <summary>
		/// This is the field SalesNo
		/// </summary>
		public static int SalesNo;

		/// <summary>
		/// This is the field Person
		/// </summary>
		public static int Person;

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
		/// This is the field Currency
		/// </summary>
		public const int Currency = 4005;

		/// <summary>
		/// This is the field CoGrp
		/// </summary>
		public static int CoGrp;

		/// <summary>
		/// This is the field CoNo
		/// </summary>
		public static int CoNo;

		/// <summary>
		/// This is the field PeGrp
		/// </summary>
		public static int PeGrp;

		/// <summary>
		/// This is the field PeNo
		/// </summary>
		public static int PeNo;

		/// <summary>
		/// This is the field ActivityStatNo
		/// </summary>
		public static int ActivityStatNo;

		/// <summary>
		/// This is the field ActivitySeqNo
		/// </summary>
		public static int ActivitySeqNo;

		/// <summary>
		/// This is the field Company
		/// </summary>
		public static int Company;

		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public static int StatNo;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public static int SeqNo;

		/// <summary>
		/// This is the field Channel
		/// </summary>
		public static int Channel;

		/// <summary>
		/// This is the field RefActivity
		/// </summary>
		[FieldId("BR", "Ref-Activity")]
		public static int RefActivity;

		/// <summary>
		/// This is the field CampaignStatNo
		/// </summary>
		public static int CampaignStatNo;

		/// <summary>
		/// This is the field CampaignSeqNo
		/// </summary>
		public static int CampaignSeqNo;

		/// <summary>
		/// This is the field Campaign
		/// </summary>
		public static int Campaign;

		/// <summary>
		/// This is the field LyrisEmailBounceReason
		/// </summary>
		public static int LyrisEmailBounceReason;

		/// <summary>
		/// This is the field EmailNotDelivered
		/// </summary>
		public static int EmailNotDelivered;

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
