using System;

namespace update.Crm.Contracts.Data
{

  /// <summary>
  /// Options class instructing the query to modify its behaviour.
  /// </summary>
  public class QueryEventScopeOptions
  {

    /// <summary>
    /// Specifies that the tweaks should be disabled. 
    /// </summary>
    public bool DisabledTweaks { get; set; }

    /// <summary>
    /// Specifies to the FI whether the query is person related. Only used for Contacts infoarea
    /// </summary>
    [Obsolete("This functionality has been superseeded by FI/CP/PE.")]
    public bool PersonRelated { get; set; }

  }

}
