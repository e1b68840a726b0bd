/*
 * Serves data quality checks for an info area. FindAddress loads the stored record, or starts an
 * empty one when the uid is not valid, then writes the caller's field values into it and runs the
 * info area's find-address command. It returns the matches together with the ids of the passed
 * fields. GetAddressCheckFields reads the user-section address checker configuration and returns
 * the field ids listed for one info area. Both use the service locator stored by Init.
 */
namespace update.Crm.Services {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using update.Crm.BusinessObjects;
  using update.Crm.Contracts;
  using update.Crm.Contracts.BusinessObjects;
  using update.Crm.Contracts.InfoAreaServices;
  using update.Crm.Contracts.Services;
  using update.Crm.Core.Contracts;
  using update.Crm.Extensions;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Services;
  using update.Lib.Extensions;
  using FieldAndValue = update.Crm.Contracts.FieldAndValue;
  using ISession = update.Crm.Core.Contracts.ISession;

  [Export(typeof(IDataQualityService), Scope = "update/Session/CrmBase")]
  internal sealed class DataQualityService : IDataQualityService, IInitAndDisposableService {
    #region IInitAndDisposable implementation

    public void Init(IServiceLocator services) {
      if (services == null) {
        throw new ArgumentNullException(nameof(services));
      }

      _services = services;
    }

    #endregion

    #region IDisposable implementation

    public void Dispose() {
      Dispose(isDisposing: true);
      GC.SuppressFinalize(this);
    }

    #endregion

    #region IDataQualityService implementation

    public FindAddressResult FindAddress(RecordUid uid, IList<FieldAndValue> fields) {
      IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
      // One id per passed field in the same order, so a field passed twice appears twice.
      List<int> updatedFields = fields.Select(f => infoArea.ToFieldId(f.Field)).ToList();

      IBusinessObject bo;
      if (uid.IsValid) {
        // An existing record is read with every schema field, so the command sees the full stored
        // state and not only the passed fields.
        bo = infoArea.Read(uid, infoArea.Schema.FieldIds);
      }
      else {
        // A record without a valid uid has nothing to read, so an empty business object of the
        // same info area carries the passed values.
        bo = new BusinessObject(infoArea) {
          CatalogValueEncoding = CatalogValueEncoding.Localized
        };
      }

      // The checker adapter always gets the current values of the passed fields
      fields.ForEach(f => bo.Set(infoArea.ToFieldId(f.Field), f.Value));

      IFindAddressCommand findAddress = infoArea.CreateCommand<IFindAddressCommand>();
      findAddress.BusinessObject = bo;

      IList<FindAddressResponseItem> response = findAddress.Execute();

      return new FindAddressResult {
        Addresses = response,
        FieldIds = updatedFields
      };
    }

    public IEnumerable<int> GetAddressCheckFields(string infoAreaId) {
      ConfigurationEntryKey configurationKey = new ConfigurationEntryKey(ConfigurationSectionType.User, ConfigurationOptionType.RgaAdressChecker);
      KeyValuePair<ConfigurationEntryKey, string>[] configurationContent = _services.Get<ISession>().Configuration.GetStringValues(configurationKey);

      List<int> fieldIds = new List<int>();
      // Entries are scanned in order and the first entry that names infoAreaId wins. Example:
      // 'table=FI;upfields=2,3,5' with infoAreaId 'FI' yields [2, 3, 5], in whichever order the
      // two tokens appear within the entry.
      foreach (var keyValuePair in configurationContent) {
        bool areaFound = false;
        foreach (var x in keyValuePair.Value.Split(';')) {
          if (x.IndexOf("table=", StringComparison.OrdinalIgnoreCase) >= 0) {
            // The first six characters are cut off as the prefix, and the remainder must equal
            // infoAreaId exactly, including case.
            if (x.Remove(0, 6) == infoAreaId) {
              areaFound = true;
            }
          }
          else if (x.IndexOf("upfields=", StringComparison.OrdinalIgnoreCase) >= 0) {
            // A value that is not an integer makes int.Parse throw.
            fieldIds = x.Remove(0, 9).Split(',').Select(f => int.Parse(f)).ToList();
          }
        }

        if (areaFound) {
          break;
        }
        // The list of an entry for another info area is not returned.
        fieldIds = new List<int>();
      }
      // Empty when no entry names the info area, or when the matching entry has no upfields token.
      return fieldIds;
    }

    #endregion

    #region Implementation

    private void Dispose(bool isDisposing) {
      if (isDisposing) {
        _services = null;
      }
    }

    #endregion

    #region Fields

    private IServiceLocator _services;

    #endregion
  }
}
