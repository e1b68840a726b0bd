using System.Data;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;
using CodeGenerator = System.CodeDom.Compiler.GeneratedCodeAttribute;

namespace update.Crm.BusinessObjects
{
	public partial class SalesPlanning : BusinessObjectBase
	{
		/// <summary>
		/// Each property reads and writes one field number. The getter and the setter must use the
		/// same number, or a value that is written will not be the one read back. The numbers run
		/// without gaps from 1023 (this property) to 1121 (ForecastValM1_2C), in the same order as
		/// the properties.
		/// </summary>
		public double DiffPctForecastActualValM3
		{
			get
			{
				// Percentage fields are read through GetPercent, not GetDouble, while the setter
				// stores the raw double through Set. Keep the percent fields on GetPercent so they
				// are read the same way as the other percentage properties.
				return this.GetPercent(1023); // Diff. in percent forecast / actual amount per March
			}
			set
			{
				this.Set(1023, value);
			}
		}
		/// <summary>
		/// The percentage amount months in this part use 1020 + n. For example, April is 1024.
		/// </summary>
		public double DiffPctForecastActualValM4
		{
			get
			{
				return this.GetPercent(1024); // Diff. in percent forecast / actual amount per April
			}
			set
			{
				this.Set(1024, value);
			}
		}
		public double DiffPctForecastActualValM5
		{
			get
			{
				return this.GetPercent(1025); // Diff. in percent forecast / actual amount per May
			}
			set
			{
				this.Set(1025, value);
			}
		}
		public double DiffPctForecastActualValM6
		{
			get
			{
				return this.GetPercent(1026); // Diff. in percent forecast / actual amount per June
			}
			set
			{
				this.Set(1026, value);
			}
		}
		public double DiffPctForecastActualValM7
		{
			get
			{
				return this.GetPercent(1027); // Diff. in percent forecast / actual amount per July
			}
			set
			{
				this.Set(1027, value);
			}
		}
		public double DiffPctForecastActualValM8
		{
			get
			{
				return this.GetPercent(1028); // Diff. in percent forecast / actual amount per August
			}
			set
			{
				this.Set(1028, value);
			}
		}
		public double DiffPctForecastActualValM9
		{
			get
			{
				return this.GetPercent(1029); // Diff. in percent forecast / actual amount per September
			}
			set
			{
				this.Set(1029, value);
			}
		}
		public double DiffPctForecastActualValM10
		{
			get
			{
				return this.GetPercent(1030); // Diff. in percent forecast / actual amount per October
			}
			set
			{
				this.Set(1030, value);
			}
		}
		public double DiffPctForecastActualValM11
		{
			get
			{
				return this.GetPercent(1031); // Diff. in percent forecast / actual amount per November
			}
			set
			{
				this.Set(1031, value);
			}
		}
		public double DiffPctForecastActualValM12
		{
			get
			{
				return this.GetPercent(1032); // Diff. in percent forecast / actual amount per December
			}
			set
			{
				this.Set(1032, value);
			}
		}
		/// <summary>
		/// The quantity differences from 1033 to 1051 are read through GetDouble, not GetPercent.
		/// They hold absolute differences. Each percentage counterpart sits 19 numbers higher, so
		/// year 1033 pairs with 1052.
		/// </summary>
		public double DiffForecastActualQtyY
		{
			get
			{
				return this.GetDouble(1033); // Diff. Forecast/Actual qty per year
			}
			set
			{
				this.Set(1033, value);
			}
		}
		public double DiffForecastActualQtyHY1
		{
			get
			{
				return this.GetDouble(1034); // Diff. Forecast/Actual qty per half year 1
			}
			set
			{
				this.Set(1034, value);
			}
		}
		public double DiffForecastActualQtyHY2
		{
			get
			{
				return this.GetDouble(1035); // Diff. Forecast/Actual qty per half year 2
			}
			set
			{
				this.Set(1035, value);
			}
		}
		public double DiffForecastActualQtyQ1
		{
			get
			{
				return this.GetDouble(1036); // Diff. Forecast/Actual qty per Q1
			}
			set
			{
				this.Set(1036, value);
			}
		}
		public double DiffForecastActualQtyQ2
		{
			get
			{
				return this.GetDouble(1037); // Diff. Forecast/Actual qty per Q2
			}
			set
			{
				this.Set(1037, value);
			}
		}
		public double DiffForecastActualQtyQ3
		{
			get
			{
				return this.GetDouble(1038); // Diff. Forecast/Actual qty per Q3
			}
			set
			{
				this.Set(1038, value);
			}
		}
		public double DiffForecastActualQtyQ4
		{
			get
			{
				return this.GetDouble(1039); // Diff. Forecast/Actual qty per Q4
			}
			set
			{
				this.Set(1039, value);
			}
		}
		/// <summary>
		/// The quantity months use 1039 + n. For example, January is 1040 and December is 1051.
		/// </summary>
		public double DiffForecastActualQtyM1
		{
			get
			{
				return this.GetDouble(1040); // Diff. Forecast/Actual qty per January
			}
			set
			{
				this.Set(1040, value);
			}
		}
		public double DiffForecastActualQtyM2
		{
			get
			{
				return this.GetDouble(1041); // Diff. Forecast/Actual qty per February
			}
			set
			{
				this.Set(1041, value);
			}
		}
		public double DiffForecastActualQtyM3
		{
			get
			{
				return this.GetDouble(1042); // Diff. Forecast/Actual qty per March
			}
			set
			{
				this.Set(1042, value);
			}
		}
		public double DiffForecastActualQtyM4
		{
			get
			{
				return this.GetDouble(1043); // Diff. Forecast/Actual qty per April
			}
			set
			{
				this.Set(1043, value);
			}
		}
		public double DiffForecastActualQtyM5
		{
			get
			{
				return this.GetDouble(1044); // Diff. Forecast/Actual qty per May
			}
			set
			{
				this.Set(1044, value);
			}
		}
		public double DiffForecastActualQtyM6
		{
			get
			{
				return this.GetDouble(1045); // Diff. Forecast/Actual qty per June
			}
			set
			{
				this.Set(1045, value);
			}
		}
		public double DiffForecastActualQtyM7
		{
			get
			{
				return this.GetDouble(1046); // Diff. Forecast/Actual qty per July
			}
			set
			{
				this.Set(1046, value);
			}
		}
		public double DiffForecastActualQtyM8
		{
			get
			{
				return this.GetDouble(1047); // Diff. Forecast/Actual qty per August
			}
			set
			{
				this.Set(1047, value);
			}
		}
		public double DiffForecastActualQtyM9
		{
			get
			{
				return this.GetDouble(1048); // Diff. Forecast/Actual qty per September
			}
			set
			{
				this.Set(1048, value);
			}
		}
		public double DiffForecastActualQtyM10
		{
			get
			{
				return this.GetDouble(1049); // Diff. Forecast/Actual qty per October
			}
			set
			{
				this.Set(1049, value);
			}
		}
		public double DiffForecastActualQtyM11
		{
			get
			{
				return this.GetDouble(1050); // Diff. Forecast/Actual qty per November
			}
			set
			{
				this.Set(1050, value);
			}
		}
		public double DiffForecastActualQtyM12
		{
			get
			{
				return this.GetDouble(1051); // Diff. Forecast/Actual qty per December
			}
			set
			{
				this.Set(1051, value);
			}
		}
		/// <summary>
		/// The percentage quantity differences start at 1052. Each one mirrors the absolute
		/// difference 19 numbers lower, so January 1059 pairs with 1040.
		/// </summary>
		public double DiffPctForecastActualQtyY
		{
			get
			{
				return this.GetPercent(1052); // Diff. in percent forecast / actual qty per year
			}
			set
			{
				this.Set(1052, value);
			}
		}
		public double DiffPctForecastActualQtyHY1
		{
			get
			{
				return this.GetPercent(1053); // Diff. in percent forecast / actual qty per half year 1
			}
			set
			{
				this.Set(1053, value);
			}
		}
		public double DiffPctForecastActualQtyHY2
		{
			get
			{
				return this.GetPercent(1054); // Diff. in percent forecast / actual qty per half year 2
			}
			set
			{
				this.Set(1054, value);
			}
		}
		public double DiffPctForecastActualQtyQ1
		{
			get
			{
				return this.GetPercent(1055); // Diff. in percent forecast / actual qty per Q1
			}
			set
			{
				this.Set(1055, value);
			}
		}
		public double DiffPctForecastActualQtyQ2
		{
			get
			{
				return this.GetPercent(1056); // Diff. in percent forecast / actual qty per Q2
			}
			set
			{
				this.Set(1056, value);
			}
		}
		public double DiffPctForecastActualQtyQ3
		{
			get
			{
				return this.GetPercent(1057); // Diff. in percent forecast / actual qty per Q3
			}
			set
			{
				this.Set(1057, value);
			}
		}
		public double DiffPctForecastActualQtyQ4
		{
			get
			{
				return this.GetPercent(1058); // Diff. in percent forecast / actual qty per Q4
			}
			set
			{
				this.Set(1058, value);
			}
		}
		/// <summary>
		/// The percentage quantity months use 1058 + n. For example, January is 1059 and December
		/// is 1070.
		/// </summary>
		public double DiffPctForecastActualQtyM1
		{
			get
			{
				return this.GetPercent(1059); // Diff. in percent forecast / actual qty per January
			}
			set
			{
				this.Set(1059, value);
			}
		}
		public double DiffPctForecastActualQtyM2
		{
			get
			{
				return this.GetPercent(1060); // Diff. in percent forecast / actual qty per February
			}
			set
			{
				this.Set(1060, value);
			}
		}
		public double DiffPctForecastActualQtyM3
		{
			get
			{
				return this.GetPercent(1061); // Diff. in percent forecast / actual qty per March
			}
			set
			{
				this.Set(1061, value);
			}
		}
		public double DiffPctForecastActualQtyM4
		{
			get
			{
				return this.GetPercent(1062); // Diff. in percent forecast / actual qty per April
			}
			set
			{
				this.Set(1062, value);
			}
		}
		public double DiffPctForecastActualQtyM5
		{
			get
			{
				return this.GetPercent(1063); // Diff. in percent forecast / actual qty per May
			}
			set
			{
				this.Set(1063, value);
			}
		}
		public double DiffPctForecastActualQtyM6
		{
			get
			{
				return this.GetPercent(1064); // Diff. in percent forecast / actual qty per June
			}
			set
			{
				this.Set(1064, value);
			}
		}
		public double DiffPctForecastActualQtyM7
		{
			get
			{
				return this.GetPercent(1065); // Diff. in percent forecast / actual qty per July
			}
			set
			{
				this.Set(1065, value);
			}
		}
		public double DiffPctForecastActualQtyM8
		{
			get
			{
				return this.GetPercent(1066); // Diff. in percent forecast / actual qty per August
			}
			set
			{
				this.Set(1066, value);
			}
		}
		public double DiffPctForecastActualQtyM9
		{
			get
			{
				return this.GetPercent(1067); // Diff. in percent forecast / actual qty per September
			}
			set
			{
				this.Set(1067, value);
			}
		}
		public double DiffPctForecastActualQtyM10
		{
			get
			{
				return this.GetPercent(1068); // Diff. in percent forecast / actual qty per October
			}
			set
			{
				this.Set(1068, value);
			}
		}
		public double DiffPctForecastActualQtyM11
		{
			get
			{
				return this.GetPercent(1069); // Diff. in percent forecast / actual qty per November
			}
			set
			{
				this.Set(1069, value);
			}
		}
		public double DiffPctForecastActualQtyM12
		{
			get
			{
				return this.GetPercent(1070); // Diff. in percent forecast / actual qty per December
			}
			set
			{
				this.Set(1070, value);
			}
		}
		/// <summary>
		/// Month is the only integer field in this part and is read through GetInt32. It is the
		/// month that MonthActualVal and MonthActualQty refer to.
		/// </summary>
		public int Month
		{
			get
			{
				return this.GetInt32(1071); // Month
			}
			set
			{
				this.Set(1071, value);
			}
		}
		/// <summary>
		/// This holds the actual amount for the month stored in Month, separate from the per-month
		/// ActualValM..._2C fields.
		/// </summary>
		public double MonthActualVal
		{
			get
			{
				return this.GetDouble(1072); // Month actual amount.
			}
			set
			{
				this.Set(1072, value);
			}
		}
		/// <summary>
		/// This holds the actual quantity for the month stored in Month. It is read as a double
		/// like the other quantities.
		/// </summary>
		public double MonthActualQty
		{
			get
			{
				return this.GetDouble(1073); // Month actual qty.
			}
			set
			{
				this.Set(1073, value);
			}
		}
		/// <summary>
		/// PlannedTargetValY_2C and every ActualVal..._2C property read and write a string through
		/// Get, while the Planned and Forecast _2C properties use double. Callers must parse these
		/// values themselves, and the string and double properties cannot be swapped without
		/// changing their callers.
		/// </summary>
		public string PlannedTargetValY_2C
		{
			get
			{
				return this.Get(1074); // Planned target amount per year
			}
			set
			{
				this.Set(1074, value);
			}
		}
		public string ApproxVal_2C
		{
			get
			{
				return this.Get(1075); // Approx. amount
			}
			set
			{
				this.Set(1075, value);
			}
		}
		/// <summary>
		/// The actual amounts with the _2C suffix are strings here, unlike the double
		/// DiffForecastActual fields. Arithmetic across the two groups needs an explicit
		/// conversion.
		/// </summary>
		public string ActualValY_2C
		{
			get
			{
				return this.Get(1076); // Actual amount per year
			}
			set
			{
				this.Set(1076, value);
			}
		}
		public string ActualValHY1_2C
		{
			get
			{
				return this.Get(1077); // Actual amount per half year 1
			}
			set
			{
				this.Set(1077, value);
			}
		}
		public string ActualValHY2_2C
		{
			get
			{
				return this.Get(1078); // Actual amount per half year 2
			}
			set
			{
				this.Set(1078, value);
			}
		}
		/// <summary>
		/// The quarters follow the half years in the same layout used by every group in this class.
		/// </summary>
		public string ActualValQ1_2C
		{
			get
			{
				return this.Get(1079); // Actual amount per Q1
			}
			set
			{
				this.Set(1079, value);
			}
		}
		public string ActualValQ2_2C
		{
			get
			{
				return this.Get(1080); // Actual amount per Q2
			}
			set
			{
				this.Set(1080, value);
			}
		}
		public string ActualValQ3_2C
		{
			get
			{
				return this.Get(1081); // Actual amount per Q3
			}
			set
			{
				this.Set(1081, value);
			}
		}
		public string ActualValQ4_2C
		{
			get
			{
				return this.Get(1082); // Actual amount per Q4
			}
			set
			{
				this.Set(1082, value);
			}
		}
		/// <summary>
		/// The months for the actual amounts with the _2C suffix use 1082 + n. For example, January
		/// is 1083 and December is 1094.
		/// </summary>
		public string ActualValM1_2C
		{
			get
			{
				return this.Get(1083); // Actual amount per January
			}
			set
			{
				this.Set(1083, value);
			}
		}
		public string ActualValM2_2C
		{
			get
			{
				return this.Get(1084); // Actual amount per February
			}
			set
			{
				this.Set(1084, value);
			}
		}
		public string ActualValM3_2C
		{
			get
			{
				return this.Get(1085); // Actual amount per March
			}
			set
			{
				this.Set(1085, value);
			}
		}
		public string ActualValM4_2C
		{
			get
			{
				return this.Get(1086); // Actual amount per April
			}
			set
			{
				this.Set(1086, value);
			}
		}
		public string ActualValM5_2C
		{
			get
			{
				return this.Get(1087); // Actual amount per May
			}
			set
			{
				this.Set(1087, value);
			}
		}
		public string ActualValM6_2C
		{
			get
			{
				return this.Get(1088); // Actual amount per June
			}
			set
			{
				this.Set(1088, value);
			}
		}
		public string ActualValM7_2C
		{
			get
			{
				return this.Get(1089); // Actual amount per July
			}
			set
			{
				this.Set(1089, value);
			}
		}
		public string ActualValM8_2C
		{
			get
			{
				return this.Get(1090); // Actual amount per August
			}
			set
			{
				this.Set(1090, value);
			}
		}
		public string ActualValM9_2C
		{
			get
			{
				return this.Get(1091); // Actual amount per September
			}
			set
			{
				this.Set(1091, value);
			}
		}
		public string ActualValM10_2C
		{
			get
			{
				return this.Get(1092); // Actual amount per October
			}
			set
			{
				this.Set(1092, value);
			}
		}
		public string ActualValM11_2C
		{
			get
			{
				return this.Get(1093); // Actual amount per November
			}
			set
			{
				this.Set(1093, value);
			}
		}
		public string ActualValM12_2C
		{
			get
			{
				return this.Get(1094); // Actual amount per December
			}
			set
			{
				this.Set(1094, value);
			}
		}
		/// <summary>
		/// The planned amounts with the _2C suffix take fields 1095 to 1113 in the order year, HY1,
		/// HY2, Q1 to Q4, then M1 to M12. That is 19 fields, so the month n field is 1101 + n. For
		/// example, M3 is 1104.
		/// </summary>
		public double PlannedValY_2C
		{
			get
			{
				return this.GetDouble(1095); // Planned amount per year
			}
			set
			{
				this.Set(1095, value);
			}
		}
		public double PlannedValHY1_2C
		{
			get
			{
				return this.GetDouble(1096); // Planned amount per half year 1
			}
			set
			{
				this.Set(1096, value);
			}
		}
		public double PlannedValHY2_2C
		{
			get
			{
				return this.GetDouble(1097); // Planned amount per half year 2
			}
			set
			{
				this.Set(1097, value);
			}
		}
		public double PlannedValQ1_2C
		{
			get
			{
				return this.GetDouble(1098); // Planned amount per Q1
			}
			set
			{
				this.Set(1098, value);
			}
		}
		public double PlannedValQ2_2C
		{
			get
			{
				return this.GetDouble(1099); // Planned amount per Q2
			}
			set
			{
				this.Set(1099, value);
			}
		}
		public double PlannedValQ3_2C
		{
			get
			{
				return this.GetDouble(1100); // Planned amount per Q3
			}
			set
			{
				this.Set(1100, value);
			}
		}
		public double PlannedValQ4_2C
		{
			get
			{
				return this.GetDouble(1101); // Planned amount per Q4
			}
			set
			{
				this.Set(1101, value);
			}
		}
		public double PlannedValM1_2C
		{
			get
			{
				return this.GetDouble(1102); // Planned amount per January
			}
			set
			{
				this.Set(1102, value);
			}
		}
		public double PlannedValM2_2C
		{
			get
			{
				return this.GetDouble(1103); // Planned amount per February
			}
			set
			{
				this.Set(1103, value);
			}
		}
		public double PlannedValM3_2C
		{
			get
			{
				return this.GetDouble(1104); // Planned amount per March
			}
			set
			{
				this.Set(1104, value);
			}
		}
		public double PlannedValM4_2C
		{
			get
			{
				return this.GetDouble(1105); // Planned amount per April
			}
			set
			{
				this.Set(1105, value);
			}
		}
		public double PlannedValM5_2C
		{
			get
			{
				return this.GetDouble(1106); // Planned amount per May
			}
			set
			{
				this.Set(1106, value);
			}
		}
		public double PlannedValM6_2C
		{
			get
			{
				return this.GetDouble(1107); // Planned amount per June
			}
			set
			{
				this.Set(1107, value);
			}
		}
		public double PlannedValM7_2C
		{
			get
			{
				return this.GetDouble(1108); // Planned amount per July
			}
			set
			{
				this.Set(1108, value);
			}
		}
		public double PlannedValM8_2C
		{
			get
			{
				return this.GetDouble(1109); // Planned amount per August
			}
			set
			{
				this.Set(1109, value);
			}
		}
		public double PlannedValM9_2C
		{
			get
			{
				return this.GetDouble(1110); // Planned amount per September
			}
			set
			{
				this.Set(1110, value);
			}
		}
		public double PlannedValM10_2C
		{
			get
			{
				return this.GetDouble(1111); // Planned amount per October
			}
			set
			{
				this.Set(1111, value);
			}
		}
		public double PlannedValM11_2C
		{
			get
			{
				return this.GetDouble(1112); // Planned amount per November
			}
			set
			{
				this.Set(1112, value);
			}
		}
		public double PlannedValM12_2C
		{
			get
			{
				return this.GetDouble(1113); // Planned amount per December
			}
			set
			{
				this.Set(1113, value);
			}
		}
		/// <summary>
		/// The forecast amounts with the _2C suffix follow the same 19-field layout starting at
		/// 1114. Month n is 1120 + n, so M1 is 1121.
		/// </summary>
		public double ForecastValY_2C
		{
			get
			{
				return this.GetDouble(1114); // Forecast amount per year
			}
			set
			{
				this.Set(1114, value);
			}
		}
		public double ForecastValHY1_2C
		{
			get
			{
				return this.GetDouble(1115); // Forecast amount per half year 1
			}
			set
			{
				this.Set(1115, value);
			}
		}
		public double ForecastValHY2_2C
		{
			get
			{
				return this.GetDouble(1116); // Forecast amount per half year 2
			}
			set
			{
				this.Set(1116, value);
			}
		}
		public double ForecastValQ1_2C
		{
			get
			{
				return this.GetDouble(1117); // Forecast amount per Q1
			}
			set
			{
				this.Set(1117, value);
			}
		}
		public double ForecastValQ2_2C
		{
			get
			{
				return this.GetDouble(1118); // Forecast amount per Q2
			}
			set
			{
				this.Set(1118, value);
			}
		}
		public double ForecastValQ3_2C
		{
			get
			{
				return this.GetDouble(1119); // Forecast amount per Q3
			}
			set
			{
				this.Set(1119, value);
			}
		}
		public double ForecastValQ4_2C
		{
			get
			{
				return this.GetDouble(1120); // Forecast amount per Q4
			}
			set
			{
				this.Set(1120, value);
			}
		}
		public double ForecastValM1_2C
		{
			get
			{
				return this.GetDouble(1121); // Forecast amount per January
			}
			set
			{
				this.Set(1121, value);
			}
		}
	}
}
