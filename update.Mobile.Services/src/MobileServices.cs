using System;
using System.Collections.Generic;
using System.Linq;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Mobile.Services
{
	#region MobileServices
	/// <summary>
	/// The mobile services implementation.
	/// </summary>
	public class MobileServices : IMobileServicesProvider, IVersionedService
	{
		#region MobileServicesLog
		/// <summary>
		/// The mobile services log.
		/// </summary>
		public static LogFacility MobileServicesLog
		{
			get { return _mobileLogFacility; }
		}

		private static LogFacility _mobileLogFacility = new LogFacility("MobileServices");
		#endregion

		#region _current
		private static MobileServices _current;
		#endregion

		#region Current
		/// <summary>
		/// The current instance.
		/// </summary>
		public static MobileServices Current
		{
			get
			{
				// Reads the field once so the common path, once an instance exists, takes no lock;
				// the check is repeated inside the lock so that only one instance is ever created.
				var current = _current;
				if (current != null)
					return current;

				// Locks on the type object, so any other code locking on typeof(MobileServices)
				// contends with this initialization.
				lock (typeof(MobileServices))
				{
					if (_current != null)
						return _current;

					_current = new MobileServices();
					return _current;
				}
			}
		}
		#endregion

		#region ServiceNames
		/// <summary>
		/// Gets the registered service names.
		/// </summary>
		public IEnumerable<string> ServiceNames
		{
			get
			{
				// A registration counts as a mobile service only if its id starts with
				// "MobileService/"; the prefix is stripped, so "MobileService/Report" is listed as
				// "Report".
				return update.Lib.ComponentModel.Application.Current.Get<IServiceFactory>().Registrations
					.Where(r => r.Id.ToString().StartsWith(MobileServicePrefix))
					.Select(r => r.Id.ToString().Substring(MobileServicePrefix.Length));
			}
		}
		#endregion

		#region TryGetService
		/// <summary>
		/// Tries to get a service.
		/// </summary>
		public IMobileService TryGetService(string serviceName)
		{
			if (serviceName == null)
				throw new ArgumentNullException("serviceName");

			// Adds the same prefix that ServiceNames strips, so any name returned there resolves
			// here. An unknown name yields whatever TryGet returns rather than an exception.
			var serviceId = (ServiceId)(MobileServicePrefix + serviceName);
			return update.Lib.ComponentModel.Application.Current.TryGet<IMobileService>(serviceId);
		}
		#endregion

		#region Version
		/// <summary>
		/// Gets the API version.
		/// </summary>
		public string Version { get { return "1.0"; } }
		#endregion

		#region VersionInfo
		/// <summary>
		/// Gets the API version info.
		/// </summary>
		public string VersionInfo { get { return String.Empty; } }
		#endregion

		#region MobileServicePrefix
		/// <summary>
		/// Must match the Export name prefix on each mobile service class, such as
		/// "MobileService/Report".
		/// </summary>
		private const string MobileServicePrefix = "MobileService/";
		#endregion
	}
	#endregion
}
