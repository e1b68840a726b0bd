using System;
using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmApplicationHandler"/>.<see cref="ICrmApplicationHandler.CloseSession">CloseSession</see> event.
	/// </summary>
	public class LogoutEventArgs : EventArgs
	{
		/// <summary>
		/// Created lazily. Assigning null resets it, and the next read creates a new empty
		/// dictionary.
		/// </summary>
		private IDictionary<String, object> _properties;

		/// <summary>
		/// Gets or sets the logout options.
		/// </summary>
		public LogoutOptions Options { get; set; }

		/// <summary>
		/// Gets or sets the name of the logged in user.
		/// </summary>
		/// <remarks>
		/// This property might be <c>null</c>.
		/// </remarks>
		public String LoginName { get; set; }

		/// <summary>
		/// Gets or sets the error code.
		/// </summary>
		public ErrorUid? ErrorCode { get; set; }

		/// <summary>
		/// Gets or sets the error message.
		/// </summary>
		public String ErrorMessage { get; set; }

		/// <summary>
		/// Gets a collection of properties.
		/// </summary>
		/// <remarks>
		/// Using this collection of properties you can customize
		/// the behaviour of the <see cref="ICrmApplicationHandler.CloseSession"/> operation.
		/// </remarks>
		public IDictionary<String, object> Properties
		{
			// Never returns null, so handlers can add settings for CloseSession without checking
			// for null.
			get
			{
				if (_properties == null)
					_properties = new Dictionary<String, object>();

				return _properties;
			}
			set
			{
				_properties = value;
			}
		}
	}
}
