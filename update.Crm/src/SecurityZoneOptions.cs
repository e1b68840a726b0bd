using update.Crm.Contracts;

namespace update.Crm
{
	/// <summary>
	/// Options for a single zoned security check. The shown code only stores these flags; whether
	/// IgnoreRights is honoured when AllowIgnoreRights is false is decided by the code that reads
	/// them.
	/// </summary>
	public class SecurityZoneOptions
	{
		/// <summary>
		/// Gets or sets a value indicating whether zoned security shall be entirely
		/// bypassed. This is useful for system background processes.
		/// To specify an operation as explicitly not ignoring rights, use <see cref="AllowIgnoreRights"/>.
		/// </summary>
		/// <value>
		/// 	<c>true</c> to ignore rights; otherwise, <c>false</c> (default).
		/// </value>
		public bool IgnoreRights { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether setting <see cref="IgnoreRights"/> to
		/// <c>true</c> is valid.
		/// </summary>
		/// <value>
		/// 	<c>true</c> to allow ignoring rights; otherwise, <c>false</c> (default).
		/// </value>
		public bool AllowIgnoreRights { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the security event is important, that is,
		/// whether a business process might depend on it.
		/// This is useful for process managers and such.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if important; otherwise, <c>false</c> (default).
		/// </value>
		public bool Important { get; set; }
	}
}
