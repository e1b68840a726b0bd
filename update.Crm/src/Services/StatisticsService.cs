/*
 * Passes a request to compute statistics for one record to the core session taken from the service
 * locator, converting the record uid to a core record reference. Init must be called once before
 * ComputeData, and a second call throws. Dispose drops the locator.
 */
namespace update.Crm.Services {
    #region Imports

    using System;
    using Contracts;
    using Contracts.Services;
    using Core.Contracts;
    using Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using ISession = update.Crm.Core.Contracts.ISession;

    #endregion

    [Export(typeof(IStatisticsService), Scope = @"update/Session/CrmBase")]
    internal sealed class StatisticsService : IStatisticsService {
        private bool _isDisposed;
        private IServiceLocator _services;

        #region Implementation of IStatisticsService

        /// <summary>
        /// The session is resolved from the locator on every call and is not stored.
        /// </summary>
        public void ComputeData(ComputeDataType computationType, RecordUid record) {
            this._services.Get<ISession>().ComputeData(computationType, record.ToBaseRecordReference());
        }

        #endregion

        #region Implementation of IInitAndDisposableService

        public void Init(IServiceLocator services) {
            if (services == null) {
                throw new ArgumentNullException("services");
            }
            if (this._services != null) {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            this._services = services;
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls do nothing once the locator has been released.
        /// </summary>
        private void Dispose(bool isDisposing) {
            if (this._isDisposed || !isDisposing) {
                return;
            }
            this._services = null;
            this._isDisposed = true;
        }

        #endregion
    }
}
