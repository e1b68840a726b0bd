namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents a demographic that adds information to a Lyris contact
  /// </summary>
  public class LyrisDemographic
  {
    /// <summary>
    /// Demographic's unique id.
    /// </summary>
    public virtual string DemographicId { get; set; }

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public virtual string Name { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="LyrisDemographic"/> is enabled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if enabled; otherwise, <c>false</c>.
    /// </value>
    public virtual bool Enabled { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public virtual LyrisDemographicType Type { get; set; }
    /// <summary>
    /// Gets or sets the options.
    /// </summary>
    /// <value>
    /// The options.
    /// </value>
    public virtual string[] Options { get; set; }

    /// <summary>Gets or sets the mailingListId.
    /// <value>
    /// The mailingListId.
    /// </value>
    public string MailingListId { get; set; }
  }
}
