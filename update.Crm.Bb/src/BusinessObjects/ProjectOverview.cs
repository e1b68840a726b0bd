namespace update.Crm.Bb.BusinessObjects
{
	using update.Crm.Extensions;

	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[update.Crm.Contracts.BusinessObjects.BusinessObjectAttribute("OU", Vertical=update.Lib.Contracts.VerticalType.View)]
	public class ProjectOverview : update.Crm.BusinessObjects.BusinessObjectBase
	{
		public ProjectOverview() : 
				base(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService("OU"))
		{
		}
		
		public ProjectOverview(update.Lib.Contracts.Services.IServiceLocator services) : 
				this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "OU"))
		{
		}
		
		public ProjectOverview(update.Lib.Contracts.Services.IServiceLocator services, update.Crm.Contracts.RecordId recordId) : 
				this(update.Crm.BusinessObjects.BusinessObjectTools.GetInfoAreaService(services, "OU"), recordId)
		{
		}
		
		public ProjectOverview(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, string defaultsName = null) : 
				base(infoArea, defaultsName)
		{
		}
		
		public ProjectOverview(update.Crm.Contracts.InfoAreaServices.IInfoAreaService infoArea, update.Crm.Contracts.RecordId recordId) : 
				base(infoArea, recordId)
		{
		}

		public ProjectOverview(update.Crm.Contracts.BusinessObjects.IBusinessObject bo) : base(bo)
		{
		}

		public override update.Crm.Contracts.BusinessObjects.IBusinessObject CreateInstance()
		{
			return new ProjectOverview(InfoArea);
		}
 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPlan-empty")]
		public int QtyPlanempty
		{
			get
			{
				return this.GetInt32(0);
			}
			set
			{
				this.Set(0, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPlan-pos")]
		public int QtyPlanpos
		{
			get
			{
				return this.GetInt32(1);
			}
			set
			{
				this.Set(1, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPlan-neg")]
		public int QtyPlanneg
		{
			get
			{
				return this.GetInt32(2);
			}
			set
			{
				this.Set(2, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPlan-nproc")]
		public int QtyPlannproc
		{
			get
			{
				return this.GetInt32(3);
			}
			set
			{
				this.Set(3, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPlan-nreal")]
		public int QtyPlannreal
		{
			get
			{
				return this.GetInt32(4);
			}
			set
			{
				this.Set(4, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPlan-curr")]
		public int QtyPlancurr
		{
			get
			{
				return this.GetInt32(5);
			}
			set
			{
				this.Set(5, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPlan-empty")]
		public double OrdValPlanempty
		{
			get
			{
				return this.GetDouble(6);
			}
			set
			{
				this.Set(6, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPlan-pos")]
		public double OrdValPlanpos
		{
			get
			{
				return this.GetDouble(7);
			}
			set
			{
				this.Set(7, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPlan-neg")]
		public double OrdValPlanneg
		{
			get
			{
				return this.GetDouble(8);
			}
			set
			{
				this.Set(8, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPlan-nproc")]
		public double OrdValPlannproc
		{
			get
			{
				return this.GetDouble(9);
			}
			set
			{
				this.Set(9, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPlan-nreal")]
		public double OrdValPlannreal
		{
			get
			{
				return this.GetDouble(10);
			}
			set
			{
				this.Set(10, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPlan-curr")]
		public double OrdValPlancurr
		{
			get
			{
				return this.GetDouble(11);
			}
			set
			{
				this.Set(11, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPerm-empty")]
		public int QtyPermempty
		{
			get
			{
				return this.GetInt32(12);
			}
			set
			{
				this.Set(12, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPerm-pos")]
		public int QtyPermpos
		{
			get
			{
				return this.GetInt32(13);
			}
			set
			{
				this.Set(13, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPerm-neg")]
		public int QtyPermneg
		{
			get
			{
				return this.GetInt32(14);
			}
			set
			{
				this.Set(14, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPerm-nproc")]
		public int QtyPermnproc
		{
			get
			{
				return this.GetInt32(15);
			}
			set
			{
				this.Set(15, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPerm-nreal")]
		public int QtyPermnreal
		{
			get
			{
				return this.GetInt32(16);
			}
			set
			{
				this.Set(16, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyPerm-curr")]
		public int QtyPermcurr
		{
			get
			{
				return this.GetInt32(17);
			}
			set
			{
				this.Set(17, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPerm-empty")]
		public double OrdValPermempty
		{
			get
			{
				return this.GetDouble(18);
			}
			set
			{
				this.Set(18, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPerm-pos")]
		public double OrdValPermpos
		{
			get
			{
				return this.GetDouble(19);
			}
			set
			{
				this.Set(19, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPerm-neg")]
		public double OrdValPermneg
		{
			get
			{
				return this.GetDouble(20);
			}
			set
			{
				this.Set(20, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPerm-nproc")]
		public double OrdValPermnproc
		{
			get
			{
				return this.GetDouble(21);
			}
			set
			{
				this.Set(21, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPerm-nreal")]
		public double OrdValPermnreal
		{
			get
			{
				return this.GetDouble(22);
			}
			set
			{
				this.Set(22, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValPerm-curr")]
		public double OrdValPermcurr
		{
			get
			{
				return this.GetDouble(23);
			}
			set
			{
				this.Set(23, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyTend-empty")]
		public int QtyTendempty
		{
			get
			{
				return this.GetInt32(24);
			}
			set
			{
				this.Set(24, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyTend-pos")]
		public int QtyTendpos
		{
			get
			{
				return this.GetInt32(25);
			}
			set
			{
				this.Set(25, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyTend-neg")]
		public int QtyTendneg
		{
			get
			{
				return this.GetInt32(26);
			}
			set
			{
				this.Set(26, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyTend-nproc")]
		public int QtyTendnproc
		{
			get
			{
				return this.GetInt32(27);
			}
			set
			{
				this.Set(27, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyTend-nreal")]
		public int QtyTendnreal
		{
			get
			{
				return this.GetInt32(28);
			}
			set
			{
				this.Set(28, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyTend-curr")]
		public int QtyTendcurr
		{
			get
			{
				return this.GetInt32(29);
			}
			set
			{
				this.Set(29, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValTend-empty")]
		public double OrdValTendempty
		{
			get
			{
				return this.GetDouble(30);
			}
			set
			{
				this.Set(30, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValTend-pos")]
		public double OrdValTendpos
		{
			get
			{
				return this.GetDouble(31);
			}
			set
			{
				this.Set(31, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValTend-neg")]
		public double OrdValTendneg
		{
			get
			{
				return this.GetDouble(32);
			}
			set
			{
				this.Set(32, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValTend-nproc")]
		public double OrdValTendnproc
		{
			get
			{
				return this.GetDouble(33);
			}
			set
			{
				this.Set(33, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValTend-nreal")]
		public double OrdValTendnreal
		{
			get
			{
				return this.GetDouble(34);
			}
			set
			{
				this.Set(34, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValTend-curr")]
		public double OrdValTendcurr
		{
			get
			{
				return this.GetDouble(35);
			}
			set
			{
				this.Set(35, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyAward-empty")]
		public int QtyAwardempty
		{
			get
			{
				return this.GetInt32(36);
			}
			set
			{
				this.Set(36, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyAward-pos")]
		public int QtyAwardpos
		{
			get
			{
				return this.GetInt32(37);
			}
			set
			{
				this.Set(37, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyAward-neg")]
		public int QtyAwardneg
		{
			get
			{
				return this.GetInt32(38);
			}
			set
			{
				this.Set(38, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyAward-nproc")]
		public int QtyAwardnproc
		{
			get
			{
				return this.GetInt32(39);
			}
			set
			{
				this.Set(39, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyAward-nreal")]
		public int QtyAwardnreal
		{
			get
			{
				return this.GetInt32(40);
			}
			set
			{
				this.Set(40, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtyAward-curr")]
		public int QtyAwardcurr
		{
			get
			{
				return this.GetInt32(41);
			}
			set
			{
				this.Set(41, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValAward-empty")]
		public double OrdValAwardempty
		{
			get
			{
				return this.GetDouble(42);
			}
			set
			{
				this.Set(42, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValAward-pos")]
		public double OrdValAwardpos
		{
			get
			{
				return this.GetDouble(43);
			}
			set
			{
				this.Set(43, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValAward-neg")]
		public double OrdValAwardneg
		{
			get
			{
				return this.GetDouble(44);
			}
			set
			{
				this.Set(44, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValAward-nproc")]
		public double OrdValAwardnproc
		{
			get
			{
				return this.GetDouble(45);
			}
			set
			{
				this.Set(45, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValAward-nreal")]
		public double OrdValAwardnreal
		{
			get
			{
				return this.GetDouble(46);
			}
			set
			{
				this.Set(46, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValAward-curr")]
		public double OrdValAwardcurr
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
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtySum-empty")]
		public int QtySumempty
		{
			get
			{
				return this.GetInt32(48);
			}
			set
			{
				this.Set(48, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtySum-pos")]
		public int QtySumpos
		{
			get
			{
				return this.GetInt32(49);
			}
			set
			{
				this.Set(49, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtySum-neg")]
		public int QtySumneg
		{
			get
			{
				return this.GetInt32(50);
			}
			set
			{
				this.Set(50, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtySum-nproc")]
		public int QtySumnproc
		{
			get
			{
				return this.GetInt32(51);
			}
			set
			{
				this.Set(51, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtySum-nreal")]
		public int QtySumnreal
		{
			get
			{
				return this.GetInt32(52);
			}
			set
			{
				this.Set(52, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("QtySum-curr")]
		public int QtySumcurr
		{
			get
			{
				return this.GetInt32(53);
			}
			set
			{
				this.Set(53, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValSum-empty")]
		public double OrdValSumempty
		{
			get
			{
				return this.GetDouble(54);
			}
			set
			{
				this.Set(54, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValSum-pos")]
		public double OrdValSumpos
		{
			get
			{
				return this.GetDouble(55);
			}
			set
			{
				this.Set(55, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValSum-neg")]
		public double OrdValSumneg
		{
			get
			{
				return this.GetDouble(56);
			}
			set
			{
				this.Set(56, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValSum-nproc")]
		public double OrdValSumnproc
		{
			get
			{
				return this.GetDouble(57);
			}
			set
			{
				this.Set(57, value);
			}
		}
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValSum-nreal")]
		public double OrdValSumnreal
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
		 
		[update.Crm.BusinessObjects.BusinessObjectFieldAttribute("OrdValSum-curr")]
		public double OrdValSumcurr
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
		 
		public string Currency
		{
			get
			{
				return base.Get(4005);
			}
			set
			{
				base.Set(4005, value);
			}
		}
		 
		public short CoGrp
		{
			get
			{
				return this.GetInt16(66);
			}
			set
			{
				this.Set(66, value);
			}
		}
		 
		public int CoNo
		{
			get
			{
				return this.GetInt32(67);
			}
			set
			{
				this.Set(67, value);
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
