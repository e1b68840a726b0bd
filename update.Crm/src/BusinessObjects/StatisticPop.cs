namespace update.Crm.BusinessObjects
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.InfoAreaServices;
    using update.Crm.Extensions;
    using update.Crm.Schema;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;

    /// <summary>StatisticPop</summary>
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [BusinessObject("TM", Vertical = VerticalType.TM)]
    [BusinessObject("TM", Vertical = VerticalType.CM)]
    public class StatisticPop : BusinessObjectBase
    {
        /// <summary>Default constructor, will be dynamically resolved</summary>
        public StatisticPop()
            : base(BusinessObjectTools.GetInfoAreaService("TM"))
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="services">Service locator to be used for dependency resolution</param>
        public StatisticPop(IServiceLocator services)
            : this(BusinessObjectTools.GetInfoAreaService(services, "TM"))
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="services">Service locator to be used for dependency resolution</param>
        /// <param name="recordId">Record id of the record to be loaded</param>
        public StatisticPop(IServiceLocator services, RecordId recordId)
            : this(BusinessObjectTools.GetInfoAreaService(services, "TM"), recordId)
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="infoArea">Infoarea to be used</param>
        /// <param name="defaultsName">Defaults name</param>
        public StatisticPop(IInfoAreaService infoArea, string defaultsName = null)
            : base(infoArea, defaultsName)
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="infoArea">Infoarea to be used</param>
        /// <param name="recordId">Record id of the record to be loaded</param>
        public StatisticPop(IInfoAreaService infoArea, RecordId recordId)
            : base(infoArea, recordId)
        {
        }

        /// <summary>Business object constructor, will be called by CreateDefault</summary>
        /// <param name="bo">BusinessObject to be used when creating the instance</param>
        public StatisticPop(IBusinessObject bo)
            : base(bo)
        {
        }

        /// <summary>Creates a new instance by calling the constructor StatisticPop(IInfoAreaService, string)</summary>
        public override IBusinessObject CreateInstance() => new StatisticPop(InfoArea);

        /// <summary>YEAR</summary>
        public Int16 Year
        {
            get => this.GetInt16(0);
            set => this.Set(0, value);
        }
        /// <summary>MONTH</summary>
        public Int16 Month
        {
            get => this.GetInt16(1);
            set => this.Set(1, value);
        }
        /// <summary>MEASUREMENT_UNIT</summary>
        public string Unit
        {
            get => this.Get(6);
            set => this.Set(6, value);
        }
        /// <summary>ITEM_NO</summary>
        public string ItemNo
        {
            get => this.Get(7);
            set => this.Set(7, value);
        }
        /// <summary>REPRESENTANT</summary>
        public Int32 RepID
        {
            get => this.GetInt32(9);
            set => this.Set(9, value);
        }
        /// <summary>AREA</summary>
        public string Area
        {
            get => this.Get(10);
            set => this.Set(10, value);
        }
        /// <summary>TM_COL_0__TARGETS</summary>
        public string TM0QtyCol
        {
            get => this.Get(11);
            set => this.Set(11, value);
        }
        /// <summary>TM_COL_1__QTY_CURR</summary>
        public string TM1QtyCol
        {
            get => this.Get(12);
            set => this.Set(12, value);
        }
        /// <summary>TM_COL_2__QTY_PY</summary>
        public string TM2QtyCol
        {
            get => this.Get(13);
            set => this.Set(13, value);
        }
        /// <summary>TM_COL_3__DEVIATION_%</summary>
        public string TM3QtyCol
        {
            get => this.Get(14);
            set => this.Set(14, value);
        }
        /// <summary>TM_COL_4__DEVIATION_ABS</summary>
        public string TM4QtyCol
        {
            get => this.Get(15);
            set => this.Set(15, value);
        }
        /// <summary>TM_COL_5__CUM_QTY_CURR_YEAR</summary>
        public string TM5QtyCol
        {
            get => this.Get(16);
            set => this.Set(16, value);
        }
        /// <summary>TM_COL_6__CUM_QTY_PY</summary>
        public string TM6QtyCol
        {
            get => this.Get(17);
            set => this.Set(17, value);
        }
        /// <summary>TM_COL_7__CUM_DEVIATION_%</summary>
        public string TM7QtyCol
        {
            get => this.Get(18);
            set => this.Set(18, value);
        }
        /// <summary>TM_COL_8__CUM_DEVIATION_ABS</summary>
        public string TM8QtyCol
        {
            get => this.Get(19);
            set => this.Set(19, value);
        }
        /// <summary>TM_1</summary>
        public string TM1QtyRow
        {
            get => this.Get(20);
            set => this.Set(20, value);
        }
        /// <summary>TM_2</summary>
        public string TM2QtyRow
        {
            get => this.Get(21);
            set => this.Set(21, value);
        }
        /// <summary>TM_3</summary>
        public string TM3QtyRow
        {
            get => this.Get(22);
            set => this.Set(22, value);
        }
        /// <summary>TM_4</summary>
        public string TM4QtyRow
        {
            get => this.Get(23);
            set => this.Set(23, value);
        }
        /// <summary>TM_5</summary>
        public string TM5QtyRow
        {
            get => this.Get(24);
            set => this.Set(24, value);
        }
        /// <summary>TM_6</summary>
        public string TM6QtyRow
        {
            get => this.Get(25);
            set => this.Set(25, value);
        }
        /// <summary>TM_7</summary>
        public string TM7QtyRow
        {
            get => this.Get(26);
            set => this.Set(26, value);
        }
        /// <summary>TM_8</summary>
        public string TM8QtyRow
        {
            get => this.Get(27);
            set => this.Set(27, value);
        }
        /// <summary>TM_9</summary>
        public string TM9QtyRow
        {
            get => this.Get(28);
            set => this.Set(28, value);
        }
        /// <summary>TM_10</summary>
        public string TM10QtyRow
        {
            get => this.Get(29);
            set => this.Set(29, value);
        }
        /// <summary>TM_11</summary>
        public string TM11QtyRow
        {
            get => this.Get(30);
            set => this.Set(30, value);
        }
        /// <summary>TM_12</summary>
        public string TM12QtyRow
        {
            get => this.Get(31);
            set => this.Set(31, value);
        }
        /// <summary>TM_TOTAL</summary>
        public string Total
        {
            get => this.Get(32);
            set => this.Set(32, value);
        }
        /// <summary>TM_PLAN</summary>
        public string Plan
        {
            get => this.Get(33);
            set => this.Set(33, value);
        }
        /// <summary>TM_PERF_N_COMP</summary>
        public string TargPerfComp
        {
            get => this.Get(34);
            set => this.Set(34, value);
        }
        /// <summary>QTY_DATE_1</summary>
        public DateTime TM1QtyDate
        {
            get => this.GetDate(35);
            set => this.Set(35, value);
        }
        /// <summary>QTY_DATE_2</summary>
        public DateTime TM2QtyDate
        {
            get => this.GetDate(36);
            set => this.Set(36, value);
        }
        /// <summary>QTY_DATE_3</summary>
        public DateTime TM3QtyDate
        {
            get => this.GetDate(37);
            set => this.Set(37, value);
        }
        /// <summary>QTY_DATE_4</summary>
        public DateTime TM4QtyDate
        {
            get => this.GetDate(38);
            set => this.Set(38, value);
        }
        /// <summary>QTY_DATE_5</summary>
        public DateTime TM5QtyDate
        {
            get => this.GetDate(39);
            set => this.Set(39, value);
        }
        /// <summary>QTY_DATE_6</summary>
        public DateTime TM6QtyDate
        {
            get => this.GetDate(40);
            set => this.Set(40, value);
        }
        /// <summary>QTY_DATE_7</summary>
        public DateTime TM7QtyDate
        {
            get => this.GetDate(41);
            set => this.Set(41, value);
        }
        /// <summary>QTY_DATE_8</summary>
        public DateTime TM8QtyDate
        {
            get => this.GetDate(42);
            set => this.Set(42, value);
        }
        /// <summary>QTY_DATE_9</summary>
        public DateTime TM9QtyDate
        {
            get => this.GetDate(43);
            set => this.Set(43, value);
        }
        /// <summary>QTY_DATE_10</summary>
        public DateTime TM10QtyDate
        {
            get => this.GetDate(44);
            set => this.Set(44, value);
        }
        /// <summary>QTY_DATE_11</summary>
        public DateTime TM11QtyDate
        {
            get => this.GetDate(45);
            set => this.Set(45, value);
        }
        /// <summary>QTY_DATE_12</summary>
        public DateTime TM12QtyDate
        {
            get => this.GetDate(46);
            set => this.Set(46, value);
        }
        /// <summary>PREV_QTY_DATE</summary>
        public DateTime PrevQtyDate
        {
            get => this.GetDate(47);
            set => this.Set(47, value);
        }
        /// <summary>QTY_CURR_1</summary>
        public double TM1QtyCurr
        {
            get => this.GetDouble(48);
            set => this.Set(48, value);
        }
        /// <summary>QTY_CURR_2</summary>
        public double TM2QtyCurr
        {
            get => this.GetDouble(49);
            set => this.Set(49, value);
        }
        /// <summary>QTY_CURR_3</summary>
        public double TM3QtyCurr
        {
            get => this.GetDouble(50);
            set => this.Set(50, value);
        }
        /// <summary>QTY_CURR_4</summary>
        public double TM4QtyCurr
        {
            get => this.GetDouble(51);
            set => this.Set(51, value);
        }
        /// <summary>QTY_CURR_5</summary>
        public double TM5QtyCurr
        {
            get => this.GetDouble(52);
            set => this.Set(52, value);
        }
        /// <summary>QTY_CURR_6</summary>
        public double TM6QtyCurr
        {
            get => this.GetDouble(53);
            set => this.Set(53, value);
        }
        /// <summary>QTY_CURR_7</summary>
        public double TM7QtyCurr
        {
            get => this.GetDouble(54);
            set => this.Set(54, value);
        }
        /// <summary>QTY_CURR_8</summary>
        public double TM8QtyCurr
        {
            get => this.GetDouble(55);
            set => this.Set(55, value);
        }
        /// <summary>QTY_CURR_9</summary>
        public double TM9QtyCurr
        {
            get => this.GetDouble(56);
            set => this.Set(56, value);
        }
        /// <summary>QTY_CURR_10</summary>
        public double TM10QtyCurr
        {
            get => this.GetDouble(57);
            set => this.Set(57, value);
        }
        /// <summary>QTY_CURR_11</summary>
        public double TM11QtyCurr
        {
            get => this.GetDouble(58);
            set => this.Set(58, value);
        }
        /// <summary>QTY_CURR_12</summary>
        public double TM12QtyCurr
        {
            get => this.GetDouble(59);
            set => this.Set(59, value);
        }
        /// <summary>QTY_CURR_TOT_YEAR</summary>
        public double TotQtyCurr
        {
            get => this.GetDouble(60);
            set => this.Set(60, value);
        }
        /// <summary>QTY_PY_1</summary>
        public double TM1QtyPY
        {
            get => this.GetDouble(61);
            set => this.Set(61, value);
        }
        /// <summary>QTY_PY_2</summary>
        public double TM2QtyPY
        {
            get => this.GetDouble(62);
            set => this.Set(62, value);
        }
        /// <summary>QTY_PY_3</summary>
        public double TM3QtyPY
        {
            get => this.GetDouble(63);
            set => this.Set(63, value);
        }
        /// <summary>QTY_PY_4</summary>
        public double TM4QtyPY
        {
            get => this.GetDouble(64);
            set => this.Set(64, value);
        }
        /// <summary>QTY_PY_5</summary>
        public double TM5QtyPY
        {
            get => this.GetDouble(65);
            set => this.Set(65, value);
        }
        /// <summary>QTY_PY_6</summary>
        public double TM6QtyPY
        {
            get => this.GetDouble(66);
            set => this.Set(66, value);
        }
        /// <summary>QTY_PY_7</summary>
        public double TM7QtyPY
        {
            get => this.GetDouble(67);
            set => this.Set(67, value);
        }
        /// <summary>QTY_PY_8</summary>
        public double TM8QtyPY
        {
            get => this.GetDouble(68);
            set => this.Set(68, value);
        }
        /// <summary>QTY_PY_9</summary>
        public double TM9QtyPY
        {
            get => this.GetDouble(69);
            set => this.Set(69, value);
        }
        /// <summary>QTY_PY_10</summary>
        public double TM10QtyPY
        {
            get => this.GetDouble(70);
            set => this.Set(70, value);
        }
        /// <summary>QTY_PY_11</summary>
        public double TM11QtyPY
        {
            get => this.GetDouble(71);
            set => this.Set(71, value);
        }
        /// <summary>QTY_PY_12</summary>
        public double TM12QtyPY
        {
            get => this.GetDouble(72);
            set => this.Set(72, value);
        }
        /// <summary>QTY_PY_TOT_YEAR</summary>
        public double TotQtyPY
        {
            get => this.GetDouble(73);
            set => this.Set(73, value);
        }
        /// <summary>QTY_DEV_1_%</summary>
        public double TM1QtyDevP
        {
            get => this.GetPercent(74);
            set => this.Set(74, value);
        }
        /// <summary>QTY_DEV_2_%</summary>
        public double TM2QtyDevP
        {
            get => this.GetPercent(75);
            set => this.Set(75, value);
        }
        /// <summary>QTY_DEV_3_%</summary>
        public double TM3QtyDevP
        {
            get => this.GetPercent(76);
            set => this.Set(76, value);
        }
        /// <summary>QTY_DEV_4_%</summary>
        public double TM4QtyDevP
        {
            get => this.GetPercent(77);
            set => this.Set(77, value);
        }
        /// <summary>QTY_DEV_5_%</summary>
        public double TM5QtyDevP
        {
            get => this.GetPercent(78);
            set => this.Set(78, value);
        }
        /// <summary>QTY_DEV_6_%</summary>
        public double TM6QtyDevP
        {
            get => this.GetPercent(79);
            set => this.Set(79, value);
        }
        /// <summary>QTY_DEV_7_%</summary>
        public double TM7QtyDevP
        {
            get => this.GetPercent(80);
            set => this.Set(80, value);
        }
        /// <summary>QTY_DEV_8_%</summary>
        public double TM8QtyDevP
        {
            get => this.GetPercent(81);
            set => this.Set(81, value);
        }
        /// <summary>QTY_DEV_9_%</summary>
        public double TM9QtyDevP
        {
            get => this.GetPercent(82);
            set => this.Set(82, value);
        }
        /// <summary>QTY_DEV_10_%</summary>
        public double TM10QtyDevP
        {
            get => this.GetPercent(83);
            set => this.Set(83, value);
        }
        /// <summary>QTY_DEV_11_%</summary>
        public double TM11QtyDevP
        {
            get => this.GetPercent(84);
            set => this.Set(84, value);
        }
        /// <summary>QTY_DEV_12_%</summary>
        public double TM12QtyDevP
        {
            get => this.GetPercent(85);
            set => this.Set(85, value);
        }
        /// <summary>QTY_DEV_TOT_YEAR_%</summary>
        public double TotQtyDevP
        {
            get => this.GetPercent(86);
            set => this.Set(86, value);
        }
        /// <summary>QTY_DEV_1_ABS</summary>
        public double TM1QtyDevAbs
        {
            get => this.GetDouble(87);
            set => this.Set(87, value);
        }
        /// <summary>QTY_DEV_2_ABS</summary>
        public double TM2QtyDevAbs
        {
            get => this.GetDouble(88);
            set => this.Set(88, value);
        }
        /// <summary>QTY_DEV_3_ABS</summary>
        public double TM3QtyDevAbs
        {
            get => this.GetDouble(89);
            set => this.Set(89, value);
        }
        /// <summary>QTY_DEV_4_ABS</summary>
        public double TM4QtyDevAbs
        {
            get => this.GetDouble(90);
            set => this.Set(90, value);
        }
        /// <summary>QTY_DEV_5_ABS</summary>
        public double TM5QtyDevAbs
        {
            get => this.GetDouble(91);
            set => this.Set(91, value);
        }
        /// <summary>QTY_DEV_6_ABS</summary>
        public double TM6QtyDevAbs
        {
            get => this.GetDouble(92);
            set => this.Set(92, value);
        }
        /// <summary>QTY_DEV_7_ABS</summary>
        public double TM7QtyDevAbs
        {
            get => this.GetDouble(93);
            set => this.Set(93, value);
        }
        /// <summary>QTY_DEV_8_ABS</summary>
        public double TM8QtyDevAbs
        {
            get => this.GetDouble(94);
            set => this.Set(94, value);
        }
        /// <summary>QTY_DEV_9_ABS</summary>
        public double TM9QtyDevAbs
        {
            get => this.GetDouble(95);
            set => this.Set(95, value);
        }
        /// <summary>QTY_DEV_10_ABS</summary>
        public double TM10QtyDevAbs
        {
            get => this.GetDouble(96);
            set => this.Set(96, value);
        }
        /// <summary>QTY_DEV_11_ABS</summary>
        public double TM11QtyDevAbs
        {
            get => this.GetDouble(97);
            set => this.Set(97, value);
        }
        /// <summary>QTY_DEV_12_ABS</summary>
        public double TM12QtyDevAbs
        {
            get => this.GetDouble(98);
            set => this.Set(98, value);
        }
        /// <summary>QTY_DEV_TOT_YEAR_ABS</summary>
        public double TotQtyDevAbs
        {
            get => this.GetDouble(99);
            set => this.Set(99, value);
        }
        /// <summary>QTY_CURR_1_CUM</summary>
        public double TM1QtyCurrCum
        {
            get => this.GetDouble(100);
            set => this.Set(100, value);
        }
        /// <summary>QTY_CURR_2_CUM</summary>
        public double TM2QtyCurrCum
        {
            get => this.GetDouble(101);
            set => this.Set(101, value);
        }
        /// <summary>QTY_CURR_3_CUM</summary>
        public double TM3QtyCurrCum
        {
            get => this.GetDouble(102);
            set => this.Set(102, value);
        }
        /// <summary>QTY_CURR_4_CUM</summary>
        public double TM4QtyCurrCum
        {
            get => this.GetDouble(103);
            set => this.Set(103, value);
        }
        /// <summary>QTY_CURR_5_CUM</summary>
        public double TM5QtyCurrCum
        {
            get => this.GetDouble(104);
            set => this.Set(104, value);
        }
        /// <summary>QTY_CURR_6_CUM</summary>
        public double TM6QtyCurrCum
        {
            get => this.GetDouble(105);
            set => this.Set(105, value);
        }
        /// <summary>QTY_CURR_7_CUM</summary>
        public double TM7QtyCurrCum
        {
            get => this.GetDouble(106);
            set => this.Set(106, value);
        }
        /// <summary>QTY_CURR_8_CUM</summary>
        public double TM8QtyCurrCum
        {
            get => this.GetDouble(107);
            set => this.Set(107, value);
        }
        /// <summary>QTY_CURR_9_CUM</summary>
        public double TM9QtyCurrCum
        {
            get => this.GetDouble(108);
            set => this.Set(108, value);
        }
        /// <summary>QTY_CURR_10_CUM</summary>
        public double TM10QtyCurrCum
        {
            get => this.GetDouble(109);
            set => this.Set(109, value);
        }
        /// <summary>QTY_CURR_11_CUM</summary>
        public double TM11QtyCurrCum
        {
            get => this.GetDouble(110);
            set => this.Set(110, value);
        }
        /// <summary>QTY_CURR_12_CUM</summary>
        public double TM12QtyCurrCum
        {
            get => this.GetDouble(111);
            set => this.Set(111, value);
        }
        /// <summary>QTY_PY_1_CUM</summary>
        public double TM1QtyPYCum
        {
            get => this.GetDouble(112);
            set => this.Set(112, value);
        }
        /// <summary>QTY_PY_2_CUM</summary>
        public double TM2QtyPYCum
        {
            get => this.GetDouble(113);
            set => this.Set(113, value);
        }
        /// <summary>QTY_PY_3_CUM</summary>
        public double TM3QtyPYCum
        {
            get => this.GetDouble(114);
            set => this.Set(114, value);
        }
        /// <summary>QTY_PY_4_CUM</summary>
        public double TM4QtyPYCum
        {
            get => this.GetDouble(115);
            set => this.Set(115, value);
        }
        /// <summary>QTY_PY_5_CUM</summary>
        public double TM5QtyPYCum
        {
            get => this.GetDouble(116);
            set => this.Set(116, value);
        }
        /// <summary>QTY_PY_6_CUM</summary>
        public double TM6QtyPYCum
        {
            get => this.GetDouble(117);
            set => this.Set(117, value);
        }
        /// <summary>QTY_PY_7_CUM</summary>
        public double TM7QtyPYCum
        {
            get => this.GetDouble(118);
            set => this.Set(118, value);
        }
        /// <summary>QTY_PY_8_CUM</summary>
        public double TM8QtyPYCum
        {
            get => this.GetDouble(119);
            set => this.Set(119, value);
        }
        /// <summary>QTY_PY_9_CUM</summary>
        public double TM9QtyPYCum
        {
            get => this.GetDouble(120);
            set => this.Set(120, value);
        }
        /// <summary>QTY_PY_10_CUM</summary>
        public double TM10QtyPYCum
        {
            get => this.GetDouble(121);
            set => this.Set(121, value);
        }
        /// <summary>QTY_PY_11_CUM</summary>
        public double TM11QtyPYCum
        {
            get => this.GetDouble(122);
            set => this.Set(122, value);
        }
        /// <summary>QTY_PY_12_CUM</summary>
        public double TM12QtyPYCum
        {
            get => this.GetDouble(123);
            set => this.Set(123, value);
        }
        /// <summary>QTY_DEV_1_CUM_%</summary>
        public double TM1QtyDevCumP
        {
            get => this.GetPercent(124);
            set => this.Set(124, value);
        }
        /// <summary>QTY_DEV_2_CUM_%</summary>
        public double TM2QtyDevCumP
        {
            get => this.GetPercent(125);
            set => this.Set(125, value);
        }
        /// <summary>QTY_DEV_3_CUM_%</summary>
        public double TM3QtyDevCumP
        {
            get => this.GetPercent(126);
            set => this.Set(126, value);
        }
        /// <summary>QTY_DEV_4_CUM_%</summary>
        public double TM4QtyDevCumP
        {
            get => this.GetPercent(127);
            set => this.Set(127, value);
        }
        /// <summary>QTY_DEV_5_CUM_%</summary>
        public double TM5QtyDevCumP
        {
            get => this.GetPercent(128);
            set => this.Set(128, value);
        }
        /// <summary>QTY_DEV_6_CUM_%</summary>
        public double TM6QtyDevCumP
        {
            get => this.GetPercent(129);
            set => this.Set(129, value);
        }
        /// <summary>QTY_DEV_7_CUM_%</summary>
        public double TM7QtyDevCumP
        {
            get => this.GetPercent(130);
            set => this.Set(130, value);
        }
        /// <summary>QTY_DEV_8_CUM_%</summary>
        public double TM8QtyDevCumP
        {
            get => this.GetPercent(131);
            set => this.Set(131, value);
        }
        /// <summary>QTY_DEV_9_CUM_%</summary>
        public double TM9QtyDevCumP
        {
            get => this.GetPercent(132);
            set => this.Set(132, value);
        }
        /// <summary>QTY_DEV_10_CUM_%</summary>
        public double TM10QtyDevCumP
        {
            get => this.GetPercent(133);
            set => this.Set(133, value);
        }
        /// <summary>QTY_DEV_11_CUM_%</summary>
        public double TM11QtyDevCumP
        {
            get => this.GetPercent(134);
            set => this.Set(134, value);
        }
        /// <summary>QTY_DEV_12_CUM_%</summary>
        public double TM12QtyDevCumP
        {
            get => this.GetPercent(135);
            set => this.Set(135, value);
        }
        /// <summary>QTY_DEV_1_CUM_ABS</summary>
        public double TM1QtyDevCumAbs
        {
            get => this.GetDouble(136);
            set => this.Set(136, value);
        }
        /// <summary>QTY_DEV_2_CUM_ABS</summary>
        public double TM2QtyDevCumAbs
        {
            get => this.GetDouble(137);
            set => this.Set(137, value);
        }
        /// <summary>QTY_DEV_3_CUM_ABS</summary>
        public double TM3QtyDevCumAbs
        {
            get => this.GetDouble(138);
            set => this.Set(138, value);
        }
        /// <summary>QTY_DEV_4_CUM_ABS</summary>
        public double TM4QtyDevCumAbs
        {
            get => this.GetDouble(139);
            set => this.Set(139, value);
        }
        /// <summary>QTY_DEV_5_CUM_ABS</summary>
        public double TM5QtyDevCumAbs
        {
            get => this.GetDouble(140);
            set => this.Set(140, value);
        }
        /// <summary>QTY_DEV_6_CUM_ABS</summary>
        public double TM6QtyDevCumAbs
        {
            get => this.GetDouble(141);
            set => this.Set(141, value);
        }
        /// <summary>QTY_DEV_7_CUM_ABS</summary>
        public double TM7QtyDevCumAbs
        {
            get => this.GetDouble(142);
            set => this.Set(142, value);
        }
        /// <summary>QTY_DEV_8_CUM_ABS</summary>
        public double TM8QtyDevCumAbs
        {
            get => this.GetDouble(143);
            set => this.Set(143, value);
        }
        /// <summary>QTY_DEV_9_CUM_ABS</summary>
        public double TM9QtyDevCumAbs
        {
            get => this.GetDouble(144);
            set => this.Set(144, value);
        }
        /// <summary>QTY_DEV_10_CUM_ABS</summary>
        public double TM10QtyDevCumAbs
        {
            get => this.GetDouble(145);
            set => this.Set(145, value);
        }
        /// <summary>QTY_DEV_11_CUM_ABS</summary>
        public double TM11QtyDevCumAbs
        {
            get => this.GetDouble(146);
            set => this.Set(146, value);
        }
        /// <summary>QTY_DEV_12_CUM_ABS</summary>
        public double TM12QtyDevCumAbs
        {
            get => this.GetDouble(147);
            set => this.Set(147, value);
        }
        /// <summary>DATE_ANNUAL_PLAN</summary>
        public DateTime QtyPlanDat
        {
            get => this.GetDate(148);
            set => this.Set(148, value);
        }
        /// <summary>QTY_PLAN</summary>
        public double QtyPlanCurr
        {
            get => this.GetDouble(149);
            set => this.Set(149, value);
        }
        /// <summary>QTY_PLAN_PY</summary>
        public double QtyPlanPY
        {
            get => this.GetDouble(150);
            set => this.Set(150, value);
        }
        /// <summary>QTY_TG_PERF_%</summary>
        public double QtyTargPerfP
        {
            get => this.GetPercent(151);
            set => this.Set(151, value);
        }
        /// <summary>QTY_TG_PERF_ABS</summary>
        public double QtyTargPerfAbs
        {
            get => this.GetDouble(152);
            set => this.Set(152, value);
        }
        /// <summary>QTY_TG_PY_%</summary>
        public double QtyTargPYP
        {
            get => this.GetPercent(153);
            set => this.Set(153, value);
        }
        /// <summary>QTY_TG_PY_ABS</summary>
        public double QtyTargPYAbs
        {
            get => this.GetDouble(154);
            set => this.Set(154, value);
        }
        /// <summary>FREE_N_1__NUMERIC_CURRENCY</summary>
        public double FreeN1
        {
            get => this.GetDouble(155);
            set => this.Set(155, value);
        }
        /// <summary>FREE_N_2__NUMERIC_CURRENCY</summary>
        public double FreeN2
        {
            get => this.GetDouble(156);
            set => this.Set(156, value);
        }
        /// <summary>FREE_N_3__NUMERIC</summary>
        public double FreeN3
        {
            get => this.GetDouble(157);
            set => this.Set(157, value);
        }
        /// <summary>FREE_N_4__NUMERIC_RELATION</summary>
        public double FreeN4
        {
            get => this.GetDouble(158);
            set => this.Set(158, value);
        }
        /// <summary>FREE_N_5__NUMERIC_RELATION</summary>
        public double FreeN5
        {
            get => this.GetDouble(159);
            set => this.Set(159, value);
        }
        /// <summary>FREE_K_1__PRIMARY_KEY_INFOAREA</summary>
        public string FreeK1
        {
            get => this.Get(160);
            set => this.Set(160, value);
        }
        /// <summary>FREE_K_2__PRIMARY_KEY_INFOAREA</summary>
        public string FreeK2
        {
            get => this.Get(161);
            set => this.Set(161, value);
        }
        /// <summary>FREE_K_3__PRIMARY_KEY</summary>
        public string FreeK3
        {
            get => this.Get(162);
            set => this.Set(162, value);
        }
        /// <summary>FREE_C_1__TEXT_1_LINE</summary>
        public string FreeC1
        {
            get => this.Get(163);
            set => this.Set(163, value);
        }
        /// <summary>FREE_C_2__TEXT_1_LINE_GROUP</summary>
        public string FreeC2
        {
            get => this.Get(164);
            set => this.Set(164, value);
        }
        /// <summary>FREE_C_3__TEXT_100_CHARACTERS</summary>
        public string FreeC3
        {
            get => this.Get(165);
            set => this.Set(165, value);
        }
        /// <summary>FREE_D_1__DATE</summary>
        public DateTime FreeD1
        {
            get => this.GetDate(166);
            set => this.Set(166, value);
        }
        /// <summary>FREE_D_2__DATE_RELATION</summary>
        public DateTime FreeD2
        {
            get => this.GetDate(167);
            set => this.Set(167, value);
        }
        /// <summary>FREE_D_3__DATE_RELATION_1</summary>
        public DateTime FreeD3
        {
            get => this.GetDate(168);
            set => this.Set(168, value);
        }
        /// <summary>FREE_L_1__YES___NO</summary>
        public Boolean FreeL1
        {
            get => this.GetBoolean(169);
            set => this.Set(169, value);
        }
        /// <summary>FREE_L_2__YES___NO</summary>
        public Boolean FreeL2
        {
            get => this.GetBoolean(170);
            set => this.Set(170, value);
        }
        /// <summary>FREE_L_3__YES___NO</summary>
        public Boolean FreeL3
        {
            get => this.GetBoolean(171);
            set => this.Set(171, value);
        }
        /// <summary>CREATED</summary>
        public DateTime New
        {
            get => this.GetDate(4010);
            set => this.Set(4010, value);
        }
        /// <summary>LAST_MODIFIED</summary>
        public DateTime Upd
        {
            get => this.GetDate(4011);
            set => this.Set(4011, value);
        }
        /// <summary>DELETION_INDICATOR</summary>
        public Boolean DelCd
        {
            get => this.GetBoolean(4013);
            set => this.Set(4013, value);
        }
        /// <summary>ARCHIVE_NUMBER</summary>
        public Int16 Astnr
        {
            get => this.GetInt16(4012);
            set => this.Set(4012, value);
        }
        /// <summary>COMPLETION_INDICATOR</summary>
        public Boolean CmCd
        {
            get => this.GetBoolean(4014);
            set => this.Set(4014, value);
        }
        /// <summary>CO_GROUP</summary>
        public Int16 CoGrp
        {
            get => this.GetInt16(StatisticPopFieldIds.CoGrp);
            set => this.Set(StatisticPopFieldIds.CoGrp, value);
        }
        /// <summary>COMPANY_RECORD_NO</summary>
        public Int32 CoNo
        {
            get => this.GetInt32(StatisticPopFieldIds.CoNo);
            set => this.Set(StatisticPopFieldIds.CoNo, value);
        }
        /// <summary>GROUP_RECORD_REPRESENTATIVE_ID</summary>
        public Int32 RepGrpID
        {
            get => this.GetInt32(StatisticPopFieldIds.RepGrpID);
            set => this.Set(StatisticPopFieldIds.RepGrpID, value);
        }
        /// <summary>REPRESENTANT</summary>
        public string Rep
        {
            get => this.Get(StatisticPopFieldIds.Rep);
            set => this.Set(StatisticPopFieldIds.Rep, value);
        }
        /// <summary>GROUP_RECORD_REPRESENTATIVE</summary>
        public string RepGrp
        {
            get => this.Get(StatisticPopFieldIds.RepGrp);
            set => this.Set(StatisticPopFieldIds.RepGrp, value);
        }
        /// <summary>TIME_CREATED</summary>
        public TimeSpan NewTime
        {
            get => this.GetTime(4015);
            set => this.Set(4015, value);
        }
        /// <summary>TIME_LAST_MODIFIED</summary>
        public TimeSpan UpdTime
        {
            get => this.GetTime(4016);
            set => this.Set(4016, value);
        }
    }
}
