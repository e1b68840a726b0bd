/*
 * Geolocation license levels: none, light or standard.
 */
namespace update.Crm.Contracts.Geolocation
{
  public enum LicenseMode
  {
    None,
    Light,
    Standard,
  }
}
