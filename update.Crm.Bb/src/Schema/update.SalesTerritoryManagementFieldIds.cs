namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for sales territory management table (workspace SD).
  /// </summary>
  [FieldIdsAttribute("SD", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SalesTerritoryManagementFieldIds {
#region Id constants

    /// <summary>
    /// Status number
    /// </summary>
    public const int StatNo = 0;

    /// <summary>
    /// Sequence No.
    /// </summary>
    public const int SeqNo = 1;

    /// <summary>
    /// Country/region key
    /// </summary>
    public const int Country = 2;

    /// <summary>
    /// Postal code from
    /// </summary>
    public const int ZipCodeFrom = 3;

    /// <summary>
    /// Postal code to
    /// </summary>
    public const int ZipCodeTo = 4;

    /// <summary>
    /// Postal code type
    /// </summary>
    public const int Area = 5;

    /// <summary>
    /// Sales sector status-number
    /// </summary>
    public const int SalesSectorStatNo = 6;

    /// <summary>
    /// Sales sector sequence number
    /// </summary>
    public const int SalesSectorSeqNo = 7;

    /// <summary>
    /// Valid from
    /// </summary>
    public const int ValidFrom = 8;

    /// <summary>
    /// Valid to
    /// </summary>
    public const int ValidTo = 9;

    /// <summary>
    /// Valid for companies
    /// </summary>
    public const int ValidForCompanies = 10;

    /// <summary>
    /// Valid for persons
    /// </summary>
    public const int ValidForPersons = 11;

    /// <summary>
    /// Valid for objects
    /// </summary>
    public const int ValidForProperties = 12;

    /// <summary>
    /// Maintenance function
    /// </summary>
    public const int ManagementFunction = 13;

    /// <summary>
    /// Responsible
    /// </summary>
    public const int RepID = 14;

    /// <summary>
    /// Company
    /// </summary>
    public const int CoGrp = 15;

    /// <summary>
    /// Company
    /// </summary>
    public const int CoNo = 16;

    /// <summary>
    /// Partner master record number
    /// </summary>
    public const int PeGrp = 17;

    /// <summary>
    /// Partner master record number
    /// </summary>
    public const int PeNo = 18;

    /// <summary>
    /// Sales Team (ID:GM00)
    /// </summary>
    public const int F19_UNUSED = 19;

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 20;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProdGrp = 21;

    /// <summary>
    /// Main contact person
    /// </summary>
    public const int MainContactPerson = 22;

    /// <summary>
    /// Client number
    /// </summary>
    public const int TenantNo = 4003;

    /// <summary>
    /// Sales sector
    /// </summary>
    public const int SalesSector = 24;

    /// <summary>
    /// Company
    /// </summary>
    public const int Company = 25;

    /// <summary>
    /// Personen
    /// </summary>
    public const int Person = 26;

    /// <summary>
    /// Reps
    /// </summary>
    public const int Rep = 27;

    /// <summary>
    /// Sales Team (ID:GM00)
    /// </summary>
    public const int F28_UNUSED = 28;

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
    /// Valid for Humans
    /// </summary>
    public const int ValidForHumans = 34;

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
