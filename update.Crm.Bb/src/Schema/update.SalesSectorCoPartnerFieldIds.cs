namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for sales sector co-partner table (workspace VP).
  /// </summary>
  [FieldIdsAttribute("VP", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SalesSectorCoPartnerFieldIds {
#region Id constants

    /// <summary>
    /// Company partner group
    /// </summary>
    public const int CoGrp = 0;

    /// <summary>
    /// Company partner No.
    /// </summary>
    public const int CoNo = 1;

    /// <summary>
    /// Sales organisation
    /// </summary>
    public const int SalesOrg = 2;

    /// <summary>
    /// Sales channel
    /// </summary>
    public const int SalesChannel = 3;

    /// <summary>
    /// Branch
    /// </summary>
    public const int Branch = 4;

    /// <summary>
    /// Partner role
    /// </summary>
    public const int PartnerRole = 5;

    /// <summary>
    /// Partner Company partner group
    /// </summary>
    public const int PartCoGrp = 6;

    /// <summary>
    /// Partner Company partner No.
    /// </summary>
    public const int PartCoNo = 7;

    /// <summary>
    /// Partner pers. partner group
    /// </summary>
    public const int PartPeGr = 8;

    /// <summary>
    /// Partner person partner no.
    /// </summary>
    public const int PartPeNo = 9;

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 10;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 11;

    /// <summary>
    /// Company External System ID
    /// </summary>
    public const int CompExtSystem = 12;

    /// <summary>
    /// Company External Partner No.
    /// </summary>
    public const int CompExtKey = 13;

    /// <summary>
    /// Person External System ID
    /// </summary>
    public const int PersExtSystem = 14;

    /// <summary>
    /// Person External Partner No.
    /// </summary>
    public const int PersExtKey = 15;

    /// <summary>
    /// Company
    /// </summary>
    public const int Company = 16;

    /// <summary>
    /// Country/region key
    /// </summary>
    public const int Country = 17;

    /// <summary>
    /// Postal code
    /// </summary>
    public const int ZipCode = 18;

    /// <summary>
    /// City
    /// </summary>
    public const int City = 19;

    /// <summary>
    /// Street
    /// </summary>
    public const int Street = 20;

    /// <summary>
    /// Country code
    /// </summary>
    public const int CountryCode = 21;

    /// <summary>
    /// Area code
    /// </summary>
    public const int AreaCode = 22;

    /// <summary>
    /// Telecommunications
    /// </summary>
    public const int TelComp = 23;

    /// <summary>
    /// Sex
    /// </summary>
    public const int Sex = 24;

    /// <summary>
    /// Qualification
    /// </summary>
    public const int Qualification = 25;

    /// <summary>
    /// Title
    /// </summary>
    public const int Title = 26;

    /// <summary>
    /// Last name
    /// </summary>
    public const int LastName = 27;

    /// <summary>
    /// First name
    /// </summary>
    public const int FirstName = 28;

    /// <summary>
    /// Telecommunications
    /// </summary>
    public const int TelPers = 29;

    /// <summary>
    /// Search status
    /// </summary>
    public const int MatchupStatus = 30;

    /// <summary>
    /// Status date
    /// </summary>
    public const int MatchupDate = 31;

    /// <summary>
    /// Status time
    /// </summary>
    public const int MatchupTime = 32;

    /// <summary>
    /// Status action code
    /// </summary>
    public const int MatchupMode = 33;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK1 = 34;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK2 = 35;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK3 = 36;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK4 = 37;

    /// <summary>
    /// Key field free use
    /// </summary>
    public const int FreeK5 = 38;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC1 = 39;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC2 = 40;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC3 = 41;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC4 = 42;

    /// <summary>
    /// Character cell free use
    /// </summary>
    public const int FreeC5 = 43;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN1 = 44;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN2 = 45;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN3 = 46;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN4 = 47;

    /// <summary>
    /// Number field free use
    /// </summary>
    public const int FreeN5 = 48;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD1 = 49;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD2 = 50;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD3 = 51;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD4 = 52;

    /// <summary>
    /// Date free use
    /// </summary>
    public const int FreeD5 = 53;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL1 = 54;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL2 = 55;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL3 = 56;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL4 = 57;

    /// <summary>
    /// Cell for freely definable value list
    /// </summary>
    public const int FreeL5 = 58;

    /// <summary>
    /// Decimal number field free use
    /// </summary>
    public const int FreeDec1 = 59;

    /// <summary>
    /// Decimal number field free use
    /// </summary>
    public const int FreeDec2 = 60;

    /// <summary>
    /// Decimal number field free use
    /// </summary>
    public const int FreeDec3 = 61;

    /// <summary>
    /// Decimal number field free use
    /// </summary>
    public const int FreeDec4 = 62;

    /// <summary>
    /// Decimal number field free use
    /// </summary>
    public const int FreeDec5 = 63;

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
    /// Time of new
    /// </summary>
    public const int NewTime = 4015;

    /// <summary>
    /// Time of last change
    /// </summary>
    public const int UpdTime = 4016;
#endregion
  }
