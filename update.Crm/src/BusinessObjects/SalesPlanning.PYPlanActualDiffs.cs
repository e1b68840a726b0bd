/*
 * Exposes period-by-period difference figures of a SalesPlanning backend record as typed double
 * properties, each bound to one fixed numeric field index. Every getter reads its index through
 * GetDouble for absolute differences or GetPercent for percentage differences, and every setter
 * hands the assigned value to Set under that same index. No state is held here apart from whatever
 * the base object keeps behind those calls, so properties can be read or written in any order. The
 * indices run without gaps from 597 to 682, in series of Y, HY1, HY2, Q1–Q4 and M1–M12, so each
 * index is a position in a fixed layout and must not be renumbered casually.
 */
namespace update.Crm.BusinessObjects
{
	using System;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Extensions;

	
		#region SalesPlanning Class

		/// <summary>
		/// Object representation of SalesPlanning as defined in backend
		///<para>Parent: <see cref = "BusinessObjectBase" />.</para>
		/// </summary>
		public partial class SalesPlanning : BusinessObjectBase
		{
		#region Properties

			/// <summary>
			/// Opens the plan-versus-forecast quantity percentage series shown here. Its periods
			/// take consecutive indices: HY1 597, HY2 598, quarters 599–602 and months 603–614.
			/// </summary>
			public double DiffPctPlanForecastQtyHY1
			{
				get
				{
                    // The percentage getters all call GetPercent with the index plus the literal
                    // 0.00D, while the absolute-value getters call GetDouble with the index alone.
                    // Keeping the right getter per field matters, because the same index read
                    // through the other method may not give the same number.
                    return this.GetPercent(597, 0.00D);
                }
				set
				{
                    // The setter applies no conversion of its own and passes the double to Set as
                    // given. Whether a value written here reads back unchanged through GetPercent
                    // therefore depends entirely on those two base-level calls.
                    this.Set(597, value);
				}
			}
			public double DiffPctPlanForecastQtyHY2
			{
				get
				{
                    return this.GetPercent(598, 0.00D);
                }
				set
				{
                    this.Set(598, value);
				}
			}
			/// <summary>
			/// Quarter q of this series sits at 598 + q, so Q1 is 599 and Q4 is 602, right after
			/// HY2 at 598.
			/// </summary>
			public double DiffPctPlanForecastQtyQ1
			{
				get
				{
                    return this.GetPercent(599, 0.00D);
                }
				set
				{
                    this.Set(599, value);
				}
			}
			public double DiffPctPlanForecastQtyQ2
			{
				get
				{
                    return this.GetPercent(600, 0.00D);
                }
				set
				{
                    this.Set(600, value);
				}
			}
			public double DiffPctPlanForecastQtyQ3
			{
				get
				{
                    return this.GetPercent(601, 0.00D);
                }
				set
				{
                    this.Set(601, value);
				}
			}
			public double DiffPctPlanForecastQtyQ4
			{
				get
				{
                    return this.GetPercent(602, 0.00D);
                }
				set
				{
                    this.Set(602, value);
				}
			}
			/// <summary>
			/// Month m of this series sits at 602 + m, so M1 is 603 and M6 is 608.
			/// </summary>
			public double DiffPctPlanForecastQtyM1
			{
				get
				{
                    return this.GetPercent(603, 0.00D);
                }
				set
				{
                    this.Set(603, value);
				}
			}
			public double DiffPctPlanForecastQtyM2
			{
				get
				{
                    return this.GetPercent(604, 0.00D);
                }
				set
				{
                    this.Set(604, value);
				}
			}
			public double DiffPctPlanForecastQtyM3
			{
				get
				{
                    return this.GetPercent(605, 0.00D);
                }
				set
				{
                    this.Set(605, value);
				}
			}
			public double DiffPctPlanForecastQtyM4
			{
				get
				{
                    return this.GetPercent(606, 0.00D);
                }
				set
				{
                    this.Set(606, value);
				}
			}
			public double DiffPctPlanForecastQtyM5
			{
				get
				{
                    return this.GetPercent(607, 0.00D);
                }
				set
				{
                    this.Set(607, value);
				}
			}
			public double DiffPctPlanForecastQtyM6
			{
				get
				{
                    return this.GetPercent(608, 0.00D);
                }
				set
				{
                    this.Set(608, value);
				}
			}
			public double DiffPctPlanForecastQtyM7
			{
				get
				{
                    return this.GetPercent(609, 0.00D);
                }
				set
				{
                    this.Set(609, value);
				}
			}
			public double DiffPctPlanForecastQtyM8
			{
				get
				{
                    return this.GetPercent(610, 0.00D);
                }
				set
				{
                    this.Set(610, value);
				}
			}
			public double DiffPctPlanForecastQtyM9
			{
				get
				{
                    return this.GetPercent(611, 0.00D);
                }
				set
				{
                    this.Set(611, value);
				}
			}
			public double DiffPctPlanForecastQtyM10
			{
				get
				{
                    return this.GetPercent(612, 0.00D);
                }
				set
				{
                    this.Set(612, value);
				}
			}
			public double DiffPctPlanForecastQtyM11
			{
				get
				{
                    return this.GetPercent(613, 0.00D);
                }
				set
				{
                    this.Set(613, value);
				}
			}
			/// <summary>
			/// M12 at 614 closes this series. The next index, 615, begins the prior-year
			/// plan-versus-actual value series, so inserting a field here would shift every later
			/// mapping.
			/// </summary>
			public double DiffPctPlanForecastQtyM12
			{
				get
				{
                    return this.GetPercent(614, 0.00D);
                }
				set
				{
                    this.Set(614, value);
				}
			}
			/// <summary>
			/// Starts a full 19-field series with Y at 615. Within a series the offsets from Y are:
			/// HY1 +1, HY2 +2, quarter q at +2+q, and month m at +6+m. For example, M12 is 615 + 18
			/// = 633.
			/// </summary>
			public double DiffPY_PlanActualValY
			{
				get
				{
                    // Absolute differences are read through GetDouble with only the index, unlike
                    // the percentage fields, which pass a second argument to GetPercent.
                    return this.GetDouble(615);
                }
				set
				{
                    this.Set(615, value);
				}
			}
			public double DiffPY_PlanActualValHY1
			{
				get
				{
                    return this.GetDouble(616);
                }
				set
				{
                    this.Set(616, value);
				}
			}
			public double DiffPY_PlanActualValHY2
			{
				get
				{
                    return this.GetDouble(617);
                }
				set
				{
                    this.Set(617, value);
				}
			}
			/// <summary>
			/// Q1 is 615 + 2 + 1 = 618, following the quarter offset of this series.
			/// </summary>
			public double DiffPY_PlanActualValQ1
			{
				get
				{
                    return this.GetDouble(618);
                }
				set
				{
                    this.Set(618, value);
				}
			}
			public double DiffPY_PlanActualValQ2
			{
				get
				{
                    return this.GetDouble(619);
                }
				set
				{
                    this.Set(619, value);
				}
			}
			public double DiffPY_PlanActualValQ3
			{
				get
				{
                    return this.GetDouble(620);
                }
				set
				{
                    this.Set(620, value);
				}
			}
			public double DiffPY_PlanActualValQ4
			{
				get
				{
                    return this.GetDouble(621);
                }
				set
				{
                    this.Set(621, value);
				}
			}
			/// <summary>
			/// M1 is 615 + 6 + 1 = 622, the first month after the four quarters at 618–621.
			/// </summary>
			public double DiffPY_PlanActualValM1
			{
				get
				{
                    return this.GetDouble(622);
                }
				set
				{
                    this.Set(622, value);
				}
			}
			public double DiffPY_PlanActualValM2
			{
				get
				{
                    return this.GetDouble(623);
                }
				set
				{
                    this.Set(623, value);
				}
			}
			public double DiffPY_PlanActualValM3
			{
				get
				{
                    return this.GetDouble(624);
                }
				set
				{
                    this.Set(624, value);
				}
			}
			public double DiffPY_PlanActualValM4
			{
				get
				{
                    return this.GetDouble(625);
                }
				set
				{
                    this.Set(625, value);
				}
			}
			public double DiffPY_PlanActualValM5
			{
				get
				{
                    return this.GetDouble(626);
                }
				set
				{
                    this.Set(626, value);
				}
			}
			public double DiffPY_PlanActualValM6
			{
				get
				{
                    return this.GetDouble(627);
                }
				set
				{
                    this.Set(627, value);
				}
			}
			public double DiffPY_PlanActualValM7
			{
				get
				{
                    return this.GetDouble(628);
                }
				set
				{
                    this.Set(628, value);
				}
			}
			public double DiffPY_PlanActualValM8
			{
				get
				{
                    return this.GetDouble(629);
                }
				set
				{
                    this.Set(629, value);
				}
			}
			public double DiffPY_PlanActualValM9
			{
				get
				{
                    return this.GetDouble(630);
                }
				set
				{
                    this.Set(630, value);
				}
			}
			public double DiffPY_PlanActualValM10
			{
				get
				{
                    return this.GetDouble(631);
                }
				set
				{
                    this.Set(631, value);
				}
			}
			public double DiffPY_PlanActualValM11
			{
				get
				{
                    return this.GetDouble(632);
                }
				set
				{
                    this.Set(632, value);
				}
			}
			/// <summary>
			/// M12 at 633 is the last field of the value series. Its percentage counterpart starts
			/// immediately after, at 634.
			/// </summary>
			public double DiffPY_PlanActualValM12
			{
				get
				{
                    return this.GetDouble(633);
                }
				set
				{
                    this.Set(633, value);
				}
			}
			/// <summary>
			/// The percentage series for prior-year plan versus actual values starts at 615 + 19 =
			/// 634. Each period here therefore maps to the absolute field 19 lower, for example Q1
			/// at 637 against 618.
			/// </summary>
			public double DiffPctPY_PlanActualValY
			{
				get
				{
                    // Reads through GetPercent. A caller comparing this with DiffPY_PlanActualValY
                    // reads two separate backend fields, 634 and 615, rather than one value
                    // derived from the other.
                    return this.GetPercent(634, 0.00D);
                }
				set
				{
                    this.Set(634, value);
				}
			}
			public double DiffPctPY_PlanActualValHY1
			{
				get
				{
                    return this.GetPercent(635, 0.00D);
                }
				set
				{
                    this.Set(635, value);
				}
			}
			public double DiffPctPY_PlanActualValHY2
			{
				get
				{
                    return this.GetPercent(636, 0.00D);
                }
				set
				{
                    this.Set(636, value);
				}
			}
			public double DiffPctPY_PlanActualValQ1
			{
				get
				{
                    return this.GetPercent(637, 0.00D);
                }
				set
				{
                    this.Set(637, value);
				}
			}
			public double DiffPctPY_PlanActualValQ2
			{
				get
				{
                    return this.GetPercent(638, 0.00D);
                }
				set
				{
                    this.Set(638, value);
				}
			}
			public double DiffPctPY_PlanActualValQ3
			{
				get
				{
                    return this.GetPercent(639, 0.00D);
                }
				set
				{
                    this.Set(639, value);
				}
			}
			public double DiffPctPY_PlanActualValQ4
			{
				get
				{
                    return this.GetPercent(640, 0.00D);
                }
				set
				{
                    this.Set(640, value);
				}
			}
			/// <summary>
			/// M1 is 634 + 7 = 641, following the same month offset as the absolute series.
			/// </summary>
			public double DiffPctPY_PlanActualValM1
			{
				get
				{
                    return this.GetPercent(641, 0.00D);
                }
				set
				{
                    this.Set(641, value);
				}
			}
			public double DiffPctPY_PlanActualValM2
			{
				get
				{
                    return this.GetPercent(642, 0.00D);
                }
				set
				{
                    this.Set(642, value);
				}
			}
			public double DiffPctPY_PlanActualValM3
			{
				get
				{
                    return this.GetPercent(643, 0.00D);
                }
				set
				{
                    this.Set(643, value);
				}
			}
			public double DiffPctPY_PlanActualValM4
			{
				get
				{
                    return this.GetPercent(644, 0.00D);
                }
				set
				{
                    this.Set(644, value);
				}
			}
			public double DiffPctPY_PlanActualValM5
			{
				get
				{
                    return this.GetPercent(645, 0.00D);
                }
				set
				{
                    this.Set(645, value);
				}
			}
			public double DiffPctPY_PlanActualValM6
			{
				get
				{
                    return this.GetPercent(646, 0.00D);
                }
				set
				{
                    this.Set(646, value);
				}
			}
			public double DiffPctPY_PlanActualValM7
			{
				get
				{
                    return this.GetPercent(647, 0.00D);
                }
				set
				{
                    this.Set(647, value);
				}
			}
			public double DiffPctPY_PlanActualValM8
			{
				get
				{
                    return this.GetPercent(648, 0.00D);
                }
				set
				{
                    this.Set(648, value);
				}
			}
			public double DiffPctPY_PlanActualValM9
			{
				get
				{
                    return this.GetPercent(649, 0.00D);
                }
				set
				{
                    this.Set(649, value);
				}
			}
			public double DiffPctPY_PlanActualValM10
			{
				get
				{
                    return this.GetPercent(650, 0.00D);
                }
				set
				{
                    this.Set(650, value);
				}
			}
			public double DiffPctPY_PlanActualValM11
			{
				get
				{
                    return this.GetPercent(651, 0.00D);
                }
				set
				{
                    this.Set(651, value);
				}
			}
			/// <summary>
			/// M12 at 652 ends the value percentage series, and 653 opens the quantity series.
			/// </summary>
			public double DiffPctPY_PlanActualValM12
			{
				get
				{
                    return this.GetPercent(652, 0.00D);
                }
				set
				{
                    this.Set(652, value);
				}
			}
			/// <summary>
			/// The quantity-difference series starts at 653, which is 634 + 19. Its periods mirror
			/// the value series 38 indices higher: value M3 is 624, so quantity M3 is 662.
			/// </summary>
			public double DiffPY_PlanActualQtyY
			{
				get
				{
                    // Read through GetDouble like the other absolute differences. Assigning a
                    // percentage-style number here would be stored as a plain double at 653.
                    return this.GetDouble(653);
                }
				set
				{
                    this.Set(653, value);
				}
			}
			public double DiffPY_PlanActualQtyHY1
			{
				get
				{
                    return this.GetDouble(654);
                }
				set
				{
                    this.Set(654, value);
				}
			}
			public double DiffPY_PlanActualQtyHY2
			{
				get
				{
                    return this.GetDouble(655);
                }
				set
				{
                    this.Set(655, value);
				}
			}
			public double DiffPY_PlanActualQtyQ1
			{
				get
				{
                    return this.GetDouble(656);
                }
				set
				{
                    this.Set(656, value);
				}
			}
			public double DiffPY_PlanActualQtyQ2
			{
				get
				{
                    return this.GetDouble(657);
                }
				set
				{
                    this.Set(657, value);
				}
			}
			public double DiffPY_PlanActualQtyQ3
			{
				get
				{
                    return this.GetDouble(658);
                }
				set
				{
                    this.Set(658, value);
				}
			}
			public double DiffPY_PlanActualQtyQ4
			{
				get
				{
                    return this.GetDouble(659);
                }
				set
				{
                    this.Set(659, value);
				}
			}
			/// <summary>
			/// M1 is 653 + 7 = 660. The months then run up to M12 at 671.
			/// </summary>
			public double DiffPY_PlanActualQtyM1
			{
				get
				{
                    return this.GetDouble(660);
                }
				set
				{
                    this.Set(660, value);
				}
			}
			public double DiffPY_PlanActualQtyM2
			{
				get
				{
                    return this.GetDouble(661);
                }
				set
				{
                    this.Set(661, value);
				}
			}
			public double DiffPY_PlanActualQtyM3
			{
				get
				{
                    return this.GetDouble(662);
                }
				set
				{
                    this.Set(662, value);
				}
			}
			public double DiffPY_PlanActualQtyM4
			{
				get
				{
                    return this.GetDouble(663);
                }
				set
				{
                    this.Set(663, value);
				}
			}
			public double DiffPY_PlanActualQtyM5
			{
				get
				{
                    return this.GetDouble(664);
                }
				set
				{
                    this.Set(664, value);
				}
			}
			public double DiffPY_PlanActualQtyM6
			{
				get
				{
                    return this.GetDouble(665);
                }
				set
				{
                    this.Set(665, value);
				}
			}
			public double DiffPY_PlanActualQtyM7
			{
				get
				{
                    return this.GetDouble(666);
                }
				set
				{
                    this.Set(666, value);
				}
			}
			public double DiffPY_PlanActualQtyM8
			{
				get
				{
                    return this.GetDouble(667);
                }
				set
				{
                    this.Set(667, value);
				}
			}
			public double DiffPY_PlanActualQtyM9
			{
				get
				{
                    return this.GetDouble(668);
                }
				set
				{
                    this.Set(668, value);
				}
			}
			public double DiffPY_PlanActualQtyM10
			{
				get
				{
                    return this.GetDouble(669);
                }
				set
				{
                    this.Set(669, value);
				}
			}
			public double DiffPY_PlanActualQtyM11
			{
				get
				{
                    return this.GetDouble(670);
                }
				set
				{
                    this.Set(670, value);
				}
			}
			/// <summary>
			/// M12 at 671 is the final quantity difference. The quantity percentage series follows
			/// from 672.
			/// </summary>
			public double DiffPY_PlanActualQtyM12
			{
				get
				{
                    return this.GetDouble(671);
                }
				set
				{
                    this.Set(671, value);
				}
			}
			/// <summary>
			/// The quantity percentage series starts at 672, which is 634 + 38. It keeps the same
			/// 38-index distance from the value percentage series that the absolute quantity series
			/// keeps from the absolute value series.
			/// </summary>
			public double DiffPctPY_PlanActualQtyY
			{
				get
				{
                    return this.GetPercent(672, 0.00D);
                }
				set
				{
                    this.Set(672, value);
				}
			}
			public double DiffPctPY_PlanActualQtyHY1
			{
				get
				{
                    return this.GetPercent(673, 0.00D);
                }
				set
				{
                    this.Set(673, value);
				}
			}
			public double DiffPctPY_PlanActualQtyHY2
			{
				get
				{
                    return this.GetPercent(674, 0.00D);
                }
				set
				{
                    this.Set(674, value);
				}
			}
			/// <summary>
			/// Q1 is 672 + 3 = 675, and Q2 to Q4 take 676 to 678.
			/// </summary>
			public double DiffPctPY_PlanActualQtyQ1
			{
				get
				{
                    return this.GetPercent(675, 0.00D);
                }
				set
				{
                    this.Set(675, value);
				}
			}
			public double DiffPctPY_PlanActualQtyQ2
			{
				get
				{
                    return this.GetPercent(676, 0.00D);
                }
				set
				{
                    this.Set(676, value);
				}
			}
			public double DiffPctPY_PlanActualQtyQ3
			{
				get
				{
                    return this.GetPercent(677, 0.00D);
                }
				set
				{
                    this.Set(677, value);
				}
			}
			public double DiffPctPY_PlanActualQtyQ4
			{
				get
				{
                    return this.GetPercent(678, 0.00D);
                }
				set
				{
                    this.Set(678, value);
				}
			}
			/// <summary>
			/// M1 is 672 + 7 = 679, so M2 and M3 fall on 680 and 681.
			/// </summary>
			public double DiffPctPY_PlanActualQtyM1
			{
				get
				{
                    return this.GetPercent(679, 0.00D);
                }
				set
				{
                    this.Set(679, value);
				}
			}
			public double DiffPctPY_PlanActualQtyM2
			{
				get
				{
                    return this.GetPercent(680, 0.00D);
                }
				set
				{
                    this.Set(680, value);
				}
			}
			/// <summary>
			/// M3 at 681 sits directly before the M4 field at 682.
			/// </summary>
			public double DiffPctPY_PlanActualQtyM3
			{
				get
				{
                    return this.GetPercent(681, 0.00D);
                }
				set
				{
                    this.Set(681, value);
				}
			}
			/// <summary>
			/// M4 at 682 is the last field declared in this part of the class. The later months of
			/// this group take 683 onward, following the same 672 + 6 + n rule, in
			/// SalesPlanning.PYForecastActualDiffs.cs.
			/// </summary>
			public double DiffPctPY_PlanActualQtyM4
			{
				get
				{
                    // As in every property here, the getter and the setter repeat the index
                    // literally. If one of them is changed without the other, reads and writes
                    // address different backend fields with no error raised.
                    return this.GetPercent(682, 0.00D);
                }
				set
				{
                    this.Set(682, value);
				}
			}
		#endregion        
		}		
	#endregion
}
