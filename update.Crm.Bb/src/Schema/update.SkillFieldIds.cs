namespace update.Crm.Bb.Schema;

using update.Crm.Schema;
using update.Lib.Contracts;
using System.CodeDom.Compiler;


  /// <summary>
  /// Field id code generator for Ware-Bereich table (workspace SI).
  /// </summary>
  [FieldIdsAttribute("SI", Vertical = VerticalType.Project)]
  [GeneratedCode("update.datamodel.codegenerator", "8.0")]
  public static class SkillFieldIds {
#region Id constants

    /// <summary>
    /// Item number
    /// </summary>
    public const int ItemNo = 3;

    /// <summary>
    /// Item-name
    /// </summary>
    public const int ItemName = 4;

    /// <summary>
    /// Department
    /// </summary>
    public const int Department = 5;

    /// <summary>
    /// Item category bundle
    /// </summary>
    public const int ProdGrp = 6;

    /// <summary>
    /// Product
    /// </summary>
    public const int Product = 7;

    /// <summary>
    /// Sector 2
    /// </summary>
    public const int Sector2 = 11;

    /// <summary>
    /// Sector 3
    /// </summary>
    public const int Sector3 = 12;

    /// <summary>
    /// Sector 4
    /// </summary>
    public const int Sector4 = 13;
#endregion
  }
