using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Views
{
  /// <summary>
  /// a class containing the options for 'BuildListView' called by <see cref="IListViewBuilder.BuildListView"/> to 
  /// specify options
  /// </summary>
  public class BuildListViewOptions : BuildQueryOptions
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BuildListViewOptions"/> class. 
    /// </summary>
    public BuildListViewOptions()
    {
			// Sets the same -1 as the base constructor, so the unset phonetic field stays -1.
			PhoneticFieldId = -1;
      DisableConfigurationAssignmentObserver = false;
    }

    /// <summary>
    /// Gets or sets the info area of the target list. Will be overwrite the lists infoarea defenition
    /// </summary>
    public string InfoAreaId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the last used fixed filter should be saved.
    /// </summary>
    public bool RememberFilter { get; set; }

    /// <summary>
    /// Gets or sets the record ID to match against the target list query body
    /// </summary>
    public RecordId RecordId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this feature should be disabled.
    /// </summary>
    public bool DisableTweaks { get; set; }

    /// <summary>
    /// Gets and sets whether the <see cref="ListView"/> result includes evaluated conditional rights.
    /// </summary>
    public bool IncludeConditionalRights { get; set; }

    /// <summary>
    /// Gets or sets the options used when evaluating conditional rights.
    /// </summary>
    public CheckConditionalRightsOptions ConditionalRightsOptions { get; set; }

    /// <summary>
    /// Gets and sets whether the <see cref="ListView"/> result includes trigger field values.
    /// </summary>
    public bool IncludeTriggers { get; set; }

    /// <summary>
    /// Gets and sets whether the <see cref="ListView"/> result includes evaluated calculations.
    /// </summary>
    public bool IncludeCalculations { get; set; }

    /// <summary>
    /// Gets and sets the output name for the result.
    /// </summary>
    public ViewOutputType OutputType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the <see cref="ITerritoryManager.OwnItems"/> property
    /// overrides the current territory.
    /// </summary>
    public bool OwnItems { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the configuration assignment observer should be disabled.
    /// </summary>
    public bool DisableConfigurationAssignmentObserver { get; set; }
  }
}
