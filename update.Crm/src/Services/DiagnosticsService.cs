/*
 * Forwards the profiling switch and snapshot writing to the diagnostics object of the core
 * application, which is looked up from the service locator on every access. Init supplies that
 * locator, so it must run before any other member. Dispose drops the locator, and members that
 * reach the core diagnostics need it.
 */
namespace update.Crm.Services {
    #region Imports

    using System.IO;
    using System.Xml;
    using Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;

    #endregion

    /// <summary>
    /// Provides functionality for diagnostics messages.
    /// </summary>
    [Export(typeof(IDiagnosticsService), Scope = @"update/Application/CrmBase")]
    public class DiagnosticsService : IDiagnosticsService, IInitAndDisposableService {
        private IServiceLocator _services;
        private bool _isDisposed;

        /// <summary>
        /// This is resolved anew on each access, so it follows whatever application the locator
        /// returns at that moment.
        /// </summary>
        private update.Crm.Core.Contracts.IDiagnostics CoreDiagnostics {
            get {
                return this._services.Get<update.Crm.Core.Contracts.IApplication>().Diagnostics;
            }
        }

        public bool EnableProfiling {
            get {
                return this.CoreDiagnostics.EnableProfiling;
            }
            set {
                this.CoreDiagnostics.EnableProfiling = value;
            }
        }

        public void WriteProfileSnapshot(TextWriter writer) {
            this.CoreDiagnostics.WriteProfilingSnapshot(writer);
        }

        public void WriteProfileSnapshot(XmlWriter writer) {
            this.CoreDiagnostics.WriteProfilingSnapshot(writer);
        }

        public void Init(IServiceLocator services) {
            if (services == null) {
                throw new System.ArgumentNullException("services");
            }
            this._services = services;
        }

        public void Dispose() {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the explicit Dispose path, where isDisposing is true, releases the locator. A
        /// second call returns early.
        /// </summary>
        protected virtual void Dispose(bool isDisposing) {
            if ((!isDisposing) || (this._isDisposed)) {
                return;
            }

            this._services = null;
            this._isDisposed = true;
        }
    }
}
