namespace update.Crm.Schema
{
	using System.CodeDom.Compiler;
	using update.Lib.Contracts;

	///<summary>
	/// This class holds the field ids for the info area Interests.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("IT", Vertical = VerticalType.Wst)]
	[FieldIdsAttribute("IT", Vertical = VerticalType.Sales)]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class InterestsFieldIds
	{
		/// <summary>
		/// This is the field InterestGrp
		/// </summary>
		public const int InterestGrp = 0;

		/// <summary>
		/// This is the field Interest
		/// </summary>
		public const int Interest = 1;

		/// <summary>
		/// This is the field Date
		/// </summary>
		public const int Date = 2;

		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public const int StatNo = 3;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public const int SeqNo = 4;

		/// <summary>
		/// This is the field Quantity
		/// </summary>
		public const int Quantity = 5;

		/// <summary>
		/// This is the field Text
		/// </summary>
		public const int Text = 6;

		/// <summary>
		/// This is the field FreeK1
		/// </summary>
		public const int FreeK1 = 7;

		/// <summary>
		/// This is the field FreeK2
		/// </summary>
		public const int FreeK2 = 8;

		/// <summary>
		/// This is the field FreeK3
		/// </summary>
		public const int FreeK3 = 9;

		/// <summary>
		/// This is the field FreeC1
		/// </summary>
		public const int FreeC1 = 10;

		/// <summary>
		/// This is the field FreeC2
		/// </summary>
		public const int FreeC2 = 11;

		/// <summary>
		/// This is the field FreeC3
		/// </summary>
		public const int FreeC3 = 12;

		/// <summary>
		/// This is the field FreeN1
		/// </summary>
		public const int FreeN1 = 13;

		/// <summary>
		/// This is the field FreeN2
		/// </summary>
		public const int FreeN2 = 14;

		/// <summary>
		/// This is the field FreeN3
		/// </summary>
		public const int FreeN3 = 15;

		/// <summary>
		/// This is the field FreeD1
		/// </summary>
		public const int FreeD1 = 16;

		/// <summary>
		/// This is the field FreeD2
		/// </summary>
		public const int FreeD2 = 17;

		/// <summary>
		/// This is the field FreeD3
		/// </summary>
		public const int FreeD3 = 18;

		/// <summary>
		/// This is the field FreeL1
		/// </summary>
		public const int FreeL1 = 19;

		/// <summary>
		/// This is the field FreeL2
		/// </summary>
		public const int FreeL2 = 20;

		/// <summary>
		/// This is the field FreeL3
		/// </summary>
		public const int FreeL3 = 21;

		/// <summary>
		/// This is the field Person
		/// </summary>
		public const int Person = 22;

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
		/// This is the field CoGrp
		/// </summary>
		public const int CoGrp = 28;

		/// <summary>
		/// This is the field CoNo
		/// </summary>
		public const int CoNo = 29;

		/// <summary>
		/// This is the field PeGrp
		/// </summary>
		public const int PeGrp = 30;

		/// <summary>
		/// This is the field PeNo
		/// </summary>
		public const int PeNo = 31;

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
