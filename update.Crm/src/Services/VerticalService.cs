/*
 * Keeps an in-memory map from fixed catalog numbers to the enum types that represent them, filled
 * by registration calls and read by lookups. Init only checks its argument, and Dispose empties
 * the map.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Services
{
  [Export(typeof(IVerticalService), Scope = "update/Application/CrmBase")]
  internal class VerticalService : IVerticalService
  {
    private readonly Dictionary<int, Type> _fixedCatalogs = new Dictionary<int, Type>();
    private bool _isDisposed;


    public bool TryGetFixedCatalogEnumType(int catalogNo, out Type enumType)
    {
      // Returns false and a null type for numbers never registered.
      return _fixedCatalogs.TryGetValue(catalogNo, out enumType);
    }


    public void RegisterFixedCatalogEnumType(int catalogNo, Type enumType)
    {
      // Registering null acts like unregistering; registering again for the same number replaces
      // the earlier type.
      if (enumType == null)
      {
        _fixedCatalogs.Remove(catalogNo);
        return;
      }

      _fixedCatalogs[catalogNo] = enumType;
    }

    public void UnregisterFixedCatalogEnumType(int catalogNo)
    {
      _fixedCatalogs.Remove(catalogNo);
    }

    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
      if (_isDisposed || !isDisposing)
        return;

      _fixedCatalogs.Clear();
      _isDisposed = true;
    }
  }
}
