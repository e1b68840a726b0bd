/*
 * Exposes text groups as units. Enumeration lists TextGroup entity names within the lookup scope,
 * and lookup delegates to TextTools.GetTextGroup by name. A group's dependent units are the texts
 * it holds, each added through UnitServiceTools.AddDependentText.
 */
namespace update.Configuration.UnitServices
{
  using System.Collections.Generic;
  using System.Linq;
  using update.Configuration.Lib;
  using update.Configuration.Units;
  using contracts = update.Configuration.Contracts;
  using entities = update.Configuration.Entities;

  [UnitService(typeof(contracts.Services.ITextGroupService),
    typeof(contracts.TextGroup), contracts.UnitType.TextGroup)]
  internal sealed class TextGroupService :
    UnitServiceBase<contracts.TextGroup>,
    contracts.Services.ITextGroupService
  {
    public TextGroupService() :
      base(contracts.UnitType.TextGroup)
    { }

    #region IUnitService<TextGroup>

    /// <summary>Gets the uids of all text group units in CRM.</summary>
    public override IEnumerable<contracts.IUnitUid> GetUnitUids(contracts.UnitLookupOptions lookupOptions)
    {
      var textGroups = entities.EntityHierarchy.GetEntities<entities.TextGroup>(
        Configuration, lookupOptions.ToEntityLookupOptions<entities.TextGroup>());
      return NamesToUids(textGroups.Select(e => e.Name));
    }

    /// <summary>Gets a text group unit from CRM.</summary>
    public override contracts.TextGroup GetUnit(contracts.IUnitName unitName, contracts.UnitLookupOptions scope)
    {
      // The scope is not passed on, so a lookup ignores the lookup options.
      return TextTools.GetTextGroup(Configuration, unitName.UnitName);
    }

    /// <summary>Gets the child unit names of a text group unit.</summary>
    public override IEnumerable<contracts.IUnitName> GetDependentUnits(contracts.UnitBase unit)
    {
      var textGroup = unit as contracts.TextGroup;
      // Returns null, not an empty collection, for units that are not TextGroups and for groups
      // without texts, so callers must handle null.
      if(textGroup == null) return null;

      if(textGroup.Texts != null && textGroup.Texts.Length > 0)
      {
        // The Configuration property is read once, before the loop, and reused for every text.
        var config = Configuration;
        var result = new update.Configuration.Units.UnitNameCollection();

        foreach(var text in textGroup.Texts)
          UnitServiceTools.AddDependentText(config, result, text);

        return result;
      }

      return null;
    }

    #endregion
  }
}
