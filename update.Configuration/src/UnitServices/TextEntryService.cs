/*
 * Serves single text entries addressed by a unit name plus a numeric sub-name, which are passed to
 * TextTools.BuildTextEntry. Text entries cannot be enumerated, so only direct lookup works.
 */
namespace update.Configuration.UnitServices
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using update.Configuration.Lib;
  using contracts = update.Configuration.Contracts;
  using entities = update.Configuration.Entities;

  [UnitService(typeof(contracts.Services.ITextEntryService),
    typeof(contracts.TextEntry), contracts.UnitType.Text)]
  internal sealed class TextEntryService :
    UnitServiceBase<contracts.TextEntry>,
    contracts.Services.ITextEntryService
  {
    public TextEntryService() :
      base(contracts.UnitType.Text)
    { }

    #region IUnitService<TextEntry>

    /// <summary>Not supported.</summary>
    public override IEnumerable<contracts.IUnitUid> GetUnitUids(contracts.UnitLookupOptions lookupOptions)
    {
      // Callers that enumerate every unit type must catch this exception or skip the Text type.
      throw new NotSupportedException("Enumeration is not supported for unit type 'UnitType.Text'!");
    }

    /// <summary>Gets a text entry unit from CRM.</summary>
    public override contracts.TextEntry GetUnit(contracts.IUnitName unitName, contracts.UnitLookupOptions scope)
    {
      // The sub-name is parsed with the current culture, so a non-numeric sub-name throws
      // FormatException while a null sub-name becomes 0. The lookup scope is not used.
      return TextTools.BuildTextEntry(Configuration, unitName.UnitName,
        Convert.ToInt32(unitName.UnitSubName, CultureInfo.CurrentCulture));
    }

    #endregion
  }
}
