namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area LoginRole.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("R2")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class LoginRoleFieldIds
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
		/// This is the field Name
		/// </summary>
		public const int Name = 2;

		/// <summary>
		/// This is the field LoginRole
		/// </summary>
		public const int LoginRole = 3;

		/// <summary>
		/// This is the field Rights
		/// </summary>
		public const int Rights = 4;

		/// <summary>
		/// This is the field Priority
		/// </summary>
		public const int Priority = 5;

		/// <summary>
		/// This is the field DesignerConfig
		/// </summary>
		public const int DesignerConfig = 6;

		/// <summary>
		/// This is the field Desktop
		/// </summary>
		public const int Desktop = 7;

		/// <summary>
		/// This is the field Inactive
		/// </summary>
		public const int Inactive = 8;

		/// <summary>
		/// This is the field TenantNo
		/// </summary>
		public const int TenantNo = 4003;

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
		/// This is the field ReadOnly
		/// </summary>
		public const int ReadOnly = 15;

		/// <summary>
		/// This is the field FreeL1
		/// </summary>
		public const int FreeL1 = 16;

		/// <summary>
		/// This is the field FreeL2
		/// </summary>
		public const int FreeL2 = 17;

		/// <summary>
		/// This is the field FreeL3
		/// </summary>
		public const int FreeL3 = 18;

		/// <summary>
		/// This is the field FreeDec1
		/// </summary>
		public const int FreeDec1 = 19;

		/// <summary>
		/// This is the field FreeDec2
		/// </summary>
		public const int FreeDec2 = 20;

		/// <summary>
		/// This is the field FreeDec3
		/// </summary>
		public const int FreeDec3 = 21;

		/// <summary>
		/// This is the field Category
		/// </summary>
		public const int Category = 22;

		/// <summary>
		/// This is the field Module
		/// </summary>
		public const int Module = 23;

		/// <summary>
		/// This is the field Device
		/// </summary>
		public const int Device = 24;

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
