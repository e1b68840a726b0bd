namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for sales performance table (workspace TM).
  /// </summary>
  [FieldIdsAttribute("TM", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class StatisticPopFieldIds {
#region Id constants
    /// <summary>
    /// Year
    /// </summary>
    public const int Year = 0;

    /// <summary>
    /// Month
    /// </summary>
    public const int Month = 1;

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 2;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProductGroup = 3;

    /// <summary>
    /// Item name
    /// </summary>
    public const int Product = 4;

    /// <summary>
    /// Article
    /// </summary>
    public const int Article = 5;

    /// <summary>
    /// Unit of measure
    /// </summary>
    public const int Unit = 6;

    /// <summary>
    /// Item number
    /// </summary>
    public const int ItemNo = 7;

    /// <summary>
    /// Observation period
    /// </summary>
    public const int ObservationPeriod = 8;

    /// <summary>
    /// Responsible
    /// </summary>
    public const int RepID = 9;

    /// <summary>
    /// Postal code from
    /// </summary>
    public const int Area = 10;

    /// <summary>
    /// Unit column: January
    /// </summary>
    public const int TM0QtyCol = 11;

    /// <summary>
    /// Unit column: January
    /// </summary>
    public const int TM1QtyCol = 12;

    /// <summary>
    /// Unit column: Februar
    /// </summary>
    public const int TM2QtyCol = 13;

    /// <summary>
    /// Unit column: March
    /// </summary>
    public const int TM3QtyCol = 14;

    /// <summary>
    /// Unit column: April
    /// </summary>
    public const int TM4QtyCol = 15;

    /// <summary>
    /// Unit column: May
    /// </summary>
    public const int TM5QtyCol = 16;

    /// <summary>
    /// Unit column: June
    /// </summary>
    public const int TM6QtyCol = 17;

    /// <summary>
    /// Unit column: July
    /// </summary>
    public const int TM7QtyCol = 18;

    /// <summary>
    /// Unit column: August
    /// </summary>
    public const int TM8QtyCol = 19;

    /// <summary>
    /// Unit line: September
    /// </summary>
    public const int TM1QtyRow = 20;

    /// <summary>
    /// Menge Zeile: Oktober
    /// </summary>
    public const int TM2QtyRow = 21;

    /// <summary>
    /// Unit line: November
    /// </summary>
    public const int TM3QtyRow = 22;

    /// <summary>
    /// Menge Zeile: Dezember
    /// </summary>
    public const int TM4QtyRow = 23;

    /// <summary>
    /// Menge Zeile: Januar
    /// </summary>
    public const int TM5QtyRow = 24;

    /// <summary>
    /// Unit line: February
    /// </summary>
    public const int TM6QtyRow = 25;

    /// <summary>
    /// Unit line: March
    /// </summary>
    public const int TM7QtyRow = 26;

    /// <summary>
    /// Unit line: April
    /// </summary>
    public const int TM8QtyRow = 27;

    /// <summary>
    /// Unit line: May
    /// </summary>
    public const int TM9QtyRow = 28;

    /// <summary>
    /// Menge Zeile Juni
    /// </summary>
    public const int TM10QtyRow = 29;

    /// <summary>
    /// Unit row July
    /// </summary>
    public const int TM11QtyRow = 30;

    /// <summary>
    /// Unit line: August
    /// </summary>
    public const int TM12QtyRow = 31;

    /// <summary>
    /// Unit total
    /// </summary>
    public const int Total = 32;

    /// <summary>
    /// Menge Plan Basis
    /// </summary>
    public const int Plan = 33;

    /// <summary>
    /// Result of target achievement (qty.)
    /// </summary>
    public const int TargPerfComp = 34;

    /// <summary>
    /// Unit date: January
    /// </summary>
    public const int TM1QtyDate = 35;

    /// <summary>
    /// Unit of time: February
    /// </summary>
    public const int TM2QtyDate = 36;

    /// <summary>
    /// Menge Datum: März
    /// </summary>
    public const int TM3QtyDate = 37;

    /// <summary>
    /// Date of quantity: April
    /// </summary>
    public const int TM4QtyDate = 38;

    /// <summary>
    /// Menge Datum: Mai
    /// </summary>
    public const int TM5QtyDate = 39;

    /// <summary>
    /// Date of quantity: June
    /// </summary>
    public const int TM6QtyDate = 40;

    /// <summary>
    /// Date of quantity: July
    /// </summary>
    public const int TM7QtyDate = 41;

    /// <summary>
    /// Menge Datum: August
    /// </summary>
    public const int TM8QtyDate = 42;

    /// <summary>
    /// Menge Datum: September
    /// </summary>
    public const int TM9QtyDate = 43;

    /// <summary>
    /// Menge Datum: Oktober
    /// </summary>
    public const int TM10QtyDate = 44;

    /// <summary>
    /// Menge Datum: November
    /// </summary>
    public const int TM11QtyDate = 45;

    /// <summary>
    /// Menge Datum: Dezember
    /// </summary>
    public const int TM12QtyDate = 46;

    /// <summary>
    /// Previous year date
    /// </summary>
    public const int PrevQtyDate = 47;

    /// <summary>
    /// Unit current: January
    /// </summary>
    public const int TM1QtyCurr = 48;

    /// <summary>
    /// Unit current: February
    /// </summary>
    public const int TM2QtyCurr = 49;

    /// <summary>
    /// Unit current: March
    /// </summary>
    public const int TM3QtyCurr = 50;

    /// <summary>
    /// Unit current: April
    /// </summary>
    public const int TM4QtyCurr = 51;

    /// <summary>
    /// Unit current: May
    /// </summary>
    public const int TM5QtyCurr = 52;

    /// <summary>
    /// Unit current: June
    /// </summary>
    public const int TM6QtyCurr = 53;

    /// <summary>
    /// Menge akt: Juli
    /// </summary>
    public const int TM7QtyCurr = 54;

    /// <summary>
    /// Menge akt: August
    /// </summary>
    public const int TM8QtyCurr = 55;

    /// <summary>
    /// Unit current: September
    /// </summary>
    public const int TM9QtyCurr = 56;

    /// <summary>
    /// Unit current: October
    /// </summary>
    public const int TM10QtyCurr = 57;

    /// <summary>
    /// Unit Akt November
    /// </summary>
    public const int TM11QtyCurr = 58;

    /// <summary>
    /// Menge Akt: Dezember
    /// </summary>
    public const int TM12QtyCurr = 59;

    /// <summary>
    /// Unit akt: gesamt
    /// </summary>
    public const int TotQtyCurr = 60;

    /// <summary>
    /// Unit VJ: January
    /// </summary>
    public const int TM1QtyPY = 61;

    /// <summary>
    /// Unit VJ: February
    /// </summary>
    public const int TM2QtyPY = 62;

    /// <summary>
    /// Unit VJ: March
    /// </summary>
    public const int TM3QtyPY = 63;

    /// <summary>
    /// Menge VJ: April
    /// </summary>
    public const int TM4QtyPY = 64;

    /// <summary>
    /// Menge VJ: May
    /// </summary>
    public const int TM5QtyPY = 65;

    /// <summary>
    /// Menge VJ: Juni
    /// </summary>
    public const int TM6QtyPY = 66;

    /// <summary>
    /// Unit VJ: July
    /// </summary>
    public const int TM7QtyPY = 67;

    /// <summary>
    /// Unit VJ: August
    /// </summary>
    public const int TM8QtyPY = 68;

    /// <summary>
    /// Unit VJ: September
    /// </summary>
    public const int TM9QtyPY = 69;

    /// <summary>
    /// Unit VJ: October
    /// </summary>
    public const int TM10QtyPY = 70;

    /// <summary>
    /// Unit VJ: November
    /// </summary>
    public const int TM11QtyPY = 71;

    /// <summary>
    /// Unit VJ: December
    /// </summary>
    public const int TM12QtyPY = 72;

    /// <summary>
    /// Unit VJ: total
    /// </summary>
    public const int TotQtyPY = 73;

    /// <summary>
    /// Menge AbwP: January
    /// </summary>
    public const int TM1QtyDevP = 74;

    /// <summary>
    /// Unit dev.p.: February
    /// </summary>
    public const int TM2QtyDevP = 75;

    /// <summary>
    /// Menge Devp: März
    /// </summary>
    public const int TM3QtyDevP = 76;

    /// <summary>
    /// Menge abw.p: April
    /// </summary>
    public const int TM4QtyDevP = 77;

    /// <summary>
    /// Menge AbwP: May
    /// </summary>
    public const int TM5QtyDevP = 78;

    /// <summary>
    /// Menge abw.p: June
    /// </summary>
    public const int TM6QtyDevP = 79;

    /// <summary>
    /// Unit analysis p: July
    /// </summary>
    public const int TM7QtyDevP = 80;

    /// <summary>
    /// Menge abw.p: August
    /// </summary>
    public const int TM8QtyDevP = 81;

    /// <summary>
    /// Menge abw.p: September
    /// </summary>
    public const int TM9QtyDevP = 82;

    /// <summary>
    /// Menge abw.p: Oktober
    /// </summary>
    public const int TM10QtyDevP = 83;

    /// <summary>
    /// Unit dev.p: November
    /// </summary>
    public const int TM11QtyDevP = 84;

    /// <summary>
    /// Menge abw.p: Dezember
    /// </summary>
    public const int TM12QtyDevP = 85;

    /// <summary>
    /// Unit dev.p.: total
    /// </summary>
    public const int TotQtyDevP = 86;

    /// <summary>
    /// Unit dev abs: January
    /// </summary>
    public const int TM1QtyDevAbs = 87;

    /// <summary>
    /// Unit dev abs: February
    /// </summary>
    public const int TM2QtyDevAbs = 88;

    /// <summary>
    /// Unit dev abs: March
    /// </summary>
    public const int TM3QtyDevAbs = 89;

    /// <summary>
    /// Unit dev abs: April
    /// </summary>
    public const int TM4QtyDevAbs = 90;

    /// <summary>
    /// Unit dev abs: May
    /// </summary>
    public const int TM5QtyDevAbs = 91;

    /// <summary>
    /// Unit dev abs: June
    /// </summary>
    public const int TM6QtyDevAbs = 92;

    /// <summary>
    /// Menge AbwAbs: July
    /// </summary>
    public const int TM7QtyDevAbs = 93;

    /// <summary>
    /// Unit dev abs: August
    /// </summary>
    public const int TM8QtyDevAbs = 94;

    /// <summary>
    /// Unit Dev abs: September
    /// </summary>
    public const int TM9QtyDevAbs = 95;

    /// <summary>
    /// Unit dev abs: Oktober
    /// </summary>
    public const int TM10QtyDevAbs = 96;

    /// <summary>
    /// Unit dev abs: November
    /// </summary>
    public const int TM11QtyDevAbs = 97;

    /// <summary>
    /// Menge AbwAbs: December
    /// </summary>
    public const int TM12QtyDevAbs = 98;

    /// <summary>
    /// Unit dev abs: total
    /// </summary>
    public const int TotQtyDevAbs = 99;

    /// <summary>
    /// Unit cum. current: January
    /// </summary>
    public const int TM1QtyCurrCum = 100;

    /// <summary>
    /// Unit cum. current: February
    /// </summary>
    public const int TM2QtyCurrCum = 101;

    /// <summary>
    /// Unit cum. current: March
    /// </summary>
    public const int TM3QtyCurrCum = 102;

    /// <summary>
    /// Unit cum. current: April
    /// </summary>
    public const int TM4QtyCurrCum = 103;

    /// <summary>
    /// Unit cum. current: May
    /// </summary>
    public const int TM5QtyCurrCum = 104;

    /// <summary>
    /// Unit cum. current: June
    /// </summary>
    public const int TM6QtyCurrCum = 105;

    /// <summary>
    /// Menge Cumakt: July
    /// </summary>
    public const int TM7QtyCurrCum = 106;

    /// <summary>
    /// Menge Cumakt: August
    /// </summary>
    public const int TM8QtyCurrCum = 107;

    /// <summary>
    /// Unit cum. current: September
    /// </summary>
    public const int TM9QtyCurrCum = 108;

    /// <summary>
    /// Unit cum. current: October
    /// </summary>
    public const int TM10QtyCurrCum = 109;

    /// <summary>
    /// Unit cum. current: November
    /// </summary>
    public const int TM11QtyCurrCum = 110;

    /// <summary>
    /// Unit cum. current: December
    /// </summary>
    public const int TM12QtyCurrCum = 111;

    /// <summary>
    /// Unit cum. VJ: January
    /// </summary>
    public const int TM1QtyPYCum = 112;

    /// <summary>
    /// Unit cum. VJ: February
    /// </summary>
    public const int TM2QtyPYCum = 113;

    /// <summary>
    /// Unit cum. VJ: March
    /// </summary>
    public const int TM3QtyPYCum = 114;

    /// <summary>
    /// Unit cum. PY: April
    /// </summary>
    public const int TM4QtyPYCum = 115;

    /// <summary>
    /// Unit cum. PY: May
    /// </summary>
    public const int TM5QtyPYCum = 116;

    /// <summary>
    /// Unit cum. VJ: June
    /// </summary>
    public const int TM6QtyPYCum = 117;

    /// <summary>
    /// Unit cum. PY: July
    /// </summary>
    public const int TM7QtyPYCum = 118;

    /// <summary>
    /// Unit cum. PY: August
    /// </summary>
    public const int TM8QtyPYCum = 119;

    /// <summary>
    /// Unit cum. VJ: September
    /// </summary>
    public const int TM9QtyPYCum = 120;

    /// <summary>
    /// Unit cum. VJ: October
    /// </summary>
    public const int TM10QtyPYCum = 121;

    /// <summary>
    /// Unit cum. VJ: November
    /// </summary>
    public const int TM11QtyPYCum = 122;

    /// <summary>
    /// Unit cum. PY: December
    /// </summary>
    public const int TM12QtyPYCum = 123;

    /// <summary>
    /// Unit cum. devP: January
    /// </summary>
    public const int TM1QtyDevCumP = 124;

    /// <summary>
    /// Unit cum.devP: February
    /// </summary>
    public const int TM2QtyDevCumP = 125;

    /// <summary>
    /// Menge Cumdevp: März
    /// </summary>
    public const int TM3QtyDevCumP = 126;

    /// <summary>
    /// Unit cum.devp: April
    /// </summary>
    public const int TM4QtyDevCumP = 127;

    /// <summary>
    /// Menge Cumdevp: May
    /// </summary>
    public const int TM5QtyDevCumP = 128;

    /// <summary>
    /// Unit cum disc p: June
    /// </summary>
    public const int TM6QtyDevCumP = 129;

    /// <summary>
    /// Unit cum. disc p: July
    /// </summary>
    public const int TM7QtyDevCumP = 130;

    /// <summary>
    /// Unit cum.devp: August
    /// </summary>
    public const int TM8QtyDevCumP = 131;

    /// <summary>
    /// Unit cum.devp: September
    /// </summary>
    public const int TM9QtyDevCumP = 132;

    /// <summary>
    /// Unit cum.devp: Oktober
    /// </summary>
    public const int TM10QtyDevCumP = 133;

    /// <summary>
    /// Unit cum. devP: November
    /// </summary>
    public const int TM11QtyDevCumP = 134;

    /// <summary>
    /// Menge Cumdevp: Dezember
    /// </summary>
    public const int TM12QtyDevCumP = 135;

    /// <summary>
    /// Unit cumm.devAbs: January
    /// </summary>
    public const int TM1QtyDevCumAbs = 136;

    /// <summary>
    /// Unit cumm.devAbs: Februar
    /// </summary>
    public const int TM2QtyDevCumAbs = 137;

    /// <summary>
    /// Unit cumm.devAbs: March
    /// </summary>
    public const int TM3QtyDevCumAbs = 138;

    /// <summary>
    /// Unit cumm.devAbs: April
    /// </summary>
    public const int TM4QtyDevCumAbs = 139;

    /// <summary>
    /// Menge cumm.devAbs: May
    /// </summary>
    public const int TM5QtyDevCumAbs = 140;

    /// <summary>
    /// Menge cumm.devAbs: June
    /// </summary>
    public const int TM6QtyDevCumAbs = 141;

    /// <summary>
    /// Unit cumm.devAbs: July
    /// </summary>
    public const int TM7QtyDevCumAbs = 142;

    /// <summary>
    /// Unit cumm.devAbs: August
    /// </summary>
    public const int TM8QtyDevCumAbs = 143;

    /// <summary>
    /// Unit cum.dev.Abs: September
    /// </summary>
    public const int TM9QtyDevCumAbs = 144;

    /// <summary>
    /// Unit cumm.devAbs: Oktober
    /// </summary>
    public const int TM10QtyDevCumAbs = 145;

    /// <summary>
    /// Unit cumm.devAbs: November
    /// </summary>
    public const int TM11QtyDevCumAbs = 146;

    /// <summary>
    /// Unit cumm.devAbs: December
    /// </summary>
    public const int TM12QtyDevCumAbs = 147;

    /// <summary>
    /// Planning date of quantity
    /// </summary>
    public const int QtyPlanDat = 148;

    /// <summary>
    /// Planning unit: current period
    /// </summary>
    public const int QtyPlanCurr = 149;

    /// <summary>
    /// Planning unit: previous PY
    /// </summary>
    public const int QtyPlanPY = 150;

    /// <summary>
    /// Target-performance ratio (%)
    /// </summary>
    public const int QtyTargPerfP = 151;

    /// <summary>
    /// Target performance (absolute)
    /// </summary>
    public const int QtyTargPerfAbs = 152;

    /// <summary>
    /// Quantity change to previous year (%)
    /// </summary>
    public const int QtyTargPYP = 153;

    /// <summary>
    /// Unit changes: previous year (absolute)
    /// </summary>
    public const int QtyTargPYAbs = 154;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN1 = 155;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN2 = 156;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN3 = 157;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN4 = 158;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN5 = 159;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK1 = 160;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK2 = 161;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK3 = 162;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC1 = 163;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC2 = 164;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC3 = 165;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD1 = 166;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD2 = 167;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD3 = 168;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL1 = 169;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL2 = 170;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL3 = 171;

    /// <summary>
    /// User of new record
    /// </summary>
    public const int New = 4010;

    /// <summary>
    /// User of last change
    /// </summary>
    public const int Upd = 4011;

    /// <summary>
    /// Acknowledgement of deletion
    /// </summary>
    public const int DelCd = 4013;

    /// <summary>
    /// Assistance flag
    /// </summary>
    public const int Astnr = 4012;

    /// <summary>
    /// Security flag
    /// </summary>
    public const int CmCd = 4014;

    /// <summary>
    /// Company partner group
    /// </summary>
    public static int CoGrp;
    public static int CoNo;

    /// <summary>
    /// Sales organisation
    /// </summary>
    public const int SalesOrg = 179;

    /// <summary>
    /// Sales channel
    /// </summary>
    public const int SalesChannel = 180;

    /// <summary>
    /// Branch
    /// </summary>
    public const int Branch = 181;
    public const int MatchupStatus = 182;
    public const int MatchupDate = 183;
    public const int MatchupTime = 184;
    public const int MatchupMode = 185;
    public static int RepGrpID;
    public static int Rep;
    public static int RepGrp;

    /// <summary>
    /// Time of new
    /// </summary>
    public const int NewTime = 4015;

    /// <summary>
    /// Time of last change
    /// </summary>
    public const int UpdTime = 4016;
#endregion
  }
