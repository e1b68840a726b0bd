using System;
using System.Collections.Generic;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Events
{
	/// <summary>
	/// Provides data for the <see cref="ICrmApplicationHandler"/>.<see cref="ICrmApplicationHandler.ChangePassword">ChangePassword</see> event.
	/// </summary>
	public class ChangePasswordEventArgs : EventArgs
	{
		/// <summary>
		/// Created lazily by the Properties getter. Assigning null makes the next read create a new
		/// empty dictionary.
		/// </summary>
		private IDictionary<String, object> _properties;

		/// <summary>
		/// Gets or sets the user name.
		/// </summary>
		public String UserName { get; set; }

		/// <summary>
		/// Gets or sets the old password.
		/// </summary>
		public String OldPassword { get; set; }

		/// <summary>
		/// Gets or sets the new password.
		/// </summary>
		public String NewPassword { get; set; }

		/// <summary>
		/// Gets a collection of properties.
		/// </summary>
		/// <remarks>
		/// Using this collection of properties you can customize
		/// the behaviour of the <see cref="ICrmApplicationHandler.ChangePassword"/> operation.
		/// </remarks>
		public IDictionary<String, object> Properties
		{
			// Never returns null, so handlers can add entries without checking for null first.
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
