/*
 * Exposes a contiguous run of numeric fields of the SalesPlanning business object as double
 * properties, each bound to one fixed integer index that its getter and setter share. Plain
 * differences are read through the inherited GetDouble, and the DiffPct properties through
 * GetPercent with a second argument of 0, yet every write goes through the same Set call. The
 * indices climb without gaps from 768 to 851 in declaration order, so a property's place in the
 * sequence fixes its field. No fields are declared here. Values move only through GetDouble,
 * GetPercent and Set.
 */
namespace update.Crm.BusinessObjects {
    using System.Data;




    using System.CodeDom.Compiler;


    using System.Diagnostics.CodeAnalysis;








    using update.Crm.Contracts.BusinessObjects;

    using update.Crm.Extensions;



    /// <summary>

    /// ATTENTION: This class is generated!

    /// You probably should not change anything here, because your changes will be overwritten

    /// when the class gets regenerated. 

    /// </summary>

    public partial class SalesPlanning:BusinessObjectBase {

        

        /// <summary>
        /// The first group of plain value differences starts at index 768. Its suffixes run HY1,
        /// HY2, Q1 to Q4, then M1 to M12, each one index above the last, so the group covers 768
        /// through 785 with eighteen properties and no Y member.
        /// </summary>
        public double DiffPlanPY_ActualValHY1 {

            get {

                // The getter and setter must pass the same index, here 768. If they drifted apart,
                // a value written through this property would land in one field and reads would
                // come from another.
                return this.GetDouble(768); } 

                set {

                // The property passes the incoming double straight to Set without rounding,
                // clamping or validation, so whatever the caller assigns is what gets handed on.
                this.Set(768, value);

            }

        }

        

        /// <summary>
        /// HY2 takes 769, one above HY1. The index is only correct while this property keeps its
        /// position in the sequence.
        /// </summary>
        public double DiffPlanPY_ActualValHY2 {

            get {

                return this.GetDouble(769); } 

                set {

                this.Set(769, value);

            }

        }

        

        /// <summary>
        /// Q1 sits two steps past the start of the group, after HY1 and HY2, so it reads 768 + 2 =
        /// 770. Q2 to Q4 then take 771 to 773.
        /// </summary>
        public double DiffPlanPY_ActualValQ1 {

            get {

                return this.GetDouble(770); } 

                set {

                this.Set(770, value);

            }

        }

        

        public double DiffPlanPY_ActualValQ2 {

            get {

                return this.GetDouble(771); } 

                set {

                this.Set(771, value);

            }

        }

        

        public double DiffPlanPY_ActualValQ3 {

            get {

                return this.GetDouble(772); } 

                set {

                this.Set(772, value);

            }

        }

        

        public double DiffPlanPY_ActualValQ4 {

            get {

                return this.GetDouble(773); } 

                set {

                this.Set(773, value);

            }

        }

        

        /// <summary>
        /// M1 follows the two HY and four Q entries, so its index is 768 + 6 = 774. Each later
        /// month adds one, which puts M6 at 779.
        /// </summary>
        public double DiffPlanPY_ActualValM1 {

            get {

                return this.GetDouble(774); } 

                set {

                this.Set(774, value);

            }

        }

        

        public double DiffPlanPY_ActualValM2 {

            get {

                return this.GetDouble(775); } 

                set {

                this.Set(775, value);

            }

        }

        

        public double DiffPlanPY_ActualValM3 {

            get {

                return this.GetDouble(776); } 

                set {

                this.Set(776, value);

            }

        }

        

        public double DiffPlanPY_ActualValM4 {

            get {

                return this.GetDouble(777); } 

                set {

                this.Set(777, value);

            }

        }

        

        public double DiffPlanPY_ActualValM5 {

            get {

                return this.GetDouble(778); } 

                set {

                this.Set(778, value);

            }

        }

        

        public double DiffPlanPY_ActualValM6 {

            get {

                return this.GetDouble(779); } 

                set {

                this.Set(779, value);

            }

        }

        

        /// <summary>
        /// M7 is 774 + 6 = 780, matching the one-per-month step from M1.
        /// </summary>
        public double DiffPlanPY_ActualValM7 {

            get {

                return this.GetDouble(780); } 

                set {

                this.Set(780, value);

            }

        }

        

        public double DiffPlanPY_ActualValM8 {

            get {

                return this.GetDouble(781); } 

                set {

                this.Set(781, value);

            }

        }

        

        public double DiffPlanPY_ActualValM9 {

            get {

                return this.GetDouble(782); } 

                set {

                this.Set(782, value);

            }

        }

        

        public double DiffPlanPY_ActualValM10 {

            get {

                return this.GetDouble(783); } 

                set {

                this.Set(783, value);

            }

        }

        

        public double DiffPlanPY_ActualValM11 {

            get {

                return this.GetDouble(784); } 

                set {

                this.Set(784, value);

            }

        }

        

        /// <summary>
        /// M12 takes 785, the last index of the plain value group. The very next index, 786, opens
        /// the percentage group, so no new plain value field can sit between them without
        /// renumbering.
        /// </summary>
        public double DiffPlanPY_ActualValM12 {

            get {

                return this.GetDouble(785); } 

                set {

                this.Set(785, value);

            }

        }

        

        /// <summary>
        /// The value percentage group starts at 786 and, unlike the plain value group before it,
        /// includes a Y member. That gives nineteen properties spanning 786 through 804 in the
        /// order Y, HY1, HY2, Q1 to Q4, M1 to M12.
        /// </summary>
        public double DiffPctPlanPY_ActualValY {

            get {

                // Reading uses GetPercent with a fixed second argument of 0, while the setter uses
                // the same Set call as the plain differences. Any handling GetPercent applies
                // therefore happens only on the read side, and assigning a value does not go
                // through it.
                return this.GetPercent(786, 0); } 

                set {

                this.Set(786, value);

            }

        }

        

        /// <summary>
        /// HY1 is 786 + 1 = 787, one step after Y. Every other member of this group sits one index
        /// further along than its counterpart in the plain value group.
        /// </summary>
        public double DiffPctPlanPY_ActualValHY1 {

            get {

                return this.GetPercent(787, 0); } 

                set {

                this.Set(787, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValHY2 {

            get {

                return this.GetPercent(788, 0); } 

                set {

                this.Set(788, value);

            }

        }

        

        /// <summary>
        /// Q1 here is 789, three steps into the group after Y, HY1 and HY2. Its plain counterpart
        /// DiffPlanPY_ActualValQ1 uses 770, a gap of 19.
        /// </summary>
        public double DiffPctPlanPY_ActualValQ1 {

            get {

                return this.GetPercent(789, 0); } 

                set {

                this.Set(789, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValQ2 {

            get {

                return this.GetPercent(790, 0); } 

                set {

                this.Set(790, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValQ3 {

            get {

                return this.GetPercent(791, 0); } 

                set {

                this.Set(791, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValQ4 {

            get {

                return this.GetPercent(792, 0); } 

                set {

                this.Set(792, value);

            }

        }

        

        /// <summary>
        /// M1 comes after Y, the two HY and the four Q entries, so its index is 786 + 7 = 793. M12
        /// then lands at 793 + 11 = 804.
        /// </summary>
        public double DiffPctPlanPY_ActualValM1 {

            get {

                return this.GetPercent(793, 0); } 

                set {

                this.Set(793, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM2 {

            get {

                return this.GetPercent(794, 0); } 

                set {

                this.Set(794, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM3 {

            get {

                return this.GetPercent(795, 0); } 

                set {

                this.Set(795, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM4 {

            get {

                return this.GetPercent(796, 0); } 

                set {

                this.Set(796, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM5 {

            get {

                return this.GetPercent(797, 0); } 

                set {

                this.Set(797, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM6 {

            get {

                return this.GetPercent(798, 0); } 

                set {

                this.Set(798, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM7 {

            get {

                return this.GetPercent(799, 0); } 

                set {

                this.Set(799, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM8 {

            get {

                return this.GetPercent(800, 0); } 

                set {

                this.Set(800, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM9 {

            get {

                return this.GetPercent(801, 0); } 

                set {

                this.Set(801, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM10 {

            get {

                return this.GetPercent(802, 0); } 

                set {

                this.Set(802, value);

            }

        }

        

        public double DiffPctPlanPY_ActualValM11 {

            get {

                return this.GetPercent(803, 0); } 

                set {

                this.Set(803, value);

            }

        }

        

        /// <summary>
        /// Index 804 closes the value percentage group, and the quantity differences continue
        /// straight on at 805.
        /// </summary>
        public double DiffPctPlanPY_ActualValM12 {

            get {

                return this.GetPercent(804, 0); } 

                set {

                this.Set(804, value);

            }

        }

        

        /// <summary>
        /// The quantity difference group reuses the layout of the value percentage group, with Y
        /// first and nineteen members, shifted up by 19. It runs 805 through 823, so Q1 here is 789
        /// + 19 = 808.
        /// </summary>
        public double DiffPlanPY_ActualQtyY {

            get {

                // Quantity differences are read through GetDouble like the value differences, not
                // through GetPercent. The shift into quantities changes only the index and leaves
                // the accessor unchanged.
                return this.GetDouble(805); } 

                set {

                this.Set(805, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyHY1 {

            get {

                return this.GetDouble(806); } 

                set {

                this.Set(806, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyHY2 {

            get {

                return this.GetDouble(807); } 

                set {

                this.Set(807, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyQ1 {

            get {

                return this.GetDouble(808); } 

                set {

                this.Set(808, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyQ2 {

            get {

                return this.GetDouble(809); } 

                set {

                this.Set(809, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyQ3 {

            get {

                return this.GetDouble(810); } 

                set {

                this.Set(810, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyQ4 {

            get {

                return this.GetDouble(811); } 

                set {

                this.Set(811, value);

            }

        }

        

        /// <summary>
        /// M1 is 805 + 7 = 812, the same seven-step offset from Y that the percentage group uses.
        /// </summary>
        public double DiffPlanPY_ActualQtyM1 {

            get {

                return this.GetDouble(812); } 

                set {

                this.Set(812, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM2 {

            get {

                return this.GetDouble(813); } 

                set {

                this.Set(813, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM3 {

            get {

                return this.GetDouble(814); } 

                set {

                this.Set(814, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM4 {

            get {

                return this.GetDouble(815); } 

                set {

                this.Set(815, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM5 {

            get {

                return this.GetDouble(816); } 

                set {

                this.Set(816, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM6 {

            get {

                return this.GetDouble(817); } 

                set {

                this.Set(817, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM7 {

            get {

                return this.GetDouble(818); } 

                set {

                this.Set(818, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM8 {

            get {

                return this.GetDouble(819); } 

                set {

                this.Set(819, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM9 {

            get {

                return this.GetDouble(820); } 

                set {

                this.Set(820, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM10 {

            get {

                return this.GetDouble(821); } 

                set {

                this.Set(821, value);

            }

        }

        

        public double DiffPlanPY_ActualQtyM11 {

            get {

                return this.GetDouble(822); } 

                set {

                this.Set(822, value);

            }

        }

        

        /// <summary>
        /// M12 takes 823, the last quantity difference, and 824 starts the quantity percentages.
        /// </summary>
        public double DiffPlanPY_ActualQtyM12 {

            get {

                return this.GetDouble(823); } 

                set {

                this.Set(823, value);

            }

        }

        

        /// <summary>
        /// The quantity percentage group starts at 824, exactly 38 above the value percentage group
        /// at 786. Each member here is its value percentage counterpart plus 38, so M12 is 804 + 38
        /// = 842.
        /// </summary>
        public double DiffPctPlanPY_ActualQtyY {

            get {

                // As with the value percentages, the read goes through GetPercent with a second
                // argument of 0, and writes use plain Set on the same index.
                return this.GetPercent(824, 0); } 

                set {

                this.Set(824, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyHY1 {

            get {

                return this.GetPercent(825, 0); } 

                set {

                this.Set(825, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyHY2 {

            get {

                return this.GetPercent(826, 0); } 

                set {

                this.Set(826, value);

            }

        }

        

        /// <summary>
        /// Q1 is 824 + 3 = 827, one above HY2 at 826, in keeping with the fixed Y, HY1, HY2, Q
        /// order.
        /// </summary>
        public double DiffPctPlanPY_ActualQtyQ1 {

            get {

                return this.GetPercent(827, 0); } 

                set {

                this.Set(827, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyQ2 {

            get {

                return this.GetPercent(828, 0); } 

                set {

                this.Set(828, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyQ3 {

            get {

                return this.GetPercent(829, 0); } 

                set {

                this.Set(829, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyQ4 {

            get {

                return this.GetPercent(830, 0); } 

                set {

                this.Set(830, value);

            }

        }

        

        /// <summary>
        /// M1 is 824 + 7 = 831, and counting one per month from there gives M9 at 839.
        /// </summary>
        public double DiffPctPlanPY_ActualQtyM1 {

            get {

                return this.GetPercent(831, 0); } 

                set {

                this.Set(831, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM2 {

            get {

                return this.GetPercent(832, 0); } 

                set {

                this.Set(832, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM3 {

            get {

                return this.GetPercent(833, 0); } 

                set {

                this.Set(833, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM4 {

            get {

                return this.GetPercent(834, 0); } 

                set {

                this.Set(834, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM5 {

            get {

                return this.GetPercent(835, 0); } 

                set {

                this.Set(835, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM6 {

            get {

                return this.GetPercent(836, 0); } 

                set {

                this.Set(836, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM7 {

            get {

                return this.GetPercent(837, 0); } 

                set {

                this.Set(837, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM8 {

            get {

                return this.GetPercent(838, 0); } 

                set {

                this.Set(838, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM9 {

            get {

                return this.GetPercent(839, 0); } 

                set {

                this.Set(839, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM10 {

            get {

                return this.GetPercent(840, 0); } 

                set {

                this.Set(840, value);

            }

        }

        

        public double DiffPctPlanPY_ActualQtyM11 {

            get {

                return this.GetPercent(841, 0); } 

                set {

                this.Set(841, value);

            }

        }

        

        /// <summary>
        /// Index 842 closes the quantity percentage group. The forecast differences begin at 843
        /// with no gap.
        /// </summary>
        public double DiffPctPlanPY_ActualQtyM12 {

            get {

                return this.GetPercent(842, 0); } 

                set {

                this.Set(842, value);

            }

        }

        

        /// <summary>
        /// The forecast difference group follows the same Y-first order as the groups before it. Y
        /// is 843, HY1 and HY2 are 844 and 845, and Q1 to Q4 run 846 to 849.
        /// </summary>
        public double DiffForecastPY_ActualValY {

            get {

                // Forecast differences are read with GetDouble, like the plan differences, so they
                // come back as plain doubles rather than through the percentage path.
                return this.GetDouble(843); } 

                set {

                this.Set(843, value);

            }

        }

        

        public double DiffForecastPY_ActualValHY1 {

            get {

                return this.GetDouble(844); } 

                set {

                this.Set(844, value);

            }

        }

        

        public double DiffForecastPY_ActualValHY2 {

            get {

                return this.GetDouble(845); } 

                set {

                this.Set(845, value);

            }

        }

        

        /// <summary>
        /// Q1 is 843 + 3 = 846, the same three-step offset from Y that Q1 has in the other groups
        /// starting with Y.
        /// </summary>
        public double DiffForecastPY_ActualValQ1 {

            get {

                return this.GetDouble(846); } 

                set {

                this.Set(846, value);

            }

        }

        

        public double DiffForecastPY_ActualValQ2 {

            get {

                return this.GetDouble(847); } 

                set {

                this.Set(847, value);

            }

        }

        

        public double DiffForecastPY_ActualValQ3 {

            get {

                return this.GetDouble(848); } 

                set {

                this.Set(848, value);

            }

        }

        

        public double DiffForecastPY_ActualValQ4 {

            get {

                return this.GetDouble(849); } 

                set {

                this.Set(849, value);

            }

        }

        

        /// <summary>
        /// M1 is 843 + 7 = 850, the usual seven-step offset, so M2 follows at 851.
        /// </summary>
        public double DiffForecastPY_ActualValM1 {

            get {

                return this.GetDouble(850); } 

                set {

                this.Set(850, value);

            }

        }

        

        /// <summary>
        /// M2 takes 851, the highest index used in this file. Every index from 768 to 851 is bound
        /// to exactly one property here, so an added property must not reuse any of them.
        /// </summary>
        public double DiffForecastPY_ActualValM2 {

            get {

                return this.GetDouble(851); } 

                set {

                // The setter writes through Set at 851 to match the getter. A property added after
                // this one would continue from 852 only if the sequence is meant to stay
                // contiguous.
                this.Set(851, value);

            }

        }

        

    }

    

}
