namespace update.Crm.BusinessObjects {
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Services;
    using update.Crm.Extensions;
    using update.Lib;
    using update.Lib.Contracts;
    
    
    /// <summary>
    /// This object contains requested data for business object .
    /// 
    ///   NOTE
    ///   Beware that every change to this file will be lost as soon as
    ///   the code generator generates a new file.
    /// </summary>
    public partial class SalesPlanning : BusinessObjectBase
    {
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 Q1) - attribute code '428' 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="double")]
        public double DiffPY_ActualQtyQ1 {
            // Each property reads and writes exactly one numbered field, and the getter and setter
            // must use the same code. If one of the two numbers is changed alone, the property
            // reads one field and writes another, and no error shows it. Codes run without gaps
            // from 428 to 511, one per property. The quarter block starts at 428, so Q1 to Q4 map
            // to 428 to 431.
            get {
                // Although the summary says "Diff %", this field is read with GetDouble and not
                // GetPercent. The stored number is returned as it is. The DiffPctPY_ properties
                // further down are the ones read through GetPercent.
                return this.GetDouble(428);
            }
            // The setter passes the value straight to Set with no conversion. Anything written
            // here comes back unchanged through GetDouble on the same code.
            set {
                this.Set(428, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 Q2) - attribute code '429' 
        /// </summary>
        public double DiffPY_ActualQtyQ2 {
            get {
                return this.GetDouble(429);
            }
            set {
                this.Set(429, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 Q3) - attribute code '430' 
        /// </summary>
        public double DiffPY_ActualQtyQ3 {
            get {
                return this.GetDouble(430);
            }
            set {
                this.Set(430, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 Q4) - attribute code '431' 
        /// </summary>
        public double DiffPY_ActualQtyQ4 {
            get {
                return this.GetDouble(431);
            }
            set {
                this.Set(431, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M1) - attribute code '432' 
        /// </summary>
        public double DiffPY_ActualQtyM1 {
            // The monthly actual-quantity fields follow the quarters. Month n uses code 431 + n,
            // so M1 is 432 and M12 is 443. Keep that offset when checking a month against its
            // code.
            get {
                return this.GetDouble(432);
            }
            set {
                this.Set(432, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M2) - attribute code '433' 
        /// </summary>
        public double DiffPY_ActualQtyM2 {
            get {
                return this.GetDouble(433);
            }
            set {
                this.Set(433, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M3) - attribute code '434' 
        /// </summary>
        public double DiffPY_ActualQtyM3 {
            get {
                return this.GetDouble(434);
            }
            set {
                this.Set(434, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M4) - attribute code '435' 
        /// </summary>
        public double DiffPY_ActualQtyM4 {
            // This is month 4 of the actual-quantity block. Its code is 431 + 4 = 435.
            get {
                return this.GetDouble(435);
            }
            set {
                this.Set(435, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M5) - attribute code '436' 
        /// </summary>
        public double DiffPY_ActualQtyM5 {
            get {
                return this.GetDouble(436);
            }
            set {
                this.Set(436, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M6) - attribute code '437' 
        /// </summary>
        public double DiffPY_ActualQtyM6 {
            get {
                return this.GetDouble(437);
            }
            set {
                this.Set(437, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M7) - attribute code '438' 
        /// </summary>
        public double DiffPY_ActualQtyM7 {
            get {
                return this.GetDouble(438);
            }
            set {
                this.Set(438, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M8) - attribute code '439' 
        /// </summary>
        public double DiffPY_ActualQtyM8 {
            get {
                return this.GetDouble(439);
            }
            set {
                this.Set(439, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M9) - attribute code '440' 
        /// </summary>
        public double DiffPY_ActualQtyM9 {
            get {
                return this.GetDouble(440);
            }
            set {
                this.Set(440, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M10) - attribute code '441' 
        /// </summary>
        public double DiffPY_ActualQtyM10 {
            get {
                return this.GetDouble(441);
            }
            set {
                this.Set(441, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M11) - attribute code '442' 
        /// </summary>
        public double DiffPY_ActualQtyM11 {
            get {
                return this.GetDouble(442);
            }
            set {
                this.Set(442, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Actual Sales Qty (EUR1 M12) - attribute code '443' 
        /// </summary>
        public double DiffPY_ActualQtyM12 {
            // This is the last field of the actual-quantity difference block. The percentage block
            // starts at the next code, 444, with the year value rather than Q1.
            get {
                return this.GetDouble(443);
            }
            set {
                this.Set(443, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 Year) - attribute code '444' 
        /// </summary>
        public double DiffPctPY_ActualQtyY {
            // From here on, the fields are read through GetPercent with a second argument of 0,
            // and every percentage property in this type passes the same 0. A new percentage
            // property should pass the same argument, so that all of them are read the same way.
            get {
                return this.GetPercent(444, 0);
            }
            // Writes go through the plain Set, the same call the GetDouble fields use. Only the
            // read side differs from those fields. Any conversion GetPercent applies on reading is
            // not applied here on writing.
            set {
                this.Set(444, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 HY1) - attribute code '445' 
        /// </summary>
        public double DiffPctPY_ActualQtyHY1 {
            // The percentage block holds the year first, then the half-years, quarters and months.
            // HY1 is 445 and HY2 is 446.
            get {
                return this.GetPercent(445, 0);
            }
            set {
                this.Set(445, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 HY2) - attribute code '446' 
        /// </summary>
        public double DiffPctPY_ActualQtyHY2 {
            get {
                return this.GetPercent(446, 0);
            }
            set {
                this.Set(446, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 Q1) - attribute code '447' 
        /// </summary>
        public double DiffPctPY_ActualQtyQ1 {
            // The percentage quarters sit after the half-years, so Q1 to Q4 are 447 to 450. This
            // differs from the actual-quantity difference block, which has no year or half-year
            // fields and starts directly with Q1 at 428.
            get {
                return this.GetPercent(447, 0);
            }
            set {
                this.Set(447, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 Q2) - attribute code '448' 
        /// </summary>
        public double DiffPctPY_ActualQtyQ2 {
            get {
                return this.GetPercent(448, 0);
            }
            set {
                this.Set(448, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 Q3) - attribute code '449' 
        /// </summary>
        public double DiffPctPY_ActualQtyQ3 {
            get {
                return this.GetPercent(449, 0);
            }
            set {
                this.Set(449, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 Q4) - attribute code '450' 
        /// </summary>
        public double DiffPctPY_ActualQtyQ4 {
            get {
                return this.GetPercent(450, 0);
            }
            set {
                this.Set(450, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M1) - attribute code '451' 
        /// </summary>
        public double DiffPctPY_ActualQtyM1 {
            // Percentage month n uses code 450 + n, so M1 is 451 and M12 is 462.
            get {
                return this.GetPercent(451, 0);
            }
            set {
                this.Set(451, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M2) - attribute code '452' 
        /// </summary>
        public double DiffPctPY_ActualQtyM2 {
            get {
                return this.GetPercent(452, 0);
            }
            set {
                this.Set(452, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M3) - attribute code '453' 
        /// </summary>
        public double DiffPctPY_ActualQtyM3 {
            get {
                return this.GetPercent(453, 0);
            }
            set {
                this.Set(453, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M4) - attribute code '454' 
        /// </summary>
        public double DiffPctPY_ActualQtyM4 {
            // This is month 4 of the percentage block. Its code is 450 + 4 = 454.
            get {
                return this.GetPercent(454, 0);
            }
            set {
                this.Set(454, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M5) - attribute code '455' 
        /// </summary>
        public double DiffPctPY_ActualQtyM5 {
            get {
                return this.GetPercent(455, 0);
            }
            set {
                this.Set(455, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M6) - attribute code '456' 
        /// </summary>
        public double DiffPctPY_ActualQtyM6 {
            get {
                return this.GetPercent(456, 0);
            }
            set {
                this.Set(456, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M7) - attribute code '457' 
        /// </summary>
        public double DiffPctPY_ActualQtyM7 {
            get {
                return this.GetPercent(457, 0);
            }
            set {
                this.Set(457, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M8) - attribute code '458' 
        /// </summary>
        public double DiffPctPY_ActualQtyM8 {
            get {
                return this.GetPercent(458, 0);
            }
            set {
                this.Set(458, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M9) - attribute code '459' 
        /// </summary>
        public double DiffPctPY_ActualQtyM9 {
            get {
                return this.GetPercent(459, 0);
            }
            set {
                this.Set(459, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M10) - attribute code '460' 
        /// </summary>
        public double DiffPctPY_ActualQtyM10 {
            get {
                return this.GetPercent(460, 0);
            }
            set {
                this.Set(460, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M11) - attribute code '461' 
        /// </summary>
        public double DiffPctPY_ActualQtyM11 {
            get {
                return this.GetPercent(461, 0);
            }
            set {
                this.Set(461, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Actual Sales Qty (EUR1 M12) - attribute code '462' 
        /// </summary>
        public double DiffPctPY_ActualQtyM12 {
            // This is the last percentage field for actual quantity. The next code, 463, starts
            // the plan-value difference block.
            get {
                return this.GetPercent(462, 0);
            }
            set {
                this.Set(462, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan Year) - attribute code '463' 
        /// </summary>
        public double DiffPY_PlanForecastValY {
            // The plan-value difference block is read with GetDouble like the actual-quantity
            // differences, but unlike them it starts with a year field. The order is the year at
            // 463, HY1 and HY2 at 464 and 465, then Q1 to Q4 at 466 to 469.
            get {
                return this.GetDouble(463);
            }
            set {
                this.Set(463, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Seasonal1) - attribute code '464' 
        /// </summary>
        public double DiffPY_PlanForecastValHY1 {
            // The summary calls this field "Seasonal1", while the property name uses HY1. The code
            // it reads is 464 either way.
            get {
                return this.GetDouble(464);
            }
            set {
                this.Set(464, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Seasonal2) - attribute code '465' 
        /// </summary>
        public double DiffPY_PlanForecastValHY2 {
            get {
                return this.GetDouble(465);
            }
            set {
                this.Set(465, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan Q1) - attribute code '466' 
        /// </summary>
        public double DiffPY_PlanForecastValQ1 {
            // The plan-value quarters come after the year and half-years, so Q1 is 466.
            get {
                return this.GetDouble(466);
            }
            set {
                this.Set(466, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan Q2) - attribute code '467' 
        /// </summary>
        public double DiffPY_PlanForecastValQ2 {
            get {
                return this.GetDouble(467);
            }
            set {
                this.Set(467, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan Q3) - attribute code '468' 
        /// </summary>
        public double DiffPY_PlanForecastValQ3 {
            get {
                return this.GetDouble(468);
            }
            set {
                this.Set(468, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan Q4) - attribute code '469' 
        /// </summary>
        public double DiffPY_PlanForecastValQ4 {
            get {
                return this.GetDouble(469);
            }
            set {
                this.Set(469, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M1) - attribute code '470' 
        /// </summary>
        public double DiffPY_PlanForecastValM1 {
            // Plan-value month n uses code 469 + n, so M1 is 470 and M12 is 481.
            get {
                return this.GetDouble(470);
            }
            set {
                this.Set(470, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M2) - attribute code '471' 
        /// </summary>
        public double DiffPY_PlanForecastValM2 {
            get {
                return this.GetDouble(471);
            }
            set {
                this.Set(471, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M3) - attribute code '472' 
        /// </summary>
        public double DiffPY_PlanForecastValM3 {
            get {
                return this.GetDouble(472);
            }
            set {
                this.Set(472, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M4) - attribute code '473' 
        /// </summary>
        public double DiffPY_PlanForecastValM4 {
            // This is month 4 of the plan-value block. Its code is 469 + 4 = 473.
            get {
                return this.GetDouble(473);
            }
            set {
                this.Set(473, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M5) - attribute code '474' 
        /// </summary>
        public double DiffPY_PlanForecastValM5 {
            get {
                return this.GetDouble(474);
            }
            set {
                this.Set(474, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M6) - attribute code '475' 
        /// </summary>
        public double DiffPY_PlanForecastValM6 {
            get {
                return this.GetDouble(475);
            }
            set {
                this.Set(475, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M7) - attribute code '476' 
        /// </summary>
        public double DiffPY_PlanForecastValM7 {
            get {
                return this.GetDouble(476);
            }
            set {
                this.Set(476, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M8) - attribute code '477' 
        /// </summary>
        public double DiffPY_PlanForecastValM8 {
            get {
                return this.GetDouble(477);
            }
            set {
                this.Set(477, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M9) - attribute code '478' 
        /// </summary>
        public double DiffPY_PlanForecastValM9 {
            get {
                return this.GetDouble(478);
            }
            set {
                this.Set(478, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M10) - attribute code '479' 
        /// </summary>
        public double DiffPY_PlanForecastValM10 {
            get {
                return this.GetDouble(479);
            }
            set {
                this.Set(479, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M11) - attribute code '480' 
        /// </summary>
        public double DiffPY_PlanForecastValM11 {
            get {
                return this.GetDouble(480);
            }
            set {
                this.Set(480, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Value (EUR1 Plan M12) - attribute code '481' 
        /// </summary>
        public double DiffPY_PlanForecastValM12 {
            // This is the last plan-value difference field. The next code, 482, starts the
            // matching percentage block.
            get {
                return this.GetDouble(481);
            }
            set {
                this.Set(481, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Year) - attribute code '482' 
        /// </summary>
        public double DiffPctPY_PlanForecastValY {
            // This field is read through GetPercent with the same second argument 0 as the
            // actual-quantity percentages. It is written through plain Set, like the other
            // percentage properties.
            get {
                return this.GetPercent(482, 0);
            }
            set {
                this.Set(482, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Seasonal1) - attribute code '483' 
        /// </summary>
        public double DiffPctPY_PlanForecastValHY1 {
            // The percentage plan-value block mirrors the plan-value difference block with an
            // offset of 19. HY1 is 464 + 19 = 483.
            get {
                return this.GetPercent(483, 0);
            }
            set {
                this.Set(483, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Seasonal2) - attribute code '484' 
        /// </summary>
        public double DiffPctPY_PlanForecastValHY2 {
            get {
                return this.GetPercent(484, 0);
            }
            set {
                this.Set(484, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan Q1) - attribute code '485' 
        /// </summary>
        public double DiffPctPY_PlanForecastValQ1 {
            // The percentage plan-value quarters are 485 to 488, which is 466 to 469 shifted by
            // 19.
            get {
                return this.GetPercent(485, 0);
            }
            set {
                this.Set(485, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan Q2) - attribute code '486' 
        /// </summary>
        public double DiffPctPY_PlanForecastValQ2 {
            get {
                return this.GetPercent(486, 0);
            }
            set {
                this.Set(486, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan Q3) - attribute code '487' 
        /// </summary>
        public double DiffPctPY_PlanForecastValQ3 {
            get {
                return this.GetPercent(487, 0);
            }
            set {
                this.Set(487, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan Q4) - attribute code '488' 
        /// </summary>
        public double DiffPctPY_PlanForecastValQ4 {
            get {
                return this.GetPercent(488, 0);
            }
            set {
                this.Set(488, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M1) - attribute code '489' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM1 {
            // Percentage plan-value month n uses code 488 + n, so M1 is 489 and M12 is 500.
            get {
                return this.GetPercent(489, 0);
            }
            set {
                this.Set(489, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M2) - attribute code '490' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM2 {
            get {
                return this.GetPercent(490, 0);
            }
            set {
                this.Set(490, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M3) - attribute code '491' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM3 {
            get {
                return this.GetPercent(491, 0);
            }
            set {
                this.Set(491, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M4) - attribute code '492' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM4 {
            // This is month 4 of the percentage plan-value block. Its code is 488 + 4 = 492.
            get {
                return this.GetPercent(492, 0);
            }
            set {
                this.Set(492, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M5) - attribute code '493' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM5 {
            get {
                return this.GetPercent(493, 0);
            }
            set {
                this.Set(493, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M6) - attribute code '494' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM6 {
            get {
                return this.GetPercent(494, 0);
            }
            set {
                this.Set(494, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M7) - attribute code '495' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM7 {
            get {
                return this.GetPercent(495, 0);
            }
            set {
                this.Set(495, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M8) - attribute code '496' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM8 {
            get {
                return this.GetPercent(496, 0);
            }
            set {
                this.Set(496, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M9) - attribute code '497' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM9 {
            get {
                return this.GetPercent(497, 0);
            }
            set {
                this.Set(497, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M10) - attribute code '498' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM10 {
            get {
                return this.GetPercent(498, 0);
            }
            set {
                this.Set(498, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M11) - attribute code '499' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM11 {
            get {
                return this.GetPercent(499, 0);
            }
            set {
                this.Set(499, value);
            }
        }
        
        /// <summary>
        /// % Diff to PY Plan Sales Value (EUR1 Plan M12) - attribute code '500' 
        /// </summary>
        public double DiffPctPY_PlanForecastValM12 {
            // This is the last percentage field in this type. The properties after it are read
            // with GetDouble again.
            get {
                return this.GetPercent(500, 0);
            }
            set {
                this.Set(500, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan Year) - attribute code '501' 
        /// </summary>
        public double DiffPY_PlanForecastQtyY {
            // The plan-quantity difference block uses the same layout as the plan-value block: the
            // year at 501, HY1 and HY2 at 502 and 503, then Q1 to Q4 at 504 to 507. It is read
            // with GetDouble, not GetPercent.
            get {
                return this.GetDouble(501);
            }
            set {
                this.Set(501, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Seasonal1) - attribute code '502' 
        /// </summary>
        public double DiffPY_PlanForecastQtyHY1 {
            get {
                return this.GetDouble(502);
            }
            set {
                this.Set(502, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Seasonal2) - attribute code '503' 
        /// </summary>
        public double DiffPY_PlanForecastQtyHY2 {
            get {
                return this.GetDouble(503);
            }
            set {
                this.Set(503, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan Q1) - attribute code '504' 
        /// </summary>
        public double DiffPY_PlanForecastQtyQ1 {
            // The plan-quantity quarters run from 504 to 507.
            get {
                return this.GetDouble(504);
            }
            set {
                this.Set(504, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan Q2) - attribute code '505' 
        /// </summary>
        public double DiffPY_PlanForecastQtyQ2 {
            get {
                return this.GetDouble(505);
            }
            set {
                this.Set(505, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan Q3) - attribute code '506' 
        /// </summary>
        public double DiffPY_PlanForecastQtyQ3 {
            get {
                return this.GetDouble(506);
            }
            set {
                this.Set(506, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan Q4) - attribute code '507' 
        /// </summary>
        public double DiffPY_PlanForecastQtyQ4 {
            get {
                return this.GetDouble(507);
            }
            set {
                this.Set(507, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan M1) - attribute code '508' 
        /// </summary>
        public double DiffPY_PlanForecastQtyM1 {
            // Plan-quantity month n uses code 507 + n, so M1 is 508. Only months 1 to 4 (508 to
            // 511) have properties in this type.
            get {
                return this.GetDouble(508);
            }
            set {
                this.Set(508, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan M2) - attribute code '509' 
        /// </summary>
        public double DiffPY_PlanForecastQtyM2 {
            get {
                return this.GetDouble(509);
            }
            set {
                this.Set(509, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan M3) - attribute code '510' 
        /// </summary>
        public double DiffPY_PlanForecastQtyM3 {
            get {
                return this.GetDouble(510);
            }
            set {
                this.Set(510, value);
            }
        }
        
        /// <summary>
        /// Diff % to PY Plan Sales Qty (Plan M4) - attribute code '511' 
        /// </summary>
        public double DiffPY_PlanForecastQtyM4 {
            // Code 511 is the highest one read or written by this type. It is month 4 of the
            // plan-quantity block, which is 507 + 4.
            get {
                return this.GetDouble(511);
            }
            // Like every setter here, this one writes the raw value with Set and applies no range
            // check. Zero, negative and very large values are all passed through to Set unchanged.
            set {
                this.Set(511, value);
            }
        }
    }
}
