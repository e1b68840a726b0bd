namespace update.Crm.Contracts.CampaignManagement.Lyris
{
  /// <summary>
  /// Represents Lyris' demographic type.
  /// </summary>
  public enum LyrisDemographicType
  {
    /// <summary>
    /// Demographic of type none.
    /// </summary>
    None = 0,

    /// <summary>
    /// Demographic of type SelectList. Equivalent: Select List in Lyris UI.
    /// </summary>
    SelectList = 1,

    /// <summary>
    /// Demographic of type RadioButton. Equivalent: Radio Buttons in Lyris UI.
    /// </summary>
    RadioButton = 2,

    /// <summary>
    /// Demographic of type Text. Equivalent: Text Box in Lyris UI.
    /// </summary>
    Text = 3,

    /// <summary>
    /// Demographic of type TextArea. Equivalent: TextArea in Lyris UI.
    /// </summary>
    TextArea = 4,

    /// <summary>
    /// Demographic of type Date. Equivalent: Date in Lyris UI.
    /// </summary>
    Date = 5,

    /// <summary>
    /// Demographic of type Checkbox. Equivalent: Checkbox in Lyris UI.
    /// </summary>
    Checkbox = 6,

    /// <summary>
    /// Demographic of type MultipleSelectList. Equivalent: Multiple SelectList in Lyris UI.
    /// </summary>
    MultipleSelectList = 7,

    /// <summary>
    /// Demographic of type MultipleCheckbox. Equivalent: Multiple Checkbox in Lyris UI.
    /// </summary>
    MultipleCheckbox = 8
  }
}
