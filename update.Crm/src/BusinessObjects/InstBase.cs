namespace update.Crm.BusinessObjects
{
	using System;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Extensions;
	using update.Crm.Schema;
	using update.Crm.Contracts.InfoAreaServices;
	using update.Lib.Contracts;
	using update.Lib.Contracts.Services;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[BusinessObject("IB", Vertical = VerticalType.Professional)]
	[BusinessObject("IB", Vertical = VerticalType.Advanced)]
	public class InstBase : BusinessObjectBase
	{
		public InstBase() : 
				base(BusinessObjectTools.GetInfoAreaService("IB"))
		{
		}
		
		public InstBase(IServiceLocator services) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "IB"), (string)null)
		{
		}
		
		public InstBase(IServiceLocator services, RecordId recordId) : 
				this(BusinessObjectTools.GetInfoAreaService(services, "IB"), recordId)
		{
		}
		
		public InstBase(IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public InstBase(IInfoAreaService infoArea, RecordId recordId) : 
				base(infoArea, recordId)
		{
		}
		
		public InstBase(IBusinessObject bo) : 
				base(bo)
		{
		}
		
		public override IBusinessObject CreateInstance()
		{
			return new InstBase(this.InfoArea);
		}
		
		public System.Int16 StatNo
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.StatNo);
			}
			set
			{
				this.Set(InstBaseFieldIds.StatNo, value);
			}
		}
		
		public System.Int32 SeqNo
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.SeqNo, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.SeqNo, value);
			}
		}
		
		public System.Int32 SalesRepID
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.SalesRepID, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.SalesRepID, value);
			}
		}
		
		public System.String LeasContNo
		{
			get
			{
				return this.Get(InstBaseFieldIds.LeasContNo);
			}
			set
			{
				this.Set(InstBaseFieldIds.LeasContNo, value);
			}
		}
		
		public System.Int16 LeasTerm
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.LeasTerm);
			}
			set
			{
				this.Set(InstBaseFieldIds.LeasTerm, value);
			}
		}
		
		public System.DateTime LeasExpiry
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.LeasExpiry);
			}
			set
			{
				this.Set(InstBaseFieldIds.LeasExpiry, value);
			}
		}
		
		public System.String ServContNo
		{
			get
			{
				return this.Get(InstBaseFieldIds.ServContNo);
			}
			set
			{
				this.Set(InstBaseFieldIds.ServContNo, value);
			}
		}
		
		public System.Int16 ServTerm
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.ServTerm);
			}
			set
			{
				this.Set(InstBaseFieldIds.ServTerm, value);
			}
		}
		
		public System.DateTime ServExpiry
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.ServExpiry);
			}
			set
			{
				this.Set(InstBaseFieldIds.ServExpiry, value);
			}
		}
		
		public System.DateTime LastService
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.LastService);
			}
			set
			{
				this.Set(InstBaseFieldIds.LastService, value);
			}
		}
		
		public System.DateTime NextService
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.NextService);
			}
			set
			{
				this.Set(InstBaseFieldIds.NextService, value);
			}
		}
		
		public System.String Result
		{
			get
			{
				return this.Get(InstBaseFieldIds.Result);
			}
			set
			{
				this.Set(InstBaseFieldIds.Result, value);
			}
		}
		
		public System.Int32 SupporterID
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.SupporterID, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.SupporterID, value);
			}
		}
		
		public System.DateTime ContactDate
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.ContactDate);
			}
			set
			{
				this.Set(InstBaseFieldIds.ContactDate, value);
			}
		}
		
		public System.String FreeK1
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeK1);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeK1, value);
			}
		}
		
		public System.String FreeK2
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeK2);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeK2, value);
			}
		}
		
		public System.String FreeK3
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeK3);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeK3, value);
			}
		}
		
		public System.String FreeC1
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeC1);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeC1, value);
			}
		}
		
		public System.String FreeC2
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeC2);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeC2, value);
			}
		}
		
		public System.String FreeC3
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeC3);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeC3, value);
			}
		}
		
		public System.Int32 FreeN1
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.FreeN1, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeN1, value);
			}
		}
		
		public System.Int32 FreeN2
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.FreeN2, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeN2, value);
			}
		}
		
		public System.Int32 FreeN3
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.FreeN3, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeN3, value);
			}
		}
		
		public System.DateTime FreeD1
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.FreeD1);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeD1, value);
			}
		}
		
		public System.DateTime FreeD2
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.FreeD2);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeD2, value);
			}
		}
		
		public System.DateTime FreeD3
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.FreeD3);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeD3, value);
			}
		}
		
		public System.Boolean FreeL1
		{
			get
			{
				return this.GetBoolean(InstBaseFieldIds.FreeL1);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeL1, value);
			}
		}
		
		public System.Boolean FreeL2
		{
			get
			{
				return this.GetBoolean(InstBaseFieldIds.FreeL2);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeL2, value);
			}
		}
		
		public System.Boolean FreeL3
		{
			get
			{
				return this.GetBoolean(InstBaseFieldIds.FreeL3);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeL3, value);
			}
		}
		
		public System.Int16 PeGrp
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.PeGrp);
			}
			set
			{
				this.Set(InstBaseFieldIds.PeGrp, value);
			}
		}
		
		public System.Int32 PeNo
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.PeNo, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.PeNo, value);
			}
		}
		
		public System.DateTime New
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
		
		public System.DateTime Upd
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
		
		public System.Boolean DelCd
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
		
		public System.Boolean CmCd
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
		
		public System.Int16 OpportunityStatNo
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.OpportunityStatNo);
			}
			set
			{
				this.Set(InstBaseFieldIds.OpportunityStatNo, value);
			}
		}
		
		public System.Int32 OpportunitySeqNo
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.OpportunitySeqNo, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.OpportunitySeqNo, value);
			}
		}
		
		public System.String Currency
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
		
		public System.Double FreeDec1
		{
			get
			{
				return this.GetDouble(InstBaseFieldIds.FreeDec1);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeDec1, value);
			}
		}
		
		public System.Double FreeDec2
		{
			get
			{
				return this.GetDouble(InstBaseFieldIds.FreeDec2);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeDec2, value);
			}
		}
		
		public System.Double FreeDec3
		{
			get
			{
				return this.GetDouble(InstBaseFieldIds.FreeDec3);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeDec3, value);
			}
		}
		
		public System.Double FreeP1
		{
			get
			{
				return this.GetPercent(InstBaseFieldIds.FreeP1, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeP1, value);
			}
		}
		
		public System.Double FreeP2
		{
			get
			{
				return this.GetPercent(InstBaseFieldIds.FreeP2, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeP2, value);
			}
		}
		
		public System.Double FreeP3
		{
			get
			{
				return this.GetPercent(InstBaseFieldIds.FreeP3, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeP3, value);
			}
		}
		
		public System.Int32 FreeN4
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.FreeN4, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeN4, value);
			}
		}
		
		public System.Int32 FreeN5
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.FreeN5, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeN5, value);
			}
		}
		
		public System.String FreeC4
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeC4);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeC4, value);
			}
		}
		
		public System.String FreeC5
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeC5);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeC5, value);
			}
		}
		
		public System.DateTime FreeD4
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.FreeD4);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeD4, value);
			}
		}
		
		public System.DateTime FreeD5
		{
			get
			{
				return this.GetDate(InstBaseFieldIds.FreeD5);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeD5, value);
			}
		}
		
		public System.String FreeK4
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeK4);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeK4, value);
			}
		}
		
		public System.String FreeK5
		{
			get
			{
				return this.Get(InstBaseFieldIds.FreeK5);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeK5, value);
			}
		}
		
		public System.Double FreeDec4
		{
			get
			{
				return this.GetDouble(InstBaseFieldIds.FreeDec4);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeDec4, value);
			}
		}
		
		public System.Double FreeDec5
		{
			get
			{
				return this.GetDouble(InstBaseFieldIds.FreeDec5);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeDec5, value);
			}
		}
		
		public System.Double FreeP4
		{
			get
			{
				return this.GetPercent(InstBaseFieldIds.FreeP4, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeP4, value);
			}
		}
		
		public System.Double FreeP5
		{
			get
			{
				return this.GetPercent(InstBaseFieldIds.FreeP5, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.FreeP5, value);
			}
		}
		
		public System.Int16 CoGrp
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.CoGrp);
			}
			set
			{
				this.Set(InstBaseFieldIds.CoGrp, value);
			}
		}
		
		public System.Int32 CoNo
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.CoNo, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.CoNo, value);
			}
		}
		
		public System.String HeadExtKey
		{
			get
			{
				return this.Get(InstBaseFieldIds.HeadExtKey);
			}
			set
			{
				this.Set(InstBaseFieldIds.HeadExtKey, value);
			}
		}
		
		public System.String Document1
		{
			get
			{
				return this.Get(InstBaseFieldIds.Document1);
			}
			set
			{
				this.Set(InstBaseFieldIds.Document1, value);
			}
		}
		
		public System.String Document2
		{
			get
			{
				return this.Get(InstBaseFieldIds.Document2);
			}
			set
			{
				this.Set(InstBaseFieldIds.Document2, value);
			}
		}
		
		public System.Int32 SalesRepGrpID
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.SalesRepGrpID, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.SalesRepGrpID, value);
			}
		}
		
		public System.Int32 SupporterGrpID
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.SupporterGrpID, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.SupporterGrpID, value);
			}
		}
		
		public System.String SalesRep
		{
			get
			{
				return this.Get(InstBaseFieldIds.SalesRep);
			}
			set
			{
				this.Set(InstBaseFieldIds.SalesRep, value);
			}
		}
		
		public System.String Supporter
		{
			get
			{
				return this.Get(InstBaseFieldIds.Supporter);
			}
			set
			{
				this.Set(InstBaseFieldIds.Supporter, value);
			}
		}
		
		public System.String SalesRepGrp
		{
			get
			{
				return this.Get(InstBaseFieldIds.SalesRepGrp);
			}
			set
			{
				this.Set(InstBaseFieldIds.SalesRepGrp, value);
			}
		}
		
		public System.String SupporterGrp
		{
			get
			{
				return this.Get(InstBaseFieldIds.SupporterGrp);
			}
			set
			{
				this.Set(InstBaseFieldIds.SupporterGrp, value);
			}
		}
		
		public System.String Opportunity
		{
			get
			{
				return this.Get(InstBaseFieldIds.Opportunity);
			}
			set
			{
				this.Set(InstBaseFieldIds.Opportunity, value);
			}
		}
		
		public System.Int16 InstBaseStatNo
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.InstBaseStatNo);
			}
			set
			{
				this.Set(InstBaseFieldIds.InstBaseStatNo, value);
			}
		}
		
		public System.Int32 InstBaseSeqNo
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.InstBaseSeqNo, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.InstBaseSeqNo, value);
			}
		}
		
		[BusinessObjectField("InstBase")]
		public System.String InstBase_
		{
			get
			{
				return this.Get(InstBaseFieldIds.InstBase);
			}
			set
			{
				this.Set(InstBaseFieldIds.InstBase, value);
			}
		}
		
		public System.Int16 CoGrp2
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.CoGrp2);
			}
			set
			{
				this.Set(InstBaseFieldIds.CoGrp2, value);
			}
		}
		
		public System.Int32 CoNo2
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.CoNo2, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.CoNo2, value);
			}
		}
		
		public System.Int16 PeGrp2
		{
			get
			{
				return this.GetInt16(InstBaseFieldIds.PeGrp2);
			}
			set
			{
				this.Set(InstBaseFieldIds.PeGrp2, value);
			}
		}
		
		public System.Int32 PeNo2
		{
			get
			{
				return this.GetInt32(InstBaseFieldIds.PeNo2, 0);
			}
			set
			{
				this.Set(InstBaseFieldIds.PeNo2, value);
			}
		}
		
		public System.String Company2
		{
			get
			{
				return this.Get(InstBaseFieldIds.Company2);
			}
			set
			{
				this.Set(InstBaseFieldIds.Company2, value);
			}
		}
		
		public System.String Person2
		{
			get
			{
				return this.Get(InstBaseFieldIds.Person2);
			}
			set
			{
				this.Set(InstBaseFieldIds.Person2, value);
			}
		}
		
		public System.TimeSpan NewTime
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
		
		public System.TimeSpan UpdTime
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
