/*
 * Passes an event evaluation to the scheduler. ScheduleEvaluation joins the schedule code and the
 * configured evaluation start date into a request text and hands it to ISchedulerService. Init
 * must run once before any call, and Dispose drops the locator.
 */
namespace update.Crm.Services {
  using System;
  using System.Globalization;
  using update.Crm.Contracts.Services;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Services;
  using update.Lib.Extensions;
  using update.Lib.Settings;

  [Export(typeof(IEventManagement), Scope = "update/Session/CrmBase")]
  internal sealed class EventManagementService : IEventManagement, IInitAndDisposableService {
    #region IEventManagement implementation

    public void ScheduleEvaluation(string scheduleCode) {
      // An unset setting yields an empty string, so code 'X' becomes the request 'X;' with the
      // trailing separator kept.
      string fromDate = _services.Get<ISettingsManager>().GetValueAs<string>(_services, "UpdateServer.EventEvaluationStartDate", String.Empty);

      ISchedulerService schedulerService = _services.Get<ISchedulerService>();
      ScheduleRequest scheduleRequest = new ScheduleRequest();
      scheduleRequest.Request = String.Format(CultureInfo.CurrentCulture, "{0};{1}", scheduleCode, fromDate);
      schedulerService.Schedule(scheduleRequest);
    }

    #endregion

    #region IInitAndDisposable implementation

    public void Dispose() {
      Dispose(isDisposing: true);
      GC.SuppressFinalize(this);
    }

    public void Init(IServiceLocator services) {
      if (services == null) {
        throw new ArgumentNullException(nameof(services));
      }
      // A second Init is refused, so the locator cannot be replaced once it is set.
      if (_services != null) {
        throw new InvalidOperationException("The service has already been initialized.");
      }

      _services = services;
    }

    #endregion

    #region Implementation

    private void Dispose(bool isDisposing) {
      // Repeated Dispose calls return at once.
      if (_isDisposed || !isDisposing) {
        return;
      }
      _services = null;
      _isDisposed = true;
    }

    #endregion

    #region Fields

    private bool _isDisposed;
    private IServiceLocator _services;

    #endregion
  }
}
