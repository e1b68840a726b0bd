/*
 * Exposes the current session's processes and roles by forwarding each query to the session's
 * ProcessesAndRoles. When the locator has no ISession, a shared fallback implementation answers
 * instead. Its listing calls return empty results, while lookups that need an authenticated user
 * throw InvalidOperationException. SetCurrentRoles also logs the new role ids and raises
 * CurrentRolesChanged. Queries made after Dispose fail with ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	[Export(typeof(ICrmProcessService), Scope = "update/Session/CrmBase")]
	sealed class CrmProcessService : ICrmProcessService
	{
		/// <summary>
		/// Shared by all instances because it holds no state; used whenever no session is
		/// available.
		/// </summary>
		private static readonly IProcessesAndRoles _dummyCoreService = new DummyProcessesAndRoles();

		bool _isDisposed;
		IServiceLocator _services;

		/// <summary>
		/// Unlike the Init-based services in this namespace, this one receives its locator through
		/// the constructor, and the locator must not be null.
		/// </summary>
		public CrmProcessService(IServiceLocator services)
		{
			if (services == null)
				throw new ArgumentNullException("services");

			_services = services;
		}

        [NotNull]
		IProcessesAndRoles CoreService
		{
			get
			{
				// Checked before _services is touched, because Dispose sets it to null.
				if (_isDisposed)
					throw new ObjectDisposedException("CrmProcessService");

				// TryGet lets a missing session fall back instead of failing; the session is
				// resolved again on every call.
				var session = _services.TryGet<ISession>();
                if (session != null)
                    return session.ProcessesAndRoles;

				return _dummyCoreService;
			}
		}

		#region IDisposable members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region ICrmProcessService Members

		public event EventHandler CurrentRolesChanged;

		public IList<Role> GetCurrentRoles()
		{
			return CoreService.GetCurrentRoles();
		}

		public IList<string> GetCurrentRoleIds()
		{
			// Projects the current roles to their ids; with no session the fallback yields an
			// empty list.
			return CoreService.GetCurrentRoles()
				.Select(r => r.RoleId)
				.ToList();
		}

		public void SetCurrentRoles(
            [NotNull] string[] roleIds)
		{
			// Null is rejected here, so the fallback's null branch is never reached through this
			// method; an empty array still reaches it and returns without error.
			if (roleIds == null)
				throw new ArgumentNullException("roleIds");

			// If this call throws, neither the log entry nor the change event happens.
			CoreService.SetCurrentRoles(roleIds);

			// Logged only after the change succeeded, with invariant formatting; for ids a and b
			// the message reads "Roles changed to a, b.".
			Log.Current.Info(LogFacilities.Authentication
				, String.Format(CultureInfo.InvariantCulture
				, "Roles changed to {0}."
				, String.Join(", ", roleIds)));

			// Notifty about change
			if (CurrentRolesChanged != null)
				CurrentRolesChanged(this, EventArgs.Empty);
		}

		public bool IsCurrentRole(string roleId)
		{
			return CoreService.IsCurrentRole(roleId);
		}
		
		public IList<RepRole> GetCurrentRepRoles()
        {
            return CoreService.GetCurrentRepRoles();
        }

		public Role GetRole(string roleId)
		{
			return CoreService.GetRole(roleId);
		}

		public IList<Role> FindRoles(FindRolesOptions options)
		{
			return CoreService.FindRoles(options);
		}

		public Process GetProcess(string processId)
		{
			return CoreService.GetProcess(processId);
		}

		public ProcessState GetAggregatedProcessState(string[] processIds)
		{
			return CoreService.GetAggregatedProcessState(processIds);
		}

		/// <summary>
		/// Single-id case of the aggregated query: for id P it asks for the state aggregated over
		/// just [P].
		/// </summary>
		public ProcessState GetProcessState(string processId)
		{
			return GetAggregatedProcessState(new[] { processId });
		}

		/// <summary>
		/// This is an iterator, so nothing is queried until enumeration and each id costs one
		/// separate aggregated-state call. A disposed service or a null argument therefore only
		/// surfaces while enumerating.
		/// </summary>
		public IEnumerable<ProcessState> GetProcessStates(IEnumerable<string> processIds)
		{
			foreach (var processId in processIds)
			{
				yield return GetAggregatedProcessState(new[] { processId });
			}
		}

		public IList<Process> GetCurrentProcesses()
		{
			// A null result from the session becomes an empty array, so callers never receive
			// null.
			return CoreService.GetCurrentProcesses()
				?? new Process[0];
		}

		public IList<ProcessAndState> GetCurrentProcessesAndStates()
		{
			return CoreService.GetCurrentProcessesAndStates();
		}

		public IList<Process> FindProcesses(FindProcessesOptions options)
		{
			return CoreService.FindProcesses(options) 
				?? new Process[0];
		}

		#endregion

		#region private members

		/// <summary>
		/// Only the first managed disposal clears the locator and sets the flag; later calls do
		/// nothing.
		/// </summary>
		void Dispose(bool isDisposing)
		{
			if (_isDisposed || !isDisposing)
                return;
            
			_services = null;
			_isDisposed = true;
		}

		#endregion

		#region DummyProcessesAndRoles

		/// <summary>
		/// Answers when there is no session: empty arrays or false for queries that can report
		/// nothing, and exceptions for role and process-state lookups.
		/// </summary>
		private sealed class DummyProcessesAndRoles : IProcessesAndRoles
		{
			public Process[] FindProcesses(FindProcessesOptions options)
			{
				return new Process[] { };
			}

			public bool IsCurrentRole(string roleId)
			{
				return false;
			}

			public Process[] GetCurrentProcesses()
			{
				return new Process[] { };
			}

			public ProcessAndState[] GetCurrentProcessesAndStates()
			{
				return new ProcessAndState[] {};
			}

			public Process GetProcess(string id)
			{
				// Returns null rather than throwing, unlike GetRole below.
				return null;
			}

			public ProcessState GetAggregatedProcessState(string[] processIds)
			{
				throw new InvalidOperationException(
					"Failed to get aggregated process state. No user is authenticated with the current session.");
			}

			public Role[] FindRoles(FindRolesOptions options)
			{
				throw new InvalidOperationException(
					"Failed to find roles. No user is authenticated with the current session.");
			}

			public Role[] GetCurrentRoles()
			{
				return new Role[] { };
			}

			public RepRole[] GetCurrentRepRoles()
			{
				return new RepRole[] { };
			}

			public void SetCurrentRoles(string[] roleIds)
			{
				// Clearing the roles (null or empty) is accepted as a no-op; any actual role ids
				// throw.
				if ((roleIds == null) || (roleIds.Length == 0))
					return;

				throw new InvalidOperationException(
					"Failed to set current roles. No user is authenticated with the current session.");
			}

			public Role GetRole(string roleId)
			{
				throw new InvalidOperationException(
					"Failed to get role. No user is authenticated with the current session.");
			}
		}

		#endregion
	}
}
