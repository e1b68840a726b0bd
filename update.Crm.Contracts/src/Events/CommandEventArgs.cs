using System;
using System.Collections.Generic;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmEngine"/>.<see cref="ICrmEngine.CommandCreated"/> event as well as a base class for other command event arguments.
	/// </summary>
	public class CommandEventArgs : EventArgs
	{
		/// <summary>
		/// Set once in the constructor and never null, because the constructor rejects null.
		/// </summary>
		private readonly IServiceLocator _services;
		private IDictionary<String, object> _properties;

		/// <summary>
		/// Every derived event argument must pass a service locator. Passing null throws
		/// ArgumentNullException.
		/// </summary>
		public CommandEventArgs([NotNull] IServiceLocator services)
		{
			if (services == null) throw new ArgumentNullException("services");

			_services = services;
		}

		[NotNull]
		public IServiceLocator Services
		{
			get
			{
				return _services;
			}
		}

		/// <summary>
		/// Gets or sets a collection of properties.
		/// </summary>
		/// <remarks>
		/// The properties collection can be used to exchange additional information between subsequent event handlers.
		/// </remarks>
		public IDictionary<String, object> Properties
		{
			// Lazily creates the shared dictionary. All handlers that read it before anyone
			// replaces it get the same instance.
			get
			{
				if (_properties == null)
					_properties = new Dictionary<String, object>();

				return _properties;
			}
			// Setting null is allowed. The next read then replaces it with a new empty dictionary.
			set
			{
				_properties = value;
			}
		}

		/// <summary>
		/// Gets or sets the control flow.
		/// </summary>
		/// <value>The control flow.</value>
		public EventControlFlow ControlFlow { get; set; }
	}
}
