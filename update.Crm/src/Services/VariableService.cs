/*
 * Exposes session variables by forwarding each lookup to the session found in the service locator
 * passed to Init. Init must run before either lookup method, because the locator field is empty
 * until then. Dispose clears the locator again, so lookups after disposal have no locator to
 * query.
 */
using System;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
	/// <summary>
	///	A service for performing variable related operations.
	/// </summary>
	[Export(typeof(IVariableService), Scope = "update/Session/CrmBase")]
	public class VariableService : IVariableService, IInitAndDisposableService
	{
		#region Private Fields

		private bool _isDisposed;
		private IServiceLocator _services;

		#endregion

		#region Implementation of IVariableService

		/// <summary>
		///	Returns the named variable value or null if it could not be found.
		/// </summary>
		/// <param name="name">The name of the variable.</param>
		/// <returns>The variable value, or null if it could not be found.</returns>
		public VariableValue GetVariableValue(string name) {
			// Resolves the session on each call instead of caching it. Whether a missing name
			// gives null depends on the session's own lookup.
			return _services.Get<ISession>().GetVariableValue(name);
		}

		/// <summary>
		///	Returns the a list of variables including all variables whose name starts with
		///	the specified named variable value. Returns null if no variables could be found.
		/// </summary>
		/// <param name="namePrefix">The value identifier
		///	(has to match from the very first char of the name)</param>
		/// <returns>The variable value list, or an empty list if no variables could be found.</returns>
		[Obsolete("This method has been deprecated and is only provided for backward compatibility.")]
		public System.Collections.Generic.IDictionary<string, VariableValue> GetVariableValues(string namePrefix) {
			// Wraps the prefix in a GetVariableValuesOptions. The session decides what an
			// unmatched prefix returns.
			return _services.Get<ISession>().GetVariableValues(new GetVariableValuesOptions(namePrefix));
		}

		#endregion

		#region Implementation of IInitable

		public void Init(IServiceLocator services) {
			if(services == null)
				throw new ArgumentNullException("services");

			_services = services;
		}

		#endregion


		#region Implementation of IDisposable

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the first call with isDisposing true does any work. Repeated calls, and calls with
		/// isDisposing false, return at once.
		/// </summary>
		protected virtual void Dispose(bool isDisposing) {
			if(_isDisposed || !isDisposing)
				return;

			// Dropping the locator releases the reference to the session's services. Setting the
			// flag afterwards makes later Dispose calls no-ops.
			_services = null;
			_isDisposed = true;
		}

		#endregion
	}
}
