/*
 * Pairs a Configuration with an EntityLookupScope; both are set once by the constructor and, with
 * private setters, cannot be changed by other classes.
 */
namespace update.Configuration
{
  using update.Configuration.Entities;

  internal class UnitConfigurationAccessInfo
  {
    public UnitConfigurationAccessInfo(Configuration configuration, EntityLookupScope scope)
    {
      Configuration = configuration;
      Scope = scope;
    }

    public Configuration Configuration { get; private set; }
    public EntityLookupScope Scope { get; private set; }
  }
}
