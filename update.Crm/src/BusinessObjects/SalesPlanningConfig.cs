namespace update.Crm.BusinessObjects
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using update.Crm.Extensions;
using System.ComponentModel.DataAnnotations;
using DM = update.Lib.Contracts.DataModel;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
[BusinessObject("P6")]
[GeneratedCode("update.datamodel.codegenerator","8.0")]
[ExcludeFromCodeCoverage]
public class SalesPlanningConfig : BusinessObjectBase
{
#region public methods
/// <summary>Create a new BO instance using the default IInfoAreaService looked up for "P6".</summary>
public SalesPlanningConfig() : base (BusinessObjectTools.GetInfoAreaService(  "P6" ) ) {}
/// <summary>
/// Create a new BO instance using the name to look up the 
/// the IInfoAreaService instance and service locator. The defaultsName parameter
/// defaults to null. You can call the constructor with only the services parameter.
/// </summary>
/// <param name="services">The ServiceLocator object to look up for services when needed</param>
public SalesPlanningConfig( IServiceLocator services ) : this( BusinessObjectTools.GetInfoAreaService( services, "P6" ), null ) {}
/// <summary>
/// Create and load a new business object with the given search
/// criteria in the recordId parameter.
/// </summary>
/// <param name="services">The ServiceLocator object to look up for services when needed</param>
/// <param name="recordId">A RecordId instance constructed from a table id and a primary key</param>
public SalesPlanningConfig( IServiceLocator services, RecordId recordId ) : this( BusinessObjectTools.GetInfoAreaService( services, "P6" ), recordId ) {}
/// <summary>
/// Creates a new instance using the given IInfoAreaService or another descendant
/// of this interface.
/// </summary>
/// <param name="infoArea">The info area service class to use for any access to the business layer</param>
/// <param name="defaultsName">A default name if no business object was loaded.</param>
public SalesPlanningConfig( IInfoAreaService infoArea, string defaultsName = null ) : base(infoArea,defaultsName){}
/// <summary>
/// Create and load a new business object with the given search
/// criteria in the recordId parameter.
/// </summary>
/// <param name="infoArea">The info area service class to use for access to the data</param>
/// <param name="recordId">A RecordId instance constructed from a table id and a primary key</param>
public SalesPlanningConfig( IInfoAreaService infoArea, RecordId recordId ) : base(infoArea,recordId){}
/// <summary>
/// This constructor will create a new instance of the base and the descendant classes
/// using the information of the business object passed to it.
/// </summary>
/// <param name="bo">A (different) IBusinessObject instance to copy from into this
/// new instance.</param>
public SalesPlanningConfig( IBusinessObject bo ) : base( bo ){}

public override IBusinessObject CreateInstance(){ return new SalesPlanningConfig(InfoArea); }
// ------------------------------------
//      Data properties
// ------------------------------------

/// <summary>Status (StatNo)</summary>
[DM.Description(@"Status

ID: StatNo
Type: Integer4
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: 0, Resize: True" )]
[Display(Name="StatNo",Description="Status")]
[DM.EntityName(@"StatNo")]
[DM.Field(FID=0)]

public short StatNo
{
	get
	{
		return this.GetInt16( 0 );
	}
	set
	{		
		this.Set( 0, value );
	}	
}
/// <summary>Sequence. (SeqNo)</summary>
[DM.Description(@"Sequence.

ID: SeqNo
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[Display(Name="SeqNo",Description="Sequence.")]
[DM.EntityName(@"SeqNo")]
[DM.Field(FID=1)]

public int SeqNo
{
	get
	{
		return this.GetInt32( 1, 0 );
	}
	set
	{		
		this.Set( 1, value );
	}	
}
/// <summary>Company (TenantNo)</summary>
[DM.DefaultData( DM.DefaultDataType.ReferenceValue, DefaultMethod.Tenant )]
[DM.Description(@"


ID: TenantNo
Type: Reference
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: data from 'Companies' (iSOS)" )]
[Display(Name="TenantNo",Description="Company")]
[DM.EntityName(@"Tenant.No")]
[DM.Field(FID=4003)]

public int TenantNo
{
	get
	{
		return this.GetInt32( 4003, 0 );
	}
	set
	{		
		this.Set( 4003, value );
	}	
}
/// <summary>Fiscal year (FiscalYear)</summary>
[DM.Description(@"Fiscal year

ID: FiscalYear
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[Display(Name="FiscalYear",Description="Fiscal year")]
[DM.EntityName(@"FiscalYear")]
[DM.Field(FID=3)]

public int FiscalYear
{
	get
	{
		return this.GetInt32( 3, 0 );
	}
	set
	{		
		this.Set( 3, value );
	}	
}
/// <summary>Hierarchy Level 1 (HierarchyLevel1)</summary>
[DM.Description(@"Hierarchy Level 1

ID: HierarchyLevel1
Type: Text
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"HierarchyLevel1")]
[Display(Name="HierarchyLevel1",Description="Hierarchy Level 1")]
[DM.Field(FID=4)]

public string HierarchyLevel1 
{
	get
	{
		return this.Get( 4 );
	}
	set
	{		
		this.Set( 4, value );
	}
}
/// <summary>Hierarchy Level 2 (HierarchyLevel2)</summary>
[DM.Description(@"Hierarchy Level 2

ID: HierarchyLevel2
Type: Text
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"HierarchyLevel2")]
[Display(Name="HierarchyLevel2",Description="Hierarchy Level 2")]
[DM.Field(FID=5)]

public string HierarchyLevel2 
{
	get
	{
		return this.Get( 5 );
	}
	set
	{		
		this.Set( 5, value );
	}
}
/// <summary>Hierarchy Level 3 (HierarchyLevel3)</summary>
[DM.Description(@"Hierarchy Level 3

ID: HierarchyLevel3
Type: Text
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"HierarchyLevel3")]
[Display(Name="HierarchyLevel3",Description="Hierarchy Level 3")]
[DM.Field(FID=6)]

public string HierarchyLevel3 
{
	get
	{
		return this.Get( 6 );
	}
	set
	{		
		this.Set( 6, value );
	}
}
/// <summary>Hierarchy Level 4 (HierarchyLevel4)</summary>
[DM.Description(@"Hierarchy Level 4

ID: HierarchyLevel4
Type: Text
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"HierarchyLevel4")]
[Display(Name="HierarchyLevel4",Description="Hierarchy Level 4")]
[DM.Field(FID=7)]

public string HierarchyLevel4 
{
	get
	{
		return this.Get( 7 );
	}
	set
	{		
		this.Set( 7, value );
	}
}
/// <summary>Hierarchy Level 5 (HierarchyLevel5)</summary>
[DM.Description(@"Hierarchy Level 5

ID: HierarchyLevel5
Type: Text
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"HierarchyLevel5")]
[Display(Name="HierarchyLevel5",Description="Hierarchy Level 5")]
[DM.Field(FID=8)]

public string HierarchyLevel5 
{
	get
	{
		return this.Get( 8 );
	}
	set
	{		
		this.Set( 8, value );
	}
}
/// <summary>Hierarchy Level 6 (HierarchyLevel6)</summary>
[DM.Description(@"Hierarchy Level 6

ID: HierarchyLevel6
Type: Text
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"HierarchyLevel6")]
[Display(Name="HierarchyLevel6",Description="Hierarchy Level 6")]
[DM.Field(FID=9)]

public string HierarchyLevel6 
{
	get
	{
		return this.Get( 9 );
	}
	set
	{		
		this.Set( 9, value );
	}
}
/// <summary>Currency (Currency)</summary>
[DM.Description(@"Currency

ID: Currency
Type: Text
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"Currency")]
[Display(Name="Currency",Description="Currency")]
[DM.Field(FID=4005)]

public string Currency 
{
	get
	{
		return this.Get( 4005 );
	}
	set
	{		
		this.Set( 4005, value );
	}
}
/// <summary>Sum up data for company (Boolean) (AggregationCompanyY)</summary>
[DM.Description(@"Sum up data for company

ID: AggregationCompanyY 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCompanyY")]
[Display(Name="AggregationCompanyY",Description="Sum up data for company",Prompt="AggregationCompanyY")]
[DM.Field(FID=11)]

public bool AggregationCompanyY 
{
	get
	{
		return this.GetBoolean( 11 );
	}
	set
	{		
		this.Set( 11, value );
	}
}
/// <summary>Sum up data for Level 1 (Boolean) (AggregationCompanyHL1)</summary>
[DM.Description(@"Sum up data for Level 1

ID: AggregationCompanyHL1 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCompanyHL1")]
[Display(Name="AggregationCompanyHL1",Description="Sum up data for Level 1",Prompt="AggregationCompanyHL1")]
[DM.Field(FID=12)]

public bool AggregationCompanyHL1 
{
	get
	{
		return this.GetBoolean( 12 );
	}
	set
	{		
		this.Set( 12, value );
	}
}
/// <summary>Sum up data for Level 2 (Boolean) (AggregationCompanyHL2)</summary>
[DM.Description(@"Sum up data for Level 2

ID: AggregationCompanyHL2 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCompanyHL2")]
[Display(Name="AggregationCompanyHL2",Description="Sum up data for Level 2",Prompt="AggregationCompanyHL2")]
[DM.Field(FID=13)]

public bool AggregationCompanyHL2 
{
	get
	{
		return this.GetBoolean( 13 );
	}
	set
	{		
		this.Set( 13, value );
	}
}
/// <summary>Sum up data for Level 3 (Boolean) (AggregationCompanyHL3)</summary>
[DM.Description(@"Sum up data for Level 3

ID: AggregationCompanyHL3 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCompanyHL3")]
[Display(Name="AggregationCompanyHL3",Description="Sum up data for Level 3",Prompt="AggregationCompanyHL3")]
[DM.Field(FID=14)]

public bool AggregationCompanyHL3 
{
	get
	{
		return this.GetBoolean( 14 );
	}
	set
	{		
		this.Set( 14, value );
	}
}
/// <summary>Sum up data for Level 4 (Boolean) (AggregationCompanyHL4)</summary>
[DM.Description(@"Sum up data for Level 4

ID: AggregationCompanyHL4 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCompanyHL4")]
[Display(Name="AggregationCompanyHL4",Description="Sum up data for Level 4",Prompt="AggregationCompanyHL4")]
[DM.Field(FID=15)]

public bool AggregationCompanyHL4 
{
	get
	{
		return this.GetBoolean( 15 );
	}
	set
	{		
		this.Set( 15, value );
	}
}
/// <summary>Sum up data for Level 5 (Boolean) (AggregationCompanyHL5)</summary>
[DM.Description(@"Sum up data for Level 5

ID: AggregationCompanyHL5 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCompanyHL5")]
[Display(Name="AggregationCompanyHL5",Description="Sum up data for Level 5",Prompt="AggregationCompanyHL5")]
[DM.Field(FID=16)]

public bool AggregationCompanyHL5 
{
	get
	{
		return this.GetBoolean( 16 );
	}
	set
	{		
		this.Set( 16, value );
	}
}
/// <summary>Sum up data for rep. (Boolean) (AggregationRepY)</summary>
[DM.Description(@"Sum up data for rep.

ID: AggregationRepY 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepY")]
[Display(Name="AggregationRepY",Description="Sum up data for rep.",Prompt="AggregationRepY")]
[DM.Field(FID=17)]

public bool AggregationRepY 
{
	get
	{
		return this.GetBoolean( 17 );
	}
	set
	{		
		this.Set( 17, value );
	}
}
/// <summary>Sum up data for Level 1 (Boolean) (AggregationRepHL1)</summary>
[DM.Description(@"Sum up data for Level 1

ID: AggregationRepHL1 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepHL1")]
[Display(Name="AggregationRepHL1",Description="Sum up data for Level 1",Prompt="AggregationRepHL1")]
[DM.Field(FID=18)]

public bool AggregationRepHL1 
{
	get
	{
		return this.GetBoolean( 18 );
	}
	set
	{		
		this.Set( 18, value );
	}
}
/// <summary>Sum up data for Level 2 (Boolean) (AggregationRepHL2)</summary>
[DM.Description(@"Sum up data for Level 2

ID: AggregationRepHL2 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepHL2")]
[Display(Name="AggregationRepHL2",Description="Sum up data for Level 2",Prompt="AggregationRepHL2")]
[DM.Field(FID=19)]

public bool AggregationRepHL2 
{
	get
	{
		return this.GetBoolean( 19 );
	}
	set
	{		
		this.Set( 19, value );
	}
}
/// <summary>Sum up data for Level 3 (Boolean) (AggregationRepHL3)</summary>
[DM.Description(@"Sum up data for Level 3

ID: AggregationRepHL3 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepHL3")]
[Display(Name="AggregationRepHL3",Description="Sum up data for Level 3",Prompt="AggregationRepHL3")]
[DM.Field(FID=20)]

public bool AggregationRepHL3 
{
	get
	{
		return this.GetBoolean( 20 );
	}
	set
	{		
		this.Set( 20, value );
	}
}
/// <summary>Sum up data for Level 4 (Boolean) (AggregationRepHL4)</summary>
[DM.Description(@"Sum up data for Level 4

ID: AggregationRepHL4 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepHL4")]
[Display(Name="AggregationRepHL4",Description="Sum up data for Level 4",Prompt="AggregationRepHL4")]
[DM.Field(FID=21)]

public bool AggregationRepHL4 
{
	get
	{
		return this.GetBoolean( 21 );
	}
	set
	{		
		this.Set( 21, value );
	}
}
/// <summary>Sum up data for Level 5 (Boolean) (AggregationRepHL5)</summary>
[DM.Description(@"Sum up data for Level 5

ID: AggregationRepHL5 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepHL5")]
[Display(Name="AggregationRepHL5",Description="Sum up data for Level 5",Prompt="AggregationRepHL5")]
[DM.Field(FID=22)]

public bool AggregationRepHL5 
{
	get
	{
		return this.GetBoolean( 22 );
	}
	set
	{		
		this.Set( 22, value );
	}
}
/// <summary>Sum up data for country (Boolean) (AggregationCountryY)</summary>
[DM.Description(@"Sum up data for country

ID: AggregationCountryY 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountryY")]
[Display(Name="AggregationCountryY",Description="Sum up data for country",Prompt="AggregationCountryY")]
[DM.Field(FID=23)]

public bool AggregationCountryY 
{
	get
	{
		return this.GetBoolean( 23 );
	}
	set
	{		
		this.Set( 23, value );
	}
}
/// <summary>Sum up data for Level 1 (Boolean) (AggregationCountryHL1)</summary>
[DM.Description(@"Sum up data for Level 1

ID: AggregationCountryHL1 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountryHL1")]
[Display(Name="AggregationCountryHL1",Description="Sum up data for Level 1",Prompt="AggregationCountryHL1")]
[DM.Field(FID=24)]

public bool AggregationCountryHL1 
{
	get
	{
		return this.GetBoolean( 24 );
	}
	set
	{		
		this.Set( 24, value );
	}
}
/// <summary>Sum up data for Level 2 (Boolean) (AggregationCountryHL2)</summary>
[DM.Description(@"Sum up data for Level 2

ID: AggregationCountryHL2 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountryHL2")]
[Display(Name="AggregationCountryHL2",Description="Sum up data for Level 2",Prompt="AggregationCountryHL2")]
[DM.Field(FID=25)]

public bool AggregationCountryHL2 
{
	get
	{
		return this.GetBoolean( 25 );
	}
	set
	{		
		this.Set( 25, value );
	}
}
/// <summary>Sum up data for Level 3 (Boolean) (AggregationCountryHL3)</summary>
[DM.Description(@"Sum up data for Level 3

ID: AggregationCountryHL3 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountryHL3")]
[Display(Name="AggregationCountryHL3",Description="Sum up data for Level 3",Prompt="AggregationCountryHL3")]
[DM.Field(FID=26)]

public bool AggregationCountryHL3 
{
	get
	{
		return this.GetBoolean( 26 );
	}
	set
	{		
		this.Set( 26, value );
	}
}
/// <summary>Sum up data for Level 4 (Boolean) (AggregationCountryHL4)</summary>
[DM.Description(@"Sum up data for Level 4

ID: AggregationCountryHL4 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountryHL4")]
[Display(Name="AggregationCountryHL4",Description="Sum up data for Level 4",Prompt="AggregationCountryHL4")]
[DM.Field(FID=27)]

public bool AggregationCountryHL4 
{
	get
	{
		return this.GetBoolean( 27 );
	}
	set
	{		
		this.Set( 27, value );
	}
}
/// <summary>Sum up data for Level 5 (Boolean) (AggregationCountryHL5)</summary>
[DM.Description(@"Sum up data for Level 5

ID: AggregationCountryHL5 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountryHL5")]
[Display(Name="AggregationCountryHL5",Description="Sum up data for Level 5",Prompt="AggregationCountryHL5")]
[DM.Field(FID=28)]

public bool AggregationCountryHL5 
{
	get
	{
		return this.GetBoolean( 28 );
	}
	set
	{		
		this.Set( 28, value );
	}
}
/// <summary>Sum up data for fiscal year (Boolean) (AggregationFiscalYearY)</summary>
[DM.Description(@"Sum up data for fiscal year

ID: AggregationFiscalYearY 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearY")]
[Display(Name="AggregationFiscalYearY",Description="Sum up data for fiscal year",Prompt="AggregationFiscalYearY")]
[DM.Field(FID=29)]

public bool AggregationFiscalYearY 
{
	get
	{
		return this.GetBoolean( 29 );
	}
	set
	{		
		this.Set( 29, value );
	}
}
/// <summary>Sum up data for Level 1 (Boolean) (AggregationFiscalYearHL1)</summary>
[DM.Description(@"Sum up data for Level 1

ID: AggregationFiscalYearHL1 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearHL1")]
[Display(Name="AggregationFiscalYearHL1",Description="Sum up data for Level 1",Prompt="AggregationFiscalYearHL1")]
[DM.Field(FID=30)]

public bool AggregationFiscalYearHL1 
{
	get
	{
		return this.GetBoolean( 30 );
	}
	set
	{		
		this.Set( 30, value );
	}
}
/// <summary>Sum up data for Level 2 (Boolean) (AggregationFiscalYearHL2)</summary>
[DM.Description(@"Sum up data for Level 2

ID: AggregationFiscalYearHL2 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearHL2")]
[Display(Name="AggregationFiscalYearHL2",Description="Sum up data for Level 2",Prompt="AggregationFiscalYearHL2")]
[DM.Field(FID=31)]

public bool AggregationFiscalYearHL2 
{
	get
	{
		return this.GetBoolean( 31 );
	}
	set
	{		
		this.Set( 31, value );
	}
}
/// <summary>Sum up data for Level 3 (Boolean) (AggregationFiscalYearHL3)</summary>
[DM.Description(@"Sum up data for Level 3

ID: AggregationFiscalYearHL3 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearHL3")]
[Display(Name="AggregationFiscalYearHL3",Description="Sum up data for Level 3",Prompt="AggregationFiscalYearHL3")]
[DM.Field(FID=32)]

public bool AggregationFiscalYearHL3 
{
	get
	{
		return this.GetBoolean( 32 );
	}
	set
	{		
		this.Set( 32, value );
	}
}
/// <summary>Sum up data for Level 4 (Boolean) (AggregationFiscalYearHL4)</summary>
[DM.Description(@"Sum up data for Level 4

ID: AggregationFiscalYearHL4 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearHL4")]
[Display(Name="AggregationFiscalYearHL4",Description="Sum up data for Level 4",Prompt="AggregationFiscalYearHL4")]
[DM.Field(FID=33)]

public bool AggregationFiscalYearHL4 
{
	get
	{
		return this.GetBoolean( 33 );
	}
	set
	{		
		this.Set( 33, value );
	}
}
/// <summary>Sum up data for Level 5 (Boolean) (AggregationFiscalYearHL5)</summary>
[DM.Description(@"Sum up data for Level 5

ID: AggregationFiscalYearHL5 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearHL5")]
[Display(Name="AggregationFiscalYearHL5",Description="Sum up data for Level 5",Prompt="AggregationFiscalYearHL5")]
[DM.Field(FID=34)]

public bool AggregationFiscalYearHL5 
{
	get
	{
		return this.GetBoolean( 34 );
	}
	set
	{		
		this.Set( 34, value );
	}
}
/// <summary>Planned growth (p.a.) [%] (PlannedGrowth)</summary>
[DM.Description(@"Planned growth (p.a.) [%]

ID: PlannedGrowth
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"PlannedGrowth")]
[Display(Name="PlannedGrowth",Description="Planned growth (p.a.) [%]")]
[DM.Field(FID=35)]

public double PlannedGrowth
{
	get
	{
		return this.GetPercent( 35, 0d );
	}
	set
	{		
		this.Set( 35, value );
	}	
}
/// <summary>Market growth [%] (MarketGrowth)</summary>
[DM.Description(@"Market growth [%]

ID: MarketGrowth
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"MarketGrowth")]
[Display(Name="MarketGrowth",Description="Market growth [%]")]
[DM.Field(FID=36)]

public double MarketGrowth
{
	get
	{
		return this.GetPercent( 36, 0d );
	}
	set
	{		
		this.Set( 36, value );
	}	
}
/// <summary>Planned end date (PlannedEndDate)</summary>
[DM.Description(@"Planned end date

ID: PlannedEndDate
Type: Date
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: dd.MM.yyyy, Resize: True" )]
[DM.EntityName(@"PlannedEndDate")]
[Display(Name="PlannedEndDate",Description="Planned end date")]
[DM.Field(FID=37)]

public DateTime PlannedEndDate
{
	get
	{
		return this.GetDate( 37 );
	}
	set
	{					
		this.Set( 37, value );
	}	
}
/// <summary>Price [currency per piece] (Price)</summary>
[DM.Description(@"Price [currency per piece]

ID: Price
Type: decimal
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"Price")]
[Display(Name="Price",Description="Price [currency per piece]")]
[DM.Field(FID=38)]

public double Price
{
	get
	{
		return this.GetDouble( 38 );
	}
	set
	{		
		this.Set( 38, value );
	}	
}
/// <summary>Distribution: Jan [%] (DistributionM1)</summary>
[DM.Description(@"Distribution: Jan [%]

ID: DistributionM1
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM1")]
[Display(Name="DistributionM1",Description="Distribution: Jan [%]")]
[DM.Field(FID=39)]

public double DistributionM1
{
	get
	{
		return this.GetPercent( 39, 0d );
	}
	set
	{		
		this.Set( 39, value );
	}	
}
/// <summary>Distribution: Feb [%] (DistributionM2)</summary>
[DM.Description(@"Distribution: Feb [%]

ID: DistributionM2
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM2")]
[Display(Name="DistributionM2",Description="Distribution: Feb [%]")]
[DM.Field(FID=40)]

public double DistributionM2
{
	get
	{
		return this.GetPercent( 40, 0d );
	}
	set
	{		
		this.Set( 40, value );
	}	
}
/// <summary>Distribution: Mar [%] (DistributionM3)</summary>
[DM.Description(@"Distribution: Mar [%]

ID: DistributionM3
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM3")]
[Display(Name="DistributionM3",Description="Distribution: Mar [%]")]
[DM.Field(FID=41)]

public double DistributionM3
{
	get
	{
		return this.GetPercent( 41, 0d );
	}
	set
	{		
		this.Set( 41, value );
	}	
}
/// <summary>Distribution: Apr [%] (DistributionM4)</summary>
[DM.Description(@"Distribution: Apr [%]

ID: DistributionM4
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM4")]
[Display(Name="DistributionM4",Description="Distribution: Apr [%]")]
[DM.Field(FID=42)]

public double DistributionM4
{
	get
	{
		return this.GetPercent( 42, 0d );
	}
	set
	{		
		this.Set( 42, value );
	}	
}
/// <summary>Distribution: May [%] (DistributionM5)</summary>
[DM.Description(@"Distribution: May [%]

ID: DistributionM5
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM5")]
[Display(Name="DistributionM5",Description="Distribution: May [%]")]
[DM.Field(FID=43)]

public double DistributionM5
{
	get
	{
		return this.GetPercent( 43, 0d );
	}
	set
	{		
		this.Set( 43, value );
	}	
}
/// <summary>Distribution: Jun [%] (DistributionM6)</summary>
[DM.Description(@"Distribution: Jun [%]

ID: DistributionM6
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM6")]
[Display(Name="DistributionM6",Description="Distribution: Jun [%]")]
[DM.Field(FID=44)]

public double DistributionM6
{
	get
	{
		return this.GetPercent( 44, 0d );
	}
	set
	{		
		this.Set( 44, value );
	}	
}
/// <summary>Distribution: Jul [%] (DistributionM7)</summary>
[DM.Description(@"Distribution: Jul [%]

ID: DistributionM7
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM7")]
[Display(Name="DistributionM7",Description="Distribution: Jul [%]")]
[DM.Field(FID=45)]

public double DistributionM7
{
	get
	{
		return this.GetPercent( 45, 0d );
	}
	set
	{		
		this.Set( 45, value );
	}	
}
/// <summary>Distribution: Aug [%] (DistributionM8)</summary>
[DM.Description(@"Distribution: Aug [%]

ID: DistributionM8
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM8")]
[Display(Name="DistributionM8",Description="Distribution: Aug [%]")]
[DM.Field(FID=46)]

public double DistributionM8
{
	get
	{
		return this.GetPercent( 46, 0d );
	}
	set
	{		
		this.Set( 46, value );
	}	
}
/// <summary>Distribution: Sep [%] (DistributionM9)</summary>
[DM.Description(@"Distribution: Sep [%]

ID: DistributionM9
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM9")]
[Display(Name="DistributionM9",Description="Distribution: Sep [%]")]
[DM.Field(FID=47)]

public double DistributionM9
{
	get
	{
		return this.GetPercent( 47, 0d );
	}
	set
	{		
		this.Set( 47, value );
	}	
}
/// <summary>Distribution: Oct [%] (DistributionM10)</summary>
[DM.Description(@"Distribution: Oct [%]

ID: DistributionM10
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM10")]
[Display(Name="DistributionM10",Description="Distribution: Oct [%]")]
[DM.Field(FID=48)]

public double DistributionM10
{
	get
	{
		return this.GetPercent( 48, 0d );
	}
	set
	{		
		this.Set( 48, value );
	}	
}
/// <summary>Distribution: Nov [%] (DistributionM11)</summary>
[DM.Description(@"Distribution: Nov [%]

ID: DistributionM11
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM11")]
[Display(Name="DistributionM11",Description="Distribution: Nov [%]")]
[DM.Field(FID=49)]

public double DistributionM11
{
	get
	{
		return this.GetPercent( 49, 0d );
	}
	set
	{		
		this.Set( 49, value );
	}	
}
/// <summary>Distribution: Dec [%] (DistributionM12)</summary>
[DM.Description(@"Distribution: Dec [%]

ID: DistributionM12
Type: Percent
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"DistributionM12")]
[Display(Name="DistributionM12",Description="Distribution: Dec [%]")]
[DM.Field(FID=50)]

public double DistributionM12
{
	get
	{
		return this.GetPercent( 50, 0d );
	}
	set
	{		
		this.Set( 50, value );
	}	
}
/// <summary>Distribution evenly (Boolean) (EqualDistribution)</summary>
[DM.Description(@"Distribution evenly

ID: EqualDistribution 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"EqualDistribution")]
[Display(Name="EqualDistribution",Description="Distribution evenly",Prompt="EqualDistribution")]
[DM.Field(FID=51)]

public bool EqualDistribution 
{
	get
	{
		return this.GetBoolean( 51 );
	}
	set
	{		
		this.Set( 51, value );
	}
}
/// <summary>Created at (New)</summary>
[DM.DefaultData( DM.DefaultDataType.DateValue, DefaultMethod.New )]
[DM.Description(@"The date the record was created


ID: New
Type: Date
Predefined on form/ view: true
Visible on form/ view: True
Destination field contains: Format: dd.MM.yyyy, Resize: True" )]
[Display(Name="New" ,Description="Created at")]
[DM.EntityName(@"New")]
[DM.Field(FID=4010)]

public DateTime New
{
	get
	{
		return this.GetDate( 4010 );
	}
	set
	{		
		this.Set( 4010, value );
	}	
}
/// <summary>Modified at (Upd)</summary>
[DM.DefaultData( DM.DefaultDataType.DateValue, DefaultMethod.Upd )]
[DM.Description(@"The date the record was last modified


ID: Upd
Type: Date
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: dd.MM.yyyy, Resize: True" )]
[Display(Name="Upd" ,Description="Modified at")]
[DM.EntityName(@"Upd")]
[DM.Field(FID=4011)]

public DateTime Upd
{
	get
	{
		return this.GetDate( 4011 );
	}
	set
	{		
		this.Set( 4011, value );
	}	
}
/// <summary>User (Astnr)</summary>
[DM.DefaultData( DefaultMethod.User )]
[DM.Description(@"


ID: Astnr
Type: Reference
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: data from 'Users' (iSOS)" )]
[Display(Name="Astnr",Description="User")]
[DM.EntityName(@"Astnr")]

[DM.Field(FID=4012)]

public short Astnr
{
	get
	{
		return this.GetInt16( 4012 );
	}
	set
	{		
		this.Set( 4012, value );
	}	
}
/// <summary>Deletion flag (DelCd)</summary>
[DM.DefaultData( DefaultMethod.DeletionFlag )]
[DM.Description(@"Deletion Flag

ID: DelCd 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"IsDeleted")]
[Display(Name="DelCd",Description="Deletion flag",Prompt="DelCd")]
[DM.Field(FID=4013)]

public bool DelCd 
{
	get
	{
		return this.GetBoolean( 4013 );
	}
	set
	{		
		this.Set( 4013, value );
	}
}
/// <summary>Created at (NewTime)</summary>
[DM.DefaultData( DM.DefaultDataType.DateValue, DefaultMethod.New, DefaultParameter.Time )]
[DM.Description(@"The date/ time the record was created


ID: NewTime
Type: Time
Predefined on form/ view: false
Visible on form/ view: True
Destination field contains: Format: dd.MM.yyyy HH:mm, Resize: True" )]
[Display(Name="NewTime" ,Description="Created at")]
[DM.EntityName(@"NewTime")]
[DM.Field(FID=4015)]

public TimeSpan NewTime
{
	get
	{
		return this.GetTime( 4015 );
	}
	set
	{		
		this.Set( 4015, value );
	}	
}
/// <summary>Modified at (UpdTime)</summary>
[DM.DefaultData( DM.DefaultDataType.DateValue, DefaultMethod.Upd, DefaultParameter.Time )]
[DM.Description(@"The date/ time the record was last modified


ID: UpdTime
Type: Time
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: dd.MM.yyyy HH:mm, Resize: True" )]
[Display(Name="UpdTime" ,Description="Modified at")]
[DM.EntityName(@"UpdTime")]
[DM.Field(FID=4016)]

public TimeSpan UpdTime
{
	get
	{
		return this.GetTime( 4016 );
	}
	set
	{		
		this.Set( 4016, value );
	}	
}
/// <summary>Calc., Adjustment (Boolean) (CmCd)</summary>
[DM.Description(@"Calc., Adjustment

ID: CmCd 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: , [check: None, message: ]" )]
[Display(Name="CmCd",Description="Calc., Adjustment",Prompt="CmCd")]
[DM.EntityName(@"CmCd")]
[DM.Field(FID=4014)]

public bool CmCd 
{
	get
	{
		return this.GetBoolean( 4014 );
	}
	set
	{		
		this.Set( 4014, value );
	}
}
/// <summary>Possible FC months (FcRightMonths)</summary>
[DM.Description(@"Possible FC months

ID: FcRightMonths
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: , Resize: True" )]
[DM.EntityName(@"FcRightMonths")]
[Display(Name="FcRightMonths",Description="Possible FC months")]
[DM.Field(FID=57)]

public int FcRightMonths
{
	get
	{
		return this.GetInt32( 57, 0 );
	}
	set
	{		
		this.Set( 57, value );
	}	
}
/// <summary>Sum up that are on the same hierarchy level (Boolean) (AggregationRepSameLevel)</summary>
[DM.Description(@"Sum up that are on the same hierarchy level

ID: AggregationRepSameLevel 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationRepSameLevel")]
[Display(Name="AggregationRepSameLevel",Description="Sum up that are on the same hierarchy level",Prompt="AggregationRepSameLevel")]
[DM.Field(FID=58)]

public bool AggregationRepSameLevel 
{
	get
	{
		return this.GetBoolean( 58 );
	}
	set
	{		
		this.Set( 58, value );
	}
}
/// <summary>Sum up that are on the same country level (Boolean) (AggregationCountrySameLevel)</summary>
[DM.Description(@"Sum up that are on the same country level

ID: AggregationCountrySameLevel 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationCountrySameLevel")]
[Display(Name="AggregationCountrySameLevel",Description="Sum up that are on the same country level",Prompt="AggregationCountrySameLevel")]
[DM.Field(FID=59)]

public bool AggregationCountrySameLevel 
{
	get
	{
		return this.GetBoolean( 59 );
	}
	set
	{		
		this.Set( 59, value );
	}
}
/// <summary>Sum up that are on the same hierarchy level (Boolean) (AggregationFiscalYearSameLevel)</summary>
[DM.Description(@"Sum up that are on the same hierarchy level

ID: AggregationFiscalYearSameLevel 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"AggregationFiscalYearSameLevel")]
[Display(Name="AggregationFiscalYearSameLevel",Description="Sum up that are on the same hierarchy level",Prompt="AggregationFiscalYearSameLevel")]
[DM.Field(FID=60)]

public bool AggregationFiscalYearSameLevel 
{
	get
	{
		return this.GetBoolean( 60 );
	}
	set
	{		
		this.Set( 60, value );
	}
}
#endregion
} // class
} // namespace
