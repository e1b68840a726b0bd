namespace update.Crm
{
	using update.Crm.Contracts;
	using update.Crm.Extensions;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;

	/// <summary>
	/// Used to initialize the error messages resource.
	/// </summary>
	internal static class ErrorMessages
	{
		/// <summary>
		/// Registers the module's error messages.
		/// </summary>
		/// <param name="services">The services.</param>
		public static void Register(IServiceLocator services)
		{
			// The error messages service is optional, so the section is only read when it is
			// registered.
			var errorMessages = services.TryGet<IErrorMessagesService>();
			if (errorMessages != null)
			{
				var cfgSettingsProvider = services.Get<IXmlSettingsProvider>();
				// Adds the "ErrorMessages" child of the CRM section to the messages service.
				errorMessages.Add(cfgSettingsProvider.GetCrmSection("ErrorMessages"));
			}
		}
	}
}
