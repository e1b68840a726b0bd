/*
 * Maps Timeline entities to timeline units, each holding per-info-area date fields, filters and
 * criteria. GetUnit resolves the entity by name within scope. BuildTimeline then translates table
 * and field ids through the table cache, and BuildCriteria replaces catalog value ids with CRM
 * codes through the catalog cache. GetDependentUnits reads the built info areas back to list the
 * date fields, filters and criterion fields they reference.
 */
namespace update.Configuration.UnitServices
{
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using update.Configuration.Units;
  using update.Lib.Extensions;
  using contracts = update.Configuration.Contracts;
  using entities = update.Configuration.Entities;

  [UnitService(typeof(contracts.Services.ITimelineService),
    typeof(contracts.Timeline), contracts.UnitType.Timeline)]
  internal sealed class TimelineService :
    UnitServiceBase<contracts.Timeline>,
    contracts.Services.ITimelineService
  {
    public TimelineService() :
      base(contracts.UnitType.Timeline)
    { }

    #region IUnitService<Timeline>

    /// <summary>Gets the uids of all timeline units in CRM.</summary>
    public override IEnumerable<contracts.IUnitUid> GetUnitUids(contracts.UnitLookupOptions lookupOptions)
    {
      var timelines = entities.EntityHierarchy.GetEntities<entities.Timeline>(
        Configuration, lookupOptions.ToEntityLookupOptions<entities.Timeline>());
      return NamesToUids(timelines.Select(e => e.Name));
    }

    /// <summary>Gets a timeline unit from CRM.</summary>
    public override contracts.Timeline GetUnit(contracts.IUnitName unitName, contracts.UnitLookupOptions scope)
    {
      return BuildTimeline(Configuration, unitName.UnitName, scope);
    }

    /// <summary>Gets the child unit names of a timeline unit.</summary>
    public override IEnumerable<contracts.IUnitName> GetDependentUnits(contracts.UnitBase unit)
    {
      var timeline = unit as contracts.Timeline;
      // Units that are not Timelines yield null.
      if(timeline == null) return null;
      
      var result = new update.Configuration.Units.UnitNameCollection();

      var infoAreas = timeline.InfoAreas;
      if(infoAreas != null && infoAreas.Length > 0)
        foreach (var ia in infoAreas)
        {
          // The date field is always added for each info area; a filter is added only when its
          // name is non-empty.
          UnitServiceTools.AddDependentField(result, ia.InfoAreaId, ia.DateFieldId);

          if(!string.IsNullOrEmpty(ia.FilterName))
            UnitServiceTools.AddDependentFilter(result, ia.FilterName);

          // Each criterion's field is added as a field of the same info area.
          if (ia.Criteria != null)
            foreach (var c in ia.Criteria)
              UnitServiceTools.AddDependentField(result, ia.InfoAreaId, c.FieldId);
        }

      return result;
    }

    #endregion

    #region Create ServiceFunctions
    private static contracts.Timeline BuildTimeline(contracts.IConfiguration config, string name, 
      contracts.UnitLookupOptions scope)
    {
      // The cast requires the concrete Configuration type; a missing entity gives null.
      var configuration = (Configuration)config;

      entities.Timeline entity;
      var lookupOptions = scope.ToEntityLookupOptions<entities.Timeline>();
      if (!entities.EntityHierarchy.TryGetByName(configuration, name, lookupOptions, out entity))
        return null;

      return BuildTimeline(configuration, entity);
    }

    private static contracts.Timeline BuildTimeline(Configuration config, entities.Timeline entity)
    {
      var result = new contracts.Timeline();

      // Only Full richness runs the complete Init; otherwise just UnitName is set from the entity
      // name.
      if (config.UnitRichness == contracts.UnitRichnessType.Full)
        UnitTools.Init(result, config, contracts.UnitType.Timeline, entity);
      else
        result.UnitName = entity.Name;

      // Info areas are collected in a list and converted with ToArrayOrNull, including when the
      // entity has none.
      var infoAreas = new List<contracts.TimelineInfoArea>();
      if(entity.InfoAreas != null && entity.InfoAreas.Count > 0)
      {
        var tableCache = Caches.TableCache.Current;

        foreach(var infoAreaEntity in entity.InfoAreas)
          infoAreas.Add(new contracts.TimelineInfoArea
          {
            Nr = infoAreaEntity.Id,
            InfoAreaId = tableCache.TableIdToInfoAreaId(infoAreaEntity.TableId),
            LinkId = infoAreaEntity.LinkId,
            DateFieldId = tableCache.GetCrmFieldId(infoAreaEntity.TableId, infoAreaEntity.DateFieldId),
            FilterName = infoAreaEntity.FilterName,
            Criteria = BuildCriteria(infoAreaEntity),
          });
      }

      result.InfoAreas = infoAreas.ToArrayOrNull();

      return result;
    }
    /// <summary>
    /// Builds a criteria array for one info area, translating field ids against that info area's
    /// table.
    /// </summary>
    private static contracts.TimelineCriteria[] BuildCriteria(entities.TimelineInfoArea infoAreaEntity)
    {
      var tableCache = Caches.TableCache.Current;
      var catalogCache = Caches.CatalogCache.Current;

      var criterias = new List<contracts.TimelineCriteria>();

      if(infoAreaEntity.Criteria != null && infoAreaEntity.Criteria.Count > 0)
        foreach(var critera in infoAreaEntity.Criteria)
        {
          // ValueFrom keeps the raw value unless a non-negative catalog value id resolves in the
          // catalog cache. It then becomes that value's CRM code, plus "~" and the parent's code
          // when a parent exists with a non-negative code. For example, code 5 with parent code 2
          // gives "5~2". A missing parent, or one with a negative code, gives "5".
          var valueFrom = critera.ValueFrom;

          if (critera.CatalogValueIdFrom >= 0)
          {
            var value = catalogCache.GetValueOrDefault(critera.CatalogValueIdFrom);
            if (value != null)
            {
              valueFrom = value.CrmCode.ToString(CultureInfo.InvariantCulture);
              if (value.ParentId >= 0)
              {
                var parentValue = catalogCache.GetValueOrDefault(value.ParentId);
                valueFrom += (parentValue != null && parentValue.CrmCode >= 0) ?
                  "~" + parentValue.CrmCode.ToString(CultureInfo.InvariantCulture) :
                  string.Empty;
              }
            }
          }

          // ValueTo is copied unchanged and gets no catalog translation.
          criterias.Add(new contracts.TimelineCriteria
            {
              FieldId = tableCache.GetCrmFieldId(infoAreaEntity.TableId, critera.FieldId),
              CritNr = critera.Id,
              Operator = critera.ComparisonOperator,
              ValueFrom = valueFrom,
              ValueTo = critera.ValueTo,
              Image = critera.ImageName,
              Style = critera.Style,
            });
        }

      return criterias.ToArrayOrNull();
    }
    #endregion
  }
}
