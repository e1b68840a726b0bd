/*
 * Looks up the load history of a single record in the current session. Each call resolves the
 * session through the locator stored by Init and reads its record history, so results reflect the
 * session at the time of the call.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
  /// <summary>
  /// Get information about when and how often records of this infoarea were loaded in the current session.
  /// </summary>
  [Export(typeof(IRecordHistoryService), Scope = "update/Session/CrmBase")]
  internal class RecordHistoryService : IRecordHistoryService, IInitAndDisposableService
  {
    private IServiceLocator _services;
    private bool _isDisposed;


    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");

      _services = services;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    public ICollection<RecordHistoryItem> Get(RecordUid uid)
    {
      // The history is keyed by base info area index and a 64-bit record id, so both parts of the
      // uid are converted first.
      int id = SchemaTools.ToBaseInfoAreaIndex(uid.InfoAreaId);
      return _services.Get<ISession>().RecordHistory.Get(id, uid.RecordId.ToInt64());
    }

    protected virtual void Dispose(bool isDisposing)
    {
      if (_isDisposed || !isDisposing)
        return;

      _services = null;
      _isDisposed = true;
    }
  }
}
