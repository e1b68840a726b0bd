/*
 * Wraps a configuration and vertical identity for validators. It forwards ConfigId, VerticalId and
 * Parent to the wrapped hierarchy, and carries the service locator, an optional database
 * connection and a property bag for one validation run. Disposing it disposes the connection if
 * one is set, so the code that creates the context owns that connection's lifetime.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Validation;
using update.Configuration.Data;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Configuration.Validation
{
	internal sealed class ValidationContext : IValidatorContext, IConfigAndVerticalIdHierarchy, IDisposable
	{
		[NotNull]
		private readonly IConfigAndVerticalIdHierarchy _config;

		#region Constructors

		public ValidationContext([NotNull] IConfigAndVerticalIdHierarchy config)
		{
			if (config == null) throw new ArgumentNullException("config");

			_config = config;
			// Keys compare ordinally, so "Key" and "key" are separate entries.
			Properties = new Dictionary<string, object>(StringComparer.Ordinal);
		}

		#endregion

		#region Properties

		public IConfigAndVerticalIdHierarchy Parent { get { return _config.Parent; } }

		public IServiceLocator Services { get; set; }

		public IDatabaseConnection Connection { get; set; }

		public IDictionary<string, object> Properties { get; private set; }

		#endregion

		#region IConfigAndVerticalId (explicit)

		int IConfigId.ConfigId { get { return _config.ConfigId; } }

		public int ConfigId { get { return _config.ConfigId; } }

		public int VerticalId { get { return _config.VerticalId; } }

		#endregion

		#region IConfigIdHierarchy (explicit)

		IConfigIdHierarchy IConfigIdHierarchy.Parent { get { return _config.Parent; } }

		#endregion

		public void Dispose()
		{
			// Only the connection held at disposal time is disposed; one replaced earlier through
			// the setter is not.
			if (Connection != null) Connection.Dispose();
		}
	}
}
