namespace update.Crm.BusinessObjects
{
	using System;
	using System.CodeDom.Compiler; // Used for code generator attribute.
	using System.Diagnostics.CodeAnalysis;
	using update.Lib.Contracts.Services;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects; // IBusinessObject.
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions; // BusinessObjectExtensions.
	using update.Crm.Schema;

	/// <summary>
	/// Business object wrapper generated from the data model.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObject("X1")]
	public class Info1 : BusinessObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Info1"/> class.
		/// </summary>
		public Info1() : base(BusinessObjectTools.GetInfoAreaService("X1")) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Info1"/> class.
		/// </summary>
		/// <param name="services">Service locator.</param
		public Info1(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "X1"), (string)null) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Info1"/> class.
		/// </summary>
		/// <param name="services">Service locator.</param>
		/// <param name="recordId">Record id of the instance.</param
		public Info1(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "X1"), recordId) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Info1"/> class.
		/// </summary>
		/// <param name="infoArea">InfoArea service.</param
		/// <param name="defaultsName">Name of defaults to apply</param
		public Info1(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Info1"/> class.
		/// </summary>
		/// <param name="infoArea">InfoArea service.</param>
		/// <param name="recordId">Record id of the instance.</param
		public Info1(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="Info1"/> class.
		/// </summary>
		/// <param name="bo">Business Object to copy.</param
		public Info1(IBusinessObject bo) : base(bo) { }

		/// <summary>
		/// Create the a new instance of the <see cref="Info1"/> class. This instance can be cast to type <see cref="Info1"/>.
		/// </summary>
		/// <returns>A <see cref="Info1"/> object.</returns>
		public override IBusinessObject CreateInstance()
		{
			return new Info1(this.InfoArea);
		}

		#region Properties

		/// <summary>
		/// Gets or sets the value for the Client ID (Datenbank-Mandant), CoGrp column. Property name = 'CoGrp'.
		/// </summary>
		public short CoGrp
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Client ID (Datenbank-Mandant), CoNo column. Property name = 'CoNo'.
		/// </summary>
		public int CoNo
		{
			get { return this.GetInt32(1, 0); }
			set { this.Set(1, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Person group, PeGrp column. Property name = 'PeGrp'.
		/// </summary>
		public short PeGrp
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Person number, PeNo column. Property name = 'PeNo'.
		/// </summary>
		public int PeNo
		{
			get { return this.GetInt32(3, 0); }
			set { this.Set(3, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Status, StatNo column. Property name = 'StatNo'.
		/// </summary>
		public short StatNo
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Sequence no, SeqNo column. Property name = 'SeqNo'.
		/// </summary>
		public int SeqNo
		{
			get { return this.GetInt32(5, 0); }
			set { this.Set(5, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Rep id, RepID column. Property name = 'RepID'.
		/// </summary>
		public int RepID
		{
			get { return this.GetInt32(6, 0); }
			set { this.Set(6, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Repgroup id, RepGrpID column. Property name = 'RepGrpID'.
		/// </summary>
		public int RepGrpID
		{
			get { return this.GetInt32(7, 0); }
			set { this.Set(7, value); }
		}

		/// <summary>
		/// Gets or sets the value for the External system, ExtSystem column. Property name = 'ExtSystem'.
		/// </summary>
		public String ExtSystem
		{
			get { return this.Get(8); }
			set { this.Set(8, value); }
		}

		/// <summary>
		/// Gets or sets the value for the External key, ExtKey column. Property name = 'ExtKey'.
		/// </summary>
		public String ExtKey
		{
			get { return this.Get(9); }
			set { this.Set(9, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 1, FreeK1 column. Property name = 'FreeK1'.
		/// </summary>
		public String FreeK1
		{
			get { return this.Get(10); }
			set { this.Set(10, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 2, FreeK2 column. Property name = 'FreeK2'.
		/// </summary>
		public String FreeK2
		{
			get { return this.Get(11); }
			set { this.Set(11, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 3, FreeK3 column. Property name = 'FreeK3'.
		/// </summary>
		public String FreeK3
		{
			get { return this.Get(12); }
			set { this.Set(12, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 4, FreeK4 column. Property name = 'FreeK4'.
		/// </summary>
		public String FreeK4
		{
			get { return this.Get(13); }
			set { this.Set(13, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 5, FreeK5 column. Property name = 'FreeK5'.
		/// </summary>
		public String FreeK5
		{
			get { return this.Get(14); }
			set { this.Set(14, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 6, FreeK6 column. Property name = 'FreeK6'.
		/// </summary>
		public String FreeK6
		{
			get { return this.Get(15); }
			set { this.Set(15, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 7, FreeK7 column. Property name = 'FreeK7'.
		/// </summary>
		public String FreeK7
		{
			get { return this.Get(16); }
			set { this.Set(16, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 8, FreeK8 column. Property name = 'FreeK8'.
		/// </summary>
		public String FreeK8
		{
			get { return this.Get(17); }
			set { this.Set(17, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 9, FreeK9 column. Property name = 'FreeK9'.
		/// </summary>
		public String FreeK9
		{
			get { return this.Get(18); }
			set { this.Set(18, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 10, FreeK10 column. Property name = 'FreeK10'.
		/// </summary>
		public String FreeK10
		{
			get { return this.Get(19); }
			set { this.Set(19, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 11, FreeK11 column. Property name = 'FreeK11'.
		/// </summary>
		public String FreeK11
		{
			get { return this.Get(20); }
			set { this.Set(20, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Taxcode 12, FreeK12 column. Property name = 'FreeK12'.
		/// </summary>
		public String FreeK12
		{
			get { return this.Get(21); }
			set { this.Set(21, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 1, FreeC1 column. Property name = 'FreeC1'.
		/// </summary>
		public String FreeC1
		{
			get { return this.Get(22); }
			set { this.Set(22, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 2, FreeC2 column. Property name = 'FreeC2'.
		/// </summary>
		public String FreeC2
		{
			get { return this.Get(23); }
			set { this.Set(23, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 3, FreeC3 column. Property name = 'FreeC3'.
		/// </summary>
		public String FreeC3
		{
			get { return this.Get(24); }
			set { this.Set(24, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 4, FreeC4 column. Property name = 'FreeC4'.
		/// </summary>
		public String FreeC4
		{
			get { return this.Get(25); }
			set { this.Set(25, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 5, FreeC5 column. Property name = 'FreeC5'.
		/// </summary>
		public String FreeC5
		{
			get { return this.Get(26); }
			set { this.Set(26, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 6, FreeC6 column. Property name = 'FreeC6'.
		/// </summary>
		public String FreeC6
		{
			get { return this.Get(27); }
			set { this.Set(27, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 7, FreeC7 column. Property name = 'FreeC7'.
		/// </summary>
		public String FreeC7
		{
			get { return this.Get(28); }
			set { this.Set(28, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 8, FreeC8 column. Property name = 'FreeC8'.
		/// </summary>
		public String FreeC8
		{
			get { return this.Get(29); }
			set { this.Set(29, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 9, FreeC9 column. Property name = 'FreeC9'.
		/// </summary>
		public String FreeC9
		{
			get { return this.Get(30); }
			set { this.Set(30, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 10, FreeC10 column. Property name = 'FreeC10'.
		/// </summary>
		public String FreeC10
		{
			get { return this.Get(31); }
			set { this.Set(31, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Radiobutton 11, FreeC11 column. Property name = 'FreeC11'.
		/// </summary>
		public String FreeC11
		{
			get { return this.Get(32); }
			set { this.Set(32, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freetext 1, FreeN1 column. Property name = 'FreeN1'.
		/// </summary>
		public int FreeN1
		{
			get { return this.GetInt32(33, 0); }
			set { this.Set(33, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freetext 2, FreeN2 column. Property name = 'FreeN2'.
		/// </summary>
		public int FreeN2
		{
			get { return this.GetInt32(34, 0); }
			set { this.Set(34, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freetext 3, FreeN3 column. Property name = 'FreeN3'.
		/// </summary>
		public int FreeN3
		{
			get { return this.GetInt32(35, 0); }
			set { this.Set(35, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freetext 4, FreeN4 column. Property name = 'FreeN4'.
		/// </summary>
		public int FreeN4
		{
			get { return this.GetInt32(36, 0); }
			set { this.Set(36, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freetext 5, FreeN5 column. Property name = 'FreeN5'.
		/// </summary>
		public int FreeN5
		{
			get { return this.GetInt32(37, 0); }
			set { this.Set(37, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freevalue 1, FreeDec1 column. Property name = 'FreeDec1'.
		/// </summary>
		public double FreeDec1
		{
			get { return this.GetDouble(38); }
			set { this.Set(38, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freevalue 2, FreeDec2 column. Property name = 'FreeDec2'.
		/// </summary>
		public double FreeDec2
		{
			get { return this.GetDouble(39); }
			set { this.Set(39, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freevalue 3, FreeDec3 column. Property name = 'FreeDec3'.
		/// </summary>
		public double FreeDec3
		{
			get { return this.GetDouble(40); }
			set { this.Set(40, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freevalue 4, FreeDec4 column. Property name = 'FreeDec4'.
		/// </summary>
		public double FreeDec4
		{
			get { return this.GetDouble(41); }
			set { this.Set(41, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freevalue 5, FreeDec5 column. Property name = 'FreeDec5'.
		/// </summary>
		public double FreeDec5
		{
			get { return this.GetDouble(42); }
			set { this.Set(42, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freedate 1, FreeD1 column. Property name = 'FreeD1'.
		/// </summary>
		public DateTime FreeD1
		{
			get { return this.GetDate(43); }
			set { this.Set(43, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freedate 2, FreeD2 column. Property name = 'FreeD2'.
		/// </summary>
		public DateTime FreeD2
		{
			get { return this.GetDate(44); }
			set { this.Set(44, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freedate 3, FreeD3 column. Property name = 'FreeD3'.
		/// </summary>
		public DateTime FreeD3
		{
			get { return this.GetDate(45); }
			set { this.Set(45, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freedate 4, FreeD4 column. Property name = 'FreeD4'.
		/// </summary>
		public DateTime FreeD4
		{
			get { return this.GetDate(46); }
			set { this.Set(46, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freedate 5, FreeD5 column. Property name = 'FreeD5'.
		/// </summary>
		public DateTime FreeD5
		{
			get { return this.GetDate(47); }
			set { this.Set(47, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freepercentage 1, FreeP1 column. Property name = 'FreeP1'.
		/// </summary>
		public double FreeP1
		{
			get { return this.GetPercent(48, 0.0); }
			set { this.Set(48, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freepercentage 2, FreeP2 column. Property name = 'FreeP2'.
		/// </summary>
		public double FreeP2
		{
			get { return this.GetPercent(49, 0.0); }
			set { this.Set(49, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freepercentage 3, FreeP3 column. Property name = 'FreeP3'.
		/// </summary>
		public double FreeP3
		{
			get { return this.GetPercent(50, 0.0); }
			set { this.Set(50, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freeflag 1, FreeL1 column. Property name = 'FreeL1'.
		/// </summary>
		public bool FreeL1
		{
			get { return this.GetBoolean(51); }
			set { this.Set(51, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freeflag 2, FreeL2 column. Property name = 'FreeL2'.
		/// </summary>
		public bool FreeL2
		{
			get { return this.GetBoolean(52); }
			set { this.Set(52, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Freeflag 3, FreeL3 column. Property name = 'FreeL3'.
		/// </summary>
		public bool FreeL3
		{
			get { return this.GetBoolean(53); }
			set { this.Set(53, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Currency, Currency column. Property name = 'Currency'.
		/// </summary>
		public String Currency
		{
			get { return this.Get(4005); }
			set { this.Set(4005, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Tenant number, TenantNo column. Property name = 'TenantNo'.
		/// </summary>
		public int TenantNo
		{
			get { return this.GetInt32(4003, 0); }
			set { this.Set(4003, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Company name 1, Name1 column. Property name = 'Company'.
		/// </summary>
		public String Company
		{
			get { return this.Get(Info1FieldIds.Company); }
			set { this.Set(Info1FieldIds.Company, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Firstname, Vorname column. Property name = 'Person'.
		/// </summary>
		public String Person
		{
			get { return this.Get(Info1FieldIds.Person); }
			set { this.Set(Info1FieldIds.Person, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Responsible - Person, Rep column. Property name = 'Rep'.
		/// </summary>
		public String Rep
		{
			get { return this.Get(Info1FieldIds.Rep); }
			set { this.Set(Info1FieldIds.Rep, value); }
		}

		/// <summary>
		/// Gets or sets the value for the ResponsiblePerson - Group, RepGrp column. Property name = 'RepGrp'.
		/// </summary>
		public String RepGrp
		{
			get { return this.Get(Info1FieldIds.RepGrp); }
			set { this.Set(Info1FieldIds.RepGrp, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Virtual 12 character combi field 1, X12VFreeB1 column. Property name = 'X12VFreeB1'.
		/// </summary>
		public String X12VFreeB1
		{
			get { return this.Get(Info1FieldIds.X12VFreeB1); }
			set { this.Set(Info1FieldIds.X12VFreeB1, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Virtual 12 character combi field 2, X12VFreeB2 column. Property name = 'X12VFreeB2'.
		/// </summary>
		public String X12VFreeB2
		{
			get { return this.Get(Info1FieldIds.X12VFreeB2); }
			set { this.Set(Info1FieldIds.X12VFreeB2, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Virtual 12 character combi field 3, X12VFreeB3 column. Property name = 'X12VFreeB3'.
		/// </summary>
		public String X12VFreeB3
		{
			get { return this.Get(Info1FieldIds.X12VFreeB3); }
			set { this.Set(Info1FieldIds.X12VFreeB3, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Virtual 12 character combi field 4, X12VFreeB4 column. Property name = 'X12VFreeB4'.
		/// </summary>
		public String X12VFreeB4
		{
			get { return this.Get(Info1FieldIds.X12VFreeB4); }
			set { this.Set(Info1FieldIds.X12VFreeB4, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Virtual 12 character combi field 5, X12VFreeB5 column. Property name = 'X12VFreeB5'.
		/// </summary>
		public String X12VFreeB5
		{
			get { return this.Get(Info1FieldIds.X12VFreeB5); }
			set { this.Set(Info1FieldIds.X12VFreeB5, value); }
		}

		/// <summary>
		/// Gets or sets the value for the New, New column. Property name = 'New'.
		/// </summary>
		public DateTime New
		{
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Upd, Upd column. Property name = 'Upd'.
		/// </summary>
		public DateTime Upd
		{
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Deleted, DelCd column. Property name = 'DelCd'.
		/// </summary>
		public bool DelCd
		{
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Filenumbering, Astnr column. Property name = 'Astnr'.
		/// </summary>
		public short Astnr
		{
			get { return this.GetInt16(4012); }
			set { this.Set(4012, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Compression, CmCd column. Property name = 'CmCd'.
		/// </summary>
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}

		/// <summary>
		/// Gets or sets the value for the New time, NewTime column. Property name = 'NewTime'.
		/// </summary>
		public TimeSpan NewTime
		{
			get { return this.GetTime(4015); }
			set { this.Set(4015, value); }
		}

		/// <summary>
		/// Gets or sets the value for the Upd time, UpdTime column. Property name = 'UpdTime'.
		/// </summary>
		public TimeSpan UpdTime
		{
			get { return this.GetTime(4016); }
			set { this.Set(4016, value); }
		}

		#endregion // Properties

	} // Info1
} // update.Crm.BusinessObjects
