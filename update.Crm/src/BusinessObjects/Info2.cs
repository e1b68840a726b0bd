namespace update.Crm.BusinessObjects
{
	using System;
	using update.Lib.Contracts.Services;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;


	/// <summary>An object of the business area 'Info2'</summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	[BusinessObjectAttribute("X2")]
	public class Info2 : BusinessObjectBase
	{
		/// <summary>.ctor</summary>
		public Info2()
			: base(BusinessObjectTools.GetInfoAreaService("X2"))
		{
		}

		/// <summary>.ctor</summary>
		public Info2(IServiceLocator services)
			: this(BusinessObjectTools.GetInfoAreaService(services, "X2"), (string)null)
		{
		}

		/// <summary>.ctor</summary>
		public Info2(IServiceLocator services, update.Crm.Contracts.RecordId recordId)
			: this(BusinessObjectTools.GetInfoAreaService(services, "X2"), recordId)
		{
		}

		/// <summary>.ctor</summary>
		public Info2(IInfoAreaService infoArea, string defaultsName = null)
			: base(infoArea, defaultsName)
		{
		}

		/// <summary>Use this constructor for record lookup</summary>
		public Info2(IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
			: base(infoArea, recordId)
		{
		}

		/// <summary>A copy constructor</summary>
		public Info2(IBusinessObject bo)
			: base(bo)
		{
		}

		/// <summary>Creates a new empty instance. The defaults are not processed.</summary>
		public override IBusinessObject CreateInstance()
		{
			return new Info2(this.InfoArea);
		}

		/// <summary>(CO_GRP)Group</summary>
		public System.Int16 CoGrp
		{ 
		    get { return this.GetInt16(0); }
		    set { ((IBusinessObject)this).Set(0, value); }
		}

		/// <summary>(CO_NO)Number</summary>
		public int CoNo
		{ 
		    get { return this.GetInt32(1); }
		    set { ((IBusinessObject)this).Set(1, value); }
		}

		/// <summary>(PE_GRP)Group</summary>
		public System.Int16 PeGrp
		{ 
		    get { return this.GetInt16(2); }
		    set { ((IBusinessObject)this).Set(2, value); }
		}

		/// <summary>(PE_NO)Number</summary>
		public int PeNo
		{ 
		    get { return this.GetInt32(3); }
		    set { ((IBusinessObject)this).Set(3, value); }
		}

		/// <summary>(STAT_NO)Number</summary>
		public System.Int16 StatNo
		{ 
		    get { return this.GetInt16(4); }
		    set { ((IBusinessObject)this).Set(4, value); }
		}

		/// <summary>(SEQ_NO)No.</summary>
		public int SeqNo
		{ 
		    get { return this.GetInt32(5); }
		    set { ((IBusinessObject)this).Set(5, value); }
		}

		/// <summary>(REP_ID)Internal sales representative:</summary>
		public int RepID
		{ 
		    get { return this.GetInt32(6); }
		    set { ((IBusinessObject)this).Set(6, value); }
		}

		/// <summary>(REP_GRP_ID)Sales rep. group ID</summary>
		public int RepGrpID
		{ 
		    get { return this.GetInt32(7); }
		    set { ((IBusinessObject)this).Set(7, value); }
		}

		/// <summary>(EXT_SYSTEM)External System</summary>
		public string ExtSystem
		{ 
		    get { return this.Get(8); }
		    set { this.Set(8, value); }
		}

		/// <summary>(EXT_KEY)Key for access in external system</summary>
		public string ExtKey
		{ 
		    get { return this.Get(9); }
		    set { this.Set(9, value); }
		}

		/// <summary>(FREE_K1)Key 1</summary>
		public string FreeK1
		{ 
		    get { return this.Get(10); }
		    set { this.Set(10, value); }
		}

		/// <summary>(FREE_K2)Key 2</summary>
		public string FreeK2
		{ 
		    get { return this.Get(11); }
		    set { this.Set(11, value); }
		}

		/// <summary>(FREE_K3)Key 3</summary>
		public string FreeK3
		{ 
		    get { return this.Get(12); }
		    set { this.Set(12, value); }
		}

		/// <summary>(FREE_K4)Key 4</summary>
		public string FreeK4
		{ 
		    get { return this.Get(13); }
		    set { this.Set(13, value); }
		}

		/// <summary>(FREE_K5)Key 5</summary>
		public string FreeK5
		{ 
		    get { return this.Get(14); }
		    set { this.Set(14, value); }
		}

		/// <summary>(FREE_K6)Key 6</summary>
		public string FreeK6
		{ 
		    get { return this.Get(15); }
		    set { this.Set(15, value); }
		}

		/// <summary>(FREE_K7)Key 7</summary>
		public string FreeK7
		{ 
		    get { return this.Get(16); }
		    set { this.Set(16, value); }
		}

		/// <summary>(FREE_K8)Key 8</summary>
		public string FreeK8
		{ 
		    get { return this.Get(17); }
		    set { this.Set(17, value); }
		}

		/// <summary>(FREE_K9)Key 9</summary>
		public string FreeK9
		{ 
		    get { return this.Get(18); }
		    set { this.Set(18, value); }
		}

		/// <summary>(FREE_K10)Key 10</summary>
		public string FreeK10
		{ 
		    get { return this.Get(19); }
		    set { this.Set(19, value); }
		}

		/// <summary>(FREE_K11)Key 11</summary>
		public string FreeK11
		{ 
		    get { return this.Get(20); }
		    set { this.Set(20, value); }
		}

		/// <summary>(FREE_K12)Key 12</summary>
		public string FreeK12
		{ 
		    get { return this.Get(21); }
		    set { this.Set(21, value); }
		}

		/// <summary>(FREE_C1)Char 1</summary>
		public string FreeC1
		{ 
		    get { return this.Get(22); }
		    set { this.Set(22, value); }
		}

		/// <summary>(FREE_C2)Char 2</summary>
		public string FreeC2
		{ 
		    get { return this.Get(23); }
		    set { this.Set(23, value); }
		}

		/// <summary>(FREE_C3)Char 3</summary>
		public string FreeC3
		{ 
		    get { return this.Get(24); }
		    set { this.Set(24, value); }
		}

		/// <summary>(FREE_C4)Char 4</summary>
		public string FreeC4
		{ 
		    get { return this.Get(25); }
		    set { this.Set(25, value); }
		}

		/// <summary>(FREE_C5)Char 5</summary>
		public string FreeC5
		{ 
		    get { return this.Get(26); }
		    set { this.Set(26, value); }
		}

		/// <summary>(FREE_C6)Char 6</summary>
		public string FreeC6
		{ 
		    get { return this.Get(27); }
		    set { this.Set(27, value); }
		}

		/// <summary>(FREE_C7)Char 7</summary>
		public string FreeC7
		{ 
		    get { return this.Get(28); }
		    set { this.Set(28, value); }
		}

		/// <summary>(FREE_C8)Char 8</summary>
		public string FreeC8
		{ 
		    get { return this.Get(29); }
		    set { this.Set(29, value); }
		}

		/// <summary>(FREE_C9)Char 9</summary>
		public string FreeC9
		{ 
		    get { return this.Get(30); }
		    set { this.Set(30, value); }
		}

		/// <summary>(FREE_C10)Char 10</summary>
		public string FreeC10
		{ 
		    get { return this.Get(31); }
		    set { this.Set(31, value); }
		}

		/// <summary>(FREE_C11)Char 11</summary>
		public string FreeC11
		{ 
		    get { return this.Get(32); }
		    set { this.Set(32, value); }
		}

		/// <summary>(FREE_N1)Num 1</summary>
		public int FreeN1
		{ 
		    get { return this.GetInt32(33); }
		    set { ((IBusinessObject)this).Set(33, value); }
		}

		/// <summary>(FREE_N2)Num 2</summary>
		public int FreeN2
		{ 
		    get { return this.GetInt32(34); }
		    set { ((IBusinessObject)this).Set(34, value); }
		}

		/// <summary>(FREE_N3)Num 3</summary>
		public int FreeN3
		{ 
		    get { return this.GetInt32(35); }
		    set { ((IBusinessObject)this).Set(35, value); }
		}

		/// <summary>(FREE_N4)Num 4</summary>
		public int FreeN4
		{ 
		    get { return this.GetInt32(36); }
		    set { ((IBusinessObject)this).Set(36, value); }
		}

		/// <summary>(FREE_N5)Num 5</summary>
		public int FreeN5
		{ 
		    get { return this.GetInt32(37); }
		    set { ((IBusinessObject)this).Set(37, value); }
		}

		/// <summary>(FREE_DEC1)Decimal 1</summary>
		public double FreeDec1
		{ 
		    get { return ((IBusinessObject)this).GetDouble(38); }
		    set { ((IBusinessObject)this).Set(38, value); }
		}

		/// <summary>(FREE_DEC2)Decimal 2</summary>
		public double FreeDec2
		{ 
		    get { return ((IBusinessObject)this).GetDouble(39); }
		    set { ((IBusinessObject)this).Set(39, value); }
		}

		/// <summary>(FREE_DEC3)Decimal 3</summary>
		public double FreeDec3
		{ 
		    get { return ((IBusinessObject)this).GetDouble(40); }
		    set { ((IBusinessObject)this).Set(40, value); }
		}

		/// <summary>(FREE_DEC4)Decimal 4</summary>
		public double FreeDec4
		{ 
		    get { return ((IBusinessObject)this).GetDouble(41); }
		    set { ((IBusinessObject)this).Set(41, value); }
		}

		/// <summary>(FREE_DEC5)Decimal 5</summary>
		public double FreeDec5
		{ 
		    get { return ((IBusinessObject)this).GetDouble(42); }
		    set { ((IBusinessObject)this).Set(42, value); }
		}

		/// <summary>(FREE_D1)Date 1</summary>
		public System.DateTime FreeD1
		{ 
		    get { return this.GetDate(43); }
		    set { ((IBusinessObject)this).Set(43, value); }
		}

		/// <summary>(FREE_D2)Date 2</summary>
		public System.DateTime FreeD2
		{ 
		    get { return this.GetDate(44); }
		    set { ((IBusinessObject)this).Set(44, value); }
		}

		/// <summary>(FREE_D3)Date 3</summary>
		public System.DateTime FreeD3
		{ 
		    get { return this.GetDate(45); }
		    set { ((IBusinessObject)this).Set(45, value); }
		}

		/// <summary>(FREE_D4)Date 4</summary>
		public System.DateTime FreeD4
		{ 
		    get { return this.GetDate(46); }
		    set { ((IBusinessObject)this).Set(46, value); }
		}

		/// <summary>(FREE_D5)Date 5</summary>
		public System.DateTime FreeD5
		{ 
		    get { return this.GetDate(47); }
		    set { ((IBusinessObject)this).Set(47, value); }
		}

		/// <summary>(FREE_P1)Percent 1</summary>
		public double FreeP1
		{ 
		    get { return this.GetPercent(48); }
		    set { ((IBusinessObject)this).Set(48, value); }
		}

		/// <summary>(FREE_P2)Percent 2</summary>
		public double FreeP2
		{ 
		    get { return this.GetPercent(49); }
		    set { ((IBusinessObject)this).Set(49, value); }
		}

		/// <summary>(FREE_P3)Percent 3</summary>
		public double FreeP3
		{ 
		    get { return this.GetPercent(50); }
		    set { ((IBusinessObject)this).Set(50, value); }
		}

		/// <summary>(FREE_L1)Flag 1</summary>
		public bool FreeL1
		{ 
		    get { return this.GetBoolean(51); }
		    set { ((IBusinessObject)this).Set(51, value); }
		}

		/// <summary>(FREE_L2)Flag 2</summary>
		public bool FreeL2
		{ 
		    get { return this.GetBoolean(52); }
		    set { ((IBusinessObject)this).Set(52, value); }
		}

		/// <summary>(FREE_L3)Flag 3</summary>
		public bool FreeL3
		{ 
		    get { return this.GetBoolean(53); }
		    set { ((IBusinessObject)this).Set(53, value); }
		}

		/// <summary>(CUR_NO)Currency key</summary>
		public string Currency
		{ 
		    get { return this.Get(4005); }
		    set { this.Set(4005, value); }
		}

		/// <summary>(TENANT_NO)Tenant number</summary>
		public int TenantNo
		{ 
		    get { return this.GetInt32(4003); }
		    set { ((IBusinessObject)this).Set(4003, value); }
		}

		/// <summary>(CO1VFREEB1)Subject area 01 - Company</summary>
		public string Company
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.Company); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.Company, value); }
		}

		/// <summary>(PE1VFREEB2)Subject area 02 - Person</summary>
		public string Person
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.Person); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.Person, value); }
		}

		/// <summary>(REPVFREEB3)Subject area 03 - Rep person</summary>
		public string Rep
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.Rep); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.Rep, value); }
		}

		/// <summary>(RPG1VFREEB4)Subject area 04 - Rep group</summary>
		public string RepGrp
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.RepGrp); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.RepGrp, value); }
		}

		/// <summary>(X2,V_FREE_B1)Subject area 01 - Company</summary>
		public string X22VFreeB1
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.X22VFreeB1); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.X22VFreeB1, value); }
		}

		/// <summary>(X2,V_FREE_B2)Subject area 02 - Person</summary>
		public string X22VFreeB2
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.X22VFreeB2); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.X22VFreeB2, value); }
		}

		/// <summary>(X2,V_FREE_B3)Subject area 03 - Rep person</summary>
		public string X22VFreeB3
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.X22VFreeB3); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.X22VFreeB3, value); }
		}

		/// <summary>(X2,V_FREE_B4)Subject area 04 - Rep group</summary>
		public string X22VFreeB4
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.X22VFreeB4); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.X22VFreeB4, value); }
		}

		/// <summary>(X2,V_FREE_B5)Subject area 05</summary>
		public string X22VFreeB5
		{ 
		    get { return this.Get(update.Crm.Schema.Info2FieldIds.X22VFreeB5); }
		    set { this.Set(update.Crm.Schema.Info2FieldIds.X22VFreeB5, value); }
		}

		/// <summary>(NEW)Creation date</summary>
		public System.DateTime New
		{ 
		    get { return this.GetDate(4010); }
		    set { ((IBusinessObject)this).Set(4010, value); }
		}

		/// <summary>(UPD)Last modification date</summary>
		public System.DateTime Upd
		{ 
		    get { return this.GetDate(4011); }
		    set { ((IBusinessObject)this).Set(4011, value); }
		}

		/// <summary>(DEL_CD)Deletion flag</summary>
		public bool DelCd
		{ 
		    get { return this.GetBoolean(4013); }
		    set { ((IBusinessObject)this).Set(4013, value); }
		}

		/// <summary>(ASTNR)Attachment indicator (yes/no)</summary>
		public System.Int16 Astnr
		{ 
		    get { return this.GetInt16(4012); }
		    set { ((IBusinessObject)this).Set(4012, value); }
		}

		/// <summary>(CM_CD)Pin-board entry flag</summary>
		public bool CmCd
		{ 
		    get { return this.GetBoolean(4014); }
		    set { ((IBusinessObject)this).Set(4014, value); }
		}

		/// <summary>(NEW_TIME)Creation time</summary>
		public System.TimeSpan NewTime
		{ 
		    get { return this.GetTime(4015); }
		    set { ((IBusinessObject)this).Set(4015, value); }
		}

		/// <summary>(UPD_TIME)Time last modified</summary>
		public System.TimeSpan UpdTime
		{ 
		    get { return this.GetTime(4016); }
		    set { ((IBusinessObject)this).Set(4016, value); }
		}
	}
}
