/*
 * Plain settings bag that carries a license key and license mode, a provider name and an
 * address-finding strategy.
 */
namespace update.Crm.Contracts.Geolocation
{
  public sealed class GeolocationSettings
  {
    public string LicenseKey { get; set; }
    public LicenseMode LicenseMode { get; set; }
    public string Provider { get; set; }
    public FindAddressStrategy FindAddressStrategy { get; set; }
  }
}
