using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Configuration.Contracts.Validation {
  /// <summary>
  /// Validation issue
  /// </summary>
  public class ValidationIssue {
    public ValidationIssue() {
      // Starts as NotSet so an issue without an explicit severity is recognisable.
      Severity = Severity.NotSet;
    }

    /// <summary>
    /// Optional hyper-reference to help page
    /// </summary>
    public string IssueId {
      get; set;
    }

    /// <summary>
    /// Unit type (table, field, etc.)
    /// </summary>
    public string UnitType {
      get; set;
    }
    /// <summary>
    /// Unit that has the problem (for example table ID)
    /// </summary>
    public int UnitId {
      get; set;
    }
    /// <summary>
    /// Unit name (for example table label)
    /// </summary>
    public string UnitName {
      get; set;
    }
    public string UnitSubName { get; set; }

    /// <summary>
    /// Severity of this issue
    /// </summary>
    public Severity Severity {
      get; set;
    }

    /// <summary>
    /// Integer view of Severity backed by the same value; setting 2 stores (Severity)2 with no
    /// range check, so undefined numbers are kept as is.
    /// </summary>
    public int SeverityLevel {
      get {
        return (int)Severity;
      }
      set {
        // Writing either property changes the other, so set only one of them.
        Severity = (Severity)value;
      }
    }

    /// <summary>
    /// Text describing the problem
    /// </summary>
    public string Text {
      get; set;
    }

    /// <summary>
    /// Is this issue a candidate for deletion
    /// </summary>
    [SuppressMessage( "Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Deletable" )]
    public bool Deletable {
      // Marks the issue as a candidate for deletion; nothing here acts on it.
      get; set;
    }

    /// <summary>
    /// ID of the service responsible for this issue
    /// </summary>
    public ServiceId ValidatorId {
      // Records which service reported the issue, so issues from different validators can be told
      // apart.
      get; set;
    }

    /// <summary>
    /// Additional, context-informations represented as OData-JSON (without type definitions)
    /// </summary>
    public string AdditionalInfo {
      // Stored as raw JSON text and not parsed here.
      get; set;
    }
  }
}
