/*
 * Supplies the phone international format string from the configuration session resolved in Init,
 * along with the validation error text. Init must run first, or the Format property has no session
 * to read from.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Data
{
	[Export(typeof(IPhoneInternationalFormatProvider), Scope = "update/Session")]
	public class PhoneInternationalFormatProvider : IPhoneInternationalFormatProvider
	{
		#region Member Fields

		IConfigurationSession _configuration;

		#endregion

		#region Methods

		#region Interface: IInitable

		public void Init(IServiceLocator services)
		{
			if (null == services)
				throw new ArgumentNullException("services");
			_configuration = services.Get<IConfigurationSession>();
		}

		#endregion

		#region Interface: IPhoneInternationalFormatProvider

		/// <summary>
		/// Read on each access, so a configuration change is visible without re-initialising.
		/// </summary>
		public string Format => _configuration.Configuration["Phone.InternationalFormat"];

		public string ValidationError => Texts.Current.TXT_error_validate_9;

		#endregion

		#endregion
	}
}
