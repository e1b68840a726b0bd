namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LyrisEmailDeliveryDetails.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("LR")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LyrisEmailDeliveryDetailsFieldIds
	{
		/// <summary>
		/// This is the field AK_StaNo
		/// </summary>
		public const int AK_StaNo = 0;

		/// <summary>
		/// This is the field AK_SerNo
		/// </summary>
		public const int AK_SerNo = 1;

		/// <summary>
		/// This is the field PE_StaNo
		/// </summary>
		public const int PE_StaNo = 2;

		/// <summary>
		/// This is the field PE_SerNo
		/// </summary>
		public const int PE_SerNo = 3;

		/// <summary>
		/// This is the field FI_StaNo
		/// </summary>
		public const int FI_StaNo = 4;

		/// <summary>
		/// This is the field FI_SerNo
		/// </summary>
		public const int FI_SerNo = 5;

		/// <summary>
		/// This is the field LyrisEmailBounceReason
		/// </summary>
		public const int LyrisEmailBounceReason = 6;

		/// <summary>
		/// This is the field EmailNotDelivered
		/// </summary>
		public const int EmailNotDelivered = 7;

		/// <summary>
		/// This is the field Inactive
		/// </summary>
		public const int Inactive = 8;

		/// <summary>
		/// This is the field Date
		/// </summary>
		public const int Date = 9;

		/// <summary>
		/// This is the field Result
		/// </summary>
		public const int Result = 10;

		/// <summary>
		/// This is the field Status
		/// </summary>
		public const int Status = 11;

		/// <summary>
		/// This is the field RepId
		/// </summary>
		public const int RepId = 12;

		/// <summary>
		/// This is the field RepGrpId
		/// </summary>
		public const int RepGrpId = 13;
	}
}
