namespace update.Crm.Schema
{
	using update.Lib.Contracts;

	/// <summary> FieldIDs for tabfile 'ST' (Revenue Statistics).</summary>
	[FieldIds("ST", Vertical = VerticalType.BTB)]
	[FieldIds("ST", Vertical = VerticalType.FS)]
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	public static class RevenueStatisticsFieldIds
	{
		/// <summary>This field contains the year of the revenue transaction.</summary>
		public const int Year = 0;
		/// <summary>This field contains the month of the revenue transaction.</summary>
		public const int Month = 1;
		/// <summary>This field contains the number of units of the transaction.</summary>
		public const int Unit = 6;
		/// <summary>This field contains the item to which the transaction has been posted.</summary>
		public const int ItemNo = 7;
		/// <summary>This field contains the ID of the responsible sales rep.</summary>
		public const int RepID = 9;
		/// <summary>This field contains the area of the project posting.</summary>
		public const int Area = 10;
		/// <summary>This field contains the revenue of sales map 0 in the posting currency.</summary>
		public const int ST0RevCol = 11;
		/// <summary>This field contains the revenue of sales map 1 in the posting currency.</summary>
		public const int ST1RevCol = 12;
		/// <summary>This field contains the revenue of sales map 2 in the posting currency.</summary>
		public const int ST2RevCol = 13;
		/// <summary>This field contains the revenue of sales map 3 in the posting currency.</summary>
		public const int ST3RevCol = 14;
		/// <summary>This field contains the revenue of sales map 4 in the posting currency.</summary>
		public const int ST4RevCol = 15;
		/// <summary>This field contains the revenue of sales map 5 in the posting currency.</summary>
		public const int ST5RevCol = 16;
		/// <summary>This field contains the revenue of sales map 6 in the posting currency.</summary>
		public const int ST6RevCol = 17;
		/// <summary>This field contains the revenue of sales map 7 in the posting currency.</summary>
		public const int ST7RevCol = 18;
		/// <summary>This field contains the revenue of sales map 8 in the posting currency.</summary>
		public const int ST8RevCol = 19;
		/// <summary>This field contains the absolute revenue of sales map 1.</summary>
		public const int ST1RevRow = 20;
		/// <summary>This field contains the absolute revenue of sales map 2.</summary>
		public const int ST2RevRow = 21;
		/// <summary>This field contains the absolute revenue of sales map 3.</summary>
		public const int ST3RevRow = 22;
		/// <summary>This field contains the absolute revenue of sales map 4.</summary>
		public const int ST4RevRow = 23;
		/// <summary>This field contains the absolute revenue of sales map 5.</summary>
		public const int ST5RevRow = 24;
		/// <summary>This field contains the absolute revenue of sales map 6.</summary>
		public const int ST6RevRow = 25;
		/// <summary>This field contains the absolute revenue of sales map 7.</summary>
		public const int ST7RevRow = 26;
		/// <summary>This field contains the absolute revenue of sales map 8.</summary>
		public const int ST8RevRow = 27;
		/// <summary>This field contains the absolute revenue of sales map 9.</summary>
		public const int ST9RevRow = 28;
		/// <summary>This field contains the absolute revenue of sales map 10.</summary>
		public const int ST10RevRow = 29;
		/// <summary>This field contains the absolute revenue of sales map 11.</summary>
		public const int ST11RevRow = 30;
		/// <summary>This field contains the absolute revenue of sales map 12.</summary>
		public const int ST12RevRow = 31;
		/// <summary>This field contains the total revenue for the period in the posting currency.</summary>
		public const int Total = 32;
		/// <summary>This field contains the plan revenue for the period in the plan currency.</summary>
		public const int Plan = 33;
		/// <summary>This field contains the target performance of the revenue in percent of plan.</summary>
		public const int TargPerfComp = 34;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 1.</summary>
		public const int ST1RevDate = 35;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 2.</summary>
		public const int ST2RevDate = 36;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 3.</summary>
		public const int ST3RevDate = 37;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 4.</summary>
		public const int ST4RevDate = 38;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 5.</summary>
		public const int ST5RevDate = 39;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 6.</summary>
		public const int ST6RevDate = 40;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 7.</summary>
		public const int ST7RevDate = 41;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 8.</summary>
		public const int ST8RevDate = 42;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 9.</summary>
		public const int ST9RevDate = 43;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 10.</summary>
		public const int ST10RevDate = 44;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 11.</summary>
		public const int ST11RevDate = 45;
		/// <summary>This field contains 'Y' if the revenue is posted for sales map 12.</summary>
		public const int ST12RevDate = 46;
		/// <summary>This field contains 'Y' if the revenue is posted in the period.</summary>
		public const int PresRevDate = 47;
		/// <summary>This field contains the current revenue of sales map 1 in the revenue currency.</summary>
		public const int ST1CurrRev = 48;
		/// <summary>This field contains the current revenue of sales map 2 in the revenue currency.</summary>
		public const int ST2CurrRev = 49;
		/// <summary>This field contains the current revenue of sales map 3 in the revenue currency.</summary>
		public const int ST3CurrRev = 50;
		/// <summary>This field contains the current revenue of sales map 4 in the revenue currency.</summary>
		public const int ST4CurrRev = 51;
		/// <summary>This field contains the current revenue of sales map 5 in the revenue currency.</summary>
		public const int ST5CurrRev = 52;
		/// <summary>This field contains the current revenue of sales map 6 in the revenue currency.</summary>
		public const int ST6CurrRev = 53;
		/// <summary>This field contains the current revenue of sales map 7 in the revenue currency.</summary>
		public const int ST7CurrRev = 54;
		/// <summary>This field contains the current revenue of sales map 8 in the revenue currency.</summary>
		public const int ST8CurrRev = 55;
		/// <summary>This field contains the current revenue of sales map 9 in the revenue currency.</summary>
		public const int ST9CurrRev = 56;
		/// <summary>This field contains the current revenue of sales map 10 in the revenue currency.</summary>
		public const int ST10CurrRev = 57;
		/// <summary>This field contains the current revenue of sales map 11 in the revenue currency.</summary>
		public const int ST11CurrRev = 58;
		/// <summary>This field contains the current revenue of sales map 12 in the revenue currency.</summary>
		public const int ST12CurrRev = 59;
		/// <summary>This field contains the total current revenue for the period in the revenue currency.</summary>
		public const int TotalCurrRev = 60;
		/// <summary>This field contains the last year revenue of sales map 1.</summary>
		public const int ST1RevPY = 61;
		/// <summary>This field contains the last year revenue of sales map 2.</summary>
		public const int ST2RevPY = 62;
		/// <summary>This field contains the last year revenue of sales map 3.</summary>
		public const int ST3RevPY = 63;
		/// <summary>This field contains the last year revenue of sales map 4.</summary>
		public const int ST4RevPY = 64;
		/// <summary>This field contains the last year revenue of sales map 5.</summary>
		public const int ST5RevPY = 65;
		/// <summary>This field contains the last year revenue of sales map 6.</summary>
		public const int ST6RevPY = 66;
		/// <summary>This field contains the last year revenue of sales map 7.</summary>
		public const int ST7RevPY = 67;
		/// <summary>This field contains the last year revenue of sales map 8.</summary>
		public const int ST8RevPY = 68;
		/// <summary>This field contains the last year revenue of sales map 9.</summary>
		public const int ST9RevPY = 69;
		/// <summary>This field contains the last year revenue of sales map 10.</summary>
		public const int ST10RevPY = 70;
		/// <summary>This field contains the last year revenue of sales map 11.</summary>
		public const int ST11RevPY = 71;
		/// <summary>This field contains the last year revenue of sales map 12.</summary>
		public const int ST12RevPY = 72;
		/// <summary>This field contains the total revenue of last year in the posting currency.</summary>
		public const int TotalRevPY = 73;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 1.</summary>
		public const int ST1RevDevP = 74;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 2.</summary>
		public const int ST2RevDevP = 75;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 3.</summary>
		public const int ST3RevDevP = 76;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 4.</summary>
		public const int ST4RevDevP = 77;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 5.</summary>
		public const int ST5RevDevP = 78;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 6.</summary>
		public const int ST6RevDevP = 79;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 7.</summary>
		public const int ST7RevDevP = 80;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 8.</summary>
		public const int ST8RevDevP = 81;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 9.</summary>
		public const int ST9RevDevP = 82;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 10.</summary>
		public const int ST10RevDevP = 83;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 11.</summary>
		public const int ST11RevDevP = 84;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue sales map 12.</summary>
		public const int ST12RevDevP = 85;
		/// <summary>This field contains the total deviation between current anbd plan revenue in % of plan revenue.</summary>
		public const int TotalRevDevP = 86;
		/// <summary>This field contains the deviation between current and plan revenue sales map 1.</summary>
		public const int ST1RevDevAbs = 87;
		/// <summary>This field contains the deviation between current and plan revenue sales map 2.</summary>
		public const int ST2RevDevAbs = 88;
		/// <summary>This field contains the deviation between current and plan revenue sales map 3.</summary>
		public const int ST3RevDevAbs = 89;
		/// <summary>This field contains the deviation between current and plan revenue sales map 4.</summary>
		public const int ST4RevDevAbs = 90;
		/// <summary>This field contains the deviation between current and plan revenue sales map 5.</summary>
		public const int ST5RevDevAbs = 91;
		/// <summary>This field contains the deviation between current and plan revenue sales map 6.</summary>
		public const int ST6RevDevAbs = 92;
		/// <summary>This field contains the deviation between current and plan revenue sales map 7.</summary>
		public const int ST7RevDevAbs = 93;
		/// <summary>This field contains the deviation between current and plan revenue sales map 8.</summary>
		public const int ST8RevDevAbs = 94;
		/// <summary>This field contains the deviation between current and plan revenue sales map 9.</summary>
		public const int ST9RevDevAbs = 95;
		/// <summary>This field contains the deviation between current and plan revenue sales map 10.</summary>
		public const int ST10RevDevAbs = 96;
		/// <summary>This field contains the deviation between current and plan revenue sales map 11.</summary>
		public const int ST11RevDevAbs = 97;
		/// <summary>This field contains the deviation between current and plan revenue sales map 12.</summary>
		public const int ST12RevDevAbs = 98;
		/// <summary>This field contains the total deviation between current and plan revenue.</summary>
		public const int TotalRevDevAbs = 99;
		/// <summary>This field contains the current cumulated revenue of sales map 1 in the revenue currency.</summary>
		public const int ST1CurrRevCum = 100;
		/// <summary>This field contains the current cumulated revenue of sales map 2 in the revenue currency.</summary>
		public const int ST2CurrRevCum = 101;
		/// <summary>This field contains the current cumulated revenue of sales map 3 in the revenue currency.</summary>
		public const int ST3CurrRevCum = 102;
		/// <summary>This field contains the current cumulated revenue of sales map 4 in the revenue currency.</summary>
		public const int ST4CurrRevCum = 103;
		/// <summary>This field contains the current cumulated revenue of sales map 5 in the revenue currency.</summary>
		public const int ST5CurrRevCum = 104;
		/// <summary>This field contains the current cumulated revenue of sales map 6 in the revenue currency.</summary>
		public const int ST6CurrRevCum = 105;
		/// <summary>This field contains the current cumulated revenue of sales map 7 in the revenue currency.</summary>
		public const int ST7CurrRevCum = 106;
		/// <summary>This field contains the current cumulated revenue of sales map 8 in the revenue currency.</summary>
		public const int ST8CurrRevCum = 107;
		/// <summary>This field contains the current cumulated revenue of sales map 9 in the revenue currency.</summary>
		public const int ST9CurrRevCum = 108;
		/// <summary>This field contains the current cumulated revenue of sales map 10 in the revenue currency.</summary>
		public const int ST10CurrRevCum = 109;
		/// <summary>This field contains the current cumulated revenue of sales map 11 in the revenue currency.</summary>
		public const int ST11CurrRevCum = 110;
		/// <summary>This field contains the current cumulated revenue of sales map 12 in the revenue currency.</summary>
		public const int ST12CurrRevCum = 111;
		/// <summary>This field contains the cumulated last year revenue of sales map 1 in the posting currency.</summary>
		public const int ST1RevPYCum = 112;
		/// <summary>This field contains the cumulated last year revenue of sales map 2 in the posting currency.</summary>
		public const int ST2RevPYCum = 113;
		/// <summary>This field contains the cumulated last year revenue of sales map 3 in the posting currency.</summary>
		public const int ST3RevPYCum = 114;
		/// <summary>This field contains the cumulated last year revenue of sales map 4 in the posting currency.</summary>
		public const int ST4RevPYCum = 115;
		/// <summary>This field contains the cumulated last year revenue of sales map 5 in the posting currency.</summary>
		public const int ST5RevPYCum = 116;
		/// <summary>This field contains the cumulated last year revenue of sales map 6 in the posting currency.</summary>
		public const int ST6RevPYCum = 117;
		/// <summary>This field contains the cumulated last year revenue of sales map 7 in the posting currency.</summary>
		public const int ST7RevPYCum = 118;
		/// <summary>This field contains the cumulated last year revenue of sales map 8 in the posting currency.</summary>
		public const int ST8RevPYCum = 119;
		/// <summary>This field contains the cumulated last year revenue of sales map 9 in the posting currency.</summary>
		public const int ST9RevPYCum = 120;
		/// <summary>This field contains the cumulated last year revenue of sales map 10 in the posting currency.</summary>
		public const int ST10RevPYCum = 121;
		/// <summary>This field contains the cumulated last year revenue of sales map 11 in the posting currency.</summary>
		public const int ST11RevPYCum = 122;
		/// <summary>This field contains the cumulated last year revenue of sales map 12 in the posting currency.</summary>
		public const int ST12RevPYCum = 123;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 1.</summary>
		public const int ST1RevDevCumP = 124;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 2.</summary>
		public const int ST2RevDevCumP = 125;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 3.</summary>
		public const int ST3RevDevCumP = 126;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 4.</summary>
		public const int ST4RevDevCumP = 127;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 5.</summary>
		public const int ST5RevDevCumP = 128;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 6.</summary>
		public const int ST6RevDevCumP = 129;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 7.</summary>
		public const int ST7RevDevCumP = 130;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 8.</summary>
		public const int ST8RevDevCumP = 131;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 9.</summary>
		public const int ST9RevDevCumP = 132;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 10.</summary>
		public const int ST10RevDevCumP = 133;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 11.</summary>
		public const int ST11RevDevCumP = 134;
		/// <summary>This field contains the cumulated deviation between current and plan revenue in % of plan revenue sales map 12.</summary>
		public const int ST12RevDevCumP = 135;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 1.</summary>
		public const int ST1RevDevCumAbs = 136;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 2.</summary>
		public const int ST2RevDevCumAbs = 137;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 3.</summary>
		public const int ST3RevDevCumAbs = 138;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 4.</summary>
		public const int ST4RevDevCumAbs = 139;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 5.</summary>
		public const int ST5RevDevCumAbs = 140;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 6.</summary>
		public const int ST6RevDevCumAbs = 141;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 7.</summary>
		public const int ST7RevDevCumAbs = 142;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 8.</summary>
		public const int ST8RevDevCumAbs = 143;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 9.</summary>
		public const int ST9RevDevCumAbs = 144;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 10.</summary>
		public const int ST10RevDevCumAbs = 145;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 11.</summary>
		public const int ST11RevDevCumAbs = 146;
		/// <summary>This field contains the cumulated deviation between current and plan revenue sales map 12.</summary>
		public const int ST12RevDevCumAbs = 147;
		/// <summary>This field contains the last plan date for the company.</summary>
		public const int RevPlanDate = 148;
		/// <summary>This field contains the plan revenue for the current period in the plan currency.</summary>
		public const int RevPlanCurr = 149;
		/// <summary>This field contains the plan revenue for the last year period in the plan currency.</summary>
		public const int RevPlanPrevPY = 150;
		/// <summary>This field contains the target performance of the current revenue in % of plan.</summary>
		public const int RevTargPerfCurrP = 151;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue.</summary>
		public const int RevTargPerfAbs = 152;
		/// <summary>This field contains the target performance of the current revenue in % of plan.</summary>
		public const int RevTargPerfPYP = 153;
		/// <summary>This field contains the deviation between current and plan revenue in % of plan revenue.</summary>
		public const int RevTargPerfAbs2 = 154;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeN1 = 155;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeN2 = 156;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeN3 = 157;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeN4 = 158;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeN5 = 159;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeK1 = 160;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeK2 = 161;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeK3 = 162;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeC1 = 163;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeC2 = 164;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeC3 = 165;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeD1 = 166;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeD2 = 167;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeD3 = 168;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeL1 = 169;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeL2 = 170;
		/// <summary>This field is available for user defined coding. The purpose of this field is defined by the user.</summary>
		public const int FreeL3 = 171;
		/// <summary>This field identifies the ID of the user who created the tab file record.</summary>
		public const int New = 4010;
		/// <summary>This field identifies the ID of the user who last updated the tab file record.</summary>
		public const int Upd = 4011;
		/// <summary>This field contains the deletion class of the record.</summary>
		public const int DelCd = 4013;
		/// <summary>This field contains the asterix code of the record.</summary>
		public const int Astnr = 4012;
		/// <summary>This field contains the interlock (sales cycle, activity template) company number.</summary>
		public const int CmCd = 4014;
		/// <summary>Synonym for field 'PeGrp:PersonGroupId'.</summary>
		public static int CoGrp;
		/// <summary>Synonym for field 'PeNo:PersonNumber'.</summary>
		public static int CoNo;
		/// <summary>Synonym as repID for field 'RepGrpID'.</summary>
		public static int RepGrpID;
		/// <summary>Synonym for field 'SBRep2'.</summary>
		public static int Rep;
		/// <summary>Synonym for field 'SBRep2Grp'.</summary>
		public static int RepGrp;
		/// <summary>This field identifies the currency of the revenues transaction.</summary>
		public const int Currency = 4005;
		/// <summary>This field identifies the time when the tab file record was created.</summary>
		public const int NewTime = 4015;
		/// <summary>This field identifies the time when the tab file record was updated.</summary>
		public const int UpdTime = 4016;
	}
}
