/*
 * Adds a slice of columns to the partial SalesPlanning business object. Each property maps a named
 * column to a fixed numeric field id and forwards reads and writes to Get and Set, or to helpers
 * in BusinessObjectExtensions. No state is kept in this slice: each value lives wherever those
 * calls address it, keyed only by the id. Ids rise by one in declaration order from 1334 to 1404
 * and then jump to 4015 and 4016. The deviation ids come in blocks ordered balance, half-years 1
 * and 2, quarters 1 to 4 and months 1 to 12, and the first block here begins at month 4.
 */
namespace update.Crm.BusinessObjects
{
using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using update.Crm.Extensions;
using System.ComponentModel.DataAnnotations;
using DM = update.Lib.Contracts.DataModel;
using update.Lib.Contracts.Services;
using update.Crm.Contracts;
using Crm = update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
/// <summary><para>Reference for actual and planned P-values per customer, sales organization and to customer belongs.</para>
/// <para>This information area can be used for e.g. reference view, reports, ICM and planning.
/// Also the information is used in view cards for customer and sales organization and to customer business partner for drop down selections.</para></summary>
public partial class SalesPlanning : BusinessObjectBase
{
/// <summary>Sale (PY-M4) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM4_2C)</summary>
[DM.Description(@"Sale (PY-M4) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM4_2C")]
[Display(Name="DiffPlanPY_ActualValM4_2C",Description="Sale (PY-M4) deviation from plan adjusted to years currency")]
[DM.Field(FID=1334)]
public string DiffPlanPY_ActualValM4_2C
{
    // Reads field 1334 through Get and hands the result back as a string without parsing. The
    // description types this column as Currency with Decimal format, so any arithmetic needs the
    // caller to convert the text first.
    get
    {
        // The literal 1334 must stay equal to the FID in the Field attribute above and to the id
        // in the setter below. If the three drift apart, the property reads one field while its
        // metadata names another.
        return Get(1334);
    }
    set
    {
        // Passes the assigned string to field 1334 unchanged. A null or non-numeric value is
        // forwarded as is, because this accessor performs no check before calling Set.
        Set( 1334, value );
    }
}
/// <summary>Sale (PY-M5) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM5_2C)</summary>
[DM.Description(@"Sale (PY-M5) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM5_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM5_2C")]
[Display(Name="DiffPlanPY_ActualValM5_2C",Description="Sale (PY-M5) deviation from plan adjusted to years currency")]
[DM.Field(FID=1335)]
public string DiffPlanPY_ActualValM5_2C
{
    // Months in this first block map to ids as 1330 plus the month number. Month 5 gives 1330 + 5
    // = 1335, the id used by both accessors here.
    get
    {
        return Get(1335);
    }
    set
    {
        // Writes to the same id 1335 that the getter reads. Keeping both accessors on one id is
        // what lets a value assigned here be read back through this property.
        Set( 1335, value );
    }
}
/// <summary>Sale (PY-M6) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM6_2C)</summary>
[DM.Description(@"Sale (PY-M6) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM6_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM6_2C")]
[Display(Name="DiffPlanPY_ActualValM6_2C",Description="Sale (PY-M6) deviation from plan adjusted to years currency")]
[DM.Field(FID=1336)]
public string DiffPlanPY_ActualValM6_2C
{
    // Month 6 follows the same rule, 1330 + 6 = 1336. The returned text is whatever Get yields for
    // that id, with no formatting applied in this class.
    get
    {
        return Get(1336);
    }
    set
    {
        // No validation happens before storing. A string that is not a decimal reaches field 1336
        // as given, so any format check is left to code outside this accessor.
        Set( 1336, value );
    }
}
/// <summary>Sale (PY-M7) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM7_2C)</summary>
[DM.Description(@"Sale (PY-M7) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM7_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM7_2C")]
[Display(Name="DiffPlanPY_ActualValM7_2C",Description="Sale (PY-M7) deviation from plan adjusted to years currency")]
[DM.Field(FID=1337)]
public string DiffPlanPY_ActualValM7_2C
{
    // Month 7 gives 1330 + 7 = 1337. The id is a literal repeated in the attribute, the getter and
    // the setter, so renumbering a field means editing all three together.
    get
    {
        return Get(1337);
    }
    set
    {
        // Assignment is a single call with no side steps in this class. The order in which several
        // of these properties are set therefore does not matter to the accessors themselves.
        Set( 1337, value );
    }
}
/// <summary>Sale (PY-M8) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM8_2C)</summary>
[DM.Description(@"Sale (PY-M8) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM8_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM8_2C")]
[Display(Name="DiffPlanPY_ActualValM8_2C",Description="Sale (PY-M8) deviation from plan adjusted to years currency")]
[DM.Field(FID=1338)]
public string DiffPlanPY_ActualValM8_2C
{
    // Month 8 maps to 1338. Nothing is cached in this class, so each read calls Get for 1338 again
    // and reflects the latest value held there.
    get
    {
        return Get(1338);
    }
    set
    {
        // The property type is string, so a numeric deviation must be turned into text by the
        // caller before it is assigned to field 1338.
        Set( 1338, value );
    }
}
/// <summary>Sale (PY-M9) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM9_2C)</summary>
[DM.Description(@"Sale (PY-M9) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM9_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM9_2C")]
[Display(Name="DiffPlanPY_ActualValM9_2C",Description="Sale (PY-M9) deviation from plan adjusted to years currency")]
[DM.Field(FID=1339)]
public string DiffPlanPY_ActualValM9_2C
{
    // Month 9 maps to 1330 + 9 = 1339. The accessors keep the rule of this block without any
    // lookup table.
    get
    {
        return Get(1339);
    }
    set
    {
        Set( 1339, value );
    }
}
/// <summary>Sale (PY-M10) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM10_2C)</summary>
[DM.Description(@"Sale (PY-M10) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM10_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM10_2C")]
[Display(Name="DiffPlanPY_ActualValM10_2C",Description="Sale (PY-M10) deviation from plan adjusted to years currency")]
[DM.Field(FID=1340)]
public string DiffPlanPY_ActualValM10_2C
{
    // Month 10 maps to 1340. Two-digit months keep the same arithmetic, which keeps the block
    // contiguous up to 1342 for month 12.
    get
    {
        return Get(1340);
    }
    set
    {
        // An empty string is passed to Set exactly like any other text. Whether it clears field
        // 1340 depends on Set, not on this accessor.
        Set( 1340, value );
    }
}
/// <summary>Sale (PY-M11) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM11_2C)</summary>
[DM.Description(@"Sale (PY-M11) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM11_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM11_2C")]
[Display(Name="DiffPlanPY_ActualValM11_2C",Description="Sale (PY-M11) deviation from plan adjusted to years currency")]
[DM.Field(FID=1341)]
public string DiffPlanPY_ActualValM11_2C
{
    // Month 11 gives 1330 + 11 = 1341.
    get
    {
        return Get(1341);
    }
    set
    {
        Set( 1341, value );
    }
}
/// <summary>Sale (PY-M12) deviation from plan adjusted to years currency (DiffPlanPY_ActualValM12_2C)</summary>
[DM.Description(@"Sale (PY-M12) deviation from plan adjusted to years currency

ID: DiffPlanPY_ActualValM12_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanPY_ActualValM12_2C")]
[Display(Name="DiffPlanPY_ActualValM12_2C",Description="Sale (PY-M12) deviation from plan adjusted to years currency")]
[DM.Field(FID=1342)]
public string DiffPlanPY_ActualValM12_2C
{
    // Month 12 closes this block at 1342. The next id, 1343, starts a new block with a balance
    // value rather than continuing the months.
    get
    {
        return Get(1342);
    }
    set
    {
        // This setter is the last write into the first block. Inserting a new column between 1342
        // and 1343 would require shifting every id that follows, both here and in the attributes.
        Set( 1342, value );
    }
}
/// <summary>Sale (PY-Balance) deviation from plan adjusted to years currency (DiffForecastPY_ActualValY_2C)</summary>
[DM.Description(@"Sale (PY-Balance) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValY_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValY_2C")]
[Display(Name="DiffForecastPY_ActualValY_2C",Description="Sale (PY-Balance) deviation from plan adjusted to years currency")]
[DM.Field(FID=1343)]
public string DiffForecastPY_ActualValY_2C
{
    // Balance value of the second block, at id 1343, which is the block's base. In this block
    // half-year h lands at 1342 + h, quarter q at 1345 + q and month n at 1349 + n.
    get
    {
        return Get(1343);
    }
    set
    {
        // Stores the balance string in 1343 with no link to the monthly fields. Nothing in this
        // accessor keeps the balance equal to the sum of months 1350 to 1361.
        Set( 1343, value );
    }
}
/// <summary>Sale (PY-Halfyear1) deviation from plan adjusted to years currency (DiffForecastPY_ActualValHY1_2C)</summary>
[DM.Description(@"Sale (PY-Halfyear1) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValHY1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValHY1_2C")]
[Display(Name="DiffForecastPY_ActualValHY1_2C",Description="Sale (PY-Halfyear1) deviation from plan adjusted to years currency")]
[DM.Field(FID=1344)]
public string DiffForecastPY_ActualValHY1_2C
{
    // Half-year 1 is base plus one, so 1343 + 1 = 1344.
    get
    {
        return Get(1344);
    }
    set
    {
        // Writing half-year 1 does not touch quarters 1 and 2 at 1346 and 1347. Each id is set on
        // its own.
        Set( 1344, value );
    }
}
/// <summary>Sale (PY-Halfyear2) deviation from plan adjusted to years currency (DiffForecastPY_ActualValHY2_2C)</summary>
[DM.Description(@"Sale (PY-Halfyear2) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValHY2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValHY2_2C")]
[Display(Name="DiffForecastPY_ActualValHY2_2C",Description="Sale (PY-Halfyear2) deviation from plan adjusted to years currency")]
[DM.Field(FID=1345)]
public string DiffForecastPY_ActualValHY2_2C
{
    // Half-year 2 is base plus two, so 1343 + 2 = 1345.
    get
    {
        return Get(1345);
    }
    set
    {
        Set( 1345, value );
    }
}
/// <summary>Sale (PY-Quarter1) deviation from plan adjusted to years currency (DiffForecastPY_ActualValQ1_2C)</summary>
[DM.Description(@"Sale (PY-Quarter1) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValQ1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValQ1_2C")]
[Display(Name="DiffForecastPY_ActualValQ1_2C",Description="Sale (PY-Quarter1) deviation from plan adjusted to years currency")]
[DM.Field(FID=1346)]
public string DiffForecastPY_ActualValQ1_2C
{
    // Quarter 1 sits at 1345 + 1 = 1346, directly after the second half-year.
    get
    {
        return Get(1346);
    }
    set
    {
        Set( 1346, value );
    }
}
/// <summary>Sale (PY-Quarter2) deviation from plan adjusted to years currency (DiffForecastPY_ActualValQ2_2C)</summary>
[DM.Description(@"Sale (PY-Quarter2) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValQ2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValQ2_2C")]
[Display(Name="DiffForecastPY_ActualValQ2_2C",Description="Sale (PY-Quarter2) deviation from plan adjusted to years currency")]
[DM.Field(FID=1347)]
public string DiffForecastPY_ActualValQ2_2C
{
    // Quarter 2 sits at 1345 + 2 = 1347.
    get
    {
        return Get(1347);
    }
    set
    {
        Set( 1347, value );
    }
}
/// <summary>Sale (PY-Quarter3) deviation from plan adjusted to years currency (DiffForecastPY_ActualValQ3_2C)</summary>
[DM.Description(@"Sale (PY-Quarter3) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValQ3_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValQ3_2C")]
[Display(Name="DiffForecastPY_ActualValQ3_2C",Description="Sale (PY-Quarter3) deviation from plan adjusted to years currency")]
[DM.Field(FID=1348)]
public string DiffForecastPY_ActualValQ3_2C
{
    // Quarter 3 sits at 1345 + 3 = 1348.
    get
    {
        return Get(1348);
    }
    set
    {
        Set( 1348, value );
    }
}
/// <summary>Sale (PY-Quarter4) deviation from plan adjusted to years currency (DiffForecastPY_ActualValQ4_2C)</summary>
[DM.Description(@"Sale (PY-Quarter4) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValQ4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValQ4_2C")]
[Display(Name="DiffForecastPY_ActualValQ4_2C",Description="Sale (PY-Quarter4) deviation from plan adjusted to years currency")]
[DM.Field(FID=1349)]
public string DiffForecastPY_ActualValQ4_2C
{
    // Quarter 4 sits at 1345 + 4 = 1349. It is the last id before this block's monthly values
    // begin.
    get
    {
        return Get(1349);
    }
    set
    {
        // Like the other setters, this one forwards the raw string. Quarter totals are not
        // recomputed from months 7 to 9 when it is assigned.
        Set( 1349, value );
    }
}
/// <summary>Sale (PY-M1) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM1_2C)</summary>
[DM.Description(@"Sale (PY-M1) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM1_2C")]
[Display(Name="DiffForecastPY_ActualValM1_2C",Description="Sale (PY-M1) deviation from plan adjusted to years currency")]
[DM.Field(FID=1350)]
public string DiffForecastPY_ActualValM1_2C
{
    // Month 1 of the second block gives 1349 + 1 = 1350. This is the lowest monthly id in the
    // block.
    get
    {
        return Get(1350);
    }
    set
    {
        Set( 1350, value );
    }
}
/// <summary>Sale (PY-M2) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM2_2C)</summary>
[DM.Description(@"Sale (PY-M2) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM2_2C")]
[Display(Name="DiffForecastPY_ActualValM2_2C",Description="Sale (PY-M2) deviation from plan adjusted to years currency")]
[DM.Field(FID=1351)]
public string DiffForecastPY_ActualValM2_2C
{
    // Month 2 gives 1349 + 2 = 1351.
    get
    {
        return Get(1351);
    }
    set
    {
        Set( 1351, value );
    }
}
/// <summary>Sale (PY-M3) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM3_2C)</summary>
[DM.Description(@"Sale (PY-M3) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM3_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM3_2C")]
[Display(Name="DiffForecastPY_ActualValM3_2C",Description="Sale (PY-M3) deviation from plan adjusted to years currency")]
[DM.Field(FID=1352)]
public string DiffForecastPY_ActualValM3_2C
{
    // Month 3 gives 1349 + 3 = 1352.
    get
    {
        return Get(1352);
    }
    set
    {
        Set( 1352, value );
    }
}
/// <summary>Sale (PY-M4) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM4_2C)</summary>
[DM.Description(@"Sale (PY-M4) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM4_2C")]
[Display(Name="DiffForecastPY_ActualValM4_2C",Description="Sale (PY-M4) deviation from plan adjusted to years currency")]
[DM.Field(FID=1353)]
public string DiffForecastPY_ActualValM4_2C
{
    // Month 4 gives 1349 + 4 = 1353. This field is separate from DiffPlanPY_ActualValM4_2C at
    // 1334, although both summaries carry the same wording. Only the id tells them apart when
    // reading or writing.
    get
    {
        return Get(1353);
    }
    set
    {
        // Writes only to 1353. Field 1334, whose summary reads the same, keeps its own value.
        Set( 1353, value );
    }
}
/// <summary>Sale (PY-M5) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM5_2C)</summary>
[DM.Description(@"Sale (PY-M5) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM5_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM5_2C")]
[Display(Name="DiffForecastPY_ActualValM5_2C",Description="Sale (PY-M5) deviation from plan adjusted to years currency")]
[DM.Field(FID=1354)]
public string DiffForecastPY_ActualValM5_2C
{
    // Month 5 gives 1349 + 5 = 1354.
    get
    {
        return Get(1354);
    }
    set
    {
        Set( 1354, value );
    }
}
/// <summary>Sale (PY-M6) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM6_2C)</summary>
[DM.Description(@"Sale (PY-M6) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM6_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM6_2C")]
[Display(Name="DiffForecastPY_ActualValM6_2C",Description="Sale (PY-M6) deviation from plan adjusted to years currency")]
[DM.Field(FID=1355)]
public string DiffForecastPY_ActualValM6_2C
{
    // Month 6 gives 1349 + 6 = 1355, the last month of the first half of this block.
    get
    {
        return Get(1355);
    }
    set
    {
        Set( 1355, value );
    }
}
/// <summary>Sale (PY-M7) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM7_2C)</summary>
[DM.Description(@"Sale (PY-M7) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM7_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM7_2C")]
[Display(Name="DiffForecastPY_ActualValM7_2C",Description="Sale (PY-M7) deviation from plan adjusted to years currency")]
[DM.Field(FID=1356)]
public string DiffForecastPY_ActualValM7_2C
{
    // Month 7 gives 1349 + 7 = 1356.
    get
    {
        return Get(1356);
    }
    set
    {
        Set( 1356, value );
    }
}
/// <summary>Sale (PY-M8) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM8_2C)</summary>
[DM.Description(@"Sale (PY-M8) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM8_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM8_2C")]
[Display(Name="DiffForecastPY_ActualValM8_2C",Description="Sale (PY-M8) deviation from plan adjusted to years currency")]
[DM.Field(FID=1357)]
public string DiffForecastPY_ActualValM8_2C
{
    // Month 8 gives 1349 + 8 = 1357.
    get
    {
        return Get(1357);
    }
    set
    {
        Set( 1357, value );
    }
}
/// <summary>Sale (PY-M9) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM9_2C)</summary>
[DM.Description(@"Sale (PY-M9) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM9_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM9_2C")]
[Display(Name="DiffForecastPY_ActualValM9_2C",Description="Sale (PY-M9) deviation from plan adjusted to years currency")]
[DM.Field(FID=1358)]
public string DiffForecastPY_ActualValM9_2C
{
    // Month 9 gives 1349 + 9 = 1358.
    get
    {
        return Get(1358);
    }
    set
    {
        Set( 1358, value );
    }
}
/// <summary>Sale (PY-M10) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM10_2C)</summary>
[DM.Description(@"Sale (PY-M10) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM10_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM10_2C")]
[Display(Name="DiffForecastPY_ActualValM10_2C",Description="Sale (PY-M10) deviation from plan adjusted to years currency")]
[DM.Field(FID=1359)]
public string DiffForecastPY_ActualValM10_2C
{
    // Month 10 gives 1349 + 10 = 1359.
    get
    {
        return Get(1359);
    }
    set
    {
        Set( 1359, value );
    }
}
/// <summary>Sale (PY-M11) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM11_2C)</summary>
[DM.Description(@"Sale (PY-M11) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM11_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM11_2C")]
[Display(Name="DiffForecastPY_ActualValM11_2C",Description="Sale (PY-M11) deviation from plan adjusted to years currency")]
[DM.Field(FID=1360)]
public string DiffForecastPY_ActualValM11_2C
{
    // Month 11 gives 1349 + 11 = 1360.
    get
    {
        return Get(1360);
    }
    set
    {
        Set( 1360, value );
    }
}
/// <summary>Sale (PY-M12) deviation from plan adjusted to years currency (DiffForecastPY_ActualValM12_2C)</summary>
[DM.Description(@"Sale (PY-M12) deviation from plan adjusted to years currency

ID: DiffForecastPY_ActualValM12_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastPY_ActualValM12_2C")]
[Display(Name="DiffForecastPY_ActualValM12_2C",Description="Sale (PY-M12) deviation from plan adjusted to years currency")]
[DM.Field(FID=1361)]
public string DiffForecastPY_ActualValM12_2C
{
    // Month 12 gives 1349 + 12 = 1361, closing the second block. The third block starts at 1362
    // with the balance.
    get
    {
        return Get(1361);
    }
    set
    {
        Set( 1361, value );
    }
}
/// <summary>Diff. to plan (C-Balance) adjusted to years currency (DiffPlanActualValY_2C)</summary>
[DM.Description(@"Diff. to plan (C-Balance) adjusted to years currency

ID: DiffPlanActualValY_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValY_2C")]
[Display(Name="DiffPlanActualValY_2C",Description="Diff. to plan (C-Balance) adjusted to years currency")]
[DM.Field(FID=1362)]
public string DiffPlanActualValY_2C
{
    // Balance of the third block, at base id 1362. Here half-year h is 1361 + h, quarter q is 1364
    // + q and month n is 1368 + n; for example, month 7 is 1375.
    get
    {
        return Get(1362);
    }
    set
    {
        // The balance string goes to 1362 as given. Consistency with the half-year, quarter and
        // month values of this block is not enforced here.
        Set( 1362, value );
    }
}
/// <summary>Diff. to plan (C-Halfyear1) adjusted to years currency (DiffPlanActualValHY1_2C)</summary>
[DM.Description(@"Diff. to plan (C-Halfyear1) adjusted to years currency

ID: DiffPlanActualValHY1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValHY1_2C")]
[Display(Name="DiffPlanActualValHY1_2C",Description="Diff. to plan (C-Halfyear1) adjusted to years currency")]
[DM.Field(FID=1363)]
public string DiffPlanActualValHY1_2C
{
    // Half-year 1 gives 1361 + 1 = 1363.
    get
    {
        return Get(1363);
    }
    set
    {
        Set( 1363, value );
    }
}
/// <summary>Diff. to plan (C-Halfyear2) adjusted to years currency (DiffPlanActualValHY2_2C)</summary>
[DM.Description(@"Diff. to plan (C-Halfyear2) adjusted to years currency

ID: DiffPlanActualValHY2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValHY2_2C")]
[Display(Name="DiffPlanActualValHY2_2C",Description="Diff. to plan (C-Halfyear2) adjusted to years currency")]
[DM.Field(FID=1364)]
public string DiffPlanActualValHY2_2C
{
    // Half-year 2 gives 1361 + 2 = 1364.
    get
    {
        return Get(1364);
    }
    set
    {
        Set( 1364, value );
    }
}
/// <summary>Diff. to plan (C-Quarter1) adjusted to years currency (DiffPlanActualValQ1_2C)</summary>
[DM.Description(@"Diff. to plan (C-Quarter1) adjusted to years currency

ID: DiffPlanActualValQ1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValQ1_2C")]
[Display(Name="DiffPlanActualValQ1_2C",Description="Diff. to plan (C-Quarter1) adjusted to years currency")]
[DM.Field(FID=1365)]
public string DiffPlanActualValQ1_2C
{
    // Quarter 1 gives 1364 + 1 = 1365.
    get
    {
        return Get(1365);
    }
    set
    {
        Set( 1365, value );
    }
}
/// <summary>Diff. to plan (C-Quarter2) adjusted to years currency (DiffPlanActualValQ2_2C)</summary>
[DM.Description(@"Diff. to plan (C-Quarter2) adjusted to years currency

ID: DiffPlanActualValQ2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValQ2_2C")]
[Display(Name="DiffPlanActualValQ2_2C",Description="Diff. to plan (C-Quarter2) adjusted to years currency")]
[DM.Field(FID=1366)]
public string DiffPlanActualValQ2_2C
{
    // Quarter 2 gives 1364 + 2 = 1366.
    get
    {
        return Get(1366);
    }
    set
    {
        Set( 1366, value );
    }
}
/// <summary>Diff. to plan (C-Quarter3) adjusted to years currency (DiffPlanActualValQ3_2C)</summary>
[DM.Description(@"Diff. to plan (C-Quarter3) adjusted to years currency

ID: DiffPlanActualValQ3_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValQ3_2C")]
[Display(Name="DiffPlanActualValQ3_2C",Description="Diff. to plan (C-Quarter3) adjusted to years currency")]
[DM.Field(FID=1367)]
public string DiffPlanActualValQ3_2C
{
    // Quarter 3 gives 1364 + 3 = 1367.
    get
    {
        return Get(1367);
    }
    set
    {
        Set( 1367, value );
    }
}
/// <summary>Diff. to plan (C-Quarter4) adjusted to years currency (DiffPlanActualValQ4_2C)</summary>
[DM.Description(@"Diff. to plan (C-Quarter4) adjusted to years currency

ID: DiffPlanActualValQ4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValQ4_2C")]
[Display(Name="DiffPlanActualValQ4_2C",Description="Diff. to plan (C-Quarter4) adjusted to years currency")]
[DM.Field(FID=1368)]
public string DiffPlanActualValQ4_2C
{
    // Quarter 4 gives 1364 + 4 = 1368. It is directly followed by month 1 at 1369.
    get
    {
        return Get(1368);
    }
    set
    {
        Set( 1368, value );
    }
}
/// <summary>Diff. to plan (C-M1) adjusted to years currency (DiffPlanActualValM1_2C)</summary>
[DM.Description(@"Diff. to plan (C-M1) adjusted to years currency

ID: DiffPlanActualValM1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM1_2C")]
[Display(Name="DiffPlanActualValM1_2C",Description="Diff. to plan (C-M1) adjusted to years currency")]
[DM.Field(FID=1369)]
public string DiffPlanActualValM1_2C
{
    // Month 1 gives 1368 + 1 = 1369. Returns the stored text without conversion, like every
    // Currency column in this slice.
    get
    {
        return Get(1369);
    }
    set
    {
        Set( 1369, value );
    }
}
/// <summary>Diff. to plan (C-M2) adjusted to years currency (DiffPlanActualValM2_2C)</summary>
[DM.Description(@"Diff. to plan (C-M2) adjusted to years currency

ID: DiffPlanActualValM2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM2_2C")]
[Display(Name="DiffPlanActualValM2_2C",Description="Diff. to plan (C-M2) adjusted to years currency")]
[DM.Field(FID=1370)]
public string DiffPlanActualValM2_2C
{
    // Month 2 gives 1368 + 2 = 1370.
    get
    {
        return Get(1370);
    }
    set
    {
        Set( 1370, value );
    }
}
/// <summary>Diff. to plan (C-M3) adjusted to years currency (DiffPlanActualValM3_2C)</summary>
[DM.Description(@"Diff. to plan (C-M3) adjusted to years currency

ID: DiffPlanActualValM3_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM3_2C")]
[Display(Name="DiffPlanActualValM3_2C",Description="Diff. to plan (C-M3) adjusted to years currency")]
[DM.Field(FID=1371)]
public string DiffPlanActualValM3_2C
{
    // Month 3 gives 1368 + 3 = 1371.
    get
    {
        return Get(1371);
    }
    set
    {
        Set( 1371, value );
    }
}
/// <summary>Diff. to plan (C-M4) adjusted to years currency (DiffPlanActualValM4_2C)</summary>
[DM.Description(@"Diff. to plan (C-M4) adjusted to years currency

ID: DiffPlanActualValM4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM4_2C")]
[Display(Name="DiffPlanActualValM4_2C",Description="Diff. to plan (C-M4) adjusted to years currency")]
[DM.Field(FID=1372)]
public string DiffPlanActualValM4_2C
{
    // Month 4 gives 1368 + 4 = 1372.
    get
    {
        return Get(1372);
    }
    set
    {
        Set( 1372, value );
    }
}
/// <summary>Diff. to plan (C-M5) adjusted to years currency (DiffPlanActualValM5_2C)</summary>
[DM.Description(@"Diff. to plan (C-M5) adjusted to years currency

ID: DiffPlanActualValM5_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM5_2C")]
[Display(Name="DiffPlanActualValM5_2C",Description="Diff. to plan (C-M5) adjusted to years currency")]
[DM.Field(FID=1373)]
public string DiffPlanActualValM5_2C
{
    // Month 5 gives 1368 + 5 = 1373.
    get
    {
        return Get(1373);
    }
    set
    {
        Set( 1373, value );
    }
}
/// <summary>Diff. to plan (C-M6) adjusted to years currency (DiffPlanActualValM6_2C)</summary>
[DM.Description(@"Diff. to plan (C-M6) adjusted to years currency

ID: DiffPlanActualValM6_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM6_2C")]
[Display(Name="DiffPlanActualValM6_2C",Description="Diff. to plan (C-M6) adjusted to years currency")]
[DM.Field(FID=1374)]
public string DiffPlanActualValM6_2C
{
    // Month 6 gives 1368 + 6 = 1374.
    get
    {
        return Get(1374);
    }
    set
    {
        Set( 1374, value );
    }
}
/// <summary>Diff. to plan (C-M7) adjusted to years currency (DiffPlanActualValM7_2C)</summary>
[DM.Description(@"Diff. to plan (C-M7) adjusted to years currency

ID: DiffPlanActualValM7_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM7_2C")]
[Display(Name="DiffPlanActualValM7_2C",Description="Diff. to plan (C-M7) adjusted to years currency")]
[DM.Field(FID=1375)]
public string DiffPlanActualValM7_2C
{
    // Month 7 gives 1368 + 7 = 1375.
    get
    {
        return Get(1375);
    }
    set
    {
        Set( 1375, value );
    }
}
/// <summary>Diff. to plan (C-M8) adjusted to years currency (DiffPlanActualValM8_2C)</summary>
[DM.Description(@"Diff. to plan (C-M8) adjusted to years currency

ID: DiffPlanActualValM8_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM8_2C")]
[Display(Name="DiffPlanActualValM8_2C",Description="Diff. to plan (C-M8) adjusted to years currency")]
[DM.Field(FID=1376)]
public string DiffPlanActualValM8_2C
{
    // Month 8 gives 1368 + 8 = 1376.
    get
    {
        return Get(1376);
    }
    set
    {
        Set( 1376, value );
    }
}
/// <summary>Diff. to plan (C-M9) adjusted to years currency (DiffPlanActualValM9_2C)</summary>
[DM.Description(@"Diff. to plan (C-M9) adjusted to years currency

ID: DiffPlanActualValM9_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM9_2C")]
[Display(Name="DiffPlanActualValM9_2C",Description="Diff. to plan (C-M9) adjusted to years currency")]
[DM.Field(FID=1377)]
public string DiffPlanActualValM9_2C
{
    // Month 9 gives 1368 + 9 = 1377.
    get
    {
        return Get(1377);
    }
    set
    {
        Set( 1377, value );
    }
}
/// <summary>Diff. to plan (C-M10) adjusted to years currency (DiffPlanActualValM10_2C)</summary>
[DM.Description(@"Diff. to plan (C-M10) adjusted to years currency

ID: DiffPlanActualValM10_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM10_2C")]
[Display(Name="DiffPlanActualValM10_2C",Description="Diff. to plan (C-M10) adjusted to years currency")]
[DM.Field(FID=1378)]
public string DiffPlanActualValM10_2C
{
    // Month 10 gives 1368 + 10 = 1378.
    get
    {
        return Get(1378);
    }
    set
    {
        Set( 1378, value );
    }
}
/// <summary>Diff. to plan (C-M11) adjusted to years currency (DiffPlanActualValM11_2C)</summary>
[DM.Description(@"Diff. to plan (C-M11) adjusted to years currency

ID: DiffPlanActualValM11_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM11_2C")]
[Display(Name="DiffPlanActualValM11_2C",Description="Diff. to plan (C-M11) adjusted to years currency")]
[DM.Field(FID=1379)]
public string DiffPlanActualValM11_2C
{
    // Month 11 gives 1368 + 11 = 1379.
    get
    {
        return Get(1379);
    }
    set
    {
        Set( 1379, value );
    }
}
/// <summary>Diff. to plan (C-M12) adjusted to years currency (DiffPlanActualValM12_2C)</summary>
[DM.Description(@"Diff. to plan (C-M12) adjusted to years currency

ID: DiffPlanActualValM12_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffPlanActualValM12_2C")]
[Display(Name="DiffPlanActualValM12_2C",Description="Diff. to plan (C-M12) adjusted to years currency")]
[DM.Field(FID=1380)]
public string DiffPlanActualValM12_2C
{
    // Month 12 gives 1368 + 12 = 1380, ending the third block.
    get
    {
        return Get(1380);
    }
    set
    {
        Set( 1380, value );
    }
}
/// <summary>Diff. to forecast (C-Balance) adjusted to years currency (DiffForecastActualValY_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Balance) adjusted to years currency

ID: DiffForecastActualValY_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValY_2C")]
[Display(Name="DiffForecastActualValY_2C",Description="Diff. to forecast (C-Balance) adjusted to years currency")]
[DM.Field(FID=1381)]
public string DiffForecastActualValY_2C
{
    // Balance of the fourth block, at base id 1381. Half-year h is 1380 + h, quarter q is 1383 + q
    // and month n is 1387 + n, so month 12 ends at 1399.
    get
    {
        return Get(1381);
    }
    set
    {
        // Stores into 1381 only. The fourth block's balance and the third block's balance at 1362
        // are independent fields.
        Set( 1381, value );
    }
}
/// <summary>Diff. to forecast (C-Halfyear1) adjusted to years currency (DiffForecastActualValHY1_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Halfyear1) adjusted to years currency

ID: DiffForecastActualValHY1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValHY1_2C")]
[Display(Name="DiffForecastActualValHY1_2C",Description="Diff. to forecast (C-Halfyear1) adjusted to years currency")]
[DM.Field(FID=1382)]
public string DiffForecastActualValHY1_2C
{
    // Half-year 1 gives 1380 + 1 = 1382.
    get
    {
        return Get(1382);
    }
    set
    {
        Set( 1382, value );
    }
}
/// <summary>Diff. to forecast (C-Halfyear2) adjusted to years currency (DiffForecastActualValHY2_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Halfyear2) adjusted to years currency

ID: DiffForecastActualValHY2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValHY2_2C")]
[Display(Name="DiffForecastActualValHY2_2C",Description="Diff. to forecast (C-Halfyear2) adjusted to years currency")]
[DM.Field(FID=1383)]
public string DiffForecastActualValHY2_2C
{
    // Half-year 2 gives 1380 + 2 = 1383.
    get
    {
        return Get(1383);
    }
    set
    {
        Set( 1383, value );
    }
}
/// <summary>Diff. to forecast (C-Quarter1) adjusted to years currency (DiffForecastActualValQ1_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Quarter1) adjusted to years currency

ID: DiffForecastActualValQ1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValQ1_2C")]
[Display(Name="DiffForecastActualValQ1_2C",Description="Diff. to forecast (C-Quarter1) adjusted to years currency")]
[DM.Field(FID=1384)]
public string DiffForecastActualValQ1_2C
{
    // Quarter 1 gives 1383 + 1 = 1384.
    get
    {
        return Get(1384);
    }
    set
    {
        Set( 1384, value );
    }
}
/// <summary>Diff. to forecast (C-Quarter2) adjusted to years currency (DiffForecastActualValQ2_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Quarter2) adjusted to years currency

ID: DiffForecastActualValQ2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValQ2_2C")]
[Display(Name="DiffForecastActualValQ2_2C",Description="Diff. to forecast (C-Quarter2) adjusted to years currency")]
[DM.Field(FID=1385)]
public string DiffForecastActualValQ2_2C
{
    // Quarter 2 gives 1383 + 2 = 1385.
    get
    {
        return Get(1385);
    }
    set
    {
        Set( 1385, value );
    }
}
/// <summary>Diff. to forecast (C-Quarter3) adjusted to years currency (DiffForecastActualValQ3_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Quarter3) adjusted to years currency

ID: DiffForecastActualValQ3_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValQ3_2C")]
[Display(Name="DiffForecastActualValQ3_2C",Description="Diff. to forecast (C-Quarter3) adjusted to years currency")]
[DM.Field(FID=1386)]
public string DiffForecastActualValQ3_2C
{
    // Quarter 3 gives 1383 + 3 = 1386.
    get
    {
        return Get(1386);
    }
    set
    {
        Set( 1386, value );
    }
}
/// <summary>Diff. to forecast (C-Quarter4) adjusted to years currency (DiffForecastActualValQ4_2C)</summary>
[DM.Description(@"Diff. to forecast (C-Quarter4) adjusted to years currency

ID: DiffForecastActualValQ4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValQ4_2C")]
[Display(Name="DiffForecastActualValQ4_2C",Description="Diff. to forecast (C-Quarter4) adjusted to years currency")]
[DM.Field(FID=1387)]
public string DiffForecastActualValQ4_2C
{
    // Quarter 4 gives 1383 + 4 = 1387, the last id before this block's months.
    get
    {
        return Get(1387);
    }
    set
    {
        Set( 1387, value );
    }
}
/// <summary>Diff. to forecast (C-M1) adjusted to years currency (DiffForecastActualValM1_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M1) adjusted to years currency

ID: DiffForecastActualValM1_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM1_2C")]
[Display(Name="DiffForecastActualValM1_2C",Description="Diff. to forecast (C-M1) adjusted to years currency")]
[DM.Field(FID=1388)]
public string DiffForecastActualValM1_2C
{
    // Month 1 gives 1387 + 1 = 1388.
    get
    {
        return Get(1388);
    }
    set
    {
        Set( 1388, value );
    }
}
/// <summary>Diff. to forecast (C-M2) adjusted to years currency (DiffForecastActualValM2_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M2) adjusted to years currency

ID: DiffForecastActualValM2_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM2_2C")]
[Display(Name="DiffForecastActualValM2_2C",Description="Diff. to forecast (C-M2) adjusted to years currency")]
[DM.Field(FID=1389)]
public string DiffForecastActualValM2_2C
{
    // Month 2 gives 1387 + 2 = 1389.
    get
    {
        return Get(1389);
    }
    set
    {
        Set( 1389, value );
    }
}
/// <summary>Diff. to forecast (C-M3) adjusted to years currency (DiffForecastActualValM3_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M3) adjusted to years currency

ID: DiffForecastActualValM3_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM3_2C")]
[Display(Name="DiffForecastActualValM3_2C",Description="Diff. to forecast (C-M3) adjusted to years currency")]
[DM.Field(FID=1390)]
public string DiffForecastActualValM3_2C
{
    // Month 3 gives 1387 + 3 = 1390.
    get
    {
        return Get(1390);
    }
    set
    {
        Set( 1390, value );
    }
}
/// <summary>Diff. to forecast (C-M4) adjusted to years currency (DiffForecastActualValM4_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M4) adjusted to years currency

ID: DiffForecastActualValM4_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM4_2C")]
[Display(Name="DiffForecastActualValM4_2C",Description="Diff. to forecast (C-M4) adjusted to years currency")]
[DM.Field(FID=1391)]
public string DiffForecastActualValM4_2C
{
    // Month 4 gives 1387 + 4 = 1391.
    get
    {
        return Get(1391);
    }
    set
    {
        Set( 1391, value );
    }
}
/// <summary>Diff. to forecast (C-M5) adjusted to years currency (DiffForecastActualValM5_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M5) adjusted to years currency

ID: DiffForecastActualValM5_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM5_2C")]
[Display(Name="DiffForecastActualValM5_2C",Description="Diff. to forecast (C-M5) adjusted to years currency")]
[DM.Field(FID=1392)]
public string DiffForecastActualValM5_2C
{
    // Month 5 gives 1387 + 5 = 1392.
    get
    {
        return Get(1392);
    }
    set
    {
        Set( 1392, value );
    }
}
/// <summary>Diff. to forecast (C-M6) adjusted to years currency (DiffForecastActualValM6_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M6) adjusted to years currency

ID: DiffForecastActualValM6_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM6_2C")]
[Display(Name="DiffForecastActualValM6_2C",Description="Diff. to forecast (C-M6) adjusted to years currency")]
[DM.Field(FID=1393)]
public string DiffForecastActualValM6_2C
{
    // Month 6 gives 1387 + 6 = 1393.
    get
    {
        return Get(1393);
    }
    set
    {
        Set( 1393, value );
    }
}
/// <summary>Diff. to forecast (C-M7) adjusted to years currency (DiffForecastActualValM7_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M7) adjusted to years currency

ID: DiffForecastActualValM7_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM7_2C")]
[Display(Name="DiffForecastActualValM7_2C",Description="Diff. to forecast (C-M7) adjusted to years currency")]
[DM.Field(FID=1394)]
public string DiffForecastActualValM7_2C
{
    // Month 7 gives 1387 + 7 = 1394.
    get
    {
        return Get(1394);
    }
    set
    {
        Set( 1394, value );
    }
}
/// <summary>Diff. to forecast (C-M8) adjusted to years currency (DiffForecastActualValM8_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M8) adjusted to years currency

ID: DiffForecastActualValM8_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM8_2C")]
[Display(Name="DiffForecastActualValM8_2C",Description="Diff. to forecast (C-M8) adjusted to years currency")]
[DM.Field(FID=1395)]
public string DiffForecastActualValM8_2C
{
    // Month 8 gives 1387 + 8 = 1395.
    get
    {
        return Get(1395);
    }
    set
    {
        Set( 1395, value );
    }
}
/// <summary>Diff. to forecast (C-M9) adjusted to years currency (DiffForecastActualValM9_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M9) adjusted to years currency

ID: DiffForecastActualValM9_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM9_2C")]
[Display(Name="DiffForecastActualValM9_2C",Description="Diff. to forecast (C-M9) adjusted to years currency")]
[DM.Field(FID=1396)]
public string DiffForecastActualValM9_2C
{
    // Month 9 gives 1387 + 9 = 1396. The property id happens to match its own line number here
    // only by chance.
    get
    {
        return Get(1396);
    }
    set
    {
        Set( 1396, value );
    }
}
/// <summary>Diff. to forecast (C-M10) adjusted to years currency (DiffForecastActualValM10_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M10) adjusted to years currency

ID: DiffForecastActualValM10_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM10_2C")]
[Display(Name="DiffForecastActualValM10_2C",Description="Diff. to forecast (C-M10) adjusted to years currency")]
[DM.Field(FID=1397)]
public string DiffForecastActualValM10_2C
{
    // Month 10 gives 1387 + 10 = 1397.
    get
    {
        return Get(1397);
    }
    set
    {
        Set( 1397, value );
    }
}
/// <summary>Diff. to forecast (C-M11) adjusted to years currency (DiffForecastActualValM11_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M11) adjusted to years currency

ID: DiffForecastActualValM11_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM11_2C")]
[Display(Name="DiffForecastActualValM11_2C",Description="Diff. to forecast (C-M11) adjusted to years currency")]
[DM.Field(FID=1398)]
public string DiffForecastActualValM11_2C
{
    // Month 11 gives 1387 + 11 = 1398.
    get
    {
        return Get(1398);
    }
    set
    {
        Set( 1398, value );
    }
}
/// <summary>Diff. to forecast (C-M12) adjusted to years currency (DiffForecastActualValM12_2C)</summary>
[DM.Description(@"Diff. to forecast (C-M12) adjusted to years currency

ID: DiffForecastActualValM12_2C
Type: Currency
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: Decimal, Resize: True" )]
[DM.EntityName(@"DiffForecastActualValM12_2C")]
[Display(Name="DiffForecastActualValM12_2C",Description="Diff. to forecast (C-M12) adjusted to years currency")]
[DM.Field(FID=1399)]
public string DiffForecastActualValM12_2C
{
    // Month 12 gives 1387 + 12 = 1399, the highest deviation id. The next id, 1400, belongs to a
    // boolean flag.
    get
    {
        return Get(1399);
    }
    set
    {
        // Last string write of the deviation blocks. The properties after it use different helpers
        // or keep text that is not a currency value.
        Set( 1399, value );
    }
}
/// <summary>Sum planned Target (Boolean)</summary>
[DM.Description(@"Sum planned Target

ID: SumPlannedTarget 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"SumPlannedTarget")]
[Display(Name="SumPlannedTarget",Description="Sum planned Target",Prompt="SumPlannedTarget")]
[DM.Field(FID=1400)]
public bool SumPlannedTarget
{
    // Reads field 1400 through the static BusinessObjectExtensions.GetBoolean rather than Get. The
    // helper turns the stored value into a bool, so this property never exposes the raw text.
    get
    {
        return BusinessObjectExtensions.GetBoolean(this, 1400);
    }
    set
    {
        // Calls the BusinessObjectExtensions.Set overload chosen at compile time from the bool
        // argument. Changing the property type would select a different overload without any other
        // edit.
        BusinessObjectExtensions.Set(this, 1400, value );
    }
}
/// <summary>Currency (PlanCurrency)</summary>
[DM.Description(@"Currency

ID: PlanCurrency
Type: Text
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: , Resize: True")]
[DM.EntityName(@"PlanCurrency")]
[Display(Name="PlanCurrency",Description="Currency")]
[DM.Field(FID=1401)]
public string PlanCurrency
{
    // The currency code is read as plain text through Get at 1401, the id right after the first
    // flag. Unlike the flags, no typed helper is involved.
    get
    {
        return Get(1401);
    }
    set
    {
        // Any string, including null, goes to field 1401 untouched. The accessor enforces no
        // length and no list of allowed codes.
        Set( 1401, value );
    }
}
/// <summary>Year (LastYear)</summary>
[DM.Description(@"Year

ID: LastYear
Type: Text
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: 0000, Resize: True")]
[DM.EntityName(@"LastYear")]
[Display(Name="LastYear",Description="Year")]
[DM.Field(FID=1402)]
public string LastYear
{
    get
    {
        // Field 1402 holds the year as text. The metadata format 0000 describes display, while the
        // getter returns the stored string as is, so comparisons on it are string comparisons
        // unless the caller parses it.
        return Get(1402);
    }
    set
    {
        // A value shorter or longer than four characters is stored without complaint. Padding to
        // the 0000 pattern is not done by this setter.
        Set( 1402, value );
    }
}
/// <summary>Year (YearBeforeLast)</summary>
[DM.Description(@"Year

ID: YearBeforeLast
Type: Text
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: 0000, Resize: True")]
[DM.EntityName(@"YearBeforeLast")]
[Display(Name="YearBeforeLast",Description="Year")]
[DM.Field(FID=1403)]
public string YearBeforeLast
{
    // YearBeforeLast sits at 1403, one above LastYear, with the same text handling. Deriving one
    // from the other means parsing, subtracting one and formatting back to four digits outside
    // this class.
    get
    {
        return Get(1403);
    }
    set
    {
        Set( 1403, value );
    }
}
/// <summary>Sum forecast (Boolean)</summary>
[DM.Description(@"Sum forecast

ID: SumForecast 
Type: Boolean
Predefined on form/ view: true
Visible on form/ view: False
Destination field contains: Format: ,  [check: None,  message: ]")]
[DM.EntityName(@"SumForecast")]
[Display(Name="SumForecast",Description="Sum forecast",Prompt="SumForecast")]
[DM.Field(FID=1404)]
public bool SumForecast
{
    // SumForecast at 1404 uses the same GetBoolean helper as SumPlannedTarget at 1400. They are
    // separate fields, so setting one leaves the other as it was.
    get
    {
        return BusinessObjectExtensions.GetBoolean(this, 1404);
    }
    set
    {
        // Forwards the bool through the same Set overload used for field 1400. No other field is
        // changed by this call.
        BusinessObjectExtensions.Set(this, 1404, value );
    }
}
/// <summary>Created at</summary>
[DM.DefaultData(DM.DefaultDataType.DateValue,DefaultMethod.New,DefaultParameter.Time)]
[DM.Description(@"The date/ time the record was created


ID: NewTime
Type: Time
Predefined on form/ view: false
Visible on form/ view: True
Destination field contains: Format: dd.MM.yyyy HH:mm, Resize: True")]
[DM.EntityName(@"NewTime")]
[Display(Name="NewTime",Description="Created at")]
[DM.Field(FID=4015)]
public System.TimeSpan NewTime
{
    // NewTime leaves the 1334 to 1404 run and uses id 4015. It is typed TimeSpan and read with
    // GetTime, although the description shows a dd.MM.yyyy HH:mm display format, so turning the
    // stored value into a TimeSpan is up to GetTime.
    get
    {
        return BusinessObjectExtensions.GetTime(this, 4015);
    }
    set
    {
        // Assigns through the TimeSpan overload of BusinessObjectExtensions.Set. The DefaultData
        // attribute, with DefaultMethod.New and DefaultParameter.Time, is not acted on by this
        // setter; assigning here simply overwrites field 4015.
        BusinessObjectExtensions.Set(this, 4015, value );
    }
}
/// <summary>Modified at</summary>
[DM.DefaultData(DM.DefaultDataType.DateValue,DefaultMethod.Upd,DefaultParameter.Time)]
[DM.Description(@"The date/ time the record was last modified


ID: UpdTime
Type: Time
Predefined on form/ view: false
Visible on form/ view: False
Destination field contains: Format: dd.MM.yyyy HH:mm, Resize: True")]
[DM.EntityName(@"UpdTime")]
[Display(Name="UpdTime",Description="Modified at")]
[DM.Field(FID=4016)]
public System.TimeSpan UpdTime
{
    // UpdTime at 4016 has accessors identical to NewTime apart from the id. Its DefaultData
    // attribute names DefaultMethod.Upd instead of DefaultMethod.New.
    get
    {
        return BusinessObjectExtensions.GetTime(this, 4016);
    }
    set
    {
        // Writes the TimeSpan to 4016 only. NewTime at 4015 keeps its value, so the creation and
        // modification stamps can be set independently through these properties.
        BusinessObjectExtensions.Set(this, 4016, value );
    }
}
}
}
