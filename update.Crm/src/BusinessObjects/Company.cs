using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts.Services;
using update.Crm.Extensions;
using System;
using update.Crm.Schema;

namespace update.Crm.BusinessObjects
{
	/// <summary>
	/// Companies
	///
	/// InfoAreaId: 'FI'
	/// Version:8.0
	/// File name: Company.cs
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
	Justification = "These BOs have a lot of coupling to other BOs as all Customer BOs are related.")]
	[GeneratedCode("update.datamodel.codegenerator", "8.0"), ExcludeFromCodeCoverage]
	[BusinessObject("FI")]
	public class Company : BusinessObjectBase
	{

#region constructors and factory method

		/// <summary>
		/// This constructor should only be used when the instance and its attachments are utilized by the auto data binding service.
		/// </summary>
		public Company() : base(BusinessObjectTools.GetInfoAreaService("FI")) {}

		/// <inheritdocs />
		public Company(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "FI"), defaultsName: null) {}

		/// <inheritdocs />
		public Company(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "FI"), recordId) {}

		/// <inheritdocs />
		public Company(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName) {}

		/// <inheritdocs />
		public Company(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId) {}

		/// <inheritdocs />
		public Company(IBusinessObject bo) : base(bo) {}

		/// <inheritdocs />
		public override IBusinessObject CreateInstance() { return new Company(InfoArea, defaultsName: null); }

#endregion  constructors and factory method 
#region Attributes

		/// <summary>
		/// Group '=' (essential as part of the datbase key)
		/// </summary>
		public short CoGrp
		{
			get { return this.GetInt16(0); }
			set { this.Set(0, value); }
		}
		public Int32 CoNo
		{
			get { return this.GetInt32(1); }
			set { this.Set(1, value); }
		}
		[BusinessObjectField("Company")]
		public String Company_
		{
			get { return Get(2); }
			set { Set(2, value); }
		}
		public String Synonym
		{
			get { return Get(CompanyFieldIds.Synonym); }
			set { Set(CompanyFieldIds.Synonym, value); }
		}
		/// <summary>
		/// Department
		/// </summary>
		public String Division
		{
			get { return Get(CompanyFieldIds.Division); }
			set { Set(CompanyFieldIds.Division, value); }
		}
		public String Country
		{
			get { return Get(5); }
			set { Set(5, value); }
		}
		public String County
		{
			get { return Get(CompanyFieldIds.County); }
			set { Set(CompanyFieldIds.County, value); }
		}
		public String ZipCode
		{
			get { return Get(CompanyFieldIds.ZipCode); }
			set { Set(CompanyFieldIds.ZipCode, value); }
		}
		public String City
		{
			get { return Get(8); }
			set { Set(8, value); }
		}
		/// <summary>
		/// Borough/District
		/// </summary>
		public String Borough
		{
			get { return Get(9); }
			set { Set(9, value); }
		}
		public String Street
		{
			get { return Get(10); }
			set { Set(10, value); }
		}
		/// <summary>
		/// P.O.Box
		/// </summary>
		public String POBox
		{
			get { return Get(12); }
			set { Set(12, value); }
		}
		public String CountryCode
		{
			get { return Get(CompanyFieldIds.CountryCode); }
			set { Set(CompanyFieldIds.CountryCode, value); }
		}
		/// <summary>
		/// Area/Dialling code
		/// </summary>
		public String AreaCode
		{
			get { return Get(CompanyFieldIds.AreaCode); }
			set { Set(CompanyFieldIds.AreaCode, value); }
		}
		/// <summary>
		/// Telephone no
		/// </summary>
		public String Tel
		{
			get { return Get(CompanyFieldIds.Tel); }
			set { Set(CompanyFieldIds.Tel, value); }
		}
		/// <summary>
		/// Fax no
		/// </summary>
		public String Fax
		{
			get { return Get(CompanyFieldIds.Fax); }
			set { Set(CompanyFieldIds.Fax, value); }
		}
		[BusinessObjectField("E-mail1")]
		public String Email1
		{
			get { return Get(CompanyFieldIds.Email1); }
			set { Set(CompanyFieldIds.Email1, value); }
		}
		[BusinessObjectField("E-mail2")]
		public String Email2
		{
			get { return Get(CompanyFieldIds.Email2); }
			set { Set(CompanyFieldIds.Email2, value); }
		}
		public String Internet
		{
			get { return Get(CompanyFieldIds.Internet); }
			set { Set(CompanyFieldIds.Internet, value); }
		}
		/// <summary>
		/// Free selectable in program maintenance
		/// </summary>
		public String Label
		{
			get { return Get(CompanyFieldIds.Label); }
			set { Set(CompanyFieldIds.Label, value); }
		}
		public String Area
		{
			get { return Get(CompanyFieldIds.Area); }
			set { Set(CompanyFieldIds.Area, value); }
		}
		public Int32 RepID
		{
			get { return this.GetInt32(CompanyFieldIds.RepID); }
			set { this.Set(CompanyFieldIds.RepID, value); }
		}
		/// <summary>
		/// Repetition from Rep class
		/// </summary>
		public Int32 Rep2ID
		{
			get { return this.GetInt32(CompanyFieldIds.Rep2ID); }
			set { this.Set(CompanyFieldIds.Rep2ID, value); }
		}
		/// <summary>
		/// Company type (Customer / Supplier/ Retailer...)
		/// </summary>
		public String CoType
		{
			get { return Get(CompanyFieldIds.CoType); }
			set { Set(CompanyFieldIds.CoType, value); }
		}
		/// <summary>
		/// Industry sector
		/// </summary>
		public String SIC1
		{
			get { return Get(CompanyFieldIds.SIC1); }
			set { Set(CompanyFieldIds.SIC1, value); }
		}
		/// <summary>
		/// Industry sector
		/// </summary>
		public String SIC2
		{
			get { return Get(CompanyFieldIds.SIC2); }
			set { Set(CompanyFieldIds.SIC2, value); }
		}
		/// <summary>
		/// Industry sector
		/// </summary>
		public String SIC3
		{
			get { return Get(CompanyFieldIds.SIC3); }
			set { Set(CompanyFieldIds.SIC3, value); }
		}
		/// <summary>
		/// Customer category (A / B / C)
		/// </summary>
		public String ABC
		{
			get { return Get(CompanyFieldIds.ABC); }
			set { Set(CompanyFieldIds.ABC, value); }
		}
		/// <summary>
		/// Revenue
		/// </summary>
		public Int32 Revenue
		{
			get { return this.GetInt32(CompanyFieldIds.Revenue); }
			set { this.Set(CompanyFieldIds.Revenue, value); }
		}
		public Int32 Employees
		{
			get { return this.GetInt32(CompanyFieldIds.Employees); }
			set { this.Set(CompanyFieldIds.Employees, value); }
		}
		/// <summary>
		/// Nominal list: I=intermediate (number) / S=customer (number) /P=pending (number) / C=cancelled (number)
		/// </summary>
		public String LeadStatus
		{
			get { return Get(CompanyFieldIds.LeadStatus); }
			set { Set(CompanyFieldIds.LeadStatus, value); }
		}
		/// <summary>
		/// Nominal list: B=blocked
		/// </summary>
		public String Lock
		{
			get { return Get(CompanyFieldIds.Lock); }
			set { Set(CompanyFieldIds.Lock, value); }
		}
		/// <summary>
		/// Nominal list: L/M/H
		/// </summary>
		public String Solvency
		{
			get { return Get(CompanyFieldIds.Solvency); }
			set { Set(CompanyFieldIds.Solvency, value); }
		}
		public String FreeK1
		{
			get { return Get(CompanyFieldIds.FreeK1); }
			set { Set(CompanyFieldIds.FreeK1, value); }
		}
		public String FreeK2
		{
			get { return Get(CompanyFieldIds.FreeK2); }
			set { Set(CompanyFieldIds.FreeK2, value); }
		}
		public String FreeK3
		{
			get { return Get(CompanyFieldIds.FreeK3); }
			set { Set(CompanyFieldIds.FreeK3, value); }
		}
		public String FreeC1
		{
			get { return Get(CompanyFieldIds.FreeC1); }
			set { Set(CompanyFieldIds.FreeC1, value); }
		}
		public String FreeC2
		{
			get { return Get(CompanyFieldIds.FreeC2); }
			set { Set(CompanyFieldIds.FreeC2, value); }
		}
		public String FreeC3
		{
			get { return Get(CompanyFieldIds.FreeC3); }
			set { Set(CompanyFieldIds.FreeC3, value); }
		}
		public Int32 FreeN1
		{
			get { return this.GetInt32(CompanyFieldIds.FreeN1); }
			set { this.Set(CompanyFieldIds.FreeN1, value); }
		}
		public Int32 FreeN2
		{
			get { return this.GetInt32(CompanyFieldIds.FreeN2); }
			set { this.Set(CompanyFieldIds.FreeN2, value); }
		}
		public Int32 FreeN3
		{
			get { return this.GetInt32(CompanyFieldIds.FreeN3); }
			set { this.Set(CompanyFieldIds.FreeN3, value); }
		}
		/// <summary>
		/// Border crossing (Intrastat)
		/// </summary>
		public Int16 Border
		{
			get { return this.GetInt16(CompanyFieldIds.Border); }
			set { this.Set(CompanyFieldIds.Border, value); }
		}
		/// <summary>
		/// SuppressedDoublePlates1
		/// </summary>
		public Int16 FSP1
		{
			get { return this.GetInt16(CompanyFieldIds.FSP1); }
			set { this.Set(CompanyFieldIds.FSP1, value); }
		}
		/// <summary>
		/// SuppressedDoublePlates2
		/// </summary>
		public Int16 FSP2
		{
			get { return this.GetInt16(CompanyFieldIds.FSP2); }
			set { this.Set(CompanyFieldIds.FSP2, value); }
		}
		/// <summary>
		/// Exclude from campaign
		/// </summary>
		public Boolean ExclActivity
		{
			get { return this.GetBoolean(CompanyFieldIds.ExclActivity); }
			set { this.Set(CompanyFieldIds.ExclActivity, value); }
		}
		/// <summary>
		/// Exclude from selection
		/// </summary>
		public Boolean ExclSelection
		{
			get { return this.GetBoolean(CompanyFieldIds.ExclSelection); }
			set { this.Set(CompanyFieldIds.ExclSelection, value); }
		}
		/// <summary>
		/// External system
		/// </summary>
		public String ExtSystem
		{
			get { return Get(CompanyFieldIds.ExtSystem); }
			set { Set(CompanyFieldIds.ExtSystem, value); }
		}
		/// <summary>
		/// External key
		/// </summary>
		public String ExtKey
		{
			get { return Get(CompanyFieldIds.ExtKey); }
			set { Set(CompanyFieldIds.ExtKey, value); }
		}
		/// <summary>
		/// Print Code (existing Print codes max. 255)
		/// </summary>
		public Int16 Postcode
		{
			get { return this.GetInt16(CompanyFieldIds.Postcode); }
			set { this.Set(CompanyFieldIds.Postcode, value); }
		}
		/// <summary>
		/// Company group of own external key -> subordinate own customer (Access and Application: Import/export)
		/// </summary>
		public String CoGrpExt
		{
			get { return Get(CompanyFieldIds.CoGrpExt); }
			set { Set(CompanyFieldIds.CoGrpExt, value); }
		}
		/// <summary>
		/// Company number of own external key -> subordinate own customer (Access and Application: Import/export)
		/// </summary>
		public Int32 CoNoExt
		{
			get { return this.GetInt32(CompanyFieldIds.CoNoExt); }
			set { this.Set(CompanyFieldIds.CoNoExt, value); }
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
		public DateTime FreeD1
		{
			get { return this.GetDate(CompanyFieldIds.FreeD1); }
			set { this.Set(CompanyFieldIds.FreeD1, value); }
		}
		public DateTime FreeD2
		{
			get { return this.GetDate(CompanyFieldIds.FreeD2); }
			set { this.Set(CompanyFieldIds.FreeD2, value); }
		}
		public DateTime FreeD3
		{
			get { return this.GetDate(CompanyFieldIds.FreeD3); }
			set { this.Set(CompanyFieldIds.FreeD3, value); }
		}
		public Double FreeDec1
		{
			get { return this.GetDouble(CompanyFieldIds.FreeDec1); }
			set { this.Set(CompanyFieldIds.FreeDec1, value); }
		}
		public Double FreeDec2
		{
			get { return this.GetDouble(CompanyFieldIds.FreeDec2); }
			set { this.Set(CompanyFieldIds.FreeDec2, value); }
		}
		public Double FreeDec3
		{
			get { return this.GetDouble(CompanyFieldIds.FreeDec3); }
			set { this.Set(CompanyFieldIds.FreeDec3, value); }
		}
		public Boolean FreeL1
		{
			get { return this.GetBoolean(CompanyFieldIds.FreeL1); }
			set { this.Set(CompanyFieldIds.FreeL1, value); }
		}
		public Boolean FreeL2
		{
			get { return this.GetBoolean(CompanyFieldIds.FreeL2); }
			set { this.Set(CompanyFieldIds.FreeL2, value); }
		}
		public Boolean FreeL3
		{
			get { return this.GetBoolean(CompanyFieldIds.FreeL3); }
			set { this.Set(CompanyFieldIds.FreeL3, value); }
		}
		/// <summary>
		/// customer no
		/// </summary>
		public Int32 TenantNo
		{
			get { return this.GetInt32(4003); }
			set { this.Set(4003, value); }
		}
		/// <summary>
		/// Sales rep
		/// </summary>
		public Int32 RepGrpID
		{
			get { return this.GetInt32(CompanyFieldIds.RepGrpID); }
			set { this.Set(CompanyFieldIds.RepGrpID, value); }
		}
		/// <summary>
		/// Sales rep
		/// </summary>
		public Int32 Rep2GrpID
		{
			get { return this.GetInt32(CompanyFieldIds.Rep2GrpID); }
			set { this.Set(CompanyFieldIds.Rep2GrpID, value); }
		}
		public String Rep
		{
			get { return Get(CompanyFieldIds.Rep); }
			set { Set(CompanyFieldIds.Rep, value); }
		}
		public String Rep2
		{
			get { return Get(CompanyFieldIds.Rep2); }
			set { Set(CompanyFieldIds.Rep2, value); }
		}
		public String RepGrp
		{
			get { return Get(CompanyFieldIds.RepGrp); }
			set { Set(CompanyFieldIds.RepGrp, value); }
		}
		public String Rep2Grp
		{
			get { return Get(CompanyFieldIds.Rep2Grp); }
			set { Set(CompanyFieldIds.Rep2Grp, value); }
		}
		public String Currency
		{
			get { return Get(4005); }
			set { Set(4005, value); }
		}
		public Double CostsForLunch
		{
			get { return this.GetDouble(CompanyFieldIds.CostsForLunch); }
			set { this.Set(CompanyFieldIds.CostsForLunch, value); }
		}
		public Double CostsForDinner
		{
			get { return this.GetDouble(CompanyFieldIds.CostsForDinner); }
			set { this.Set(CompanyFieldIds.CostsForDinner, value); }
		}
		public Double CostsForCatering
		{
			get { return this.GetDouble(CompanyFieldIds.CostsForCatering); }
			set { this.Set(CompanyFieldIds.CostsForCatering, value); }
		}
		public Double CostsForOvernightStay
		{
			get { return this.GetDouble(CompanyFieldIds.CostsForOvernightStay); }
			set { this.Set(CompanyFieldIds.CostsForOvernightStay, value); }
		}
		public Int32 Rooms
		{
			get { return this.GetInt32(CompanyFieldIds.Rooms); }
			set { this.Set(CompanyFieldIds.Rooms, value); }
		}
		public String CoType2
		{
			get { return Get(CompanyFieldIds.CoType2); }
			set { Set(CompanyFieldIds.CoType2, value); }
		}
		public String CoType3
		{
			get { return Get(CompanyFieldIds.CoType3); }
			set { Set(CompanyFieldIds.CoType3, value); }
		}
		public String CoType4
		{
			get { return Get(CompanyFieldIds.CoType4); }
			set { Set(CompanyFieldIds.CoType4, value); }
		}
		public String CoType5
		{
			get { return Get(CompanyFieldIds.CoType5); }
			set { Set(CompanyFieldIds.CoType5, value); }
		}
		public Double AccomodationRating
		{
			get { return this.GetDouble(CompanyFieldIds.AccomodationRating); }
			set { this.Set(CompanyFieldIds.AccomodationRating, value); }
		}
		public Double VenueRating
		{
			get { return this.GetDouble(CompanyFieldIds.VenueRating); }
			set { this.Set(CompanyFieldIds.VenueRating, value); }
		}
		public String CostsForLunch2C
		{
			get { return Get(CompanyFieldIds.CostsForLunch2C); }
			set { Set(CompanyFieldIds.CostsForLunch2C, value); }
		}
		public String CostsForDinner2C
		{
			get { return Get(CompanyFieldIds.CostsForDinner2C); }
			set { Set(CompanyFieldIds.CostsForDinner2C, value); }
		}
		public String CostsForCatering2C
		{
			get { return Get(CompanyFieldIds.CostsForCatering2C); }
			set { Set(CompanyFieldIds.CostsForCatering2C, value); }
		}
		public String CostsForOvernightStay2C
		{
			get { return Get(CompanyFieldIds.CostsForOvernightStay2C); }
			set { Set(CompanyFieldIds.CostsForOvernightStay2C, value); }
		}
		public Int32 KpTC
		{
			get { return this.GetInt32(CompanyFieldIds.KpTC); }
			set { this.Set(CompanyFieldIds.KpTC, value); }
		}
		public Int32 KpDC
		{
			get { return this.GetInt32(CompanyFieldIds.KpDC); }
			set { this.Set(CompanyFieldIds.KpDC, value); }
		}
		public String LinkedInURL
		{
			get { return Get(CompanyFieldIds.LinkedInURL); }
			set { Set(CompanyFieldIds.LinkedInURL, value); }
		}
		public String XingURL
		{
			get { return Get(CompanyFieldIds.XingURL); }
			set { Set(CompanyFieldIds.XingURL, value); }
		}
		public String TwitterURL
		{
			get { return Get(CompanyFieldIds.TwitterURL); }
			set { Set(CompanyFieldIds.TwitterURL, value); }
		}
		public String GooglePlusURL
		{
			get { return Get(CompanyFieldIds.GooglePlusURL); }
			set { Set(CompanyFieldIds.GooglePlusURL, value); }
		}
		public String FacebookURL
		{
			get { return Get(CompanyFieldIds.FacebookURL); }
			set { Set(CompanyFieldIds.FacebookURL, value); }
		}
		public Double Latitude
		{
			get { return this.GetDouble(CompanyFieldIds.Latitude); }
			set { this.Set(CompanyFieldIds.Latitude, value); }
		}
		public Double Longitude
		{
			get { return this.GetDouble(CompanyFieldIds.Longitude); }
			set { this.Set(CompanyFieldIds.Longitude, value); }
		}
		public String GeoCoordPrecision
		{
			get { return Get(CompanyFieldIds.GeoCoordPrecision); }
			set { Set(CompanyFieldIds.GeoCoordPrecision, value); }
		}
		public Int64 GeoCoordLastUpdated
		{
			get { return this.GetInt32(CompanyFieldIds.GeoCoordLastUpdated); }
			set { this.Set(CompanyFieldIds.GeoCoordLastUpdated, (double)value); }
		}
		public String Image
		{
			get { return Get(CompanyFieldIds.Image); }
			set { Set(CompanyFieldIds.Image, value); }
		}
		public Boolean Inactive
		{
			get { return this.GetBoolean(CompanyFieldIds.Inactive); }
			set { this.Set(CompanyFieldIds.Inactive, value); }
		}
		public String ReasonForExclusion
		{
			get { return Get(CompanyFieldIds.ReasonForExclusion); }
			set { Set(CompanyFieldIds.ReasonForExclusion, value); }
		}
		public DateTime ActiveSince
		{
			get { return this.GetDate(CompanyFieldIds.ActiveSince); }
			set { this.Set(CompanyFieldIds.ActiveSince, value); }
		}
		public DateTime InactiveSince
		{
			get { return this.GetDate(CompanyFieldIds.InactiveSince); }
			set { this.Set(CompanyFieldIds.InactiveSince, value); }
		}
		public Int32 DeactivatedByRepID
		{
			get { return this.GetInt32(CompanyFieldIds.DeactivatedByRepID); }
			set { this.Set(CompanyFieldIds.DeactivatedByRepID, value); }
		}
		public String DeactivatedByRep
		{
			get { return Get(CompanyFieldIds.DeactivatedByRep); }
			set { Set(CompanyFieldIds.DeactivatedByRep, value); }
		}
		public String SkypeForBusinessID
		{
			get { return Get(CompanyFieldIds.SkypeForBusinessID); }
			set { Set(CompanyFieldIds.SkypeForBusinessID, value); }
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

#endregion
	}
}
