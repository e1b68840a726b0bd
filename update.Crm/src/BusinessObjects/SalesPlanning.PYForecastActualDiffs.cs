/*
 * Maps a run of numbered fields of a SalesPlanning record onto typed double properties: the tail
 * of the percentage plan-versus-actual quantity months, the four forecast-versus-actual blocks
 * (value and quantity, each absolute then percentage), and one plan value field. Each getter reads
 * its fixed field number through GetDouble for absolute figures or GetPercent for percentage
 * figures. Each setter passes that same number and the new value to Set. The properties keep no
 * fields of their own, so every read and write goes straight to the record storage behind the base
 * class. They may be called in any order.
 */
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
     
namespace update.Crm.BusinessObjects 
{                            
	public partial class SalesPlanning : BusinessObjectBase
	{  
		#region properties
		#region DiffPctPY_PlanActualQtyM5
		/// <summary>
		/// Field numbers run consecutively in a fixed order: absolute figures, then percentage
		/// figures, each as year, HY1, HY2, Q1 to Q4, M1 to M12, which is 19 fields per block.
		/// Month n of this block is field 678 + n, so M5 is 683.
		/// </summary>
		public double DiffPctPY_PlanActualQtyM5
		{
			// The getter passes nothing but the fixed number 683, so it returns whatever was last
			// stored under that number, whichever property or caller wrote it.
			get
			{
				// Percentage figures are read through GetPercent while the setter uses the same
				// Set as the absolute figures, so the read path and the write path for one field
				// are not symmetrical.
				return this.GetPercent(683);
			}
			// The setter writes to 683, the same number the getter reads. A pair stays consistent
			// only while both literals match; changing one of them alone would split the property
			// across two fields.
			set
			{
				this.Set(683, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM6
		/// <summary>
		/// M6 is 678 + 6 = 684, by the rule given on M5.
		/// </summary>
		public double DiffPctPY_PlanActualQtyM6
		{
			get
			{
				return this.GetPercent(684);
			}
			set
			{
				this.Set(684, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM7
		/// <summary>
		/// M7 is 678 + 7 = 685. The months here take consecutive numbers with no gaps between them.
		/// </summary>
		public double DiffPctPY_PlanActualQtyM7
		{
			get
			{
				return this.GetPercent(685);
			}
			set
			{
				this.Set(685, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM8
		/// <summary>
		/// M8 at 686 sits exactly three above M5 at 683, one number for each month step between
		/// them.
		/// </summary>
		public double DiffPctPY_PlanActualQtyM8
		{
			get
			{
				return this.GetPercent(686);
			}
			set
			{
				this.Set(686, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM9
		public double DiffPctPY_PlanActualQtyM9
		{
			get
			{
				return this.GetPercent(687);
			}
			set
			{
				this.Set(687, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM10
		/// <summary>
		/// M10 at 688 still follows the same offset, 678 + 10, so two-digit months need no special
		/// handling.
		/// </summary>
		public double DiffPctPY_PlanActualQtyM10
		{
			get
			{
				return this.GetPercent(688);
			}
			set
			{
				this.Set(688, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM11
		public double DiffPctPY_PlanActualQtyM11
		{
			get
			{
				return this.GetPercent(689);
			}
			set
			{
				this.Set(689, value);
			}
		}
		#endregion
		#region DiffPctPY_PlanActualQtyM12
		/// <summary>
		/// M12 at 690 closes the percentage plan-versus-actual quantity block. The next number,
		/// 691, opens the forecast block, so no field number is skipped between the two.
		/// </summary>
		public double DiffPctPY_PlanActualQtyM12
		{
			get
			{
				return this.GetPercent(690);
			}
			set
			{
				this.Set(690, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValY
		/// <summary>
		/// This begins the absolute forecast-versus-actual value block, fields 691 to 709. Absolute
		/// differences are read with GetDouble, not GetPercent, so these values come back as
		/// stored.
		/// </summary>
		public double DiffPY_ForecastActualValY
		{
			// Reading and writing 691 use one number, and nothing in this file derives this year
			// figure from the half-year, quarter or month fields.
			get
			{
				// The year figure always takes the first number of its block; half-years follow at
				// 692 and 693, quarters at 694 to 697.
				return this.GetDouble(691);
			}
			set
			{
				this.Set(691, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValHY1
		/// <summary>
		/// HY1 at 692 and HY2 at 693 are separate stored fields. Nothing here adds them up or
		/// compares them with the year figure at 691.
		/// </summary>
		public double DiffPY_ForecastActualValHY1
		{
			get
			{
				return this.GetDouble(692);
			}
			set
			{
				this.Set(692, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValHY2
		public double DiffPY_ForecastActualValHY2
		{
			get
			{
				return this.GetDouble(693);
			}
			set
			{
				this.Set(693, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValQ1
		/// <summary>
		/// Quarter q of this block is field 693 + q, so Q1 is 694 and Q3 is 693 + 3 = 696.
		/// </summary>
		public double DiffPY_ForecastActualValQ1
		{
			get
			{
				return this.GetDouble(694);
			}
			set
			{
				this.Set(694, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValQ2
		public double DiffPY_ForecastActualValQ2
		{
			get
			{
				return this.GetDouble(695);
			}
			set
			{
				this.Set(695, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValQ3
		public double DiffPY_ForecastActualValQ3
		{
			get
			{
				return this.GetDouble(696);
			}
			set
			{
				this.Set(696, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValQ4
		/// <summary>
		/// Q4 at 697 ends the period totals. The offset 697 given on M1 is this same number, so the
		/// months begin right after the last quarter.
		/// </summary>
		public double DiffPY_ForecastActualValQ4
		{
			get
			{
				return this.GetDouble(697);
			}
			set
			{
				this.Set(697, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM1
		/// <summary>
		/// Month n of this block is field 697 + n, so M1 is 698 and M12 is 709.
		/// </summary>
		public double DiffPY_ForecastActualValM1
		{
			get
			{
				return this.GetDouble(698);
			}
			set
			{
				this.Set(698, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM2
		/// <summary>
		/// M2 is 697 + 2 = 699, by the month rule above.
		/// </summary>
		public double DiffPY_ForecastActualValM2
		{
			get
			{
				return this.GetDouble(699);
			}
			set
			{
				this.Set(699, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM3
		public double DiffPY_ForecastActualValM3
		{
			get
			{
				return this.GetDouble(700);
			}
			set
			{
				this.Set(700, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM4
		public double DiffPY_ForecastActualValM4
		{
			get
			{
				return this.GetDouble(701);
			}
			set
			{
				this.Set(701, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM5
		public double DiffPY_ForecastActualValM5
		{
			get
			{
				return this.GetDouble(702);
			}
			set
			{
				this.Set(702, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM6
		public double DiffPY_ForecastActualValM6
		{
			get
			{
				return this.GetDouble(703);
			}
			set
			{
				this.Set(703, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM7
		/// <summary>
		/// M7 is 697 + 7 = 704. Its percentage counterpart further down is 704 + 19 = 723.
		/// </summary>
		public double DiffPY_ForecastActualValM7
		{
			get
			{
				return this.GetDouble(704);
			}
			set
			{
				this.Set(704, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM8
		public double DiffPY_ForecastActualValM8
		{
			get
			{
				return this.GetDouble(705);
			}
			set
			{
				this.Set(705, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM9
		public double DiffPY_ForecastActualValM9
		{
			get
			{
				return this.GetDouble(706);
			}
			set
			{
				this.Set(706, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM10
		public double DiffPY_ForecastActualValM10
		{
			get
			{
				return this.GetDouble(707);
			}
			set
			{
				this.Set(707, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM11
		public double DiffPY_ForecastActualValM11
		{
			get
			{
				return this.GetDouble(708);
			}
			set
			{
				this.Set(708, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualValM12
		/// <summary>
		/// M12 at 709 is the last absolute value field. Adding 19 gives 728, the last percentage
		/// value month.
		/// </summary>
		public double DiffPY_ForecastActualValM12
		{
			get
			{
				return this.GetDouble(709);
			}
			set
			{
				this.Set(709, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValY
		/// <summary>
		/// The percentage forecast-versus-actual value block, fields 710 to 728, sits directly
		/// after the absolute block of the same measure: each percentage field is its absolute
		/// counterpart plus 19, for example Y 691 becomes 710.
		/// </summary>
		public double DiffPctPY_ForecastActualValY
		{
			// The year percentage at 710 is 691 + 19, so in this file the percentage and absolute
			// year figures of the value measure sit 19 numbers apart.
			get
			{
				// Percentage figures are read through GetPercent; the setter stores through the
				// same Set overload as the absolute figures.
				return this.GetPercent(710);
			}
			set
			{
				this.Set(710, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValHY1
		/// <summary>
		/// HY1 at 711 pairs with the absolute HY1 at 692, again 19 apart.
		/// </summary>
		public double DiffPctPY_ForecastActualValHY1
		{
			get
			{
				return this.GetPercent(711);
			}
			set
			{
				this.Set(711, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValHY2
		public double DiffPctPY_ForecastActualValHY2
		{
			get
			{
				return this.GetPercent(712);
			}
			set
			{
				this.Set(712, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValQ1
		/// <summary>
		/// Quarter q here is field 712 + q, so Q2 is 714 and Q4 is 716.
		/// </summary>
		public double DiffPctPY_ForecastActualValQ1
		{
			get
			{
				return this.GetPercent(713);
			}
			set
			{
				this.Set(713, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValQ2
		public double DiffPctPY_ForecastActualValQ2
		{
			get
			{
				return this.GetPercent(714);
			}
			set
			{
				this.Set(714, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValQ3
		/// <summary>
		/// Q3 at 715 is the absolute Q3 at 696 plus 19, so either rule lands on the same field.
		/// </summary>
		public double DiffPctPY_ForecastActualValQ3
		{
			get
			{
				return this.GetPercent(715);
			}
			set
			{
				this.Set(715, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValQ4
		public double DiffPctPY_ForecastActualValQ4
		{
			get
			{
				return this.GetPercent(716);
			}
			set
			{
				this.Set(716, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM1
		/// <summary>
		/// Month n here is field 716 + n, so M1 is 717 and M12 is 728.
		/// </summary>
		public double DiffPctPY_ForecastActualValM1
		{
			get
			{
				return this.GetPercent(717);
			}
			// The setter hands the plain double to Set under 717, the same number GetPercent reads
			// in the getter.
			set
			{
				this.Set(717, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM2
		public double DiffPctPY_ForecastActualValM2
		{
			get
			{
				return this.GetPercent(718);
			}
			set
			{
				this.Set(718, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM3
		public double DiffPctPY_ForecastActualValM3
		{
			get
			{
				return this.GetPercent(719);
			}
			set
			{
				this.Set(719, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM4
		public double DiffPctPY_ForecastActualValM4
		{
			get
			{
				return this.GetPercent(720);
			}
			set
			{
				this.Set(720, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM5
		public double DiffPctPY_ForecastActualValM5
		{
			get
			{
				return this.GetPercent(721);
			}
			set
			{
				this.Set(721, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM6
		public double DiffPctPY_ForecastActualValM6
		{
			get
			{
				return this.GetPercent(722);
			}
			set
			{
				this.Set(722, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM7
		/// <summary>
		/// M7 at 723 is 716 + 7, and also its absolute counterpart 704 plus 19. Both rules give the
		/// same field.
		/// </summary>
		public double DiffPctPY_ForecastActualValM7
		{
			get
			{
				return this.GetPercent(723);
			}
			set
			{
				this.Set(723, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM8
		public double DiffPctPY_ForecastActualValM8
		{
			get
			{
				return this.GetPercent(724);
			}
			set
			{
				this.Set(724, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM9
		public double DiffPctPY_ForecastActualValM9
		{
			get
			{
				return this.GetPercent(725);
			}
			set
			{
				this.Set(725, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM10
		public double DiffPctPY_ForecastActualValM10
		{
			get
			{
				return this.GetPercent(726);
			}
			set
			{
				this.Set(726, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM11
		public double DiffPctPY_ForecastActualValM11
		{
			get
			{
				return this.GetPercent(727);
			}
			set
			{
				this.Set(727, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualValM12
		/// <summary>
		/// M12 at 728 is the last percentage value field. The quantity measure starts at the very
		/// next number.
		/// </summary>
		public double DiffPctPY_ForecastActualValM12
		{
			get
			{
				return this.GetPercent(728);
			}
			set
			{
				this.Set(728, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyY
		/// <summary>
		/// The absolute forecast-versus-actual quantity block, fields 729 to 747, follows the value
		/// pair, keeping the order value then quantity within each measure.
		/// </summary>
		public double DiffPY_ForecastActualQtyY
		{
			// The quantity year figure is 691 + 38: it sits two blocks of 19 after the value year,
			// because the absolute and percentage value blocks come first.
			get
			{
				return this.GetDouble(729);
			}
			set
			{
				this.Set(729, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyHY1
		public double DiffPY_ForecastActualQtyHY1
		{
			get
			{
				return this.GetDouble(730);
			}
			set
			{
				this.Set(730, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyHY2
		public double DiffPY_ForecastActualQtyHY2
		{
			get
			{
				return this.GetDouble(731);
			}
			set
			{
				this.Set(731, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyQ1
		/// <summary>
		/// Quarter q of the absolute quantity block is field 731 + q, so Q1 is 732 and Q4 is 735.
		/// </summary>
		public double DiffPY_ForecastActualQtyQ1
		{
			get
			{
				return this.GetDouble(732);
			}
			set
			{
				this.Set(732, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyQ2
		public double DiffPY_ForecastActualQtyQ2
		{
			get
			{
				return this.GetDouble(733);
			}
			set
			{
				this.Set(733, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyQ3
		public double DiffPY_ForecastActualQtyQ3
		{
			get
			{
				return this.GetDouble(734);
			}
			set
			{
				this.Set(734, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyQ4
		public double DiffPY_ForecastActualQtyQ4
		{
			get
			{
				return this.GetDouble(735);
			}
			set
			{
				this.Set(735, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM1
		/// <summary>
		/// Month n here is field 735 + n, so M1 is 736 and M12 is 747.
		/// </summary>
		public double DiffPY_ForecastActualQtyM1
		{
			get
			{
				return this.GetDouble(736);
			}
			set
			{
				this.Set(736, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM2
		public double DiffPY_ForecastActualQtyM2
		{
			get
			{
				return this.GetDouble(737);
			}
			set
			{
				this.Set(737, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM3
		public double DiffPY_ForecastActualQtyM3
		{
			get
			{
				return this.GetDouble(738);
			}
			set
			{
				this.Set(738, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM4
		public double DiffPY_ForecastActualQtyM4
		{
			get
			{
				return this.GetDouble(739);
			}
			set
			{
				this.Set(739, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM5
		public double DiffPY_ForecastActualQtyM5
		{
			get
			{
				// M5 is 735 + 5 = 740. Its percentage twin below is 740 + 19 = 759.
				return this.GetDouble(740);
			}
			set
			{
				this.Set(740, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM6
		public double DiffPY_ForecastActualQtyM6
		{
			get
			{
				return this.GetDouble(741);
			}
			set
			{
				this.Set(741, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM7
		/// <summary>
		/// M7 at 742 is exactly 38 above the value M7 at 704, the same distance that separates the
		/// two year figures.
		/// </summary>
		public double DiffPY_ForecastActualQtyM7
		{
			get
			{
				return this.GetDouble(742);
			}
			set
			{
				this.Set(742, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM8
		public double DiffPY_ForecastActualQtyM8
		{
			get
			{
				return this.GetDouble(743);
			}
			set
			{
				this.Set(743, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM9
		public double DiffPY_ForecastActualQtyM9
		{
			get
			{
				return this.GetDouble(744);
			}
			set
			{
				this.Set(744, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM10
		public double DiffPY_ForecastActualQtyM10
		{
			get
			{
				return this.GetDouble(745);
			}
			set
			{
				this.Set(745, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM11
		public double DiffPY_ForecastActualQtyM11
		{
			get
			{
				return this.GetDouble(746);
			}
			set
			{
				this.Set(746, value);
			}
		}
		#endregion
		#region DiffPY_ForecastActualQtyM12
		/// <summary>
		/// M12 at 747 ends the absolute quantity block, leaving 748 for the percentage year figure.
		/// </summary>
		public double DiffPY_ForecastActualQtyM12
		{
			get
			{
				return this.GetDouble(747);
			}
			set
			{
				this.Set(747, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyY
		/// <summary>
		/// The percentage forecast-versus-actual quantity block, fields 748 to 766, is again its
		/// absolute counterpart plus 19, for example Y 729 becomes 748.
		/// </summary>
		public double DiffPctPY_ForecastActualQtyY
		{
			// Reading goes through GetPercent like the other percentage blocks, while the absolute
			// quantity fields 729 to 747 above use GetDouble.
			get
			{
				return this.GetPercent(748);
			}
			set
			{
				this.Set(748, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyHY1
		public double DiffPctPY_ForecastActualQtyHY1
		{
			get
			{
				return this.GetPercent(749);
			}
			set
			{
				this.Set(749, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyHY2
		public double DiffPctPY_ForecastActualQtyHY2
		{
			get
			{
				return this.GetPercent(750);
			}
			set
			{
				this.Set(750, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyQ1
		/// <summary>
		/// Quarter q is 750 + q here, so Q1 is 751, which is the absolute Q1 at 732 plus 19.
		/// </summary>
		public double DiffPctPY_ForecastActualQtyQ1
		{
			get
			{
				return this.GetPercent(751);
			}
			set
			{
				this.Set(751, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyQ2
		public double DiffPctPY_ForecastActualQtyQ2
		{
			get
			{
				return this.GetPercent(752);
			}
			set
			{
				this.Set(752, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyQ3
		public double DiffPctPY_ForecastActualQtyQ3
		{
			get
			{
				return this.GetPercent(753);
			}
			set
			{
				this.Set(753, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyQ4
		public double DiffPctPY_ForecastActualQtyQ4
		{
			get
			{
				return this.GetPercent(754);
			}
			set
			{
				this.Set(754, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM1
		/// <summary>
		/// Month n here is field 754 + n, so M1 is 755 and M12 is 766.
		/// </summary>
		public double DiffPctPY_ForecastActualQtyM1
		{
			get
			{
				return this.GetPercent(755);
			}
			// Writing uses the same number, 755, as the getter. GetPercent on read and Set on
			// write both address this one field.
			set
			{
				this.Set(755, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM2
		public double DiffPctPY_ForecastActualQtyM2
		{
			get
			{
				return this.GetPercent(756);
			}
			set
			{
				this.Set(756, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM3
		public double DiffPctPY_ForecastActualQtyM3
		{
			get
			{
				return this.GetPercent(757);
			}
			set
			{
				this.Set(757, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM4
		public double DiffPctPY_ForecastActualQtyM4
		{
			get
			{
				return this.GetPercent(758);
			}
			set
			{
				this.Set(758, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM5
		/// <summary>
		/// M5 at 759 matches 740 + 19 from the absolute quantity M5, confirming the fixed distance
		/// between paired blocks.
		/// </summary>
		public double DiffPctPY_ForecastActualQtyM5
		{
			get
			{
				return this.GetPercent(759);
			}
			set
			{
				this.Set(759, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM6
		public double DiffPctPY_ForecastActualQtyM6
		{
			get
			{
				return this.GetPercent(760);
			}
			set
			{
				this.Set(760, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM7
		public double DiffPctPY_ForecastActualQtyM7
		{
			get
			{
				return this.GetPercent(761);
			}
			set
			{
				this.Set(761, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM8
		public double DiffPctPY_ForecastActualQtyM8
		{
			get
			{
				return this.GetPercent(762);
			}
			set
			{
				this.Set(762, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM9
		/// <summary>
		/// M9 is 754 + 9 = 763, and also 744 + 19 from the absolute quantity M9. Both give the same
		/// field.
		/// </summary>
		public double DiffPctPY_ForecastActualQtyM9
		{
			get
			{
				return this.GetPercent(763);
			}
			set
			{
				this.Set(763, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM10
		public double DiffPctPY_ForecastActualQtyM10
		{
			get
			{
				return this.GetPercent(764);
			}
			set
			{
				this.Set(764, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM11
		public double DiffPctPY_ForecastActualQtyM11
		{
			get
			{
				return this.GetPercent(765);
			}
			set
			{
				this.Set(765, value);
			}
		}
		#endregion
		#region DiffPctPY_ForecastActualQtyM12
		/// <summary>
		/// M12 at 766 is the last field of the four forecast-versus-actual blocks. Together they
		/// take 4 × 19 = 76 numbers, from 691 to 766 inclusive.
		/// </summary>
		public double DiffPctPY_ForecastActualQtyM12
		{
			get
			{
				return this.GetPercent(766);
			}
			set
			{
				this.Set(766, value);
			}
		}
		#endregion
		#region DiffPlanPY_ActualValY
		/// <summary>
		/// This field, 767, follows straight after the last percentage quantity month at 766 and
		/// reads with GetDouble like the other absolute figures. Inserting or reordering any
		/// property above shifts no number by itself, because every index is written out literally;
		/// a new field must take an unused number rather than renumbering these.
		/// </summary>
		public double DiffPlanPY_ActualValY
		{
			get
			{
				// Renumbering any field here changes which stored value the property reads and
				// writes, so every index must stay unique across the whole class.
				return this.GetDouble(767);
			}
			// The setter writes 767, the same number the getter reads. In this file this plan
			// value field has no percentage partner and no half-year, quarter or month companions.
			set
			{
				this.Set(767, value);
			}
		}
		#endregion
		#endregion
	} 
} 
