using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Mobile.Services.Synchronization
{
	/// <summary>
	/// Writes license info to a channel based on a synchronization package.
	/// </summary>
	/// <remarks>
	/// <para>Response syntax:</para>
	/// <code>
	/// packageResponse: array[XmlElement('licenseInfo')]
	/// element 'licenseInfo': array(2)[isDemo, isEnterprise]
	/// isDemo: boolean value
	/// isEnterprise: boolean value
	/// </code>
	/// </remarks>
	public class LicenseInfoWriter
	{
		private readonly ILicenseService _licenseService;

		/// <summary>
		/// Initializes a new instance of <see cref="LicenseInfoWriter"/> using a service locator.
		/// </summary>
		/// <param name="serviceLocator">A service locator.</param>
		public LicenseInfoWriter(IServiceLocator serviceLocator)
		{
			// The license service is resolved once, when the writer is constructed.
			_licenseService = serviceLocator.Get<ILicenseService>();
		}
		/// <summary>
		/// Writes license information to the given channel writer.
		/// </summary>
		public void Write(IChannelWriter writer)
		{
			// Writes a single element holding the demo and enterprise flags, read at the time of
			// writing.
			writer.WriteElementStart("licenseInfo");
			writer.Write("IsDemoVersion", _licenseService.IsDemoVersion);
			writer.Write("IsEnterpriseVersion", _licenseService.IsEnterpriseVersion);
			writer.WriteElementEnd();
		}
	}
}
