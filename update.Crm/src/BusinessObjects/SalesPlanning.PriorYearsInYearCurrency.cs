#pragma warning disable

using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;

namespace update.Crm.BusinessObjects
{
	public partial class SalesPlanning : BusinessObjectBase
	{
		/// <summary>
		/// Each property reads and writes one numeric field id. The ids run in one unbroken
		/// sequence through this file, so renumbering or inserting a property would shift every
		/// later mapping.
		/// </summary>
		public double ForecastValM2_2C
		{
			// The month number in the name lines up with the id, as 1120 plus the month. For
			// example, M2 is 1122 and M12 is 1132, so a new month property must keep that offset.
			get { return this.GetDouble(1122); }
			// The setter uses the same id as the getter. If they differed, one field would be
			// written and another read, and neither call would raise an error.
			set { this.Set(1122, value); }
		}

		public double ForecastValM3_2C
		{
			get { return this.GetDouble(1123); }
			set { this.Set(1123, value); }
		}

		public double ForecastValM4_2C
		{
			get { return this.GetDouble(1124); }
			set { this.Set(1124, value); }
		}

		public double ForecastValM5_2C
		{
			// Because the property type is double, Set here binds at compile time to the overload
			// that accepts a double. The string properties below bind to the string overload, so
			// the one name Set stores two kinds of value.
			get { return this.GetDouble(1125); }
			set { this.Set(1125, value); }
		}

		public double ForecastValM6_2C
		{
			get { return this.GetDouble(1126); }
			set { this.Set(1126, value); }
		}

		public double ForecastValM7_2C
		{
			get { return this.GetDouble(1127); }
			set { this.Set(1127, value); }
		}

		public double ForecastValM8_2C
		{
			get { return this.GetDouble(1128); }
			// The double passes through without any rounding or scaling here, so any such
			// treatment comes only from GetDouble and Set.
			set { this.Set(1128, value); }
		}

		public double ForecastValM9_2C
		{
			get { return this.GetDouble(1129); }
			set { this.Set(1129, value); }
		}

		public double ForecastValM10_2C
		{
			get { return this.GetDouble(1130); }
			set { this.Set(1130, value); }
		}

		public double ForecastValM11_2C
		{
			get { return this.GetDouble(1131); }
			set { this.Set(1131, value); }
		}

		/// <summary>
		/// This is the last double-typed field in this part. From 1133 onward every value goes
		/// through the string Get and Set.
		/// </summary>
		public double ForecastValM12_2C
		{
			get { return this.GetDouble(1132); }
			// Assigning a string to this property does not compile, so a caller that fills these
			// months from text must convert it to a double first.
			set { this.Set(1132, value); }
		}

		/// <summary>
		/// The prior-year figures from here on are strings, not doubles like the forecast months
		/// above. Any arithmetic on them must parse them first, and the parse must handle whatever
		/// text was stored.
		/// </summary>
		public string PPY_ActualValY_2C
		{
			// The getter returns whatever Get yields and adds no default value, trimming or null
			// check.
			get { return Get(1133); }
			// Setting null or an empty string passes straight through to Set, because nothing here
			// rejects it.
			set { Set(1133, value); }
		}

		public string PPY_ActualValHY1_2C
		{
			get { return Get(1134); }
			set { Set(1134, value); }
		}

		public string PPY_ActualValHY2_2C
		{
			get { return Get(1135); }
			set { Set(1135, value); }
		}

		public string PPY_ActualValQ1_2C
		{
			// The PPY actual block runs from 1133 to 1151. The year is 1133, the half-years are
			// 1134 and 1135, and quarter q is 1135 + q, so Q2 is 1137.
			get { return Get(1136); }
			set { Set(1136, value); }
		}

		public string PPY_ActualValQ2_2C
		{
			get { return Get(1137); }
			set { Set(1137, value); }
		}

		public string PPY_ActualValQ3_2C
		{
			get { return Get(1138); }
			set { Set(1138, value); }
		}

		public string PPY_ActualValQ4_2C
		{
			get { return Get(1139); }
			set { Set(1139, value); }
		}

		public string PPY_ActualValM1_2C
		{
			// Month n of the PPY actual block is 1139 + n, so M1 is 1140 and M12 is 1151.
			get { return Get(1140); }
			set { Set(1140, value); }
		}

		public string PPY_ActualValM2_2C
		{
			get { return Get(1141); }
			set { Set(1141, value); }
		}

		public string PPY_ActualValM3_2C
		{
			get { return Get(1142); }
			set { Set(1142, value); }
		}

		public string PPY_ActualValM4_2C
		{
			get { return Get(1143); }
			set { Set(1143, value); }
		}

		public string PPY_ActualValM5_2C
		{
			get { return Get(1144); }
			set { Set(1144, value); }
		}

		public string PPY_ActualValM6_2C
		{
			get { return Get(1145); }
			set { Set(1145, value); }
		}

		public string PPY_ActualValM7_2C
		{
			get { return Get(1146); }
			set { Set(1146, value); }
		}

		public string PPY_ActualValM8_2C
		{
			get { return Get(1147); }
			set { Set(1147, value); }
		}

		public string PPY_ActualValM9_2C
		{
			get { return Get(1148); }
			set { Set(1148, value); }
		}

		public string PPY_ActualValM10_2C
		{
			get { return Get(1149); }
			set { Set(1149, value); }
		}

		public string PPY_ActualValM11_2C
		{
			get { return Get(1150); }
			set { Set(1150, value); }
		}

		public string PPY_ActualValM12_2C
		{
			get { return Get(1151); }
			// Id 1151 is the last PPY actual field, and 1151 - 1133 + 1 = 19 fields.
			set { Set(1151, value); }
		}

		/// <summary>
		/// This single id sits between two 19-id blocks. It is the only reason the PY_ActualVal
		/// block starts at 1153 rather than 1152, so removing it would misalign nothing else but
		/// would leave a gap.
		/// </summary>
		public string PY_ApproxVal_2C
		{
			// PY_ApproxVal_2C has no year, half-year, quarter or month variants, and it is the
			// only lone id in this range.
			get { return Get(1152); }
			set { Set(1152, value); }
		}

		/// <summary>
		/// This block starts at 1153 and its M12 is 1171. The planned block follows directly at
		/// 1172.
		/// </summary>
		public string PY_ActualValY_2C
		{
			get { return Get(1153); }
			set { Set(1153, value); }
		}

		public string PY_ActualValHY1_2C
		{
			get { return Get(1154); }
			set { Set(1154, value); }
		}

		public string PY_ActualValHY2_2C
		{
			get { return Get(1155); }
			set { Set(1155, value); }
		}

		public string PY_ActualValQ1_2C
		{
			// Quarter q here is 1155 + q, so Q1 is 1156. Each PY actual field is 20 ids after its
			// PPY actual counterpart because of the lone id 1152; for example, 1136 + 20 = 1156.
			get { return Get(1156); }
			set { Set(1156, value); }
		}

		public string PY_ActualValQ2_2C
		{
			get { return Get(1157); }
			set { Set(1157, value); }
		}

		public string PY_ActualValQ3_2C
		{
			get { return Get(1158); }
			set { Set(1158, value); }
		}

		public string PY_ActualValQ4_2C
		{
			get { return Get(1159); }
			set { Set(1159, value); }
		}

		public string PY_ActualValM1_2C
		{
			get { return Get(1160); }
			set { Set(1160, value); }
		}

		public string PY_ActualValM2_2C
		{
			get { return Get(1161); }
			set { Set(1161, value); }
		}

		public string PY_ActualValM3_2C
		{
			get { return Get(1162); }
			set { Set(1162, value); }
		}

		public string PY_ActualValM4_2C
		{
			get { return Get(1163); }
			set { Set(1163, value); }
		}

		public string PY_ActualValM5_2C
		{
			// M5 of the PY actual block is 1159 + 5 = 1164.
			get { return Get(1164); }
			set { Set(1164, value); }
		}

		public string PY_ActualValM6_2C
		{
			get { return Get(1165); }
			set { Set(1165, value); }
		}

		public string PY_ActualValM7_2C
		{
			get { return Get(1166); }
			set { Set(1166, value); }
		}

		public string PY_ActualValM8_2C
		{
			get { return Get(1167); }
			set { Set(1167, value); }
		}

		public string PY_ActualValM9_2C
		{
			get { return Get(1168); }
			set { Set(1168, value); }
		}

		public string PY_ActualValM10_2C
		{
			get { return Get(1169); }
			set { Set(1169, value); }
		}

		public string PY_ActualValM11_2C
		{
			get { return Get(1170); }
			set { Set(1170, value); }
		}

		public string PY_ActualValM12_2C
		{
			get { return Get(1171); }
			set { Set(1171, value); }
		}

		/// <summary>
		/// This block starts at 1172, and month n maps to 1178 + n. For example, M12 is 1190.
		/// </summary>
		public string PY_PlannedValY_2C
		{
			get { return Get(1172); }
			// The planned block comes nineteen after the actual block, so PY_PlannedValY_2C is
			// 1153 + 19 = 1172.
			set { Set(1172, value); }
		}

		public string PY_PlannedValHY1_2C
		{
			get { return Get(1173); }
			set { Set(1173, value); }
		}

		public string PY_PlannedValHY2_2C
		{
			get { return Get(1174); }
			set { Set(1174, value); }
		}

		public string PY_PlannedValQ1_2C
		{
			get { return Get(1175); }
			set { Set(1175, value); }
		}

		public string PY_PlannedValQ2_2C
		{
			get { return Get(1176); }
			set { Set(1176, value); }
		}

		public string PY_PlannedValQ3_2C
		{
			get { return Get(1177); }
			set { Set(1177, value); }
		}

		public string PY_PlannedValQ4_2C
		{
			get { return Get(1178); }
			set { Set(1178, value); }
		}

		public string PY_PlannedValM1_2C
		{
			// M1 at 1179 directly follows Q4 at 1178, so there is no gap between the quarters and
			// the months.
			get { return Get(1179); }
			set { Set(1179, value); }
		}

		public string PY_PlannedValM2_2C
		{
			get { return Get(1180); }
			set { Set(1180, value); }
		}

		public string PY_PlannedValM3_2C
		{
			get { return Get(1181); }
			set { Set(1181, value); }
		}

		public string PY_PlannedValM4_2C
		{
			get { return Get(1182); }
			set { Set(1182, value); }
		}

		public string PY_PlannedValM5_2C
		{
			get { return Get(1183); }
			set { Set(1183, value); }
		}

		public string PY_PlannedValM6_2C
		{
			get { return Get(1184); }
			set { Set(1184, value); }
		}

		public string PY_PlannedValM7_2C
		{
			get { return Get(1185); }
			set { Set(1185, value); }
		}

		public string PY_PlannedValM8_2C
		{
			get { return Get(1186); }
			set { Set(1186, value); }
		}

		public string PY_PlannedValM9_2C
		{
			get { return Get(1187); }
			set { Set(1187, value); }
		}

		public string PY_PlannedValM10_2C
		{
			get { return Get(1188); }
			set { Set(1188, value); }
		}

		public string PY_PlannedValM11_2C
		{
			get { return Get(1189); }
			set { Set(1189, value); }
		}

		public string PY_PlannedValM12_2C
		{
			get { return Get(1190); }
			set { Set(1190, value); }
		}

		/// <summary>
		/// This block starts at 1191, and month n maps to 1197 + n. For example, M3 is 1200.
		/// </summary>
		public string PY_ForecastValY_2C
		{
			get { return Get(1191); }
			// The forecast block starts nineteen after the planned block, at 1172 + 19 = 1191.
			set { Set(1191, value); }
		}

		public string PY_ForecastValHY1_2C
		{
			get { return Get(1192); }
			set { Set(1192, value); }
		}

		public string PY_ForecastValHY2_2C
		{
			get { return Get(1193); }
			set { Set(1193, value); }
		}

		public string PY_ForecastValQ1_2C
		{
			get { return Get(1194); }
			set { Set(1194, value); }
		}

		public string PY_ForecastValQ2_2C
		{
			get { return Get(1195); }
			set { Set(1195, value); }
		}

		public string PY_ForecastValQ3_2C
		{
			get { return Get(1196); }
			set { Set(1196, value); }
		}

		public string PY_ForecastValQ4_2C
		{
			get { return Get(1197); }
			set { Set(1197, value); }
		}

		public string PY_ForecastValM1_2C
		{
			get { return Get(1198); }
			set { Set(1198, value); }
		}

		public string PY_ForecastValM2_2C
		{
			get { return Get(1199); }
			set { Set(1199, value); }
		}

		public string PY_ForecastValM3_2C
		{
			get { return Get(1200); }
			set { Set(1200, value); }
		}

		public string PY_ForecastValM4_2C
		{
			get { return Get(1201); }
			set { Set(1201, value); }
		}

		public string PY_ForecastValM5_2C
		{
			get { return Get(1202); }
			set { Set(1202, value); }
		}

		public string PY_ForecastValM6_2C
		{
			get { return Get(1203); }
			set { Set(1203, value); }
		}

		public string PY_ForecastValM7_2C
		{
			get { return Get(1204); }
			set { Set(1204, value); }
		}

		public string PY_ForecastValM8_2C
		{
			get { return Get(1205); }
			set { Set(1205, value); }
		}

		public string PY_ForecastValM9_2C
		{
			get { return Get(1206); }
			set { Set(1206, value); }
		}

		public string PY_ForecastValM10_2C
		{
			get { return Get(1207); }
			set { Set(1207, value); }
		}

		public string PY_ForecastValM11_2C
		{
			get { return Get(1208); }
			set { Set(1208, value); }
		}

		public string PY_ForecastValM12_2C
		{
			// Id 1209 closes the forecast block, and the next id, 1210, starts the first
			// difference block.
			get { return Get(1209); }
			set { Set(1209, value); }
		}

		/// <summary>
		/// The difference values are held as text like the figures they compare. Nothing here
		/// computes them; whatever sets them decides their format.
		/// </summary>
		public string DiffPPY_ActualValY_2C
		{
			get { return Get(1210); }
			set { Set(1210, value); }
		}

		public string DiffPPY_ActualValHY1_2C
		{
			get { return Get(1211); }
			set { Set(1211, value); }
		}

		public string DiffPPY_ActualValHY2_2C
		{
			get { return Get(1212); }
			set { Set(1212, value); }
		}

		public string DiffPPY_ActualValQ1_2C
		{
			// Quarter q of the DiffPPY actual block is 1212 + q, so Q1 is 1213 and Q4 is 1216.
			get { return Get(1213); }
			set { Set(1213, value); }
		}

		public string DiffPPY_ActualValQ2_2C
		{
			get { return Get(1214); }
			set { Set(1214, value); }
		}

		public string DiffPPY_ActualValQ3_2C
		{
			get { return Get(1215); }
			set { Set(1215, value); }
		}

		public string DiffPPY_ActualValQ4_2C
		{
			get { return Get(1216); }
			set { Set(1216, value); }
		}

		public string DiffPPY_ActualValM1_2C
		{
			// Month n here is 1216 + n, so M1 is 1217 and M12 is 1228.
			get { return Get(1217); }
			set { Set(1217, value); }
		}

		public string DiffPPY_ActualValM2_2C
		{
			get { return Get(1218); }
			set { Set(1218, value); }
		}

		public string DiffPPY_ActualValM3_2C
		{
			get { return Get(1219); }
			set { Set(1219, value); }
		}

		public string DiffPPY_ActualValM4_2C
		{
			get { return Get(1220); }
			set { Set(1220, value); }
		}

		public string DiffPPY_ActualValM5_2C
		{
			get { return Get(1221); }
			set { Set(1221, value); }
		}

		public string DiffPPY_ActualValM6_2C
		{
			get { return Get(1222); }
			set { Set(1222, value); }
		}

		public string DiffPPY_ActualValM7_2C
		{
			get { return Get(1223); }
			set { Set(1223, value); }
		}

		public string DiffPPY_ActualValM8_2C
		{
			get { return Get(1224); }
			set { Set(1224, value); }
		}

		public string DiffPPY_ActualValM9_2C
		{
			get { return Get(1225); }
			set { Set(1225, value); }
		}

		public string DiffPPY_ActualValM10_2C
		{
			get { return Get(1226); }
			set { Set(1226, value); }
		}

		public string DiffPPY_ActualValM11_2C
		{
			get { return Get(1227); }
			set { Set(1227, value); }
		}

		public string DiffPPY_ActualValM12_2C
		{
			get { return Get(1228); }
			set { Set(1228, value); }
		}

		/// <summary>
		/// This block starts at 1229 and ends with M12 at 1247, the same 19-slot layout as the
		/// block before it.
		/// </summary>
		public string DiffPY_ActualValY_2C
		{
			get { return Get(1229); }
			// The DiffPY actual block starts nineteen after the DiffPPY actual block, at 1210 + 19
			// = 1229.
			set { Set(1229, value); }
		}

		public string DiffPY_ActualValHY1_2C
		{
			get { return Get(1230); }
			set { Set(1230, value); }
		}

		public string DiffPY_ActualValHY2_2C
		{
			get { return Get(1231); }
			set { Set(1231, value); }
		}

		public string DiffPY_ActualValQ1_2C
		{
			get { return Get(1232); }
			set { Set(1232, value); }
		}

		public string DiffPY_ActualValQ2_2C
		{
			get { return Get(1233); }
			set { Set(1233, value); }
		}

		public string DiffPY_ActualValQ3_2C
		{
			get { return Get(1234); }
			set { Set(1234, value); }
		}

		public string DiffPY_ActualValQ4_2C
		{
			get { return Get(1235); }
			set { Set(1235, value); }
		}

		public string DiffPY_ActualValM1_2C
		{
			get { return Get(1236); }
			set { Set(1236, value); }
		}

		public string DiffPY_ActualValM2_2C
		{
			get { return Get(1237); }
			set { Set(1237, value); }
		}

		public string DiffPY_ActualValM3_2C
		{
			get { return Get(1238); }
			set { Set(1238, value); }
		}

		public string DiffPY_ActualValM4_2C
		{
			// Month n of this block is 1235 + n, so M4 is 1239.
			get { return Get(1239); }
			set { Set(1239, value); }
		}

		public string DiffPY_ActualValM5_2C
		{
			get { return Get(1240); }
			set { Set(1240, value); }
		}

		public string DiffPY_ActualValM6_2C
		{
			get { return Get(1241); }
			set { Set(1241, value); }
		}

		public string DiffPY_ActualValM7_2C
		{
			get { return Get(1242); }
			set { Set(1242, value); }
		}

		public string DiffPY_ActualValM8_2C
		{
			get { return Get(1243); }
			set { Set(1243, value); }
		}

		public string DiffPY_ActualValM9_2C
		{
			get { return Get(1244); }
			set { Set(1244, value); }
		}

		public string DiffPY_ActualValM10_2C
		{
			get { return Get(1245); }
			set { Set(1245, value); }
		}

		public string DiffPY_ActualValM11_2C
		{
			get { return Get(1246); }
			set { Set(1246, value); }
		}

		public string DiffPY_ActualValM12_2C
		{
			get { return Get(1247); }
			set { Set(1247, value); }
		}

		/// <summary>
		/// This block starts at 1248 and ends with M12 at 1266.
		/// </summary>
		public string DiffPY_PlanForecastValY_2C
		{
			// Each difference block starts nineteen after the one before, as the year ids 1210,
			// 1229, 1248, 1267, 1286, 1305 and 1324 show.
			get { return Get(1248); }
			set { Set(1248, value); }
		}

		public string DiffPY_PlanForecastValHY1_2C
		{
			get { return Get(1249); }
			set { Set(1249, value); }
		}

		public string DiffPY_PlanForecastValHY2_2C
		{
			get { return Get(1250); }
			set { Set(1250, value); }
		}

		public string DiffPY_PlanForecastValQ1_2C
		{
			get { return Get(1251); }
			set { Set(1251, value); }
		}

		public string DiffPY_PlanForecastValQ2_2C
		{
			get { return Get(1252); }
			set { Set(1252, value); }
		}

		public string DiffPY_PlanForecastValQ3_2C
		{
			get { return Get(1253); }
			set { Set(1253, value); }
		}

		public string DiffPY_PlanForecastValQ4_2C
		{
			get { return Get(1254); }
			set { Set(1254, value); }
		}

		public string DiffPY_PlanForecastValM1_2C
		{
			get { return Get(1255); }
			set { Set(1255, value); }
		}

		public string DiffPY_PlanForecastValM2_2C
		{
			get { return Get(1256); }
			set { Set(1256, value); }
		}

		public string DiffPY_PlanForecastValM3_2C
		{
			get { return Get(1257); }
			set { Set(1257, value); }
		}

		public string DiffPY_PlanForecastValM4_2C
		{
			get { return Get(1258); }
			set { Set(1258, value); }
		}

		public string DiffPY_PlanForecastValM5_2C
		{
			// Month n of the DiffPY plan-forecast block is 1254 + n, so M5 is 1259.
			get { return Get(1259); }
			set { Set(1259, value); }
		}

		public string DiffPY_PlanForecastValM6_2C
		{
			get { return Get(1260); }
			set { Set(1260, value); }
		}

		public string DiffPY_PlanForecastValM7_2C
		{
			get { return Get(1261); }
			set { Set(1261, value); }
		}

		public string DiffPY_PlanForecastValM8_2C
		{
			get { return Get(1262); }
			set { Set(1262, value); }
		}

		public string DiffPY_PlanForecastValM9_2C
		{
			get { return Get(1263); }
			set { Set(1263, value); }
		}

		public string DiffPY_PlanForecastValM10_2C
		{
			get { return Get(1264); }
			set { Set(1264, value); }
		}

		public string DiffPY_PlanForecastValM11_2C
		{
			get { return Get(1265); }
			set { Set(1265, value); }
		}

		public string DiffPY_PlanForecastValM12_2C
		{
			get { return Get(1266); }
			set { Set(1266, value); }
		}

		/// <summary>
		/// This block has no PY or PPY prefix, unlike its neighbours. It starts at 1267 and ends
		/// with M12 at 1285.
		/// </summary>
		public string DiffPlanForecastValY_2C
		{
			// Only the prefix tells these names apart from the DiffPY_PlanForecast block, whose
			// year is 1248. The ids differ by 19, and the id alone decides which field is read.
			get { return Get(1267); }
			set { Set(1267, value); }
		}

		public string DiffPlanForecastValHY1_2C
		{
			get { return Get(1268); }
			set { Set(1268, value); }
		}

		public string DiffPlanForecastValHY2_2C
		{
			get { return Get(1269); }
			set { Set(1269, value); }
		}

		public string DiffPlanForecastValQ1_2C
		{
			get { return Get(1270); }
			set { Set(1270, value); }
		}

		public string DiffPlanForecastValQ2_2C
		{
			get { return Get(1271); }
			set { Set(1271, value); }
		}

		public string DiffPlanForecastValQ3_2C
		{
			get { return Get(1272); }
			set { Set(1272, value); }
		}

		public string DiffPlanForecastValQ4_2C
		{
			get { return Get(1273); }
			set { Set(1273, value); }
		}

		public string DiffPlanForecastValM1_2C
		{
			get { return Get(1274); }
			set { Set(1274, value); }
		}

		public string DiffPlanForecastValM2_2C
		{
			get { return Get(1275); }
			set { Set(1275, value); }
		}

		public string DiffPlanForecastValM3_2C
		{
			// M3 of this block is 1273 + 3 = 1276, because month n here is 1273 + n.
			get { return Get(1276); }
			set { Set(1276, value); }
		}

		public string DiffPlanForecastValM4_2C
		{
			get { return Get(1277); }
			set { Set(1277, value); }
		}

		public string DiffPlanForecastValM5_2C
		{
			get { return Get(1278); }
			set { Set(1278, value); }
		}

		public string DiffPlanForecastValM6_2C
		{
			get { return Get(1279); }
			set { Set(1279, value); }
		}

		public string DiffPlanForecastValM7_2C
		{
			get { return Get(1280); }
			set { Set(1280, value); }
		}

		public string DiffPlanForecastValM8_2C
		{
			get { return Get(1281); }
			set { Set(1281, value); }
		}

		public string DiffPlanForecastValM9_2C
		{
			get { return Get(1282); }
			set { Set(1282, value); }
		}

		public string DiffPlanForecastValM10_2C
		{
			get { return Get(1283); }
			set { Set(1283, value); }
		}

		public string DiffPlanForecastValM11_2C
		{
			get { return Get(1284); }
			set { Set(1284, value); }
		}

		public string DiffPlanForecastValM12_2C
		{
			get { return Get(1285); }
			set { Set(1285, value); }
		}

		/// <summary>
		/// This block starts at 1286 and ends with M12 at 1304.
		/// </summary>
		public string DiffPY_PlanActualValY_2C
		{
			// Month n of the DiffPY plan-actual block is 1292 + n, so M1 is 1293 and M12 is 1304.
			get { return Get(1286); }
			set { Set(1286, value); }
		}

		public string DiffPY_PlanActualValHY1_2C
		{
			get { return Get(1287); }
			set { Set(1287, value); }
		}

		public string DiffPY_PlanActualValHY2_2C
		{
			get { return Get(1288); }
			set { Set(1288, value); }
		}

		public string DiffPY_PlanActualValQ1_2C
		{
			get { return Get(1289); }
			set { Set(1289, value); }
		}

		public string DiffPY_PlanActualValQ2_2C
		{
			get { return Get(1290); }
			set { Set(1290, value); }
		}

		public string DiffPY_PlanActualValQ3_2C
		{
			get { return Get(1291); }
			set { Set(1291, value); }
		}

		public string DiffPY_PlanActualValQ4_2C
		{
			get { return Get(1292); }
			set { Set(1292, value); }
		}

		public string DiffPY_PlanActualValM1_2C
		{
			get { return Get(1293); }
			set { Set(1293, value); }
		}

		public string DiffPY_PlanActualValM2_2C
		{
			get { return Get(1294); }
			set { Set(1294, value); }
		}

		public string DiffPY_PlanActualValM3_2C
		{
			get { return Get(1295); }
			set { Set(1295, value); }
		}

		public string DiffPY_PlanActualValM4_2C
		{
			get { return Get(1296); }
			set { Set(1296, value); }
		}

		public string DiffPY_PlanActualValM5_2C
		{
			get { return Get(1297); }
			set { Set(1297, value); }
		}

		public string DiffPY_PlanActualValM6_2C
		{
			get { return Get(1298); }
			set { Set(1298, value); }
		}

		public string DiffPY_PlanActualValM7_2C
		{
			get { return Get(1299); }
			set { Set(1299, value); }
		}

		public string DiffPY_PlanActualValM8_2C
		{
			get { return Get(1300); }
			set { Set(1300, value); }
		}

		public string DiffPY_PlanActualValM9_2C
		{
			get { return Get(1301); }
			set { Set(1301, value); }
		}

		public string DiffPY_PlanActualValM10_2C
		{
			get { return Get(1302); }
			set { Set(1302, value); }
		}

		public string DiffPY_PlanActualValM11_2C
		{
			get { return Get(1303); }
			set { Set(1303, value); }
		}

		public string DiffPY_PlanActualValM12_2C
		{
			// Id 1304 ends the PY plan-actual block, and the forecast-actual block begins at the
			// next id, 1305.
			get { return Get(1304); }
			set { Set(1304, value); }
		}

		/// <summary>
		/// This block starts at 1305 and ends with M12 at 1323.
		/// </summary>
		public string DiffPY_ForecastActualValY_2C
		{
			get { return Get(1305); }
			set { Set(1305, value); }
		}

		public string DiffPY_ForecastActualValHY1_2C
		{
			get { return Get(1306); }
			set { Set(1306, value); }
		}

		public string DiffPY_ForecastActualValHY2_2C
		{
			get { return Get(1307); }
			set { Set(1307, value); }
		}

		public string DiffPY_ForecastActualValQ1_2C
		{
			// Quarter q of the forecast-actual block is 1307 + q, so Q1 is 1308 and Q4 is 1311.
			get { return Get(1308); }
			set { Set(1308, value); }
		}

		public string DiffPY_ForecastActualValQ2_2C
		{
			get { return Get(1309); }
			set { Set(1309, value); }
		}

		public string DiffPY_ForecastActualValQ3_2C
		{
			get { return Get(1310); }
			set { Set(1310, value); }
		}

		public string DiffPY_ForecastActualValQ4_2C
		{
			get { return Get(1311); }
			set { Set(1311, value); }
		}

		public string DiffPY_ForecastActualValM1_2C
		{
			get { return Get(1312); }
			set { Set(1312, value); }
		}

		public string DiffPY_ForecastActualValM2_2C
		{
			get { return Get(1313); }
			set { Set(1313, value); }
		}

		public string DiffPY_ForecastActualValM3_2C
		{
			get { return Get(1314); }
			set { Set(1314, value); }
		}

		public string DiffPY_ForecastActualValM4_2C
		{
			get { return Get(1315); }
			set { Set(1315, value); }
		}

		public string DiffPY_ForecastActualValM5_2C
		{
			get { return Get(1316); }
			set { Set(1316, value); }
		}

		public string DiffPY_ForecastActualValM6_2C
		{
			get { return Get(1317); }
			set { Set(1317, value); }
		}

		public string DiffPY_ForecastActualValM7_2C
		{
			get { return Get(1318); }
			set { Set(1318, value); }
		}

		public string DiffPY_ForecastActualValM8_2C
		{
			get { return Get(1319); }
			set { Set(1319, value); }
		}

		public string DiffPY_ForecastActualValM9_2C
		{
			get { return Get(1320); }
			set { Set(1320, value); }
		}

		public string DiffPY_ForecastActualValM10_2C
		{
			get { return Get(1321); }
			set { Set(1321, value); }
		}

		public string DiffPY_ForecastActualValM11_2C
		{
			get { return Get(1322); }
			set { Set(1322, value); }
		}

		public string DiffPY_ForecastActualValM12_2C
		{
			// Id 1323 is the last forecast-actual field, and 1323 - 1305 + 1 = 19.
			get { return Get(1323); }
			set { Set(1323, value); }
		}

		/// <summary>
		/// This block starts at 1324 and stops at M3 with id 1333 in this part. Months 4 to 12
		/// continue at 1334 and up in SalesPlanning.DiffsInYearCurrency.cs.
		/// </summary>
		public string DiffPlanPY_ActualValY_2C
		{
			// The DiffPlanPY actual block begins at 1305 + 19 = 1324, and its quarter q is 1326 +
			// q, so Q1 is 1327.
			get { return Get(1324); }
			set { Set(1324, value); }
		}

		public string DiffPlanPY_ActualValHY1_2C
		{
			get { return Get(1325); }
			set { Set(1325, value); }
		}

		public string DiffPlanPY_ActualValHY2_2C
		{
			get { return Get(1326); }
			set { Set(1326, value); }
		}

		public string DiffPlanPY_ActualValQ1_2C
		{
			get { return Get(1327); }
			set { Set(1327, value); }
		}

		public string DiffPlanPY_ActualValQ2_2C
		{
			get { return Get(1328); }
			set { Set(1328, value); }
		}

		public string DiffPlanPY_ActualValQ3_2C
		{
			get { return Get(1329); }
			set { Set(1329, value); }
		}

		public string DiffPlanPY_ActualValQ4_2C
		{
			get { return Get(1330); }
			set { Set(1330, value); }
		}

		public string DiffPlanPY_ActualValM1_2C
		{
			// Month n of this block is 1330 + n, so M1 is 1331, M2 is 1332 and M3 is 1333.
			get { return Get(1331); }
			set { Set(1331, value); }
		}

		public string DiffPlanPY_ActualValM2_2C
		{
			get { return Get(1332); }
			set { Set(1332, value); }
		}

		public string DiffPlanPY_ActualValM3_2C
		{
			// This is the highest id used here. A new property added after it must take 1334 to
			// keep the sequence unbroken.
			get { return Get(1333); }
			// As with every property here, the setter writes the same id 1333 that the getter
			// reads, so a value that is set is read back from the same field.
			set { Set(1333, value); }
		}
	}
}
