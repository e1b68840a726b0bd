namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LoginRight.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("I3")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LoginRightFieldIds
	{
		/// <summary>
		/// This is the field CoGrp
		/// </summary>
		public const int CoGrp = 0;

		/// <summary>
		/// This is the field CoNo
		/// </summary>
		public const int CoNo = 1;

		/// <summary>
		/// This is the field PeGrp
		/// </summary>
		public const int PeGrp = 2;

		/// <summary>
		/// This is the field PeNo
		/// </summary>
		public const int PeNo = 3;

		/// <summary>
		/// This is the field Name
		/// </summary>
		public const int Name = 4;

		/// <summary>
		/// This is the field Password
		/// </summary>
		public const int Password = 5;

		/// <summary>
		/// This is the field Directory
		/// </summary>
		public const int Directory = 6;

		/// <summary>
		/// This is the field Password2
		/// </summary>
		public const int Password2 = 7;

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
