using System;
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{

  /// <summary>
  /// Class to specify options on how to check for collisions.
  /// </summary>
  public class CheckCollisionOptions
  {

    /// <summary>
    /// The RepId for which the collisions will be determined. Only if the RepId is specified the
    /// collions of status %PLANNED or %INVITED can be determined.
    /// When not specified the resolution of the current person/employee recordid contained in the
    /// service context is resolved.
    /// </summary>
    public int? RepId { get; set; }

    /// <summary>
    /// Determines the Start that will determine a collision.
    /// If not specified the response is unbounded.
    /// </summary>
    public DateTime? From { get; set; }

    /// <summary>
    /// Determines the End of the the Start\End range that will determine a collision.
    /// If not specified the response is unbounded. 
    /// </summary>
    public DateTime? To { get; set; }

    /// <summary>
    /// Determines Max results to be returned
    /// Total nr of rows retrieved for query will default to 100 if not set
    /// </summary>
    public int? MaxResults { get; set; }

    /// <summary>
    /// Limit the ContactIds to be read to a specific amount of days into the Past
    /// </summary>
    public int? DaysToLookIntoPast { get; set; }

    /// <summary>
    /// Restrict collision check for this contact type
    /// </summary>
    public int? ContactType { get; set; }

    /// <summary>
    /// Will not perform collision check for these contact types
    /// </summary>
    public IList<int> ExcludedContactTypes { get; set; }

  }
}
