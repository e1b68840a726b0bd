namespace update.Crm.BusinessObjects
{
	using global::System;
	using global::System.Collections;
	using global::System.CodeDom.Compiler;
	using global::update.Crm.Contracts.BusinessObjects;
	using global::update.Crm.Extensions;
	using global::update.Lib.Contracts.Services;
	using global::update.Crm.Contracts.InfoAreaServices;
	using global::update.Crm.Contracts;
	using global::update.Crm.Schema;
	
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("ZA")]
	public class AdditionalAddress : BusinessObjectBase
	{
		#region constructors
		public AdditionalAddress() : base(BusinessObjectTools.GetInfoAreaService("ZA")) {}
		public AdditionalAddress(IServiceLocator services) : this( BusinessObjectTools.GetInfoAreaService( services, "ZA"), (string)null) { }
		public AdditionalAddress(IServiceLocator services, RecordId recordId) : this( BusinessObjectTools.GetInfoAreaService( services, "ZA"), recordId) { }
		public AdditionalAddress(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}
		public AdditionalAddress(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}
		public AdditionalAddress(IBusinessObject bo) : base(bo) { }
		
		public override IBusinessObject CreateInstance()
		{
			return new AdditionalAddress(this.InfoArea);
		}
		#endregion constructors
		#region properties
					
		public short CoGrp
		{
			get
			{
				return this.GetInt16(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
					
		public int CoNo
		{
			get
			{
				return this.GetInt32(1, 0);
			}
			set
			{
				this.Set(1, value);
			}
		}
					
		public short PeGrp
		{
			get
			{
				return this.GetInt16(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
					
		public int PeNo
		{
			get
			{
				return this.GetInt32(3, 0);
			}
			set
			{
				this.Set(3, value);
			}
		}
					
		public string AddressType
		{
			get
			{
				return this.Get(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
					
		public string CompanyName
		{
			get
			{
				return this.Get(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
					
		public string Country
		{
			get
			{
				return this.Get(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
					
		public string ZipCode
		{
			get
			{
				return this.Get(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
					
		public short Postcode
		{
			get
			{
				return this.GetInt16(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
					
		public string City
		{
			get
			{
				return this.Get(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
					
		public string Borough
		{
			get
			{
				return this.Get(10);
			}
			set
			{
				this.Set(10, value);
			}
		}
					
		public string Street
		{
			get
			{
				return this.Get(11);
			}
			set
			{
				this.Set(11, value);
			}
		}
					
		public string PCBox
		{
			get
			{
				return this.Get(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
					
		public string POBox
		{
			get
			{
				return this.Get(13);
			}
			set
			{
				this.Set(13, value);
			}
		}
					
		public string CountryCode
		{
			get
			{
				return this.Get(14);
			}
			set
			{
				this.Set(14, value);
			}
		}
					
		public string AreaCode
		{
			get
			{
				return this.Get(15);
			}
			set
			{
				this.Set(15, value);
			}
		}
					
		public string Tel
		{
			get
			{
				return this.Get(16);
			}
			set
			{
				this.Set(16, value);
			}
		}
					
		public string Fax
		{
			get
			{
				return this.Get(17);
			}
			set
			{
				this.Set(17, value);
			}
		}
					
		[BusinessObjectFieldAttribute("E-mail")]
		public string Email
		{
			get
			{
				return this.Get(18);
			}
			set
			{
				this.Set(18, value);
			}
		}
					
		public string Division
		{
			get
			{
				return this.Get(19);
			}
			set
			{
				this.Set(19, value);
			}
		}
					
		public string LastName
		{
			get
			{
				return this.Get(20);
			}
			set
			{
				this.Set(20, value);
			}
		}
					
		public string FirstName
		{
			get
			{
				return this.Get(21);
			}
			set
			{
				this.Set(21, value);
			}
		}
					
		public string Tel2
		{
			get
			{
				return this.Get(22);
			}
			set
			{
				this.Set(22, value);
			}
		}
					
		public short StatNo
		{
			get
			{
				return this.GetInt16(23);
			}
			set
			{
				this.Set(23, value);
			}
		}
					
		public int SeqNo
		{
			get
			{
				return this.GetInt32(24, 0);
			}
			set
			{
				this.Set(24, value);
			}
		}
					
		public string ExtSystem
		{
			get
			{
				return this.Get(25);
			}
			set
			{
				this.Set(25, value);
			}
		}
					
		public string ExtKey
		{
			get
			{
				return this.Get(26);
			}
			set
			{
				this.Set(26, value);
			}
		}
					
		public int TenantNo
		{
			get
			{
				return this.GetInt32(4003, 0);
			}
			set
			{
				this.Set(4003, value);
			}
		}
					
		public string FreeK1
		{
			get
			{
				return this.Get(28);
			}
			set
			{
				this.Set(28, value);
			}
		}
					
		public string FreeK2
		{
			get
			{
				return this.Get(29);
			}
			set
			{
				this.Set(29, value);
			}
		}
					
		public string FreeK3
		{
			get
			{
				return this.Get(30);
			}
			set
			{
				this.Set(30, value);
			}
		}
					
		public string FreeK4
		{
			get
			{
				return this.Get(31);
			}
			set
			{
				this.Set(31, value);
			}
		}
					
		public string FreeK5
		{
			get
			{
				return this.Get(32);
			}
			set
			{
				this.Set(32, value);
			}
		}
					
		public string FreeC1
		{
			get
			{
				return this.Get(33);
			}
			set
			{
				this.Set(33, value);
			}
		}
					
		public string FreeC2
		{
			get
			{
				return this.Get(34);
			}
			set
			{
				this.Set(34, value);
			}
		}
					
		public string FreeC3
		{
			get
			{
				return this.Get(35);
			}
			set
			{
				this.Set(35, value);
			}
		}
					
		public string FreeC4
		{
			get
			{
				return this.Get(36);
			}
			set
			{
				this.Set(36, value);
			}
		}
					
		public string FreeC5
		{
			get
			{
				return this.Get(37);
			}
			set
			{
				this.Set(37, value);
			}
		}
					
		public string FreeC6
		{
			get
			{
				return this.Get(38);
			}
			set
			{
				this.Set(38, value);
			}
		}
					
		public string FreeC7
		{
			get
			{
				return this.Get(39);
			}
			set
			{
				this.Set(39, value);
			}
		}
					
		public string FreeC8
		{
			get
			{
				return this.Get(40);
			}
			set
			{
				this.Set(40, value);
			}
		}
					
		public string FreeC9
		{
			get
			{
				return this.Get(41);
			}
			set
			{
				this.Set(41, value);
			}
		}
					
		public string FreeC10
		{
			get
			{
				return this.Get(42);
			}
			set
			{
				this.Set(42, value);
			}
		}
					
		public int FreeN1
		{
			get
			{
				return this.GetInt32(43, 0);
			}
			set
			{
				this.Set(43, value);
			}
		}
					
		public int FreeN2
		{
			get
			{
				return this.GetInt32(44, 0);
			}
			set
			{
				this.Set(44, value);
			}
		}
					
		public int FreeN3
		{
			get
			{
				return this.GetInt32(45, 0);
			}
			set
			{
				this.Set(45, value);
			}
		}
					
		public int FreeN4
		{
			get
			{
				return this.GetInt32(46, 0);
			}
			set
			{
				this.Set(46, value);
			}
		}
					
		public int FreeN5
		{
			get
			{
				return this.GetInt32(47, 0);
			}
			set
			{
				this.Set(47, value);
			}
		}
					
		public DateTime FreeD1
		{
			get
			{
				return this.GetDate(48);
			}
			set
			{
				this.Set(48, value);
			}
		}
					
		public DateTime FreeD2
		{
			get
			{
				return this.GetDate(49);
			}
			set
			{
				this.Set(49, value);
			}
		}
					
		public DateTime FreeD3
		{
			get
			{
				return this.GetDate(50);
			}
			set
			{
				this.Set(50, value);
			}
		}
					
		public DateTime FreeD4
		{
			get
			{
				return this.GetDate(51);
			}
			set
			{
				this.Set(51, value);
			}
		}
					
		public DateTime FreeD5
		{
			get
			{
				return this.GetDate(52);
			}
			set
			{
				this.Set(52, value);
			}
		}
					
		public bool FreeL1
		{
			get
			{
				return this.GetBoolean(53);
			}
			set
			{
				this.Set(53, value);
			}
		}
					
		public bool FreeL2
		{
			get
			{
				return this.GetBoolean(54);
			}
			set
			{
				this.Set(54, value);
			}
		}
					
		public bool FreeL3
		{
			get
			{
				return this.GetBoolean(55);
			}
			set
			{
				this.Set(55, value);
			}
		}
					
		public bool FreeL4
		{
			get
			{
				return this.GetBoolean(56);
			}
			set
			{
				this.Set(56, value);
			}
		}
					
		public bool FreeL5
		{
			get
			{
				return this.GetBoolean(57);
			}
			set
			{
				this.Set(57, value);
			}
		}
					
		public double FreeDec1
		{
			get
			{
				return this.GetDouble(58);
			}
			set
			{
				this.Set(58, value);
			}
		}
					
		public double FreeDec2
		{
			get
			{
				return this.GetDouble(59);
			}
			set
			{
				this.Set(59, value);
			}
		}
					
		public double FreeDec3
		{
			get
			{
				return this.GetDouble(60);
			}
			set
			{
				this.Set(60, value);
			}
		}
					
		public double FreeDec4
		{
			get
			{
				return this.GetDouble(61);
			}
			set
			{
				this.Set(61, value);
			}
		}
					
		public double FreeDec5
		{
			get
			{
				return this.GetDouble(62);
			}
			set
			{
				this.Set(62, value);
			}
		}
					
		public double FreeP1
		{
			get
			{
				return this.GetPercent(63, 0);
			}
			set
			{
				this.Set(63, value);
			}
		}
					
		public double FreeP2
		{
			get
			{
				return this.GetPercent(64, 0);
			}
			set
			{
				this.Set(64, value);
			}
		}
					
		public double FreeP3
		{
			get
			{
				return this.GetPercent(65, 0);
			}
			set
			{
				this.Set(65, value);
			}
		}
					
		public double FreeP4
		{
			get
			{
				return this.GetPercent(66, 0);
			}
			set
			{
				this.Set(66, value);
			}
		}
					
		public double FreeP5
		{
			get
			{
				return this.GetPercent(67, 0);
			}
			set
			{
				this.Set(67, value);
			}
		}
					
		public string Company
		{
			get
			{
				return this.Get(AdditionalAddressFieldIds.Company);
			}
			set
			{
				this.Set(AdditionalAddressFieldIds.Company, value);
			}
		}
					
		public string Person
		{
			get
			{
				return this.Get(AdditionalAddressFieldIds.Person);
			}
			set
			{
				this.Set(AdditionalAddressFieldIds.Person, value);
			}
		}
					
		public DateTime New
		{
			get
			{
				return this.GetDate(4010);
			}
			set
			{
				this.Set(4010, value);
			}
		}
					
		public DateTime Upd
		{
			get
			{
				return this.GetDate(4011);
			}
			set
			{
				this.Set(4011, value);
			}
		}
					
		public bool DelCd
		{
			get
			{
				return this.GetBoolean(4013);
			}
			set
			{
				this.Set(4013, value);
			}
		}
					
		public short Astnr
		{
			get
			{
				return this.GetInt16(4012);
			}
			set
			{
				this.Set(4012, value);
			}
		}
					
		public bool CmCd
		{
			get
			{
				return this.GetBoolean(4014);
			}
			set
			{
				this.Set(4014, value);
			}
		}
					
		public double Latitude
		{
			get
			{
				return this.GetDouble(AdditionalAddressFieldIds.Latitude);
			}
			set
			{
				this.Set(AdditionalAddressFieldIds.Latitude, value);
			}
		}
					
		public double Longitude
		{
			get
			{
				return this.GetDouble(AdditionalAddressFieldIds.Longitude);
			}
			set
			{
				this.Set(AdditionalAddressFieldIds.Longitude, value);
			}
		}
					
		public string GeoCoordPrecision
		{
			get
			{
				return this.Get(AdditionalAddressFieldIds.GeoCoordPrecision);
			}
			set
			{
				this.Set(AdditionalAddressFieldIds.GeoCoordPrecision, value);
			}
		}
					
		public long GeoCoordLastUpdated
		{
			get
			{
				return this.GetInt32(AdditionalAddressFieldIds.GeoCoordLastUpdated, 0);
			}
			set
			{
				this.Set(AdditionalAddressFieldIds.GeoCoordLastUpdated, (double)value);
			}
		}
					
		public TimeSpan NewTime
		{
			get
			{
				return this.GetTime(4015);
			}
			set
			{
				this.Set(4015, value);
			}
		}
					
		public TimeSpan UpdTime
		{
			get
			{
				return this.GetTime(4016);
			}
			set
			{
				this.Set(4016, value);
			}
		}
		#endregion properties
	}
}
