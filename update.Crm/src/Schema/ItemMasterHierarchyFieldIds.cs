namespace update.Crm.Schema
{
	using System;
	using System.CodeDom.Compiler;

	///<summary>
	/// This class holds the field ids for the info area ItemMasterHierarchy.
	///</summary>
	///<remarks>
	/// The class is auto generated using update.datamodel.codegenerator version 8.0.0.37.
	///</remarks>
	[FieldIdsAttribute("IS")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class ItemMasterHierarchyFieldIds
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
		/// This is the field ItemMasterStatNo
		/// </summary>
		public const int ItemMasterStatNo = 2;

		/// <summary>
		/// This is the field ItemMasterSeqNo
		/// </summary>
		public const int ItemMasterSeqNo = 3;

		/// <summary>
		/// This is the field ItemMasterStatNo2
		/// </summary>
		public const int ItemMasterStatNo2 = 4;

		/// <summary>
		/// This is the field ItemMasterSeqNo2
		/// </summary>
		public const int ItemMasterSeqNo2 = 5;

		/// <summary>
		/// This is the field Type
		/// </summary>
		public const int Type = 6;

		/// <summary>
		/// This is the field BundleCode
		/// </summary>
		public const int BundleCode = 7;

		/// <summary>
		/// This is the field ItemNo
		/// </summary>
		public const int ItemNo = 8;

		/// <summary>
		/// This is the field ItemNo2
		/// </summary>
		public const int ItemNo2 = 9;

		/// <summary>
		/// This is the field Alternative
		/// </summary>
		public const int Alternative = 10;

		/// <summary>
		/// This is the field StartDate
		/// </summary>
		public const int StartDate = 11;

		/// <summary>
		/// This is the field EndDate
		/// </summary>
		public const int EndDate = 12;

		/// <summary>
		/// This is the field Quantity
		/// </summary>
		public const int Quantity = 13;

		/// <summary>
		/// This is the field MaxQuantity
		/// </summary>
		public const int MaxQuantity = 14;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo1
		/// </summary>
		public const int ItemMasterHierarchyStatNo1 = 15;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo1
		/// </summary>
		public const int ItemMasterHierarchySeqNo1 = 16;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo2
		/// </summary>
		public const int ItemMasterHierarchyStatNo2 = 17;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo2
		/// </summary>
		public const int ItemMasterHierarchySeqNo2 = 18;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo3
		/// </summary>
		public const int ItemMasterHierarchyStatNo3 = 19;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo3
		/// </summary>
		public const int ItemMasterHierarchySeqNo3 = 20;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo4
		/// </summary>
		public const int ItemMasterHierarchyStatNo4 = 21;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo4
		/// </summary>
		public const int ItemMasterHierarchySeqNo4 = 22;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo5
		/// </summary>
		public const int ItemMasterHierarchyStatNo5 = 23;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo5
		/// </summary>
		public const int ItemMasterHierarchySeqNo5 = 24;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo6
		/// </summary>
		public const int ItemMasterHierarchyStatNo6 = 25;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo6
		/// </summary>
		public const int ItemMasterHierarchySeqNo6 = 26;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo7
		/// </summary>
		public const int ItemMasterHierarchyStatNo7 = 27;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo7
		/// </summary>
		public const int ItemMasterHierarchySeqNo7 = 28;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo8
		/// </summary>
		public const int ItemMasterHierarchyStatNo8 = 29;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo8
		/// </summary>
		public const int ItemMasterHierarchySeqNo8 = 30;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo9
		/// </summary>
		public const int ItemMasterHierarchyStatNo9 = 31;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo9
		/// </summary>
		public const int ItemMasterHierarchySeqNo9 = 32;

		/// <summary>
		/// This is the field ItemMasterHierarchyStatNo10
		/// </summary>
		public const int ItemMasterHierarchyStatNo10 = 33;

		/// <summary>
		/// This is the field ItemMasterHierarchySeqNo10
		/// </summary>
		public const int ItemMasterHierarchySeqNo10 = 34;

		/// <summary>
		/// This is the field ItemMaster
		/// </summary>
		public const int ItemMaster = 35;

		/// <summary>
		/// This is the field ItemMaster2
		/// </summary>
		public const int ItemMaster2 = 36;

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
		/// This is the field Generated
		/// </summary>
		public const int Generated = 42;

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
