namespace update.Crm.Contracts.Geolocation
{
  /// <summary>
  /// Determines when to stop when loading address data:<br />
  /// <see cref="FindAddressStrategy.None"/> - do not load address<br />
  /// <see cref="FindAddressStrategy.StopOnAddressFields"/> - stop when all address fields are filled (<see cref="WellKnownFieldIds.Street"/>, <see cref="WellKnownFieldIds.Zip"/>, <see cref="WellKnownFieldIds.City"/>, <see cref="WellKnownFieldIds.Country"/>)<br />
  /// <see cref="FindAddressStrategy.StopOnAddress"/> - stop when there are any coordinates loaded
  /// </summary>
  public enum FindAddressStrategy
  {
    /// <summary>
    /// See the type summary for when each strategy stops loading address data.
    /// </summary>
    None,
    StopOnAddressFields,
    StopOnAddress,
  }
}
