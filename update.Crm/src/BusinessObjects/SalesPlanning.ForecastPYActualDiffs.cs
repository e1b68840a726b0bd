/*
 * Exposes a contiguous run of numeric fields of a SalesPlanning record, ids 852 through 935, as
 * double properties. Each getter reads its id through GetDouble, or through GetPercent with a
 * fixed second argument of 0 for the DiffPct properties, and each setter writes the same id back
 * through Set. No property has a backing field, so every value lives in the storage behind these
 * calls. Within each block the ids rise in the order Y, HY1, HY2, Q1 to Q4, M1 to M12. The blocks
 * are absolute Val differences, their DiffPct counterparts, absolute Qty differences, their
 * DiffPct counterparts, then DiffPlanActualVal. Because the ids are positional, an id can be
 * derived from its block start plus its slot index, and two properties sharing an id would read
 * and write the same value.
 */
namespace update.Crm.BusinessObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Extensions;



    /// <summary>
    /// Sales planning or forecasting data
    /// </summary>
    public partial class SalesPlanning : BusinessObjectBase
    {

        /// <summary>
        /// Opens the first block: absolute Val differences at 852 to 861, one id per slot from M3
        /// to M12, so MN sits at 849 + N. For example, M7 is 849 + 7 = 856, which matches its
        /// getter below.
        /// </summary>
        public double DiffForecastPY_ActualValM3
        {
            get
            {
                // Reads with GetDouble, the reader used by every property in this file whose name
                // lacks DiffPct. The DiffPct properties read through GetPercent instead.
                return this.GetDouble(852);
            }
            set
            {
                // The setter must use the same id as the getter; if the two drifted apart, a value
                // written here would be read back from a different field.
                this.Set(852, value);
            }
        }

        public double DiffForecastPY_ActualValM4
        {
            get
            {
                return this.GetDouble(853);
            }
            set
            {
                this.Set(853, value);
            }
        }

        public double DiffForecastPY_ActualValM5
        {
            get
            {
                return this.GetDouble(854);
            }
            set
            {
                this.Set(854, value);
            }
        }

        public double DiffForecastPY_ActualValM6
        {
            get
            {
                return this.GetDouble(855);
            }
            set
            {
                this.Set(855, value);
            }
        }

        public double DiffForecastPY_ActualValM7
        {
            get
            {
                return this.GetDouble(856);
            }
            set
            {
                this.Set(856, value);
            }
        }

        public double DiffForecastPY_ActualValM8
        {
            get
            {
                return this.GetDouble(857);
            }
            set
            {
                this.Set(857, value);
            }
        }

        public double DiffForecastPY_ActualValM9
        {
            get
            {
                return this.GetDouble(858);
            }
            set
            {
                this.Set(858, value);
            }
        }

        public double DiffForecastPY_ActualValM10
        {
            get
            {
                return this.GetDouble(859);
            }
            set
            {
                this.Set(859, value);
            }
        }

        public double DiffForecastPY_ActualValM11
        {
            get
            {
                return this.GetDouble(860);
            }
            set
            {
                this.Set(860, value);
            }
        }

        /// <summary>
        /// M12 at 861 closes the absolute Val block, and 862 begins the DiffPct Val block, so the
        /// two blocks are adjacent with no spare ids between them.
        /// </summary>
        public double DiffForecastPY_ActualValM12
        {
            get
            {
                return this.GetDouble(861);
            }
            set
            {
                this.Set(861, value);
            }
        }

        /// <summary>
        /// Starts the DiffPct Val block at 862 with 19 slots: Y at 862, HY1 and HY2 at 863 and 864,
        /// Q1 to Q4 at 865 to 868, and M1 to M12 at 869 to 880.
        /// </summary>
        public double DiffPctForecastPY_ActualValY
        {
            get
            {
                // GetPercent receives 0 as its second argument here and in every other DiffPct
                // getter in this file. Any change to that argument should be made across all of
                // them so the percent fields keep reading alike.
                return this.GetPercent(862, 0);
            }
            set
            {
                // Writes go through the same Set used for the absolute values, so percent and
                // absolute fields differ in this file only in which reader their getter calls.
                this.Set(862, value);
            }
        }

        public double DiffPctForecastPY_ActualValHY1
        {
            get
            {
                return this.GetPercent(863, 0);
            }
            set
            {
                this.Set(863, value);
            }
        }

        public double DiffPctForecastPY_ActualValHY2
        {
            get
            {
                // HY2 at 864 sits between HY1 and Q1; every block that contains HY slots places
                // them directly after Y in this fixed order.
                return this.GetPercent(864, 0);
            }
            set
            {
                this.Set(864, value);
            }
        }

        public double DiffPctForecastPY_ActualValQ1
        {
            get
            {
                return this.GetPercent(865, 0);
            }
            set
            {
                this.Set(865, value);
            }
        }

        public double DiffPctForecastPY_ActualValQ2
        {
            get
            {
                return this.GetPercent(866, 0);
            }
            set
            {
                this.Set(866, value);
            }
        }

        public double DiffPctForecastPY_ActualValQ3
        {
            get
            {
                return this.GetPercent(867, 0);
            }
            set
            {
                this.Set(867, value);
            }
        }

        /// <summary>
        /// Q4 at 868 is the last Q slot. Y, HY1, HY2 and Q1 to Q4 take seven ids, which is the
        /// offset from a block's Y to its M1.
        /// </summary>
        public double DiffPctForecastPY_ActualValQ4
        {
            get
            {
                return this.GetPercent(868, 0);
            }
            set
            {
                this.Set(868, value);
            }
        }

        /// <summary>
        /// M1 comes seventh after Y, HY1, HY2 and Q1 to Q4, so it lands at 862 + 7 = 869.
        /// </summary>
        public double DiffPctForecastPY_ActualValM1
        {
            get
            {
                return this.GetPercent(869, 0);
            }
            set
            {
                this.Set(869, value);
            }
        }

        public double DiffPctForecastPY_ActualValM2
        {
            get
            {
                return this.GetPercent(870, 0);
            }
            set
            {
                this.Set(870, value);
            }
        }

        public double DiffPctForecastPY_ActualValM3
        {
            get
            {
                return this.GetPercent(871, 0);
            }
            set
            {
                this.Set(871, value);
            }
        }

        public double DiffPctForecastPY_ActualValM4
        {
            get
            {
                return this.GetPercent(872, 0);
            }
            set
            {
                this.Set(872, value);
            }
        }

        public double DiffPctForecastPY_ActualValM5
        {
            get
            {
                // Worked example of the block layout: M5 is the fifth M slot counting from 869,
                // giving 869 + 4 = 873.
                return this.GetPercent(873, 0);
            }
            set
            {
                this.Set(873, value);
            }
        }

        public double DiffPctForecastPY_ActualValM6
        {
            get
            {
                return this.GetPercent(874, 0);
            }
            set
            {
                this.Set(874, value);
            }
        }

        public double DiffPctForecastPY_ActualValM7
        {
            get
            {
                return this.GetPercent(875, 0);
            }
            set
            {
                this.Set(875, value);
            }
        }

        public double DiffPctForecastPY_ActualValM8
        {
            get
            {
                return this.GetPercent(876, 0);
            }
            set
            {
                this.Set(876, value);
            }
        }

        public double DiffPctForecastPY_ActualValM9
        {
            get
            {
                return this.GetPercent(877, 0);
            }
            set
            {
                this.Set(877, value);
            }
        }

        public double DiffPctForecastPY_ActualValM10
        {
            get
            {
                return this.GetPercent(878, 0);
            }
            set
            {
                this.Set(878, value);
            }
        }

        public double DiffPctForecastPY_ActualValM11
        {
            get
            {
                return this.GetPercent(879, 0);
            }
            set
            {
                this.Set(879, value);
            }
        }

        public double DiffPctForecastPY_ActualValM12
        {
            get
            {
                // M12 at 880 closes this block, and the next id, 881, starts the Qty block.
                // Inserting a slot here would mean renumbering every later property in this file.
                return this.GetPercent(880, 0);
            }
            set
            {
                this.Set(880, value);
            }
        }

        /// <summary>
        /// Starts the absolute Qty block at 881, laid out like the DiffPct Val block. Y, HY1, HY2
        /// and Q1 to Q4 sit at 881 to 887, then M1 to M12 at 888 to 899.
        /// </summary>
        public double DiffForecastPY_ActualQtyY
        {
            get
            {
                // Uses GetDouble, as the other blocks without DiffPct in their names do.
                return this.GetDouble(881);
            }
            set
            {
                this.Set(881, value);
            }
        }

        public double DiffForecastPY_ActualQtyHY1
        {
            get
            {
                return this.GetDouble(882);
            }
            set
            {
                this.Set(882, value);
            }
        }

        public double DiffForecastPY_ActualQtyHY2
        {
            get
            {
                return this.GetDouble(883);
            }
            set
            {
                this.Set(883, value);
            }
        }

        public double DiffForecastPY_ActualQtyQ1
        {
            get
            {
                return this.GetDouble(884);
            }
            set
            {
                this.Set(884, value);
            }
        }

        public double DiffForecastPY_ActualQtyQ2
        {
            get
            {
                return this.GetDouble(885);
            }
            set
            {
                this.Set(885, value);
            }
        }

        public double DiffForecastPY_ActualQtyQ3
        {
            get
            {
                return this.GetDouble(886);
            }
            set
            {
                this.Set(886, value);
            }
        }

        /// <summary>
        /// Q4 of the Qty block is 881 + 6 = 887, the last of its seven leading slots.
        /// </summary>
        public double DiffForecastPY_ActualQtyQ4
        {
            get
            {
                return this.GetDouble(887);
            }
            set
            {
                this.Set(887, value);
            }
        }

        /// <summary>
        /// M1 of the Qty block is 881 + 7 = 888, so MN in this block sits at 887 + N.
        /// </summary>
        public double DiffForecastPY_ActualQtyM1
        {
            get
            {
                return this.GetDouble(888);
            }
            set
            {
                this.Set(888, value);
            }
        }

        public double DiffForecastPY_ActualQtyM2
        {
            get
            {
                return this.GetDouble(889);
            }
            set
            {
                this.Set(889, value);
            }
        }

        public double DiffForecastPY_ActualQtyM3
        {
            get
            {
                return this.GetDouble(890);
            }
            set
            {
                this.Set(890, value);
            }
        }

        public double DiffForecastPY_ActualQtyM4
        {
            get
            {
                return this.GetDouble(891);
            }
            set
            {
                this.Set(891, value);
            }
        }

        public double DiffForecastPY_ActualQtyM5
        {
            get
            {
                return this.GetDouble(892);
            }
            set
            {
                this.Set(892, value);
            }
        }

        public double DiffForecastPY_ActualQtyM6
        {
            get
            {
                return this.GetDouble(893);
            }
            set
            {
                this.Set(893, value);
            }
        }

        /// <summary>
        /// Trace for M7 using the rule MN = 887 + N: 887 + 7 = 894, matching the id below.
        /// </summary>
        public double DiffForecastPY_ActualQtyM7
        {
            get
            {
                return this.GetDouble(894);
            }
            set
            {
                this.Set(894, value);
            }
        }

        public double DiffForecastPY_ActualQtyM8
        {
            get
            {
                return this.GetDouble(895);
            }
            set
            {
                this.Set(895, value);
            }
        }

        public double DiffForecastPY_ActualQtyM9
        {
            get
            {
                // M9 follows the same rule: 887 + 9 = 896.
                return this.GetDouble(896);
            }
            set
            {
                this.Set(896, value);
            }
        }

        public double DiffForecastPY_ActualQtyM10
        {
            get
            {
                return this.GetDouble(897);
            }
            set
            {
                this.Set(897, value);
            }
        }

        public double DiffForecastPY_ActualQtyM11
        {
            get
            {
                return this.GetDouble(898);
            }
            set
            {
                this.Set(898, value);
            }
        }

        public double DiffForecastPY_ActualQtyM12
        {
            get
            {
                return this.GetDouble(899);
            }
            set
            {
                this.Set(899, value);
            }
        }

        /// <summary>
        /// Starts the DiffPct Qty block at 900, again 19 slots in the same order, ending with M12
        /// at 918. Each id here is exactly 19 above the matching absolute Qty id; for example, Q1
        /// is 884 + 19 = 903.
        /// </summary>
        public double DiffPctForecastPY_ActualQtyY
        {
            get
            {
                // Same GetPercent call with 0 as in the DiffPct Val block; only the id differs.
                return this.GetPercent(900, 0);
            }
            set
            {
                this.Set(900, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyHY1
        {
            get
            {
                return this.GetPercent(901, 0);
            }
            set
            {
                this.Set(901, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyHY2
        {
            get
            {
                return this.GetPercent(902, 0);
            }
            set
            {
                this.Set(902, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyQ1
        {
            get
            {
                return this.GetPercent(903, 0);
            }
            set
            {
                this.Set(903, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyQ2
        {
            get
            {
                return this.GetPercent(904, 0);
            }
            set
            {
                this.Set(904, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyQ3
        {
            get
            {
                return this.GetPercent(905, 0);
            }
            set
            {
                this.Set(905, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyQ4
        {
            get
            {
                return this.GetPercent(906, 0);
            }
            set
            {
                this.Set(906, value);
            }
        }

        /// <summary>
        /// M1 here is 907, which is 888 + 19, the Qty M1 id shifted by one block length.
        /// </summary>
        public double DiffPctForecastPY_ActualQtyM1
        {
            get
            {
                return this.GetPercent(907, 0);
            }
            set
            {
                this.Set(907, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM2
        {
            get
            {
                return this.GetPercent(908, 0);
            }
            set
            {
                this.Set(908, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM3
        {
            get
            {
                return this.GetPercent(909, 0);
            }
            set
            {
                this.Set(909, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM4
        {
            get
            {
                return this.GetPercent(910, 0);
            }
            set
            {
                this.Set(910, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM5
        {
            get
            {
                return this.GetPercent(911, 0);
            }
            set
            {
                this.Set(911, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM6
        {
            get
            {
                return this.GetPercent(912, 0);
            }
            set
            {
                this.Set(912, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM7
        {
            get
            {
                return this.GetPercent(913, 0);
            }
            set
            {
                this.Set(913, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM8
        {
            get
            {
                return this.GetPercent(914, 0);
            }
            set
            {
                this.Set(914, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM9
        {
            get
            {
                return this.GetPercent(915, 0);
            }
            set
            {
                this.Set(915, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM10
        {
            get
            {
                // M10 is 907 + 9 = 916, the tenth M slot counting from M1 at 907.
                return this.GetPercent(916, 0);
            }
            set
            {
                this.Set(916, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM11
        {
            get
            {
                return this.GetPercent(917, 0);
            }
            set
            {
                this.Set(917, value);
            }
        }

        public double DiffPctForecastPY_ActualQtyM12
        {
            get
            {
                // 918 is the last DiffPct id in this file; DiffPlanActualVal starts right after it
                // at 919, with no gap.
                return this.GetPercent(918, 0);
            }
            set
            {
                this.Set(918, value);
            }
        }

        /// <summary>
        /// Starts the DiffPlanActualVal block at 919 in the usual order: Y, HY1 and HY2 at 919 to
        /// 921, Q1 to Q4 at 922 to 925, then M1 upward from 926.
        /// </summary>
        public double DiffPlanActualValY
        {
            get
            {
                // Like the other blocks without DiffPct in their names, this reads through
                // GetDouble rather than GetPercent.
                return this.GetDouble(919);
            }
            set
            {
                this.Set(919, value);
            }
        }

        public double DiffPlanActualValHY1
        {
            get
            {
                return this.GetDouble(920);
            }
            set
            {
                this.Set(920, value);
            }
        }

        public double DiffPlanActualValHY2
        {
            get
            {
                return this.GetDouble(921);
            }
            set
            {
                this.Set(921, value);
            }
        }

        public double DiffPlanActualValQ1
        {
            get
            {
                return this.GetDouble(922);
            }
            set
            {
                this.Set(922, value);
            }
        }

        public double DiffPlanActualValQ2
        {
            get
            {
                return this.GetDouble(923);
            }
            set
            {
                this.Set(923, value);
            }
        }

        public double DiffPlanActualValQ3
        {
            get
            {
                return this.GetDouble(924);
            }
            set
            {
                this.Set(924, value);
            }
        }

        /// <summary>
        /// Q4 at 925 is 919 + 6, the seventh and last of this block's leading slots.
        /// </summary>
        public double DiffPlanActualValQ4
        {
            get
            {
                return this.GetDouble(925);
            }
            set
            {
                this.Set(925, value);
            }
        }

        /// <summary>
        /// M1 of this block is 919 + 7 = 926, so MN sits at 925 + N.
        /// </summary>
        public double DiffPlanActualValM1
        {
            get
            {
                return this.GetDouble(926);
            }
            set
            {
                this.Set(926, value);
            }
        }

        public double DiffPlanActualValM2
        {
            get
            {
                return this.GetDouble(927);
            }
            set
            {
                this.Set(927, value);
            }
        }

        public double DiffPlanActualValM3
        {
            get
            {
                return this.GetDouble(928);
            }
            set
            {
                this.Set(928, value);
            }
        }

        public double DiffPlanActualValM4
        {
            get
            {
                return this.GetDouble(929);
            }
            set
            {
                this.Set(929, value);
            }
        }

        public double DiffPlanActualValM5
        {
            get
            {
                return this.GetDouble(930);
            }
            set
            {
                this.Set(930, value);
            }
        }

        public double DiffPlanActualValM6
        {
            get
            {
                return this.GetDouble(931);
            }
            set
            {
                this.Set(931, value);
            }
        }

        public double DiffPlanActualValM7
        {
            get
            {
                return this.GetDouble(932);
            }
            set
            {
                this.Set(932, value);
            }
        }

        public double DiffPlanActualValM8
        {
            get
            {
                return this.GetDouble(933);
            }
            set
            {
                this.Set(933, value);
            }
        }

        public double DiffPlanActualValM9
        {
            get
            {
                // Rule check for M9: 925 + 9 = 934.
                return this.GetDouble(934);
            }
            set
            {
                this.Set(934, value);
            }
        }

        /// <summary>
        /// M10 at 935 is the last id used in this file. Under the same layout, M11 and M12 come
        /// next at 936 and 937, in SalesPlanning.PlanActualDiffs.cs.
        /// </summary>
        public double DiffPlanActualValM10
        {
            get
            {
                // Follows the same rule, 925 + 10 = 935, so any property added after this one
                // continues upward from here.
                return this.GetDouble(935);
            }
            set
            {
                // As in every property in this file, the setter writes to the same id its getter
                // reads, so a value set here is the value read back.
                this.Set(935, value);
            }
        }

    }
}
