/*
 * Exposes a run of numeric fields of the SalesPlanning record as double properties, each a thin
 * wrapper that passes one fixed field number to GetDouble or GetPercent when read and to Set when
 * written. No state is kept here: every read and write goes straight to the numbered field, so the
 * number is the whole contract between a property and the stored record. The fields form groups of
 * nineteen, ordered year, two half-years, four quarters and twelve months, and the numbers 512 to
 * 596 are used without a gap. The order of properties in the file has no effect; only the numbers
 * decide which field is touched.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Base;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
	public partial class SalesPlanning
	{
	
		/// <summary>
		/// Field numbers run in one unbroken sequence through this file: each property reads and
		/// writes the numbered field in its getter and setter, so renumbering one breaks every
		/// caller that relies on the record's field layout.
		/// </summary>
		public double DiffPY_PlanForecastQtyM5 
		{
			// Field 512 is month 5 of the previous-year quantity differences, and months 6 to 12
			// follow at 513 to 519, so month n is 507 + n; for example, 507 + 12 = 519.
			get { return this.GetDouble(512); }
			// The setter hands the double to Set unchanged, with no range check, so zero, negative
			// differences, NaN or infinity all reach the field as given.
			set { this.Set(512, value); }
		}
		
		public double DiffPY_PlanForecastQtyM6 
		{
			get { return this.GetDouble(513); }
			set { this.Set(513, value); }
		}
		
		public double DiffPY_PlanForecastQtyM7 
		{
			get { return this.GetDouble(514); }
			set { this.Set(514, value); }
		}
		
		public double DiffPY_PlanForecastQtyM8 
		{
			get { return this.GetDouble(515); }
			set { this.Set(515, value); }
		}
		
		public double DiffPY_PlanForecastQtyM9 
		{
			get { return this.GetDouble(516); }
			set { this.Set(516, value); }
		}
		
		public double DiffPY_PlanForecastQtyM10 
		{
			get { return this.GetDouble(517); }
			set { this.Set(517, value); }
		}
		
		public double DiffPY_PlanForecastQtyM11 
		{
			get { return this.GetDouble(518); }
			set { this.Set(518, value); }
		}
		
		public double DiffPY_PlanForecastQtyM12 
		{
			// Month 12 ends this group at 519. The next number, 520, starts a new group with its
			// year value, not with another month.
			get { return this.GetDouble(519); }
			set { this.Set(519, value); }
		}
		
		/// <summary>
		/// From here the previous-year quantity comparisons switch from GetDouble to GetPercent, so
		/// the same stored number is read back through the percent accessor; setting keeps using
		/// the plain Set with the given double.
		/// </summary>
		public double DiffPctPY_PlanForecastQtyY 
		{
			// The year percent is field 520, the half-years are 521 and 522, and the quarters are
			// 523 to 526, so quarter q is 522 + q and Q4 is 526.
			get { return this.GetPercent(520); }
			set { this.Set(520, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyHY1 
		{
			// Half-year h is 520 + h, so HY1 is 521 and HY2 is 522, and both come before any
			// quarter.
			get { return this.GetPercent(521); }
			set { this.Set(521, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyHY2 
		{
			get { return this.GetPercent(522); }
			set { this.Set(522, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyQ1 
		{
			get { return this.GetPercent(523); }
			set { this.Set(523, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyQ2 
		{
			get { return this.GetPercent(524); }
			set { this.Set(524, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyQ3 
		{
			get { return this.GetPercent(525); }
			set { this.Set(525, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyQ4 
		{
			// Q4 at 526 is the last aggregate in this group. The field right after it holds month
			// 1, not a fifth quarter.
			get { return this.GetPercent(526); }
			set { this.Set(526, value); }
		}
		
		/// <summary>
		/// Month fields follow the quarter fields directly, so month 1 sits at the year field plus
		/// seven, here 520 + 7 = 527.
		/// </summary>
		public double DiffPctPY_PlanForecastQtyM1 
		{
			get { return this.GetPercent(527); }
			set { this.Set(527, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM2 
		{
			get { return this.GetPercent(528); }
			set { this.Set(528, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM3 
		{
			get { return this.GetPercent(529); }
			set { this.Set(529, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM4 
		{
			get { return this.GetPercent(530); }
			set { this.Set(530, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM5 
		{
			// Here month n is 526 + n, so M5 is 531. A month property that is added or moved must
			// keep this offset, or it will read another month's stored percent.
			get { return this.GetPercent(531); }
			set { this.Set(531, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM6 
		{
			get { return this.GetPercent(532); }
			set { this.Set(532, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM7 
		{
			get { return this.GetPercent(533); }
			set { this.Set(533, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM8 
		{
			get { return this.GetPercent(534); }
			set { this.Set(534, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM9 
		{
			get { return this.GetPercent(535); }
			set { this.Set(535, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM10 
		{
			get { return this.GetPercent(536); }
			set { this.Set(536, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM11 
		{
			get { return this.GetPercent(537); }
			set { this.Set(537, value); }
		}
		
		public double DiffPctPY_PlanForecastQtyM12 
		{
			// Field 538 closes the previous-year percent group, and 538 - 520 + 1 = 19 fields, the
			// same size as every full group in this class.
			get { return this.GetPercent(538); }
			set { this.Set(538, value); }
		}
		
		/// <summary>
		/// The plan-versus-forecast value group starts right after the last previous-year percent
		/// field, at 539, and spans 539 to 557 in the same year, half-year, quarter and month
		/// order.
		/// </summary>
		public double DiffPlanForecastValY 
		{
			// The accessor follows the name: properties with Pct read through GetPercent, and
			// those without read through GetDouble. This one is field 539 and uses GetDouble.
			get { return this.GetDouble(539); }
			set { this.Set(539, value); }
		}
		
		public double DiffPlanForecastValHY1 
		{
			get { return this.GetDouble(540); }
			set { this.Set(540, value); }
		}
		
		public double DiffPlanForecastValHY2 
		{
			get { return this.GetDouble(541); }
			set { this.Set(541, value); }
		}
		
		public double DiffPlanForecastValQ1 
		{
			// Quarter q of this group is 541 + q, so Q1 is 542 and Q4 is 545.
			get { return this.GetDouble(542); }
			set { this.Set(542, value); }
		}
		
		public double DiffPlanForecastValQ2 
		{
			get { return this.GetDouble(543); }
			set { this.Set(543, value); }
		}
		
		public double DiffPlanForecastValQ3 
		{
			get { return this.GetDouble(544); }
			set { this.Set(544, value); }
		}
		
		public double DiffPlanForecastValQ4 
		{
			get { return this.GetDouble(545); }
			set { this.Set(545, value); }
		}
		
		/// <summary>
		/// Month 1 of this group is 539 + 7 = 546, and month 12 is 546 + 11 = 557.
		/// </summary>
		public double DiffPlanForecastValM1 
		{
			get { return this.GetDouble(546); }
			set { this.Set(546, value); }
		}
		
		public double DiffPlanForecastValM2 
		{
			get { return this.GetDouble(547); }
			set { this.Set(547, value); }
		}
		
		public double DiffPlanForecastValM3 
		{
			get { return this.GetDouble(548); }
			set { this.Set(548, value); }
		}
		
		public double DiffPlanForecastValM4 
		{
			get { return this.GetDouble(549); }
			set { this.Set(549, value); }
		}
		
		public double DiffPlanForecastValM5 
		{
			// M5 here is 545 + 5 = 550. The same month in the previous-year quantity group above
			// is 512, which is 38 fields or two full groups earlier.
			get { return this.GetDouble(550); }
			set { this.Set(550, value); }
		}
		
		public double DiffPlanForecastValM6 
		{
			get { return this.GetDouble(551); }
			set { this.Set(551, value); }
		}
		
		public double DiffPlanForecastValM7 
		{
			get { return this.GetDouble(552); }
			set { this.Set(552, value); }
		}
		
		public double DiffPlanForecastValM8 
		{
			get { return this.GetDouble(553); }
			set { this.Set(553, value); }
		}
		
		public double DiffPlanForecastValM9 
		{
			get { return this.GetDouble(554); }
			set { this.Set(554, value); }
		}
		
		public double DiffPlanForecastValM10 
		{
			get { return this.GetDouble(555); }
			set { this.Set(555, value); }
		}
		
		public double DiffPlanForecastValM11 
		{
			get { return this.GetDouble(556); }
			set { this.Set(556, value); }
		}
		
		public double DiffPlanForecastValM12 
		{
			get { return this.GetDouble(557); }
			set { this.Set(557, value); }
		}
		
		/// <summary>
		/// Percent counterparts of the value differences occupy 558 to 576; each sits nineteen
		/// fields after its absolute difference, for example 539 + 19 = 558 for the year.
		/// </summary>
		public double DiffPctPlanForecastValY 
		{
			get { return this.GetPercent(558); }
			set { this.Set(558, value); }
		}
		
		public double DiffPctPlanForecastValHY1 
		{
			// The half-year 1 percent is 540 + 19 = 559, which keeps it paired with the absolute
			// half-year difference at 540.
			get { return this.GetPercent(559); }
			set { this.Set(559, value); }
		}
		
		public double DiffPctPlanForecastValHY2 
		{
			get { return this.GetPercent(560); }
			set { this.Set(560, value); }
		}
		
		public double DiffPctPlanForecastValQ1 
		{
			get { return this.GetPercent(561); }
			set { this.Set(561, value); }
		}
		
		public double DiffPctPlanForecastValQ2 
		{
			get { return this.GetPercent(562); }
			set { this.Set(562, value); }
		}
		
		public double DiffPctPlanForecastValQ3 
		{
			get { return this.GetPercent(563); }
			set { this.Set(563, value); }
		}
		
		public double DiffPctPlanForecastValQ4 
		{
			get { return this.GetPercent(564); }
			set { this.Set(564, value); }
		}
		
		public double DiffPctPlanForecastValM1 
		{
			get { return this.GetPercent(565); }
			set { this.Set(565, value); }
		}
		
		public double DiffPctPlanForecastValM2 
		{
			get { return this.GetPercent(566); }
			set { this.Set(566, value); }
		}
		
		public double DiffPctPlanForecastValM3 
		{
			// M3 percent is 548 + 19 = 567. Any change to the layout of the absolute value group
			// has to be mirrored here to keep the nineteen-field pairing.
			get { return this.GetPercent(567); }
			set { this.Set(567, value); }
		}
		
		public double DiffPctPlanForecastValM4 
		{
			get { return this.GetPercent(568); }
			set { this.Set(568, value); }
		}
		
		public double DiffPctPlanForecastValM5 
		{
			get { return this.GetPercent(569); }
			set { this.Set(569, value); }
		}
		
		public double DiffPctPlanForecastValM6 
		{
			get { return this.GetPercent(570); }
			set { this.Set(570, value); }
		}
		
		public double DiffPctPlanForecastValM7 
		{
			get { return this.GetPercent(571); }
			set { this.Set(571, value); }
		}
		
		public double DiffPctPlanForecastValM8 
		{
			get { return this.GetPercent(572); }
			set { this.Set(572, value); }
		}
		
		public double DiffPctPlanForecastValM9 
		{
			get { return this.GetPercent(573); }
			set { this.Set(573, value); }
		}
		
		public double DiffPctPlanForecastValM10 
		{
			get { return this.GetPercent(574); }
			set { this.Set(574, value); }
		}
		
		public double DiffPctPlanForecastValM11 
		{
			get { return this.GetPercent(575); }
			set { this.Set(575, value); }
		}
		
		public double DiffPctPlanForecastValM12 
		{
			// Field 576 is the last value percent. The next field, 577, begins the plan-forecast
			// quantity differences.
			get { return this.GetPercent(576); }
			set { this.Set(576, value); }
		}
		
		/// <summary>
		/// Quantity differences between plan and forecast follow at 577 to 595, again nineteen
		/// fields after the matching value percent, for example 558 + 19 = 577.
		/// </summary>
		public double DiffPlanForecastQtyY 
		{
			get { return this.GetDouble(577); }
			set { this.Set(577, value); }
		}
		
		public double DiffPlanForecastQtyHY1 
		{
			get { return this.GetDouble(578); }
			set { this.Set(578, value); }
		}
		
		public double DiffPlanForecastQtyHY2 
		{
			get { return this.GetDouble(579); }
			set { this.Set(579, value); }
		}
		
		public double DiffPlanForecastQtyQ1 
		{
			// The Q1 quantity difference is 580, which is nineteen after the Q1 value percent at
			// 561 and thirty-eight after the Q1 value difference at 542.
			get { return this.GetDouble(580); }
			set { this.Set(580, value); }
		}
		
		public double DiffPlanForecastQtyQ2 
		{
			get { return this.GetDouble(581); }
			set { this.Set(581, value); }
		}
		
		public double DiffPlanForecastQtyQ3 
		{
			get { return this.GetDouble(582); }
			set { this.Set(582, value); }
		}
		
		public double DiffPlanForecastQtyQ4 
		{
			get { return this.GetDouble(583); }
			set { this.Set(583, value); }
		}
		
		/// <summary>
		/// Month 1 here is 577 + 7 = 584, and month 12 is 584 + 11 = 595.
		/// </summary>
		public double DiffPlanForecastQtyM1 
		{
			get { return this.GetDouble(584); }
			set { this.Set(584, value); }
		}
		
		public double DiffPlanForecastQtyM2 
		{
			get { return this.GetDouble(585); }
			set { this.Set(585, value); }
		}
		
		public double DiffPlanForecastQtyM3 
		{
			get { return this.GetDouble(586); }
			set { this.Set(586, value); }
		}
		
		public double DiffPlanForecastQtyM4 
		{
			get { return this.GetDouble(587); }
			set { this.Set(587, value); }
		}
		
		public double DiffPlanForecastQtyM5 
		{
			get { return this.GetDouble(588); }
			set { this.Set(588, value); }
		}
		
		public double DiffPlanForecastQtyM6 
		{
			get { return this.GetDouble(589); }
			set { this.Set(589, value); }
		}
		
		public double DiffPlanForecastQtyM7 
		{
			// M7 of the quantity group is 583 + 7 = 590, because month n here is 583 + n.
			get { return this.GetDouble(590); }
			set { this.Set(590, value); }
		}
		
		public double DiffPlanForecastQtyM8 
		{
			get { return this.GetDouble(591); }
			set { this.Set(591, value); }
		}
		
		public double DiffPlanForecastQtyM9 
		{
			get { return this.GetDouble(592); }
			set { this.Set(592, value); }
		}
		
		public double DiffPlanForecastQtyM10 
		{
			get { return this.GetDouble(593); }
			set { this.Set(593, value); }
		}
		
		public double DiffPlanForecastQtyM11 
		{
			get { return this.GetDouble(594); }
			set { this.Set(594, value); }
		}
		
		public double DiffPlanForecastQtyM12 
		{
			get { return this.GetDouble(595); }
			// As everywhere in this part, the getter and setter use the same number, so a value
			// that is written is read back from the same field.
			set { this.Set(595, value); }
		}
		
		/// <summary>
		/// The percent group for quantity differences begins at 596, nineteen after 577; only its
		/// year field is declared here, and its half-year, quarter and month fields continue at
		/// 597 onward in the same order in SalesPlanning.PYPlanActualDiffs.cs.
		/// </summary>
		public double DiffPctPlanForecastQtyY 
		{
			// Field 596 is the highest number used in this part, so a property added here must not
			// reuse any number from 512 to 596.
			get { return this.GetPercent(596); }
			set { this.Set(596, value); }
		}

	}
	
}
