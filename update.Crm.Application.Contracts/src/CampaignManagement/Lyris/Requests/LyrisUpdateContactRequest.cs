namespace update.Crm.Contracts.CampaignManagement.Lyris.Requests
{
  using System;

  /// <summary>
  /// Object representing a Lyris update contact request.
  /// </summary>
  public class LyrisUpdateContactRequest : LyrisCreateOrUpdateContactRequest
  {
    /// <summary>
    /// Gets or sets the current email.
    /// </summary>
    /// <value>
    /// The current email.
    /// </value>
    public string CurrentEmail { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [email should be updated].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [email should be updated]; otherwise, <c>false</c>.
    /// </value>
    public bool EmailShouldBeUpdated { get; set; }

    /// <summary>
    /// Gets or sets the new state to use if the result is updated.
    /// </summary>
    /// <value>
    /// The new state.
    /// </value>
    public LyrisContactState? NewState { get; set; }
  }
}
