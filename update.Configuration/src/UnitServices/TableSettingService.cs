/*
 * Exposes PdaTable entities from the configuration hierarchy as table setting units. Enumeration
 * and lookup both resolve entities by name within the converted lookup scope. A found entity is
 * copied field by field into a TableSetting, with every table id translated to an info area id
 * through the current table cache. A setting's dependent units are its own info area plus the info
 * area of each dependent table.
 */
namespace update.Configuration.UnitServices
{
  using System.Collections.Generic;
  using System.Linq;
  using update.Configuration.Units;
  using contracts = update.Configuration.Contracts;
  using entities = update.Configuration.Entities;

  [UnitService(typeof(contracts.Services.ITableSettingService),
    typeof(contracts.TableSetting), contracts.UnitType.TableSetting)]
  internal sealed class TableSettingService :
    UnitServiceBase<contracts.TableSetting>,
    contracts.Services.ITableSettingService
  {
    public TableSettingService() : 
      base(contracts.UnitType.TableSetting)
    { }

    #region IUnitService<TableSetting>

    /// <summary>Gets the uids of all table setting units in CRM.</summary>
    public override IEnumerable<contracts.IUnitUid> GetUnitUids(contracts.UnitLookupOptions lookupOptions)
    {
      var entityLookupOptions = lookupOptions.ToEntityLookupOptions<entities.PdaTable>();
      var tableSettings = entities.EntityHierarchy.GetEntities<entities.PdaTable>(Configuration, entityLookupOptions);
      return NamesToUids(tableSettings.Select(e => e.Name));
    }

    /// <summary>Gets a table setting unit from CRM.</summary>
    public override contracts.TableSetting GetUnit(contracts.IUnitName unitName, contracts.UnitLookupOptions scope)
    {
      return BuildTableSetting(Configuration, unitName.UnitName, scope);
    }

    /// <summary>Gets the child unit names of a table setting unit.</summary>
    public override IEnumerable<contracts.IUnitName> GetDependentUnits(contracts.UnitBase unit)
    {
      // Expects a TableSetting as built by GetUnit; no reload from configuration is attempted
      // here.
      var tableSetting = unit as contracts.TableSetting;

      var result = new update.Configuration.Units.UnitNameCollection();

      // The setting's own info area is always added first, before any dependencies.
      UnitServiceTools.AddDependentInfoArea(result, tableSetting.InfoAreaId);

      // Dependencies is null when the entity had no dependent tables, so only the own info area is
      // returned in that case.
      if(tableSetting.Dependencies != null)
        foreach(var dependency in tableSetting.Dependencies)
          UnitServiceTools.AddDependentInfoArea(result, dependency.InfoAreaId);

      return result;
    }

    #endregion

    #region Create ServiceFunctions

    /// <summary>
    /// The infoAreaId argument is passed to TryGetByName as the entity name; null is returned when
    /// no PdaTable matches in scope.
    /// </summary>
    private static contracts.TableSetting BuildTableSetting(contracts.IConfiguration config, string infoAreaId,
      contracts.UnitLookupOptions scope)
    {
      var configuration = (Configuration)config;

      var lookupOptions = scope.ToEntityLookupOptions<entities.PdaTable>();

      entities.PdaTable entity;
      if(!entities.EntityHierarchy.TryGetByName(configuration, infoAreaId, lookupOptions, out entity))
        return null;

      return BuildTableSetting(configuration, entity);
    }

    private static contracts.TableSetting BuildTableSetting(contracts.IConfiguration config,
      entities.PdaTable entity)
    {
      var tableCache = Caches.TableCache.Current;

      // Scalar properties are copied unchanged, and only the table id is translated to an info
      // area id.
      var result = new contracts.TableSetting
        {
          Filter = entity.Filter,
          Flags = entity.Flags,
          InfoAreaId = tableCache.TableIdToInfoAreaId(entity.TableId),
          LinkFlags = entity.LinkFlags,
          RecordCount = entity.RecordCount,
          FilterName = entity.FilterName,
        };

      // Init runs after the setting-specific properties are assigned and receives the entity as
      // its source.
      UnitTools.Init(result, config, contracts.UnitType.TableSetting, entity);

      // Dependencies stays unset when there are no dependent tables. Otherwise each dependent
      // table maps its table id to an info area, its query name across, and MaxRows to MaxResults.
      if (entity.DependentTables != null && entity.DependentTables.Count > 0)
        result.Dependencies = entity.DependentTables.Select(d => new contracts.TableSettingDependency
        {
          InfoAreaId = tableCache.TableIdToInfoAreaId(d.DependentTableId),
          QueryName = d.QueryName,
          MaxResults = d.MaxRows,
        }).ToArray();

      return result;
    }
    #endregion
  }
}
