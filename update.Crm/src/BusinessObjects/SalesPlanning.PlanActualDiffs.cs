/*
 * SalesPlanning exposes plan-versus-actual and forecast-versus-actual difference figures as double
 * properties, each bound to a fixed numeric field index in the storage inherited from
 * BusinessObjectBase. Every getter reads its index through GetDouble for absolute differences or
 * through GetPercent for percentage differences, and every setter writes the same index back
 * through Set, so no property keeps state of its own. Indices run in contiguous blocks of 19 per
 * family: offset 0 is the year, 1 and 2 the half-years, 3 to 6 the quarters and 7 to 18 the
 * months. Families follow one another without gaps, in the order absolute value, percent value,
 * absolute quantity, percent quantity, forecast value and forecast percent value. Reads and writes
 * need no particular call order, since they only address the shared field store.
 */
namespace update.Crm.BusinessObjects {
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Extensions;
    
    
    public partial class SalesPlanning : BusinessObjectBase {
        
        /// <summary>
        /// Month 11 of the absolute plan-actual value block. Month n in this block sits at 925 + n,
        /// so M11 is 936 and M12 below is 937. The getter and the setter must name the same index,
        /// or the property would read one field and write another.
        /// </summary>
        public double DiffPlanActualValM11 {
            get {
                return this.GetDouble(936);
            }
            set {
                this.Set(936, value);
            }
        }
        
        /// <summary>
        /// Index 937 is the last offset of the value block, and the percent block starts at 938
        /// with no gap. Reusing 937 for any other property would make the two overwrite each other
        /// through Set.
        /// </summary>
        public double DiffPlanActualValM12 {
            get {
                return this.GetDouble(937);
            }
            set {
                this.Set(937, value);
            }
        }
        
        /// <summary>
        /// Opens the percentage plan-actual value block at 938, the value block's twelfth month
        /// plus one. The read goes through GetPercent rather than GetDouble, so any
        /// percent-specific handling on the way out comes from that base helper.
        /// </summary>
        public double DiffPctPlanActualValY {
            get {
                return this.GetPercent(938);
            }
            // The write uses the same Set call as the absolute fields, so in this code the
            // percent-specific path exists only on the read side.
            set {
                this.Set(938, value);
            }
        }
        
        /// <summary>
        /// First half-year, at offset 1 of the block: 938 + 1 = 939.
        /// </summary>
        public double DiffPctPlanActualValHY1 {
            get {
                return this.GetPercent(939);
            }
            set {
                this.Set(939, value);
            }
        }
        
        /// <summary>
        /// Second half-year, at offset 2, which gives 940. The quarters follow immediately from
        /// 941.
        /// </summary>
        public double DiffPctPlanActualValHY2 {
            get {
                return this.GetPercent(940);
            }
            set {
                this.Set(940, value);
            }
        }
        
        /// <summary>
        /// Quarter q of this block maps to 940 + q, so Q1 is 941 and Q4 is 944.
        /// </summary>
        public double DiffPctPlanActualValQ1 {
            get {
                return this.GetPercent(941);
            }
            set {
                this.Set(941, value);
            }
        }
        
        public double DiffPctPlanActualValQ2 {
            get {
                return this.GetPercent(942);
            }
            set {
                this.Set(942, value);
            }
        }
        
        public double DiffPctPlanActualValQ3 {
            get {
                return this.GetPercent(943);
            }
            set {
                this.Set(943, value);
            }
        }
        
        /// <summary>
        /// Q4 at 944 is the last quarter offset (938 + 6). The next index belongs to the first
        /// month.
        /// </summary>
        public double DiffPctPlanActualValQ4 {
            get {
                return this.GetPercent(944);
            }
            set {
                this.Set(944, value);
            }
        }
        
        /// <summary>
        /// Month n of the percent value block maps to 944 + n, so M1 is 945 and M12 is 956.
        /// </summary>
        public double DiffPctPlanActualValM1 {
            get {
                return this.GetPercent(945);
            }
            set {
                this.Set(945, value);
            }
        }
        
        public double DiffPctPlanActualValM2 {
            get {
                return this.GetPercent(946);
            }
            set {
                this.Set(946, value);
            }
        }
        
        public double DiffPctPlanActualValM3 {
            get {
                return this.GetPercent(947);
            }
            set {
                this.Set(947, value);
            }
        }
        
        public double DiffPctPlanActualValM4 {
            get {
                return this.GetPercent(948);
            }
            set {
                this.Set(948, value);
            }
        }
        
        public double DiffPctPlanActualValM5 {
            get {
                return this.GetPercent(949);
            }
            set {
                this.Set(949, value);
            }
        }
        
        public double DiffPctPlanActualValM6 {
            get {
                return this.GetPercent(950);
            }
            set {
                this.Set(950, value);
            }
        }
        
        /// <summary>
        /// Month 7 traced through the rule: 944 + 7 = 951, the same index in both getter and
        /// setter.
        /// </summary>
        public double DiffPctPlanActualValM7 {
            get {
                return this.GetPercent(951);
            }
            set {
                this.Set(951, value);
            }
        }
        
        public double DiffPctPlanActualValM8 {
            get {
                return this.GetPercent(952);
            }
            set {
                this.Set(952, value);
            }
        }
        
        public double DiffPctPlanActualValM9 {
            get {
                return this.GetPercent(953);
            }
            set {
                this.Set(953, value);
            }
        }
        
        public double DiffPctPlanActualValM10 {
            get {
                return this.GetPercent(954);
            }
            set {
                this.Set(954, value);
            }
        }
        
        public double DiffPctPlanActualValM11 {
            get {
                return this.GetPercent(955);
            }
            set {
                this.Set(955, value);
            }
        }
        
        /// <summary>
        /// M12 at 956 is offset 18, the last one in the block, and 957 opens the quantity block.
        /// Because the blocks touch, an extra period here has no free index unless every later
        /// index is renumbered.
        /// </summary>
        public double DiffPctPlanActualValM12 {
            get {
                return this.GetPercent(956);
            }
            set {
                this.Set(956, value);
            }
        }
        
        /// <summary>
        /// Opens the absolute plan-actual quantity block at 957, which is 938 + 19. Like the
        /// absolute value block, it is read through GetDouble.
        /// </summary>
        public double DiffPlanActualQtyY {
            get {
                return this.GetDouble(957);
            }
            set {
                this.Set(957, value);
            }
        }
        
        /// <summary>
        /// First quantity half-year at 957 + 1 = 958.
        /// </summary>
        public double DiffPlanActualQtyHY1 {
            get {
                return this.GetDouble(958);
            }
            set {
                this.Set(958, value);
            }
        }
        
        /// <summary>
        /// Second quantity half-year at 959. The quarters follow from 960.
        /// </summary>
        public double DiffPlanActualQtyHY2 {
            get {
                return this.GetDouble(959);
            }
            set {
                this.Set(959, value);
            }
        }
        
        /// <summary>
        /// Quarter q of the quantity block maps to 959 + q, so Q1 is 960 and Q4 is 963.
        /// </summary>
        public double DiffPlanActualQtyQ1 {
            get {
                return this.GetDouble(960);
            }
            set {
                this.Set(960, value);
            }
        }
        
        public double DiffPlanActualQtyQ2 {
            get {
                return this.GetDouble(961);
            }
            set {
                this.Set(961, value);
            }
        }
        
        public double DiffPlanActualQtyQ3 {
            get {
                return this.GetDouble(962);
            }
            set {
                this.Set(962, value);
            }
        }
        
        /// <summary>
        /// Q4 at 963 is offset 6 of the quantity block. The months start at the next index.
        /// </summary>
        public double DiffPlanActualQtyQ4 {
            get {
                return this.GetDouble(963);
            }
            set {
                this.Set(963, value);
            }
        }
        
        /// <summary>
        /// Month n of the quantity block maps to 963 + n, so M1 is 964.
        /// </summary>
        public double DiffPlanActualQtyM1 {
            get {
                return this.GetDouble(964);
            }
            set {
                this.Set(964, value);
            }
        }
        
        public double DiffPlanActualQtyM2 {
            get {
                return this.GetDouble(965);
            }
            set {
                this.Set(965, value);
            }
        }
        
        public double DiffPlanActualQtyM3 {
            get {
                return this.GetDouble(966);
            }
            set {
                this.Set(966, value);
            }
        }
        
        public double DiffPlanActualQtyM4 {
            get {
                return this.GetDouble(967);
            }
            set {
                this.Set(967, value);
            }
        }
        
        public double DiffPlanActualQtyM5 {
            get {
                return this.GetDouble(968);
            }
            set {
                this.Set(968, value);
            }
        }
        
        public double DiffPlanActualQtyM6 {
            get {
                return this.GetDouble(969);
            }
            set {
                this.Set(969, value);
            }
        }
        
        /// <summary>
        /// Month 7 traced through the rule: 963 + 7 = 970.
        /// </summary>
        public double DiffPlanActualQtyM7 {
            get {
                return this.GetDouble(970);
            }
            set {
                this.Set(970, value);
            }
        }
        
        public double DiffPlanActualQtyM8 {
            get {
                return this.GetDouble(971);
            }
            set {
                this.Set(971, value);
            }
        }
        
        public double DiffPlanActualQtyM9 {
            get {
                return this.GetDouble(972);
            }
            set {
                this.Set(972, value);
            }
        }
        
        public double DiffPlanActualQtyM10 {
            get {
                return this.GetDouble(973);
            }
            set {
                this.Set(973, value);
            }
        }
        
        public double DiffPlanActualQtyM11 {
            get {
                return this.GetDouble(974);
            }
            set {
                this.Set(974, value);
            }
        }
        
        /// <summary>
        /// M12 at 975 is 957 + 18, the last quantity offset. The percent quantity block begins
        /// right after it at 976.
        /// </summary>
        public double DiffPlanActualQtyM12 {
            get {
                return this.GetDouble(975);
            }
            set {
                this.Set(975, value);
            }
        }
        
        /// <summary>
        /// Opens the percent plan-actual quantity block at 976, which is 957 + 19. Its reads switch
        /// back to GetPercent while its writes still use Set.
        /// </summary>
        public double DiffPctPlanActualQtyY {
            get {
                return this.GetPercent(976);
            }
            set {
                this.Set(976, value);
            }
        }
        
        /// <summary>
        /// First half-year of the percent quantity block, at 976 + 1 = 977.
        /// </summary>
        public double DiffPctPlanActualQtyHY1 {
            get {
                return this.GetPercent(977);
            }
            set {
                this.Set(977, value);
            }
        }
        
        /// <summary>
        /// Second half-year at 978. The quarters follow from 979.
        /// </summary>
        public double DiffPctPlanActualQtyHY2 {
            get {
                return this.GetPercent(978);
            }
            set {
                this.Set(978, value);
            }
        }
        
        /// <summary>
        /// Quarter q maps to 978 + q, so Q1 is 979 and Q4 is 982.
        /// </summary>
        public double DiffPctPlanActualQtyQ1 {
            get {
                return this.GetPercent(979);
            }
            set {
                this.Set(979, value);
            }
        }
        
        public double DiffPctPlanActualQtyQ2 {
            get {
                return this.GetPercent(980);
            }
            set {
                this.Set(980, value);
            }
        }
        
        public double DiffPctPlanActualQtyQ3 {
            get {
                return this.GetPercent(981);
            }
            set {
                this.Set(981, value);
            }
        }
        
        public double DiffPctPlanActualQtyQ4 {
            get {
                return this.GetPercent(982);
            }
            set {
                this.Set(982, value);
            }
        }
        
        /// <summary>
        /// Month n of the percent quantity block maps to 982 + n, so M1 is 983 and M12 is 994.
        /// </summary>
        public double DiffPctPlanActualQtyM1 {
            get {
                return this.GetPercent(983);
            }
            set {
                this.Set(983, value);
            }
        }
        
        public double DiffPctPlanActualQtyM2 {
            get {
                return this.GetPercent(984);
            }
            set {
                this.Set(984, value);
            }
        }
        
        public double DiffPctPlanActualQtyM3 {
            get {
                return this.GetPercent(985);
            }
            set {
                this.Set(985, value);
            }
        }
        
        public double DiffPctPlanActualQtyM4 {
            get {
                return this.GetPercent(986);
            }
            set {
                this.Set(986, value);
            }
        }
        
        public double DiffPctPlanActualQtyM5 {
            get {
                return this.GetPercent(987);
            }
            set {
                this.Set(987, value);
            }
        }
        
        public double DiffPctPlanActualQtyM6 {
            get {
                return this.GetPercent(988);
            }
            set {
                this.Set(988, value);
            }
        }
        
        /// <summary>
        /// Month 7 traced through the rule: 982 + 7 = 989.
        /// </summary>
        public double DiffPctPlanActualQtyM7 {
            get {
                return this.GetPercent(989);
            }
            set {
                this.Set(989, value);
            }
        }
        
        public double DiffPctPlanActualQtyM8 {
            get {
                return this.GetPercent(990);
            }
            set {
                this.Set(990, value);
            }
        }
        
        public double DiffPctPlanActualQtyM9 {
            get {
                return this.GetPercent(991);
            }
            set {
                this.Set(991, value);
            }
        }
        
        public double DiffPctPlanActualQtyM10 {
            get {
                return this.GetPercent(992);
            }
            set {
                this.Set(992, value);
            }
        }
        
        public double DiffPctPlanActualQtyM11 {
            get {
                return this.GetPercent(993);
            }
            set {
                this.Set(993, value);
            }
        }
        
        /// <summary>
        /// M12 at 994 closes the plan-actual families. Index 995 opens the forecast-actual families
        /// that follow.
        /// </summary>
        public double DiffPctPlanActualQtyM12 {
            get {
                return this.GetPercent(994);
            }
            set {
                this.Set(994, value);
            }
        }
        
        /// <summary>
        /// Opens the absolute forecast-actual value block at 995, which is 976 + 19, read through
        /// GetDouble. Within it, quarter q sits at 997 + q and month n at 1001 + n.
        /// </summary>
        public double DiffForecastActualValY {
            get {
                return this.GetDouble(995);
            }
            set {
                this.Set(995, value);
            }
        }
        
        /// <summary>
        /// First forecast half-year at 995 + 1 = 996.
        /// </summary>
        public double DiffForecastActualValHY1 {
            get {
                return this.GetDouble(996);
            }
            set {
                this.Set(996, value);
            }
        }
        
        /// <summary>
        /// Second forecast half-year at 997. The quarters follow from 998.
        /// </summary>
        public double DiffForecastActualValHY2 {
            get {
                return this.GetDouble(997);
            }
            set {
                this.Set(997, value);
            }
        }
        
        /// <summary>
        /// Q1 traced through the quarter rule: 997 + 1 = 998.
        /// </summary>
        public double DiffForecastActualValQ1 {
            get {
                return this.GetDouble(998);
            }
            set {
                this.Set(998, value);
            }
        }
        
        public double DiffForecastActualValQ2 {
            get {
                return this.GetDouble(999);
            }
            set {
                this.Set(999, value);
            }
        }
        
        public double DiffForecastActualValQ3 {
            get {
                return this.GetDouble(1000);
            }
            set {
                this.Set(1000, value);
            }
        }
        
        /// <summary>
        /// Q4 at 1001 is offset 6 of the forecast value block. The months start at 1002.
        /// </summary>
        public double DiffForecastActualValQ4 {
            get {
                return this.GetDouble(1001);
            }
            set {
                this.Set(1001, value);
            }
        }
        
        /// <summary>
        /// M1 traced through the month rule: 1001 + 1 = 1002.
        /// </summary>
        public double DiffForecastActualValM1 {
            get {
                return this.GetDouble(1002);
            }
            set {
                this.Set(1002, value);
            }
        }
        
        public double DiffForecastActualValM2 {
            get {
                return this.GetDouble(1003);
            }
            set {
                this.Set(1003, value);
            }
        }
        
        public double DiffForecastActualValM3 {
            get {
                return this.GetDouble(1004);
            }
            set {
                this.Set(1004, value);
            }
        }
        
        public double DiffForecastActualValM4 {
            get {
                return this.GetDouble(1005);
            }
            set {
                this.Set(1005, value);
            }
        }
        
        public double DiffForecastActualValM5 {
            get {
                return this.GetDouble(1006);
            }
            set {
                this.Set(1006, value);
            }
        }
        
        public double DiffForecastActualValM6 {
            get {
                return this.GetDouble(1007);
            }
            set {
                this.Set(1007, value);
            }
        }
        
        /// <summary>
        /// Month 7 traced through the rule: 1001 + 7 = 1008.
        /// </summary>
        public double DiffForecastActualValM7 {
            get {
                return this.GetDouble(1008);
            }
            set {
                this.Set(1008, value);
            }
        }
        
        public double DiffForecastActualValM8 {
            get {
                return this.GetDouble(1009);
            }
            set {
                this.Set(1009, value);
            }
        }
        
        public double DiffForecastActualValM9 {
            get {
                return this.GetDouble(1010);
            }
            set {
                this.Set(1010, value);
            }
        }
        
        public double DiffForecastActualValM10 {
            get {
                return this.GetDouble(1011);
            }
            set {
                this.Set(1011, value);
            }
        }
        
        public double DiffForecastActualValM11 {
            get {
                return this.GetDouble(1012);
            }
            set {
                this.Set(1012, value);
            }
        }
        
        /// <summary>
        /// M12 at 1013 is 995 + 18, the last forecast value offset. The percent forecast block
        /// begins at 1014.
        /// </summary>
        public double DiffForecastActualValM12 {
            get {
                return this.GetDouble(1013);
            }
            set {
                this.Set(1013, value);
            }
        }
        
        /// <summary>
        /// Opens the percent forecast-actual value block at 1014, which is 995 + 19. Like the other
        /// percentage families, it reads through GetPercent and writes through Set.
        /// </summary>
        public double DiffPctForecastActualValY {
            get {
                return this.GetPercent(1014);
            }
            set {
                this.Set(1014, value);
            }
        }
        
        /// <summary>
        /// First half-year of the percent forecast block, at 1014 + 1 = 1015.
        /// </summary>
        public double DiffPctForecastActualValHY1 {
            get {
                return this.GetPercent(1015);
            }
            set {
                this.Set(1015, value);
            }
        }
        
        /// <summary>
        /// Second half-year at 1016. The quarters follow from 1017.
        /// </summary>
        public double DiffPctForecastActualValHY2 {
            get {
                return this.GetPercent(1016);
            }
            set {
                this.Set(1016, value);
            }
        }
        
        /// <summary>
        /// Quarter q maps to 1016 + q, so Q1 is 1017 and Q4 is 1020, directly before the months.
        /// </summary>
        public double DiffPctForecastActualValQ1 {
            get {
                return this.GetPercent(1017);
            }
            set {
                this.Set(1017, value);
            }
        }
        
        public double DiffPctForecastActualValQ2 {
            get {
                return this.GetPercent(1018);
            }
            set {
                this.Set(1018, value);
            }
        }
        
        public double DiffPctForecastActualValQ3 {
            get {
                return this.GetPercent(1019);
            }
            set {
                this.Set(1019, value);
            }
        }
        
        /// <summary>
        /// Q4 at 1020 is the base that the month rule in the summary below adds n to.
        /// </summary>
        public double DiffPctForecastActualValQ4 {
            get {
                return this.GetPercent(1020);
            }
            set {
                this.Set(1020, value);
            }
        }
        
        /// <summary>
        /// Month n of this family is 1020 + n. In this file only M1 (1021) and M2 (1022) are
        /// declared; M3 onward, from 1023, are in SalesPlanning.ForecastActualDiffsAndMonth.cs.
        /// </summary>
        public double DiffPctForecastActualValM1 {
            get {
                return this.GetPercent(1021);
            }
            set {
                this.Set(1021, value);
            }
        }
        
        /// <summary>
        /// M2 traced through that rule: 1020 + 2 = 1022. The getter and the setter both use 1022,
        /// so a value written here reads back from the same field.
        /// </summary>
        public double DiffPctForecastActualValM2 {
            get {
                return this.GetPercent(1022);
            }
            set {
                this.Set(1022, value);
            }
        }
    }
}
