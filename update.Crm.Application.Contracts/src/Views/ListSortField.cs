using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Views
{
  /// <summary>
  /// Defines a sort field.
  /// </summary>
  public class ListSortField
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ListSortField"/> class.
    /// </summary>
    public ListSortField()
    {
      // Sorting is off unless set explicitly.
      SortOrder=SortOrder.None;
    }
    /// <summary>
    /// Gets or sets the alias.
    /// </summary>
    /// <value>The alias.</value>
    public string Alias { get; set; }

    /// <summary>
    /// Gets or sets the field ID.
    /// </summary>
    public int FieldId { get; set; }

    /// <summary>
    /// Gets or sets the sort order.
    /// </summary>
    public SortOrder SortOrder { get; set; }
  }
}
