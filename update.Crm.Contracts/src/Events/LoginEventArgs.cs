using System;
using System.Collections.Generic;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmApplicationHandler"/>.<see cref="ICrmApplicationHandler.OpenSession">OpenSession</see> event.
	/// </summary>
	public class LoginEventArgs : EventArgs
	{
		/// <summary>
		/// Created on first read of Properties.
		/// </summary>
		private IDictionary<String, object> _properties;

		/// <summary>
		/// Gets or sets the login name.
		/// </summary>
		public String LoginName { get; set; }

		/// <summary>
		/// Gets or sets the login password.
		/// </summary>
		public String Password { get; set; }

		/// <summary>
		/// Gets or sets the desired language.
		/// </summary>
		public LanguageUid Language { get; set; }

		/// <summary>
		/// Gets or sets the time zone standard name.
		/// </summary>
		public String TimeZoneStandardName { get; set; }
		/// <summary>
		/// Gets or sets the login options.
		/// </summary>
		/// <value>The login options.</value>
		public LoginOptions Options { get; set; }

		/// <summary>
		/// Gets or sets the error code.
		/// </summary>
		/// <remarks>
		/// Login proceed only if this property remains <c>null</c>.
		/// </remarks>
		public ErrorUid? ErrorUid { get; set; }

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		public String ErrorMessage { get; set; }

		/// <summary>
		/// Gets or sets the application type.
		/// </summary>
		/// <value>The application type.</value>
		public ApplicationType ApplicationType { get; set; }

		/// <summary>
		/// Free-form text that the login event carries. The contract does not check its format.
		/// </summary>
		public string UserAgent { get; set; }

		/// <summary>
		/// Gets or sets the type of the user.
		/// </summary>
		/// <value>The type of the user.</value>
		public String UserType { get; set; }

		/// <summary>
		/// Gets a collection of properties.
		/// </summary>
		/// <remarks>
		/// Using this collection of properties you can customize
		/// the behaviour of the <see cref="ICrmApplicationHandler.OpenSession"/> operation.
		/// </remarks>
		public IDictionary<String, object> Properties
		{
			// Never returns null, so handlers can store custom settings for OpenSession right
			// away.
			get
			{
				if (_properties == null)
					_properties = new Dictionary<String, object>();

				return _properties;
			}
			// Replaces the whole collection. Entries added earlier through the getter are lost.
			set
			{
				_properties = value;
			}
		}
	}
}
