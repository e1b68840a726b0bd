using System;
namespace update.Crm.BusinessObjects
{
  using System.CodeDom.Compiler;
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Extensions;
  using update.Crm.Contracts.BusinessObjects;
  
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  [ExcludeFromCodeCoverage]
  [BusinessObject("II")]
  public class Prospect : BusinessObjectBase
  {
    public Prospect()
      : base(BusinessObjectTools.GetInfoAreaService("II"))
    {
    }

    public Prospect(update.Lib.Contracts.Services.IServiceLocator services)
      : this(BusinessObjectTools.GetInfoAreaService(services, "II"))
    {
    }

    public Prospect(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId)
      : this(BusinessObjectTools.GetInfoAreaService(services, "II"), recordId)
    {
    }

    public Prospect(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null)
      : base(infoArea, defaultsName)
    {
    }

    public Prospect(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId)
      : base(infoArea, recordId)
    {
    }
    
    public Prospect(IBusinessObject bo)
      : base(bo)
    {
    }

    public override IBusinessObject CreateInstance()
    {
      return new Prospect(this.InfoArea, (string)null);
    }

		public Int16 CoGrp
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}

		public Int32 CoNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}

		public Int16 PeGrp
		{
			get { return this.GetInt16(2); }
			set { this.Set(2, value); }
		}

		public Int32 PeNo
		{
			get { return this.GetInt32(3); }
			set { this.Set(3, value); }
		}

		public Int16 StatNo
		{
			get { return this.GetInt16(4); }
			set { this.Set(4, value); }
		}

		public Int32 SeqNo
		{
			get { return this.GetInt32(5); }
			set { this.Set(5, value); }
		}

		public String Password
		{
			get { return this.Get(6) as String; }
			set { this.Set(6, value); }
		}

		public Int32 Cookie
		{
			get { return this.GetInt32(7); }
			set { this.Set(7, value); }
		}

		public String CookieText
		{
			get { return this.Get(8) as String; }
			set { this.Set(8, value); }
		}

		public Int32 Hits
		{
			get { return this.GetInt32(9); }
			set { this.Set(9, value); }
		}

		public String MainInterest
		{
			get { return this.Get(10) as String; }
			set { this.Set(10, value); }
		}

    [BusinessObjectField("I-NetSource")]
		public String INetSource
		{
			get { return this.Get(11) as String; }
			set { this.Set(11, value); }
		}

		public String OrigText
		{
			get { return this.Get(12) as String; }
			set { this.Set(12, value); }
		}

		public String Company
		{
			get { return this.Get(13) as String; }
			set { this.Set(13, value); }
		}

		public String Division
		{
			get { return this.Get(14) as String; }
			set { this.Set(14, value); }
		}

		public String Country
		{
			get { return this.Get(15) as String; }
			set { this.Set(15, value); }
		}

		public String ZipCode
		{
			get { return this.Get(16) as String; }
			set { this.Set(16, value); }
		}

		public Int16 Postcode
		{
			get { return this.GetInt16(17); }
			set { this.Set(17, value); }
		}

		public String City
		{
			get { return this.Get(18) as String; }
			set { this.Set(18, value); }
		}

		public String Borough
		{
			get { return this.Get(19) as String; }
			set { this.Set(19, value); }
		}

		public String Street
		{
			get { return this.Get(20) as String; }
			set { this.Set(20, value); }
		}

		public String ZipCodePOBox
		{
			get { return this.Get(21) as String; }
			set { this.Set(21, value); }
		}

		public String POBox
		{
			get { return this.Get(22) as String; }
			set { this.Set(22, value); }
		}

		public String County
		{
			get { return this.Get(23) as String; }
			set { this.Set(23, value); }
		}

		public String CountryCode
		{
			get { return this.Get(24) as String; }
			set { this.Set(24, value); }
		}

		public String AreaCode
		{
			get { return this.Get(25) as String; }
			set { this.Set(25, value); }
		}

		public String Tel
		{
			get { return this.Get(26) as String; }
			set { this.Set(26, value); }
		}

		public String Telex
		{
			get { return this.Get(27) as String; }
			set { this.Set(27, value); }
		}

		public String Fax
		{
			get { return this.Get(28) as String; }
			set { this.Set(28, value); }
		}

    [BusinessObjectField("E-mail")]
		public String Email
		{
			get { return this.Get(29) as String; }
			set { this.Set(29, value); }
		}

    [BusinessObjectField("E-mail2")]
		public String Email2
		{
			get { return this.Get(30) as String; }
			set { this.Set(30, value); }
		}

		public String Sex
		{
			get { return this.Get(31) as String; }
			set { this.Set(31, value); }
		}

		public String Title
		{
			get { return this.Get(32) as String; }
			set { this.Set(32, value); }
		}

		public String LastName
		{
			get { return this.Get(33) as String; }
			set { this.Set(33, value); }
		}

		public String FirstName
		{
			get { return this.Get(34) as String; }
			set { this.Set(34, value); }
		}

		public String Tel1
		{
			get { return this.Get(35) as String; }
			set { this.Set(35, value); }
		}

		public String Tel2
		{
			get { return this.Get(36) as String; }
			set { this.Set(36, value); }
		}

		public String PFax
		{
			get { return this.Get(37) as String; }
			set { this.Set(37, value); }
		}

    [BusinessObjectField("PE-mail")]
		public String PEmail
		{
			get { return this.Get(38) as String; }
			set { this.Set(38, value); }
		}

    [BusinessObjectField("PE-mail2")]
		public String PEmail2
		{
			get { return this.Get(39) as String; }
			set { this.Set(39, value); }
		}

		public String Division2
		{
			get { return this.Get(40) as String; }
			set { this.Set(40, value); }
		}

		public String Position
		{
			get { return this.Get(41) as String; }
			set { this.Set(41, value); }
		}

		public String Lang
		{
			get { return this.Get(42) as String; }
			set { this.Set(42, value); }
		}
    
    public DateTime New
    {
      get { return this.GetDate(4010); }
      set { this.Set(4010, value); }
    }
    
    public DateTime Upd
    {
      get { return this.GetDate(4011); }
      set { this.Set(4011, value); }
    }
    
    public Boolean DelCd
    {
      get { return this.GetBoolean(4013); }
      set { this.Set(4013, value); }
    }
    
    public Int16 Astnr
    {
      get { return this.GetInt16(4012); }
      set { this.Set(4012, value); }
    }
    
    public Boolean CmCd
    {
      get { return this.GetBoolean(4014); }
      set { this.Set(4014, value); }
    }

		public String Sector
		{
			get { return this.Get(48) as String; }
			set { this.Set(48, value); }
		}

		public String FreeK1
		{
			get { return this.Get(49) as String; }
			set { this.Set(49, value); }
		}

		public String FreeK2
		{
			get { return this.Get(50) as String; }
			set { this.Set(50, value); }
		}

		public String FreeK3
		{
			get { return this.Get(51) as String; }
			set { this.Set(51, value); }
		}

		public String FreeC1
		{
			get { return this.Get(52) as String; }
			set { this.Set(52, value); }
		}

		public String FreeC2
		{
			get { return this.Get(53) as String; }
			set { this.Set(53, value); }
		}

		public String FreeC3
		{
			get { return this.Get(54) as String; }
			set { this.Set(54, value); }
		}

		public String FreeC4
		{
			get { return this.Get(55) as String; }
			set { this.Set(55, value); }
		}

		public String FreeC5
		{
			get { return this.Get(56) as String; }
			set { this.Set(56, value); }
		}

		public Int32 FreeN1
		{
			get { return this.GetInt32(57); }
			set { this.Set(57, value); }
		}

		public Int32 FreeN2
		{
			get { return this.GetInt32(58); }
			set { this.Set(58, value); }
		}

		public Int32 FreeN3
		{
			get { return this.GetInt32(59); }
			set { this.Set(59, value); }
		}

		public DateTime FreeD1
		{
			get { return this.GetDate(60); }
			set { this.Set(60, value); }
		}

		public DateTime FreeD2
		{
			get { return this.GetDate(61); }
			set { this.Set(61, value); }
		}

		public DateTime FreeD3
		{
			get { return this.GetDate(62); }
			set { this.Set(62, value); }
		}

		public Boolean FreeL1
		{
			get { return this.GetBoolean(63); }
			set { this.Set(63, value); }
		}

		public Boolean FreeL2
		{
			get { return this.GetBoolean(64); }
			set { this.Set(64, value); }
		}

		public Boolean FreeL3
		{
			get { return this.GetBoolean(65); }
			set { this.Set(65, value); }
		}

		public Boolean FreeL4
		{
			get { return this.GetBoolean(66); }
			set { this.Set(66, value); }
		}

		public Boolean FreeL5
		{
			get { return this.GetBoolean(67); }
			set { this.Set(67, value); }
		}

		public Double FreeDec1
		{
			get { return this.GetDouble(68); }
			set { this.Set(68, value); }
		}

		public Double FreeDec2
		{
			get { return this.GetDouble(69); }
			set { this.Set(69, value); }
		}

		public Double FreeDec3
		{
			get { return this.GetDouble(70); }
			set { this.Set(70, value); }
		}

    [BusinessObjectField("Ref-Company")]
		public String RefCompany
		{
			get { return this.Get(71) as String; }
			set { this.Set(71, value); }
		}

		public String Person
		{
			get { return this.Get(72) as String; }
			set { this.Set(72, value); }
		}
    
    public TimeSpan NewTime
    {
      get { return this.GetTime(4015); }
      set { this.Set(4015, value); }
    }
    
    public TimeSpan UpdTime
    {
      get { return this.GetTime(4016); }
      set { this.Set(4016, value); }
    }
	}
}
