#pragma warning disable CS1591, CS0649

namespace update.Crm.Bb.BusinessObjects
{
	using System;
	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	using update.Crm.BusinessObjects;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Crm.Extensions;
	
	/// <summary>
	/// Products (OP)
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[BusinessObjectAttribute("OP", Vertical=VerticalType.BB)]
	public class Products : BusinessObjectBase
	{
		/// <summary>
		/// Geschäftsobjekt für Info-Bereich Products
		/// </summary>
		public Products() : 
				base(BusinessObjectTools.GetInfoAreaService("OP"))
		{
		}
		
		/// <summary>
		/// Geschäftsobjekt für Info-Bereich Products
		/// </summary>
		/// <param name="services">The service locator</param>
		public Products(IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "OP"), (string)null)
		{
		}
		
		/// <summary>
		/// Geschäftsobjekt für Info-Bereich Products
		/// </summary>
		/// <param name="recordId">the record id of the object that should be loaded</param>
		/// <param name="services">The service locator</param>
		public Products(IServiceLocator services, RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "OP"), recordId)
		{
		}
		
		/// <summary>
		/// Geschäftsobjekt für Info-Bereich Products
		/// </summary>
		/// <param name="infoArea">The info area service</param>
		/// <param name="defaultsName">Optional name of the defaults</param>
		public Products(IInfoAreaService infoArea, string defaultsName=null) : 
				base(infoArea, defaultsName)
		{
		}
		
		/// <summary>
		/// Geschäftsobjekt für Info-Bereich Products
		/// </summary>
		/// <param name="infoArea">the info area</param>
		/// <param name="recordId">the record id of the object that should be loaded</param>
		public Products(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		/// <summary>
		/// Geschäftsobjekt für Info-Bereich Products
		/// </summary>
		/// <param name="bo">Optional an already created object that should be used internally</param>
		public Products(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		/// <summary>
		/// Create a new instance of the same type as the current one.
		/// </summary>
		public override IBusinessObject CreateInstance()
		{
			return new Products(this.InfoArea, (string)null);
 		}
		
		/// <summary>
		/// Feld: PRODGRP
		/// </summary>
		public string ProdGrp
		{
			get
			{
				return this.Get(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		
		/// <summary>
		/// Feld: QUANTITY
		/// </summary>
		public double Quantity
		{
			get
			{
				return this.GetDouble(1);
			}
			set
			{
				this.Set(1, value);
			}
		}
		
		/// <summary>
		/// Feld: UNITPRICE
		/// </summary>
		public double UnitPrice
		{
			get
			{
				return this.GetDouble(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
		
		/// <summary>
		/// Feld: UNIT
		/// </summary>
		public string Unit
		{
			get
			{
				return this.Get(3);
			}
			set
			{
				this.Set(3, value);
			}
		}
		
		/// <summary>
		/// Feld: TENDERTYPE
		/// </summary>
		public string TenderType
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
		
		/// <summary>
		/// Feld: MATERIAL
		/// </summary>
		public string Material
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
		
		/// <summary>
		/// Feld: PRODUCT
		/// </summary>
		public string Product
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
		
		/// <summary>
		/// Feld: DELIVERYDATE
		/// </summary>
		public DateTime DeliveryDate
		{
			get
			{
				return this.GetDate(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		
		/// <summary>
		/// Feld: CLOSED
		/// </summary>
		public string Closed
		{
			get
			{
				return this.Get(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
		
		/// <summary>
		/// Feld: COMPLETDATE
		/// </summary>
		public DateTime CompletDate
		{
			get
			{
				return this.GetDate(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		
		/// <summary>
		/// Feld: MODEL
		/// </summary>
		public string Model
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
		
		/// <summary>
		/// Feld: DESIGN
		/// </summary>
		public string Design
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
		
		/// <summary>
		/// Feld: REFERENCE
		/// </summary>
		public bool Reference
		{
			get
			{
				return this.GetBoolean(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		
		/// <summary>
		/// Feld: LOSTTO
		/// </summary>
		public string Lostto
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
		
		/// <summary>
		/// Feld: FREE_K1
		/// </summary>
		public string FreeK1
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
		
		/// <summary>
		/// Feld: FREE_K2
		/// </summary>
		public string FreeK2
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
		
		/// <summary>
		/// Feld: FREE_K3
		/// </summary>
		public string FreeK3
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
		
		/// <summary>
		/// Feld: FREE_C1
		/// </summary>
		public string FreeC1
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
		
		/// <summary>
		/// Feld: FREE_C2
		/// </summary>
		public string FreeC2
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
		
		/// <summary>
		/// Feld: FREE_C3
		/// </summary>
		public string FreeC3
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
		
		/// <summary>
		/// Feld: FREE_N1
		/// </summary>
		public System.Int32 FreeN1
		{
			get
			{
				return this.GetInt32(20, 0);
			}
			set
			{
				this.Set(20, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_N2
		/// </summary>
		public System.Int32 FreeN2
		{
			get
			{
				return this.GetInt32(21, 0);
			}
			set
			{
				this.Set(21, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_N3
		/// </summary>
		public System.Int32 FreeN3
		{
			get
			{
				return this.GetInt32(22, 0);
			}
			set
			{
				this.Set(22, value);
			}
		}
		
		/// <summary>
		/// Feld: TEXT
		/// </summary>
		public string Text
		{
			get
			{
				return this.Get(23);
			}
			set
			{
				this.Set(23, value);
			}
		}
		
		/// <summary>
		/// Feld: POS_NO
		/// </summary>
		public System.Int32 PosNo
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
		
		/// <summary>
		/// Feld: NEW
		/// </summary>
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
		
		/// <summary>
		/// Feld: UPD
		/// </summary>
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
		
		/// <summary>
		/// Feld: DELCD
		/// </summary>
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
		
		/// <summary>
		/// Feld: ASTNR
		/// </summary>
		public System.Int16 Astnr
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
		
		/// <summary>
		/// Feld: CMCD
		/// </summary>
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
		
		/// <summary>
		/// Feld: CURRENCY
		/// </summary>
		public string Currency
		{
			get
			{
				return this.Get(4005);
			}
			set
			{
				this.Set(4005, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_D1
		/// </summary>
		public DateTime FreeD1
		{
			get
			{
				return this.GetDate(31);
			}
			set
			{
				this.Set(31, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_D2
		/// </summary>
		public DateTime FreeD2
		{
			get
			{
				return this.GetDate(32);
			}
			set
			{
				this.Set(32, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_D3
		/// </summary>
		public DateTime FreeD3
		{
			get
			{
				return this.GetDate(33);
			}
			set
			{
				this.Set(33, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_L1
		/// </summary>
		public bool FreeL1
		{
			get
			{
				return this.GetBoolean(34);
			}
			set
			{
				this.Set(34, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_L2
		/// </summary>
		public bool FreeL2
		{
			get
			{
				return this.GetBoolean(35);
			}
			set
			{
				this.Set(35, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_L3
		/// </summary>
		public bool FreeL3
		{
			get
			{
				return this.GetBoolean(36);
			}
			set
			{
				this.Set(36, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_DEC1
		/// </summary>
		public double FreeDec1
		{
			get
			{
				return this.GetDouble(37);
			}
			set
			{
				this.Set(37, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_DEC2
		/// </summary>
		public double FreeDec2
		{
			get
			{
				return this.GetDouble(38);
			}
			set
			{
				this.Set(38, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_DEC3
		/// </summary>
		public double FreeDec3
		{
			get
			{
				return this.GetDouble(39);
			}
			set
			{
				this.Set(39, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_P1
		/// </summary>
		public double FreeP1
		{
			get
			{
				return this.GetPercent(40, 0);
			}
			set
			{
				this.Set(40, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_P2
		/// </summary>
		public double FreeP2
		{
			get
			{
				return this.GetPercent(41, 0);
			}
			set
			{
				this.Set(41, value);
			}
		}
		
		/// <summary>
		/// Feld: FREE_P3
		/// </summary>
		public double FreeP3
		{
			get
			{
				return this.GetPercent(42, 0);
			}
			set
			{
				this.Set(42, value);
			}
		}
		
		/// <summary>
		/// Feld: DEPARTMENT
		/// </summary>
		public string Department
		{
			get
			{
				return this.Get(43);
			}
			set
			{
				this.Set(43, value);
			}
		}
		
		/// <summary>
		/// Feld: REP_ID
		/// </summary>
		public System.Int32 RepID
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
		
		/// <summary>
		/// Feld: REP2_ID
		/// </summary>
		public System.Int32 Rep2ID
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
		
		/// <summary>
		/// Feld: DOCUMENT
		/// </summary>
		public string Document
		{
			get
			{
				return this.Get(46);
			}
			set
			{
				this.Set(46, value);
			}
		}
		
		/// <summary>
		/// Feld: REVENUE
		/// </summary>
		public double Revenue
		{
			get
			{
				return this.GetDouble(47);
			}
			set
			{
				this.Set(47, value);
			}
		}
		
		/// <summary>
		/// Feld: PROJ_STNO
		/// </summary>
		public System.Int16 ProjStno
		{
			get
			{
				return this.GetInt16(48);
			}
			set
			{
				this.Set(48, value);
			}
		}
		
		/// <summary>
		/// Feld: PROJ_NO
		/// </summary>
		public System.Int32 ProjNo
		{
			get
			{
				return this.GetInt32(49, 0);
			}
			set
			{
				this.Set(49, value);
			}
		}
		
		/// <summary>
		/// Feld: REP_GRP_ID
		/// </summary>
		public System.Int32 RepGrpID
		{
			get
			{
				return this.GetInt32(50, 0);
			}
			set
			{
				this.Set(50, value);
			}
		}
		
		/// <summary>
		/// Feld: REP2_GRP_ID
		/// </summary>
		public System.Int32 Rep2GrpID
		{
			get
			{
				return this.GetInt32(51, 0);
			}
			set
			{
				this.Set(51, value);
			}
		}
		
		/// <summary>
		/// Feld: REP
		/// </summary>
		public string Rep
		{
			get
			{
				return this.Get(52);
			}
			set
			{
				this.Set(52, value);
			}
		}
		
		/// <summary>
		/// Feld: REP2
		/// </summary>
		public string Rep2
		{
			get
			{
				return this.Get(53);
			}
			set
			{
				this.Set(53, value);
			}
		}
		
		/// <summary>
		/// Feld: REP_GRP
		/// </summary>
		public string RepGrp
		{
			get
			{
				return this.Get(54);
			}
			set
			{
				this.Set(54, value);
			}
		}
		
		/// <summary>
		/// Feld: REP2_GRP
		/// </summary>
		public string Rep2Grp
		{
			get
			{
				return this.Get(55);
			}
			set
			{
				this.Set(55, value);
			}
		}
		
		/// <summary>
		/// Feld: STAT_NO
		/// </summary>
		public System.Int16 StatNo
		{
			get
			{
				return this.GetInt16(56);
			}
			set
			{
				this.Set(56, value);
			}
		}
		
		/// <summary>
		/// Feld: SEQ_NO
		/// </summary>
		public System.Int32 SeqNo
		{
			get
			{
				return this.GetInt32(57, 0);
			}
			set
			{
				this.Set(57, value);
			}
		}
		
		/// <summary>
		/// Feld: NEWTIME
		/// </summary>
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
		
		/// <summary>
		/// Feld: UPDTIME
		/// </summary>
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
	}
}
