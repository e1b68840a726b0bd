using System;
using update.Lib;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.Contracts.Services;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;

namespace update.Crm.Bb.BusinessObjects
{
   [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
	[BusinessObjectAttribute("PO", Vertical = update.Lib.Contracts.VerticalType.Anl)]
	public class Potential : update.Crm.BusinessObjects.Potential
	{
		public Potential() : base(BusinessObjectTools.GetInfoAreaService("PO"))
		{
		}
		
		public Potential(IServiceLocator services) : this(BusinessObjectTools.GetInfoAreaService(services, "PO"))
		{
		}
		
		public Potential(IServiceLocator services, RecordId recordId) : this(BusinessObjectTools.GetInfoAreaService(services, "PO"), recordId)
		{
		}
		
		public Potential(IInfoAreaService infoArea, string defaultsName = null) : base(infoArea, defaultsName)
		{
		}
		
		public Potential(IInfoAreaService infoArea, RecordId recordId) : base(infoArea, recordId)
		{
		}
	    
	    public Potential(IBusinessObject bo) : base(bo)
	    {
	    }
	    
        public override IBusinessObject CreateInstance()
        {
            return new Potential(InfoArea, (string)null);
        }
		
		#region Properties

        public string ProdGrp
        {
            get { return Get(1); }
            set { Set(1, value); }
        }

        /// <summary>
        /// Client's potential
        /// </summary>
        public double ClientPotential
        {
            get { return this.GetDouble(2); }
            set { this.Set(2, value); }
        }

        public string Department
        {
            get { return Get(25); }
            set { Set(25, value); }
        }

        public double PrevYrRev
        {
            get { return this.GetDouble(27); }
            set { this.Set(27, value); }
        }

        public double RevenuePlan
        {
            get { return this.GetDouble(28); }
            set { this.Set(28, value); }
        }

        public double ActualRev
        {
            get { return this.GetDouble(29); }
            set { this.Set(29, value); }
        }

        public double RevDevPrevYr
        {
            get { return this.GetDouble(30); }
            set { this.Set(30, value); }
        }

        /// <summary>
        /// RevDevY-T-D
        /// </summary>
        [BusinessObjectFieldAttribute("RevDevY-T-D")]
        public double RevDevYTD
        {
            get { return this.GetDouble(31); }
            set { this.Set(31, value); }
        }

        public double QtyPrevYr
        {
            get { return this.GetDouble(32); }
            set { this.Set(32, value); }
        }

        public double ProjQty
        {
            get { return this.GetDouble(33); }
            set { this.Set(33, value); }
        }

        public double ActQty
        {
            get { return this.GetDouble(34); }
            set { this.Set(34, value); }
        }

        public double QtyDevPrevYr
        {
            get { return this.GetDouble(35); }
            set { this.Set(35, value); }
        }

        /// <summary>
        /// QtyDevY-T-D
        /// </summary>
        [BusinessObjectFieldAttribute("QtyDevY-T-D")]
        public double QtyDevYTD
        {
            get { return this.GetDouble(36); }
            set { this.Set(36, value); }
        }

        public double MarginRealised
        {
            get { return this.GetDouble(37); }
            set { this.Set(37, value); }
        }

        public double PrevYrMargin
        {
            get { return this.GetDouble(38); }
            set { this.Set(38, value); }
        }

        public double FirstQtrProj
        {
            get { return this.GetDouble(39); }
            set { this.Set(39, value); }
        }

        public double SecondQtrProj
        {
            get { return this.GetDouble(40); }
            set { this.Set(40, value); }
        }

        public double ThirdQtrProj
        {
            get { return this.GetDouble(41); }
            set { this.Set(41, value); }
        }

        public double FourthQtrProj
        {
            get { return this.GetDouble(42); }
            set { this.Set(42, value); }
        }

        public double PotentialQty
        {
            get { return this.GetDouble(43); }
            set { this.Set(43, value); }
        }

        /// <summary>
        /// Plan Rev-Act Rev
        /// </summary>
        [BusinessObjectFieldAttribute("PlanRev-ActRev")]
        public double PlanRevActRev
        {
            get { return this.GetDouble(44); }
            set { this.Set(44, value); }
        }

        public double ProjectRev
        {
            get { return this.GetDouble(45); }
            set { this.Set(45, value); }
        }

        public string UserGr1
        {
            get { return Get(46); }
            set { Set(46, value); }
        }

        public string UserGr2
        {
            get { return Get(47); }
            set { Set(47, value); }
        }

        public string UserGr3
        {
            get { return Get(48); }
            set { Set(48, value); }
        }

        public string UserGr4
        {
            get { return Get(49); }
            set { Set(49, value); }
        }

        public short UserNr1
        {
            get { return this.GetInt16(50); }
            set { this.Set(50, value); }
        }

        public short UserNr2
        {
            get { return this.GetInt16(51); }
            set { this.Set(51, value); }
        }

        public short UserNr3
        {
            get { return this.GetInt16(52); }
            set { this.Set(52, value); }
        }

        public short UserNr4
        {
            get { return this.GetInt16(53); }
            set { this.Set(53, value); }
        }

        public string User1
        {
            get { return Get(54); }
            set { Set(54, value); }
        }

        public string User2
        {
            get { return Get(55); }
            set { Set(55, value); }
        }

        public string User3
        {
            get { return Get(56); }
            set { Set(56, value); }
        }

        public string User4
        {
            get { return Get(57); }
            set { Set(57, value); }
        }

        public string UserSelField1
        {
            get { return Get(58); }
            set { Set(58, value); }
        }

        public string UserSelField2
        {
            get { return Get(59); }
            set { Set(59, value); }
        }

        public string UserSelField3
        {
            get { return Get(60); }
            set { Set(60, value); }
        }

        public string UserSelField4
        {
            get { return Get(61); }
            set { Set(61, value); }
        }

        public string CompetUserGr1
        {
            get { return Get(62); }
            set { Set(62, value); }
        }

        public string CompetUserGr2
        {
            get { return Get(63); }
            set { Set(63, value); }
        }

        public string CompetUserGr3
        {
            get { return Get(64); }
            set { Set(64, value); }
        }

        public short CompetUserNr1
        {
            get { return this.GetInt16(65); }
            set { this.Set(65, value); }
        }

        public short CompetUserNr2
        {
            get { return this.GetInt16(66); }
            set { this.Set(66, value); }
        }

        public short CompetUserNr3
        {
            get { return this.GetInt16(67); }
            set { this.Set(67, value); }
        }

        public string CompetUser1
        {
            get { return Get(68); }
            set { Set(68, value); }
        }

        public string CompetUser2
        {
            get { return Get(69); }
            set { Set(69, value); }
        }

        public string CompetUser3
        {
            get { return Get(70); }
            set { Set(70, value); }
        }

        public string CompetUserSelFld1
        {
            get { return Get(71); }
            set { Set(71, value); }
        }

        public string CompetUserSelFld2
        {
            get { return Get(72); }
            set { Set(72, value); }
        }

        public string CompetUserSelFld3
        {
            get { return Get(73); }
            set { Set(73, value); }
        }

        public double CompetShare1
        {
            get { return this.GetPercent(74); }
            set { this.Set(74, value); }
        }

        public double CompetShare2
        {
            get { return this.GetPercent(75); }
            set { this.Set(75, value); }
        }

        public double CompetShare3
        {
            get { return this.GetPercent(76); }
            set { this.Set(76, value); }
        }

        public double PotShareSales1
        {
            get { return this.GetDouble(77); }
            set { this.Set(77, value); }
        }

        public double PotShareSales2
        {
            get { return this.GetDouble(78); }
            set { this.Set(78, value); }
        }

        public double PotShareSales3
        {
            get { return this.GetDouble(79); }
            set { this.Set(79, value); }
        }

        public double PotShareQty1
        {
            get { return this.GetDouble(80); }
            set { this.Set(80, value); }
        }

        public double PotShareQty2
        {
            get { return this.GetDouble(81); }
            set { this.Set(81, value); }
        }

        public double PotShareQty3
        {
            get { return this.GetDouble(82); }
            set { this.Set(82, value); }
        }

        public string FreeK1
        {
            get { return Get(83); }
            set { Set(83, value); }
        }

        public string FreeK2
        {
            get { return Get(84); }
            set { Set(84, value); }
        }

        public string FreeK3
        {
            get { return Get(85); }
            set { Set(85, value); }
        }

        public string FreeC1
        {
            get { return Get(86); }
            set { Set(86, value); }
        }

        public string FreeC2
        {
            get { return Get(87); }
            set { Set(87, value); }
        }

        public string FreeC3
        {
            get { return Get(88); }
            set { Set(88, value); }
        }

        public int FreeN1
        {
            get { return this.GetInt32(89, 0); }
            set { this.Set(89, value); }
        }

        public int FreeN2
        {
            get { return this.GetInt32(90, 0); }
            set { this.Set(90, value); }
        }

        public int FreeN3
        {
            get { return this.GetInt32(91, 0); }
            set { this.Set(91, value); }
        }

        public DateTime FreeD1
        {
            get { return this.GetDate(92); }
            set { this.Set(92, value); }
        }

        public DateTime FreeD2
        {
            get { return this.GetDate(93); }
            set { this.Set(93, value); }
        }

        public DateTime FreeD3
        {
            get { return this.GetDate(94); }
            set { this.Set(94, value); }
        }

        public bool FreeL1
        {
            get { return this.GetBoolean(95); }
            set { this.Set(95, value); }
        }

        public bool FreeL2
        {
            get { return this.GetBoolean(96); }
            set { this.Set(96, value); }
        }

        public bool FreeL3
        {
            get { return this.GetBoolean(97); }
            set { this.Set(97, value); }
        }

        public double FreeDec1
        {
            get { return this.GetDouble(98); }
            set { this.Set(98, value); }
        }

        public double FreeDec2
        {
            get { return this.GetDouble(99); }
            set { this.Set(99, value); }
        }

        public double FreeDec3
        {
            get { return this.GetDouble(100); }
            set { this.Set(100, value); }
        }

        public double FreeP1
        {
            get { return this.GetPercent(101); }
            set { this.Set(101, value); }
        }

        public double FreeP2
        {
            get { return this.GetPercent(102); }
            set { this.Set(102, value); }
        }

        public double FreeP3
        {
            get { return this.GetPercent(103); }
            set { this.Set(103, value); }
        }

        #endregion
	}
}
