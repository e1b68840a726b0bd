using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
	/// <summary>
	/// The business object class for the SalesPlanning business object.
	/// </summary>
	public partial class SalesPlanning : BusinessObjectBase
	{
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM4 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M4</para>
		/// </summary>
		public double PY_PlannedQtyM4
		{
			// Each property maps to one fixed field number. The getter and setter must name the
			// same number. Plan M4 to M12 occupy 256 to 264, one number per month in order, so M12
			// = 256 + 8 = 264.
			get { return this.GetDouble(256); }
			set { this.Set(256, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM5 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M5</para>
		/// </summary>
		public double PY_PlannedQtyM5
		{
			get { return this.GetDouble(257); }
			set { this.Set(257, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM6 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M6</para>
		/// </summary>
		public double PY_PlannedQtyM6
		{
			get { return this.GetDouble(258); }
			set { this.Set(258, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM7 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M7</para>
		/// </summary>
		public double PY_PlannedQtyM7
		{
			get { return this.GetDouble(259); }
			set { this.Set(259, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM8 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M8</para>
		/// </summary>
		public double PY_PlannedQtyM8
		{
			get { return this.GetDouble(260); }
			set { this.Set(260, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM9 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M9</para>
		/// </summary>
		public double PY_PlannedQtyM9
		{
			get { return this.GetDouble(261); }
			set { this.Set(261, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM10 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M10</para>
		/// </summary>
		public double PY_PlannedQtyM10
		{
			get { return this.GetDouble(262); }
			set { this.Set(262, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM11 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M11</para>
		/// </summary>
		public double PY_PlannedQtyM11
		{
			get { return this.GetDouble(263); }
			set { this.Set(263, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_PlannedQtyM12 property.
        /// <para>Type: money</para>
        /// <para>Label:Plan M12</para>
		/// </summary>
		public double PY_PlannedQtyM12
		{
			get { return this.GetDouble(264); }
			set { this.Set(264, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValY property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val Y</para>
		/// </summary>
		public double PY_ForecastValY
		{
			// The yearly value forecast starts the next block right after Plan M12 on 264. Value
			// forecasts use 265 (year), 266 and 267 (half-years), 268 to 271 (quarters) and 272 to
			// 283 (months M1 to M12), for 19 fields in all.
			get { return this.GetDouble(265); }
			set { this.Set(265, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValHY1 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val HY1</para>
		/// </summary>
		public double PY_ForecastValHY1
		{
			get { return this.GetDouble(266); }
			set { this.Set(266, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValHY2 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val HY2</para>
		/// </summary>
		public double PY_ForecastValHY2
		{
			get { return this.GetDouble(267); }
			set { this.Set(267, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValQ1 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val Q1</para>
		/// </summary>
		public double PY_ForecastValQ1
		{
			get { return this.GetDouble(268); }
			set { this.Set(268, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValQ2 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val Q2</para>
		/// </summary>
		public double PY_ForecastValQ2
		{
			get { return this.GetDouble(269); }
			set { this.Set(269, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValQ3 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val Q3</para>
		/// </summary>
		public double PY_ForecastValQ3
		{
			get { return this.GetDouble(270); }
			set { this.Set(270, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValQ4 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val Q4</para>
		/// </summary>
		public double PY_ForecastValQ4
		{
			get { return this.GetDouble(271); }
			set { this.Set(271, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM1 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M1</para>
		/// </summary>
		public double PY_ForecastValM1
		{
			// Monthly value forecasts run from M1 on 272, so month n uses 271 + n; for example,
			// M12 is 271 + 12 = 283.
			get { return this.GetDouble(272); }
			set { this.Set(272, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM2 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M2</para>
		/// </summary>
		public double PY_ForecastValM2
		{
			get { return this.GetDouble(273); }
			set { this.Set(273, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM3 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M3</para>
		/// </summary>
		public double PY_ForecastValM3
		{
			get { return this.GetDouble(274); }
			set { this.Set(274, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM4 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M4</para>
		/// </summary>
		public double PY_ForecastValM4
		{
			get { return this.GetDouble(275); }
			set { this.Set(275, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM5 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M5</para>
		/// </summary>
		public double PY_ForecastValM5
		{
			get { return this.GetDouble(276); }
			set { this.Set(276, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM6 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M6</para>
		/// </summary>
		public double PY_ForecastValM6
		{
			get { return this.GetDouble(277); }
			set { this.Set(277, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM7 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M7</para>
		/// </summary>
		public double PY_ForecastValM7
		{
			get { return this.GetDouble(278); }
			set { this.Set(278, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM8 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M8</para>
		/// </summary>
		public double PY_ForecastValM8
		{
			get { return this.GetDouble(279); }
			set { this.Set(279, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM9 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M9</para>
		/// </summary>
		public double PY_ForecastValM9
		{
			get { return this.GetDouble(280); }
			set { this.Set(280, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM10 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M10</para>
		/// </summary>
		public double PY_ForecastValM10
		{
			get { return this.GetDouble(281); }
			set { this.Set(281, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM11 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M11</para>
		/// </summary>
		public double PY_ForecastValM11
		{
			get { return this.GetDouble(282); }
			set { this.Set(282, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastValM12 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Val M12</para>
		/// </summary>
		public double PY_ForecastValM12
		{
			get { return this.GetDouble(283); }
			set { this.Set(283, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyY property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty Y</para>
		/// </summary>
		public double PY_ForecastQtyY
		{
			// The quantity forecasts repeat the 19-field layout of the value forecasts, shifted by
			// 19. Year is 284 (265 + 19), half-years 285 and 286, quarters 287 to 290, months 291
			// to 302.
			get { return this.GetDouble(284); }
			set { this.Set(284, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyHY1 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty HY1</para>
		/// </summary>
		public double PY_ForecastQtyHY1
		{
			get { return this.GetDouble(285); }
			set { this.Set(285, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyHY2 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty HY2</para>
		/// </summary>
		public double PY_ForecastQtyHY2
		{
			get { return this.GetDouble(286); }
			set { this.Set(286, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyQ1 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty Q1</para>
		/// </summary>
		public double PY_ForecastQtyQ1
		{
			get { return this.GetDouble(287); }
			set { this.Set(287, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyQ2 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty Q2</para>
		/// </summary>
		public double PY_ForecastQtyQ2
		{
			get { return this.GetDouble(288); }
			set { this.Set(288, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyQ3 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty Q3</para>
		/// </summary>
		public double PY_ForecastQtyQ3
		{
			get { return this.GetDouble(289); }
			set { this.Set(289, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyQ4 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty Q4</para>
		/// </summary>
		public double PY_ForecastQtyQ4
		{
			get { return this.GetDouble(290); }
			set { this.Set(290, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM1 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M1</para>
		/// </summary>
		public double PY_ForecastQtyM1
		{
			// Monthly quantity forecasts use 290 + n for month n, so M1 is 291 and M12 is 302.
			get { return this.GetDouble(291); }
			set { this.Set(291, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM2 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M2</para>
		/// </summary>
		public double PY_ForecastQtyM2
		{
			get { return this.GetDouble(292); }
			set { this.Set(292, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM3 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M3</para>
		/// </summary>
		public double PY_ForecastQtyM3
		{
			get { return this.GetDouble(293); }
			set { this.Set(293, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM4 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M4</para>
		/// </summary>
		public double PY_ForecastQtyM4
		{
			get { return this.GetDouble(294); }
			set { this.Set(294, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM5 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M5</para>
		/// </summary>
		public double PY_ForecastQtyM5
		{
			get { return this.GetDouble(295); }
			set { this.Set(295, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM6 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M6</para>
		/// </summary>
		public double PY_ForecastQtyM6
		{
			get { return this.GetDouble(296); }
			set { this.Set(296, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM7 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M7</para>
		/// </summary>
		public double PY_ForecastQtyM7
		{
			get { return this.GetDouble(297); }
			set { this.Set(297, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM8 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M8</para>
		/// </summary>
		public double PY_ForecastQtyM8
		{
			get { return this.GetDouble(298); }
			set { this.Set(298, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM9 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M9</para>
		/// </summary>
		public double PY_ForecastQtyM9
		{
			get { return this.GetDouble(299); }
			set { this.Set(299, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM10 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M10</para>
		/// </summary>
		public double PY_ForecastQtyM10
		{
			get { return this.GetDouble(300); }
			set { this.Set(300, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM11 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M11</para>
		/// </summary>
		public double PY_ForecastQtyM11
		{
			get { return this.GetDouble(301); }
			set { this.Set(301, value); }
		}
		
		/// <summary>
		/// Gets or sets the PY_ForecastQtyM12 property.
        /// <para>Type: money</para>
        /// <para>Label:Forecast Qty M12</para>
		/// </summary>
		public double PY_ForecastQtyM12
		{
			get { return this.GetDouble(302); }
			set { this.Set(302, value); }
		}
		
		/// <summary>
		/// Gets or sets the Company property.
        /// <para>Type: MulText</para>
        /// <para>Label:Company</para>
		/// </summary>
		public string Company
		{
			// Company, Rep and RepGrp follow directly on 303, 304 and 305 as strings read with
			// Get. They are typed MulText, unlike the double-backed planning fields.
			get { return this.Get(303); }
			set { this.Set(303, value); }
		}
		
		/// <summary>
		/// Gets or sets the Rep property.
        /// <para>Type: MulText</para>
        /// <para>Label:Rep</para>
		/// </summary>
		public string Rep
		{
			get { return this.Get(304); }
			set { this.Set(304, value); }
		}
		
		/// <summary>
		/// Gets or sets the RepGrp property.
        /// <para>Type: MulText</para>
        /// <para>Label:Rep grp</para>
		/// </summary>
		public string RepGrp
		{
			get { return this.Get(305); }
			set { this.Set(305, value); }
		}
		
		/// <summary>
		/// Gets or sets the New property.
        /// <para>Type: date</para>
        /// <para>Label:New</para>
		/// </summary>
		public System.DateTime New
		{
			// Field numbers jump from the 300s to the 4010 range here. The record status fields
			// use their own numbers, so their position in the file says nothing about their field
			// number.
			get { return this.GetDate(4010); }
			set { this.Set(4010, value); }
		}
		
		/// <summary>
		/// Gets or sets the Upd property.
        /// <para>Type: reldate</para>
        /// <para>Label:Upd</para>
		/// </summary>
		public System.DateTime Upd
		{
			// Upd is typed reldate, New is typed date, yet both are read with GetDate into a
			// System.DateTime.
			get { return this.GetDate(4011); }
			set { this.Set(4011, value); }
		}
		
		/// <summary>
		/// Gets or sets the DelCd property.
        /// <para>Type: Bool</para>
        /// <para>Label:DelCd</para>
		/// </summary>
		public bool DelCd
		{
			// DiffPPY_ActualValY through M12 follow on 311 to 329 further down. Fields 306 to 310
			// are not used by any property in this class.
			get { return this.GetBoolean(4013); }
			set { this.Set(4013, value); }
		}
		
		/// <summary>
		/// Gets or sets the Astnr property.
        /// <para>Type: tiny</para>
        /// <para>Label:Astnr</para>
		/// </summary>
		public short Astnr
		{
			// Astnr sits on 4012 while DelCd, declared just above it, uses 4013. The numbers are
			// not in declaration order, so read each number from its own getter rather than
			// counting on from the previous property.
			get { return this.GetInt16(4012); }
			// The getter reads 4012 as Int16 and the setter writes a short to the same field.
			// Getter and setter must always name the same field number, or a written value would
			// never be read back.
			set { this.Set(4012, value); }
		}
		
		/// <summary>
		/// Gets or sets the CmCd property.
        /// <para>Type: Bool</para>
        /// <para>Label:CmCd</para>
		/// </summary>
		public bool CmCd
		{
			get { return this.GetBoolean(4014); }
			set { this.Set(4014, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValY property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev Y</para>
		/// </summary>
		public double DiffPPY_ActualValY
		{
			// The prior-period value differences run from 311 (year) through 312 and 313
			// (half-years), 314 to 317 (quarters) and 318 to 329 (months M1 to M12). They repeat
			// the Y, HY, Q, M order of the forecast blocks.
			get { return this.GetDouble(311); }
			set { this.Set(311, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValHY1 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev HY1</para>
		/// </summary>
		public double DiffPPY_ActualValHY1
		{
			get { return this.GetDouble(312); }
			set { this.Set(312, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValHY2 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev HY2</para>
		/// </summary>
		public double DiffPPY_ActualValHY2
		{
			get { return this.GetDouble(313); }
			set { this.Set(313, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValQ1 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev Q1</para>
		/// </summary>
		public double DiffPPY_ActualValQ1
		{
			// Quarter value differences occupy 314 to 317, placed between the half-years and the
			// months, as in every other period block.
			get { return this.GetDouble(314); }
			set { this.Set(314, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValQ2 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev Q2</para>
		/// </summary>
		public double DiffPPY_ActualValQ2
		{
			get { return this.GetDouble(315); }
			set { this.Set(315, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValQ3 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev Q3</para>
		/// </summary>
		public double DiffPPY_ActualValQ3
		{
			get { return this.GetDouble(316); }
			set { this.Set(316, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValQ4 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev Q4</para>
		/// </summary>
		public double DiffPPY_ActualValQ4
		{
			get { return this.GetDouble(317); }
			set { this.Set(317, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM1 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M1</para>
		/// </summary>
		public double DiffPPY_ActualValM1
		{
			// Monthly value differences use 317 + n for month n, so M1 is 318 and M12 is 329. The
			// percentage block starts on 330, right after.
			get { return this.GetDouble(318); }
			set { this.Set(318, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM2 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M2</para>
		/// </summary>
		public double DiffPPY_ActualValM2
		{
			get { return this.GetDouble(319); }
			set { this.Set(319, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM3 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M3</para>
		/// </summary>
		public double DiffPPY_ActualValM3
		{
			get { return this.GetDouble(320); }
			set { this.Set(320, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM4 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M4</para>
		/// </summary>
		public double DiffPPY_ActualValM4
		{
			get { return this.GetDouble(321); }
			set { this.Set(321, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM5 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M5</para>
		/// </summary>
		public double DiffPPY_ActualValM5
		{
			get { return this.GetDouble(322); }
			set { this.Set(322, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM6 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M6</para>
		/// </summary>
		public double DiffPPY_ActualValM6
		{
			get { return this.GetDouble(323); }
			set { this.Set(323, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM7 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M7</para>
		/// </summary>
		public double DiffPPY_ActualValM7
		{
			get { return this.GetDouble(324); }
			set { this.Set(324, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM8 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M8</para>
		/// </summary>
		public double DiffPPY_ActualValM8
		{
			get { return this.GetDouble(325); }
			set { this.Set(325, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM9 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M9</para>
		/// </summary>
		public double DiffPPY_ActualValM9
		{
			get { return this.GetDouble(326); }
			set { this.Set(326, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM10 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M10</para>
		/// </summary>
		public double DiffPPY_ActualValM10
		{
			get { return this.GetDouble(327); }
			set { this.Set(327, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM11 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M11</para>
		/// </summary>
		public double DiffPPY_ActualValM11
		{
			get { return this.GetDouble(328); }
			set { this.Set(328, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPPY_ActualValM12 property.
        /// <para>Type: money</para>
        /// <para>Label:Diff prev M12</para>
		/// </summary>
		public double DiffPPY_ActualValM12
		{
			get { return this.GetDouble(329); }
			set { this.Set(329, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValY property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev Y</para>
		/// </summary>
		public double DiffPctPPY_ActualValY
		{
			// Reads field 330 through GetPercent with a second argument of 0, unlike the money
			// fields that go through GetDouble. The setter stores the raw double with Set, so a
			// value written here and read back passes through GetPercent's handling on the way
			// out.
			get { return this.GetPercent(330, 0); }
			// Every percent setter writes through the same Set used for money fields. Any scaling
			// between stored and shown percent rests with GetPercent and Set, not with this class.
			set { this.Set(330, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValHY1 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev HY1</para>
		/// </summary>
		public double DiffPctPPY_ActualValHY1
		{
			// Same percent read as the yearly figure, on field 331. Keep the 0 argument matching
			// its siblings so every percentage field reads alike.
			get { return this.GetPercent(331, 0); }
			set { this.Set(331, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValHY2 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev HY2</para>
		/// </summary>
		public double DiffPctPPY_ActualValHY2
		{
			get { return this.GetPercent(332, 0); }
			set { this.Set(332, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValQ1 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev Q1</para>
		/// </summary>
		public double DiffPctPPY_ActualValQ1
		{
			get { return this.GetPercent(333, 0); }
			set { this.Set(333, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValQ2 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev Q2</para>
		/// </summary>
		public double DiffPctPPY_ActualValQ2
		{
			get { return this.GetPercent(334, 0); }
			set { this.Set(334, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValQ3 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev Q3</para>
		/// </summary>
		public double DiffPctPPY_ActualValQ3
		{
			get { return this.GetPercent(335, 0); }
			set { this.Set(335, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValQ4 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev Q4</para>
		/// </summary>
		public double DiffPctPPY_ActualValQ4
		{
			get { return this.GetPercent(336, 0); }
			set { this.Set(336, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValM1 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev M1</para>
		/// </summary>
		public double DiffPctPPY_ActualValM1
		{
			// Percentage differences follow the same Y, HY, Q, M order on 330 onward. Month n uses
			// 336 + n, so M5 is 341; this class stops at M5.
			get { return this.GetPercent(337, 0); }
			set { this.Set(337, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValM2 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev M2</para>
		/// </summary>
		public double DiffPctPPY_ActualValM2
		{
			get { return this.GetPercent(338, 0); }
			set { this.Set(338, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValM3 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev M3</para>
		/// </summary>
		public double DiffPctPPY_ActualValM3
		{
			get { return this.GetPercent(339, 0); }
			set { this.Set(339, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValM4 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev M4</para>
		/// </summary>
		public double DiffPctPPY_ActualValM4
		{
			get { return this.GetPercent(340, 0); }
			set { this.Set(340, value); }
		}
		
		/// <summary>
		/// Gets or sets the DiffPctPPY_ActualValM5 property.
        /// <para>Type: percent</para>
        /// <para>Label:% diff prev M5</para>
		/// </summary>
		public double DiffPctPPY_ActualValM5
		{
			get { return this.GetPercent(341, 0); }
			set { this.Set(341, value); }
		}
	}
}
