/*
 * Answers process and role queries for the current CRM session. Every public method reads the
 * service locator stored by Init, and Dispose clears it. GetProcessState lets super users, missing
 * users and sessions without a core ISession through, and otherwise maps the core session's
 * aggregated state onto the configuration enum. GetProcesses and GetRoles query
 * ICrmProcessService, under a "Maintenance" special-user session when the application defines one.
 * They wrap each result in a small read-only adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ProcessState = update.Configuration.Contracts.ProcessState;
using Process = update.Crm.Core.Contracts.Process;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Configuration
{
    [Export(typeof(ICrmProcessProvider), Scope = "update/Session/CrmBase")]
    internal sealed class CrmProcessProvider : ICrmProcessProvider, IInitAndDisposableService
    {
        private bool _isDisposed;

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            this._services = services;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The state returned for the whole set comes from one GetAggregatedProcessState call on
        /// the session's ProcessesAndRoles.
        /// </summary>
        public ProcessState GetProcessState(IEnumerable<string> processes, string unitInfo)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException("ProcessAndRoleProvider");
            }

            ICrmPrincipalBase user = _services.Get<ICrmBaseSession>().User;
            // A missing user or a super user is never restricted, so process rights are not
            // consulted at all.
            if (user == null || user.IsSuperUser)
            {
                return ProcessState.Enabled;
            }

            // TryGet means a missing core session is not an error here: the processes are then
            // reported as enabled.
            ISession session = _services.TryGet<ISession>();
            if (session == null)
            {
                return ProcessState.Enabled;
            }

            // The sequence is materialized once, because the aggregation call takes an array.
            var processesArray = processes.ToArray();
            var state = session.ProcessesAndRoles.GetAggregatedProcessState(processesArray);
            // Maps core states onto the configuration enum: NotFound and Disabled map one-to-one.
            // Enabled, and any value not listed, falls through to Enabled.
            switch (state)
            {
                case update.Crm.Core.Contracts.ProcessState.NotFound:
                    return ProcessState.NotFound;
                case update.Crm.Core.Contracts.ProcessState.Enabled:
                    break;
                case update.Crm.Core.Contracts.ProcessState.Disabled:
                    return ProcessState.Disabled;
            }

            return ProcessState.Enabled;
        }

        public IList<string> GetCurrentRoleIds()
        {
            return _services.Get<ICrmProcessService>().GetCurrentRoleIds();
        }

        public IEnumerable<ICrmProcess> GetProcesses()
        {
            return AsMaintenanceUser(services =>
            {
                var cps = services.Get<ICrmProcessService>();
                // Recursive is set so the search is not limited to top-level processes.
                var options = new FindProcessesOptions { Recursive = true };
                var processes = cps.FindProcesses(options);
                return processes.Select(p => (ICrmProcess) new CrmProcess(p));
            });
        }

        public IEnumerable<ICrmRole> GetRoles()
        {
            return AsMaintenanceUser(services =>
            {
                var cps = services.Get<ICrmProcessService>();
                var options = new FindRolesOptions();
                var processes = cps.FindRoles(options);
                return processes.Select(p => (ICrmRole) new CrmRole(p));
            });
        }

        /// <summary>
        /// Repeated calls leave the object disposed and do nothing more. The locator reference is
        /// dropped only on an explicit Dispose, not from a finalizer path.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            if (!_isDisposed)
            {
                if (isDisposing)
                {
                    _services = null;
                }
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Runs func with the current session's services unless the application lists a
        /// "Maintenance" special user. In that case func gets the services of a new session for
        /// that user, and the session is disposed as soon as func returns.
        /// </summary>
        private T AsMaintenanceUser<T>(Func<IServiceLocator, T> func)
        {
            ICrmBaseApplication app = _services.Get<ICrmBaseApplication>();
            if (!app.SpecialUserNames.ContainsKey("Maintenance"))
            {
                return func(_services);
            }

            using (ICrmBaseSession session = app.CreateSpecialUserSession("Maintenance"))
            {
                return func(session.Services);
            }
        }

        /// <summary>
        /// Read-only adapter that passes each ICrmProcess member through to the wrapped core
        /// Process.
        /// </summary>
        private class CrmProcess : ICrmProcess
        {
            private readonly Process _process;

            public CrmProcess(Process process)
            {
                _process = process;
            }

            #region ICrmProcess Members

            public string Id
            {
                get { return _process.Id; }
            }

            public string ProcessId
            {
                get { return _process.ProcessId; }
            }

            public string Label
            {
                get { return _process.Label; }
            }

            public IList<string> ChildIds
            {
                get { return _process.ChildIds; }
            }

            /// <summary>
            /// A process counts as base only when it belongs to no vertical, that is, when
            /// Verticals equals VerticalTypes.None.
            /// </summary>
            public bool IsBase
            {
                get { return _process.Verticals == VerticalTypes.None; }
            }

            #endregion ICrmProcess Members
        }

        /// <summary>
        /// Read-only adapter that exposes a core Role's id and label as ICrmRole.
        /// </summary>
        private class CrmRole : ICrmRole
        {
            private readonly Role _role;

            public CrmRole(Role role)
            {
                _role = role;
            }

            #region ICrmRole Members

            public string RoleId
            {
                get { return _role.RoleId; }
            }

            public string Label
            {
                get { return _role.Label; }
            }

            #endregion ICrmRole Members
        }
    }
}
