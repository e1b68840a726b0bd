namespace update.Crm.Schema
{
	using System;
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area InterestConfig.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("I9")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class InterestConfigFieldIds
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
		/// This is the field ProspectStatNo
		/// </summary>
		public const int ProspectStatNo = 4;

		/// <summary>
		/// This is the field ProspectSeqNo
		/// </summary>
		public const int ProspectSeqNo = 5;

		/// <summary>
		/// This is the field StatNo
		/// </summary>
		public const int StatNo = 6;

		/// <summary>
		/// This is the field SeqNo
		/// </summary>
		public const int SeqNo = 7;

		/// <summary>
		/// This is the field Document
		/// </summary>
		public const int Document = 8;

		/// <summary>
		/// This is the field Path1
		/// </summary>
		public const int Path1 = 9;

		/// <summary>
		/// This is the field Path2
		/// </summary>
		public const int Path2 = 10;

		/// <summary>
		/// This is the field Path3
		/// </summary>
		public const int Path3 = 11;

		/// <summary>
		/// This is the field Path4
		/// </summary>
		public const int Path4 = 12;

		/// <summary>
		/// This is the field Path5
		/// </summary>
		public const int Path5 = 13;

		/// <summary>
		/// This is the field Text1
		/// </summary>
		public const int Text1 = 14;

		/// <summary>
		/// This is the field Text2
		/// </summary>
		public const int Text2 = 15;

		/// <summary>
		/// This is the field Text3
		/// </summary>
		public const int Text3 = 16;

		/// <summary>
		/// This is the field Text4
		/// </summary>
		public const int Text4 = 17;

		/// <summary>
		/// This is the field Text5
		/// </summary>
		public const int Text5 = 18;

		/// <summary>
		/// This is the field FreeN1
		/// </summary>
		public const int FreeN1 = 19;

		/// <summary>
		/// This is the field FreeC1
		/// </summary>
		public const int FreeC1 = 20;

		/// <summary>
		/// This is the field FreeDec1
		/// </summary>
		public const int FreeDec1 = 21;

		/// <summary>
		/// This is the field FreeD1
		/// </summary>
		public const int FreeD1 = 22;

		/// <summary>
		/// This is the field FreeL1
		/// </summary>
		public const int FreeL1 = 23;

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
		/// This is the field Version
		/// </summary>
		public const int Version = 29;

		/// <summary>
		/// This is the field No
		/// </summary>
		public const int No = 30;

		/// <summary>
		/// This is the field Client
		/// </summary>
		public const int Client = 31;

		/// <summary>
		/// This is the field Path
		/// </summary>
		public const int Path = 32;

		/// <summary>
		/// This is the field Text
		/// </summary>
		public const int Text = 33;

		/// <summary>
		/// This is the field RepId
		/// </summary>
		public const int RepId = 34;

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
